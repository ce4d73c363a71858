/*
 * Sends JSON to the backend over HTTP and returns the raw response text for callers to interpret.
 * serializeData_bd and serializeData stamp credentials from clsSetting onto a payload, append a
 * route to one of two root URLs and send through webResponsePost. ChangeLoginSession and
 * authenticateApplication build their own bodies and use the same sender. chkErrstatus turns a raw
 * reply into a two-slot status array, and authenticateApplication reads it. PostApijson,
 * PostApijson2, PostAPI and webResponsePost differ only in HTTP library and error handling, and
 * all four add a Bearer header built from the private ApiKey.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Net.Http;
using birthData.Models;
using birthData.Gen_Classes;
using RestSharp;
using birthData.Interfaces;
using Xamarin.Essentials;
using Supremes;
using Supremes.Nodes;
using Newtonsoft.Json.Linq;

namespace birthData
{
    public class clsApi
    {

        #region PRIVATE DECLARE
        /// <summary>
        /// Private, unlike the other keys here; it is the Bearer token for the four posting helpers
        /// that send an Authorization header.
        /// </summary>
        private static string ApiKey = "YOUR_API_KEY";

        /// <summary>
        /// These public keys share names with clsSetting's fields, but serializeData and
        /// serializeData_bd read the clsSetting values, not these.
        /// </summary>
        public static string MyAPIKey = "YOUR_MY_API_KEY";

        public static string clientid_bd = "YOUR_CLIENT_ID";
        public static string apiKey = "YOUR_API_KEY_VALUE";
        public static string secretKey = "YOUR_SECRET_KEY";
        public static string secretkey_bd = "YOUR_SECRET_KEY_BD";

        /// <summary>
        /// rootUrl_KPS is the root for serializeData, and rootUrl_bd is the root for
        /// serializeData_bd and post2. Both end in a slash, so routes such as "Horo/getchart" are
        /// appended without one.
        /// </summary>
        public const string rootUrl_KPS = "https://astro.horoscope-service.example/";

        public const string rootUrl_bd = "https://api.horoscope-service.example/";
        public const string BaseUrl = rootUrl_bd;
        #endregion

        /// <summary>
        /// appkey and devToken form authenticateApplication's body, and appkey also tags exception
        /// reports. loginCheck is a relative route that already carries its query string.
        /// </summary>
        public const string appkey = "YOUR_APP_KEY";
        public const string loginCheck = "loginregister/login?makelogEntry=true";
        public const string devToken = "YOUR_DEV_TOKEN";

        /// <summary>
        /// Only the first list element gets the user id, secret and client id, written onto the
        /// caller's own object, and then the whole list is posted as a JSON array. An empty list
        /// throws at bd[0].
        /// </summary>
        public static string serializeData_bd(string route, List<global::birthData.Models.birthdata> bd)
        {
            bd[0].Userid = clsSetting.userid;
            bd[0].apisecretkey = clsSetting.secretkey_bd;
            bd[0].clientid = clsSetting.clientid_bd;

            string url = rootUrl_bd + route;

            var posteddata = JsonConvert.SerializeObject(bd);
            return webResponsePost(posteddata, url);
        }

        /// <summary>
        /// Overwrites the payload's MyAPIKey with clsSetting's value and posts it to rootUrl_KPS
        /// plus the route. For example, route "Horo/getchart" goes to rootUrl_KPS +
        /// "Horo/getchart".
        /// </summary>
        public static string serializeData(string route,bdshort tc)
        {
            tc.MyAPIKey = clsSetting.MyAPIKey;

            string url = rootUrl_KPS + route;

            var posteddata = JsonConvert.SerializeObject(tc);

            return webResponsePost(posteddata, url);
        }

        /// <summary>
        /// Downloads the store listing page for this package with an English locale so the "Current
        /// Version" label matches. It finds the div whose own text holds that label and walks
        /// sibling, child, child to the version text. Any failure, including no matching div making
        /// element[0] throw, returns null.
        /// </summary>
        public static string GetAndroidStoreAppVersion()
        {
            string currentVersion = null;
            try
            {
                using (var httpClient = new HttpClient())
                {
                    var html = httpClient.GetStringAsync("https://play.google.com/store/apps/details?id=" + AppInfo.PackageName + "&hl=en_CA").Result;
                    var doc = Dcsoup.Parse(html);
                    Elements element = doc.Select("div:containsOwn(Current Version)");
                    currentVersion = element.Text;
                    currentVersion = element[0].SiblingElements.First.Children.First.Children.First.Text;
                }
            }
            catch (System.Exception)
            {

            }
            return currentVersion;
        }

        /// <summary>
        /// Builds an error report from clsGen's device details, the given message, appkey and the
        /// current page name. It stamps the time truncated to seconds, posts it to the exception
        /// endpoint and returns the raw reply.
        /// </summary>
        public static string ChangeLoginSession(string Exceptionmessage)
        {
            clsDeviceDetails devObj = clsGen.getDeviceDetails();
            devObj.ExceptionMsg = Exceptionmessage;
            devObj.appKey = appkey;
            DateTime dt = DateTime.Now;
            devObj.exceptionPage = clsGen.CurrentPage;

            devObj.errorDate = new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
            string posteddata = JsonConvert.SerializeObject(devObj);
            string url = "http://api.horoscope-service.example/loginregister/SaveException";
            return webResponsePost(posteddata, url);
        }



        /*********************************************/
        ///********** START OF OCAL API  *************
        /**********************************************/

        public static string PostApijson2(string url, string postData, string rooturl = "http://api.horoscope-service.example/")
        {
            // Posts with HttpWebRequest and returns the reply body. For an HTTP error status it
            // returns the error body re-emitted as JSON, or "" when that body is not JSON. For a
            // timeout or any other WebException status it returns "", and exceptions of other
            // types propagate.
            string ResponseStr = "";
            try
            {
                // You can use your own error handling code here. Since WebException is derived from
                // System.Exception, if you decide not to specifically catch it here, you can always catch it
                // in a less-specific catch block. If you always want to handle it here, though, surround the
                // entire sensitive code region with a try clause and leave the catch clauses as they are.

                System.Net.HttpWebRequest webreq = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(rooturl + url);

                webreq.Method = "POST";
                webreq.ContentType = "application/json";

                // ContentLength must be the UTF-8 byte count, not the character count: "é" is one
                // character but two bytes.
                byte[] BA = System.Text.Encoding.UTF8.GetBytes(postData);
                webreq.ContentLength = BA.Length;
                webreq.UserAgent = "AgentValue";
                webreq.Headers.Add("Authorization", "Bearer " + ApiKey);

                // The body has to be written and the stream closed before GetResponse, which is
                // what sends the request.
                using (var stream = webreq.GetRequestStream())
                {
                    stream.Write(BA, 0, BA.Length);

                }

                var webresp = webreq.GetResponse();
                var streamresp = webresp.GetResponseStream();
                var readstream = new System.IO.StreamReader(streamresp);

                var postreturn = readstream.ReadToEnd();

                streamresp.Dispose();
                readstream.Dispose();
                return postreturn;

            }

            catch (System.Net.WebException ex)
            {
                // ProtocolError means the server answered with a failure status, so ex.Response
                // carries a readable body.
                if (ex.Status == System.Net.WebExceptionStatus.ProtocolError)
                {
                    var resp = (System.Net.HttpWebResponse)ex.Response;

                    using (var streamReader = new System.IO.StreamReader(resp.GetResponseStream()))
                    {
                        var ExceptionStr = streamReader.ReadToEnd();
                        try
                        {
                            // Untyped deserialization yields a JToken whose ToString prints
                            // indented JSON, so {"Message":"x"} comes back spread over lines. A
                            // plain-text body throws JsonReaderException and leaves "".
                            ResponseStr = Newtonsoft.Json.JsonConvert.DeserializeObject(ExceptionStr)?.ToString() ?? "";

                        }
                        catch (Newtonsoft.Json.JsonReaderException)
                        {
                        }
                    }
                }
                else if (ex.Status == System.Net.WebExceptionStatus.Timeout)
                {
                    ResponseStr = "";
                }
            }
            return ResponseStr;
        }

        /*********************************************/
        ///********** END OF OCAL API  ***************
        /**********************************************/



        /*********************************************/
        ///********** START OF KPS MODEL  **********
        /**********************************************/

        public static string PostApijson(string url, string postdata, string rooturl = "http://api.horoscope-service.example/")
        {
            // Same request as webResponsePost, but the URL is split into a route and a root that
            // defaults to the backend host.
            var client = new RestClient(rooturl + url);

            var request = new RestRequest(Method.POST);
            request.AddHeader("Content-Type", "application/json");
            // With ParameterType.RequestBody the parameter name serves as the content type and the
            // string is sent as the raw body.
            request.AddParameter("application/json", postdata, ParameterType.RequestBody);
            request.AddHeader("Authorization", "Bearer " + ApiKey);

            IRestResponse resp = client.Execute(request);
            return resp.Content;
        }

        /*********************************************/
        ///********** END OF KPS MODEL  **************
        /**********************************************/




        /*********************************************/
        ///***** START OF API KEY REQUEST POST   *****
        /**********************************************/

        public static async Task<List<birthdata>> post2(string data, string url)
        {
            // Posts the body to rootUrl_bd plus the relative url and reads the reply as a list of
            // birthdata. A JSON reply that is not an array throws, and a literal null reply
            // returns null. A url starting with "/" would replace the base path rather than extend
            // it.
            HttpClient httpClient = new HttpClient();
            httpClient.BaseAddress = new Uri(rootUrl_bd);
            StringContent content = new StringContent(data, Encoding.UTF8, "application/json");
            HttpResponseMessage result = await httpClient.PostAsync(url, content);
            string resultContent = await result.Content.ReadAsStringAsync();
            return JsonConvert.DeserializeObject<List<birthdata>>(resultContent);
        }

        /// <summary>
        /// Returns [status, text], where "1" is success and "0" is failure. "" gives ["0",""]. Any
        /// reply containing "Exception" gives ["0","Server Error"]. A reply starting with "{" is
        /// parsed, and its Message gives ["0",Message]; without a Message it gives ["1",reply]. Any
        /// other reply gives ["1", cleaned by removeSpecialCharacter]. A null reply throws at
        /// Substring, and an invalid "{" reply throws in JObject.Parse.
        /// </summary>
        public static string[] chkErrstatus(string res)
        {
            string[] response = { "1", "" };
            if (res == "")
            {
                response[0] = "0";
                return response;
            }
            // "Exception" is tested before any parsing, so such replies count as server errors
            // whether or not they are JSON.
            if (res.Substring(0, 1) == "{" || res.Contains("Exception"))
            {
                if (!res.Contains("Exception"))
                {
                    string errMsg = (string)JObject.Parse(res).SelectToken("Message");
                    if (errMsg == null)
                    {
                        response[1] = res;
                        return response;
                    }
                    response[1] = errMsg;
                }
                else
                {
                    response[1] = "Server Error";
                }
                response[0] = "0";
            }
            else
            {
                response[1] = clsGen.removeSpecialCharacter(res);
            }
            return response;
        }
        /*********************************************/
        ///***** END OF API KEY REQUEST POST   ********
        /**********************************************/

        public static string webResponsePost(string postData, string url)
        {
            // Takes a full URL. It serves serializeData, serializeData_bd, ChangeLoginSession,
            // authenticateApplication and the app's trial check, and it returns Content as is.
            var client = new RestClient(url);

            var request = new RestRequest(Method.POST);
            request.AddHeader("Content-Type", "application/json");
            request.AddHeader("Authorization", "Bearer " + ApiKey);
            request.AddParameter("application/json", postData, ParameterType.RequestBody);

            // Execute records transport failures on the response instead of throwing, so callers
            // may get empty or null content.
            var resp = client.Execute(request);
            return resp.Content;
        }


        #region NEW TRY OF HTTP REQUEST

        /// <summary>
        /// Builds the same request as webResponsePost, with headers and body added in the same
        /// order.
        /// </summary>
        public static string PostAPI(string postData, string url)
        {

            var client = new RestClient(url);

            var request = new RestRequest(Method.POST);
            request.AddHeader("Content-Type", "application/json");
            request.AddHeader("Authorization", "Bearer " + ApiKey);
            request.AddParameter("application/json", postData, ParameterType.RequestBody);

            var resp = client.Execute(request);
            return resp.Content;
        }

        #endregion



        /// <summary>
        /// Authenticates the application and returns the key or message from the response.
        /// </summary>
        /// <returns>response string from the method.</returns> 
        public static string authenticateApplication()
        {
            // The anonymous object serializes to {"appkey":...,"devToken":...}, with property
            // names taken from the two fields.
            var postData = JsonConvert.SerializeObject(new { appkey, devToken });
            string url = "http://api.horoscope-service.example/auth/authapp";
            string jsondata = webResponsePost(postData, url);
            // Both branches return the text slot, so callers see the key on success or the error
            // text on failure, without the status flag.
            String[] response = chkErrstatus(jsondata);
            if (response[0] == "1")
            {
                return response[1];
            }
            else
            {
                return response[1];
            }
        }
        ///********** API CALL FUNCTIONS END HERE  ********

        public static string webResponseGet(string url)
        {
            // Issues a GET to the full URL and returns the body. An HTTP error status gives the
            // error body re-emitted as JSON, or "" if it is not JSON. A timeout gives the literal
            // "Time Out", other WebException statuses give "", and non-web exceptions propagate.
            string responseStr = "";
            try
            {
                var WRequest = System.Net.WebRequest.Create(url);

                using (var objResponse = WRequest.GetResponse())
                using (var objStreamReader = new System.IO.StreamReader(objResponse.GetResponseStream()))
                {
                    var result = objStreamReader.ReadToEnd();

                    return result;
                }
            }

            catch (System.Net.WebException ex)
            {
                if (ex.Status == System.Net.WebExceptionStatus.ProtocolError)
                {
                    var streamReader = new System.IO.StreamReader(ex.Response.GetResponseStream());
                    var ExceptionStr = streamReader.ReadToEnd();
                    try
                    {
                        var excObj = Newtonsoft.Json.JsonConvert.DeserializeObject(ExceptionStr);
                        responseStr = excObj?.ToString() ?? "";
                    }
                    catch (Newtonsoft.Json.JsonReaderException)
                    {
                    }
                    return responseStr;
                }
                else if (ex.Status == System.Net.WebExceptionStatus.Timeout)
                {
                    return "Time Out";
                }
                return responseStr;
            }
        }
    }
}
