/*
 * Static helpers that send HTTP requests to the chart service hosts and hand back either raw
 * response text or JSON deserialized into model lists. The synchronous WebRequest methods always
 * return a string, so network failures, timeouts and server error bodies come back through the
 * same value as real payloads. chkErrstatus can then classify such a string by checking for a
 * leading JSON object. The async HttpClient methods return typed lists, returning null on failure
 * or letting exceptions propagate. auth_token supplies the credential pair that PostApi and
 * getPlacePost append to their parameters.
 */
using birthData.AstroClasses;
using birthData.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Collections.Generic;
using System.Net;
using Xamarin.Essentials;
using System.Net.NetworkInformation;
using System.Net.Http;
using System.Threading.Tasks;
using System.Text;
using System.Net.Http.Headers;
using birthData.Gen_Classes;

namespace birthData.Service
{
    public static class ApiService
    {

        /// <summary>
        /// Form-posts postData with the credential pair appended, e.g. "name=x" becomes
        /// "name=x&amp;apisecretkey=…&amp;clientid=…", so postData must be an &amp;-joined
        /// key=value string.
        /// </summary>
        public static string PostApi(string url, string postData)
        {
            string Out = "";
            // Checked first so an offline device gets the fixed "No Internet Connection" text and
            // no request is attempted.
            bool chkNetAvaialable = NetworkInterface.GetIsNetworkAvailable();
            if (chkNetAvaialable)
            {
                try
                {
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create("https://api.chartservice.example/" + url);
                    request.Method = "POST";
                    request.ContentType = "application/x-www-form-urlencoded";
                    string packetToSend = postData + auth_token();
                    Byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(packetToSend);
                    request.ContentLength = byteArray.Length;
                    using (Stream s = request.GetRequestStream())
                        s.Write(byteArray, 0, byteArray.Length);
                    using (WebResponse response = request.GetResponse())
                    {
                        Stream datastream = response.GetResponseStream();
                        StreamReader reader = new StreamReader(datastream);
                        Out = reader.ReadToEnd();
                        datastream.Dispose();
                        reader.Dispose();
                    }
                }
                catch (WebException ex)
                {
                    // A protocol error means the server answered with an error status; its body is
                    // returned as if it were a normal result.
                    if (ex.Status == WebExceptionStatus.ProtocolError)
                    {
                        using (var response = new StreamReader(ex.Response.GetResponseStream()))
                        {
                            Out = response.ReadToEnd();
                            return Out;
                        }
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        Out = "Request timeout is expired.";
                    }
                    else
                    {
                        // Only WebException is caught here; any other exception type propagates to
                        // the caller.
                        Out = ex.Message;
                    }
                }
            }
            else
            {
                Out = "No Internet Connection";
            }
            return Out;
        }

        /// <summary>
        /// Same flow as PostApi but sends postData as a JSON body to the other host and adds no
        /// credentials, so the caller must put any needed fields into the JSON itself.
        /// </summary>
        public static string PostApijson(string url, string postData)
        {
            bool chkNetAvaialable = NetworkInterface.GetIsNetworkAvailable();
            if (chkNetAvaialable)
            {
                string Out = "";
                try
                {
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://astro.chartservice.example/" + url);
                    request.Method = "POST";
                    request.ContentType = "application/Json";
                    Byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(postData);
                    request.ContentLength = byteArray.Length;
                    using (Stream s = request.GetRequestStream())
                        s.Write(byteArray, 0, byteArray.Length);
                    using (WebResponse response = request.GetResponse())
                    {
                        Stream datastream = response.GetResponseStream();
                        StreamReader reader = new StreamReader(datastream);
                        Out = reader.ReadToEnd();
                        datastream.Dispose();
                        reader.Dispose();
                        // Returning inside the using still disposes the response before the caller
                        // sees the text.
                        return Out;
                    }
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.ProtocolError)
                    {

                        using (var response = new StreamReader(ex.Response.GetResponseStream()))
                        {
                            Out = response.ReadToEnd();
                            return Out;
                        }
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        Out = "Request timeout.";
                    }
                    else
                    {
                        Out = ex.Message;
                    }
                }
                // Reached only after a timeout or a non-protocol WebException, carrying the
                // message set in the catch.
                return Out;
            }
            return "No Internet Connection";
        }

        /// <summary>
        /// Posts data as JSON to url (note the argument order is data first) and expects the body
        /// to be a JSON array of strings; there is no try, so network or parse errors propagate and
        /// a non-success body is still deserialized.
        /// </summary>
        public static async Task<string[]> post2(string data, string url)
        {
            HttpClient client = new HttpClient();
            client.BaseAddress = new Uri("http://api.chartservice.example/");


            StringContent content = new StringContent(data, Encoding.UTF8, "application/json");
            var res2 = await client.PostAsync(url, content);
            string res = await res2.Content.ReadAsStringAsync();
            var str = JsonConvert.DeserializeObject<string[]>(res);
            return str;
        }

        public static void GetSyncFiles(string path)
        {
        }
        /// <summary>
        /// Returns a two-slot status pair: slot 0 is "1" for a usable response and "0" for an
        /// error, slot 1 is the message. Example: "{\"Message\":\"bad key\"}" gives ["0","bad
        /// key"], "[...]" gives ["1",""], and empty gives ["0",""].
        /// </summary>
        public static string[] chkErrstatus(string res)
        {
            string[] Out = { "1", "" };
            if (string.IsNullOrEmpty(res))
            {
                Out[0] = "0";
            }
            else if (res.Substring(0, 1) == "{")
            {
                JObject data = JObject.Parse(res);
                Out[0] = "0";
                // SelectToken yields null when there is no Message property, so slot 1 can be
                // null.
                Out[1] = (string)data.SelectToken("Message");
            }
            return Out;
        }

        /// <summary>
        /// Sends a POST with no body; the query string carries the country and, via auth_token, the
        /// credentials, e.g. "atlas/getall?country=india&amp;apisecretkey=…&amp;clientid=…".
        /// </summary>
        public static async Task<List<placeList>> getPlacePost()
        {
            HttpClient client = new HttpClient();
            client.BaseAddress = new Uri("https://api.chartservice.example/");
            string url = "atlas/getall?country=india" + auth_token();
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, url);

            var response = await client.SendAsync(request);
            string stringData = await response.Content.ReadAsStringAsync();
            // No status check: an error body is handed straight to the deserializer, which may
            // throw.
            var dataObjects = JsonConvert.DeserializeObject<List<placeList>>(stringData);
            return dataObjects;
        }

        public static async Task<List<birthdata>> getBirthData()
        {
            HttpClient client = new HttpClient();
            // GetStringAsync throws on a non-success status, so failures surface as exceptions
            // rather than null.
            var result = await client.GetStringAsync("http://api.chartservice.example/bd/getall");
            var dataObjects = JsonConvert.DeserializeObject<List<birthdata>>(result);
            return dataObjects;
        }

        /// <summary>
        /// Builds the address by plain concatenation, so postdata must already include its leading
        /// "?" or "&amp;" and any escaping.
        /// </summary>
        public static string GetApi(string url, string postdata)
        {
            string Out = "";
            try
            {
                WebRequest req = WebRequest.Create("http://api.chartservice.example/" + url + postdata);
                using (WebResponse resp = req.GetResponse())
                using (StreamReader sr = new StreamReader(resp.GetResponseStream()))
                    Out = sr.ReadToEnd().ToString();
            }
            catch (Exception ex)
            {
                // Any exception is caught and its full ToString text, including the stack trace,
                // becomes the returned value.
                Out = ex.ToString();
            }
            return Out;
        }
        /// <summary>
        /// Returns the country list, or null when the status is not successful or any exception
        /// occurs.
        /// </summary>
        public static async Task<List<countryList>> getCountryList()
        {
            Uri uri = new Uri("http://api.chartservice.example/atlas/getcountry");
            try
            {
                var client = new HttpClient();
                var response = await client.GetAsync(uri);

                if (response.IsSuccessStatusCode)
                {
                    var dataObjects = JsonConvert.DeserializeObject<List<countryList>>(await response.Content.ReadAsStringAsync());
                    return dataObjects;
                }
            }
            catch (Exception ee)
            {
                string mesage = ee.Message;
            }
            return null;
        }

        /// <summary>
        /// Looks up places by name within a country; when getcountries is true the address is
        /// replaced by the country list endpoint and place and country are ignored.
        /// </summary>
        public static string Getplaces(string place, string country, bool getcountries)
        {
            // Null inputs become empty strings before escaping, so a missing place still yields a
            // valid query.
            string fullUrl = "http://api.chartservice.example/atlas/find?places=" + Uri.EscapeDataString(place ?? "") + "&country=" + Uri.EscapeDataString(country ?? "");
            if (getcountries == true) fullUrl = "http://api.chartservice.example/atlas/getcountry";
            string Out = "";
            try
            {
                var request = WebRequest.Create(fullUrl);
                using (var webResponse = (HttpWebResponse)request.GetResponse())
                using (var reader = new StreamReader(webResponse.GetResponseStream()))
                    return reader.ReadToEnd();
            }
            catch (WebException ex)
            {

                if (ex.Status == WebExceptionStatus.ProtocolError)
                {
                    using (var response = new StreamReader(ex.Response.GetResponseStream()))
                    {
                        Out = response.ReadToEnd();
                        object content = JsonConvert.DeserializeObject(Out);
                    }
                }
                else if (ex.Status == WebExceptionStatus.Timeout)
                {
                    Out = "Time Out";
                }
                // A WebException other than a protocol error or timeout leaves Out at its initial
                // empty string; other exception types propagate.
                return Out;
            }
        }

        /// <summary>
        /// Same request pattern as getCountryList, returning matching places for the escaped name
        /// and country or null on failure.
        /// </summary>
        public static async Task<List<placeList>> getPlaceList(string place, string country)
        {
            Uri uri = new Uri("http://api.chartservice.example/atlas/find?places=" + Uri.EscapeDataString(place ?? "") + "&country=" + Uri.EscapeDataString(country ?? ""));
            try
            {
                var client = new HttpClient();
                var response = await client.GetAsync(uri);

                if (response.IsSuccessStatusCode)
                {
                    var dataObjects = JsonConvert.DeserializeObject<List<placeList>>(await response.Content.ReadAsStringAsync());
                    return dataObjects;
                }
            }
            catch (Exception ee)
            {
                string mesage = ee.Message;
            }
            return null;
        }
        /// <summary>
        /// Fetches states for the escaped country into placeList items; null on a failed status or
        /// exception.
        /// </summary>
        public static async Task<List<placeList>> getStateList(string country)
        {
            Uri uri = new Uri("http://api.chartservice.example/atlas/getstate?country=" + Uri.EscapeDataString(country ?? ""));
            try
            {
                var client = new HttpClient();
                var response = await client.GetAsync(uri);

                if (response.IsSuccessStatusCode)
                {
                    var dataObjects = JsonConvert.DeserializeObject<List<placeList>>(await response.Content.ReadAsStringAsync());
                    return dataObjects;
                }
            }
            catch (Exception ee)
            {
                string mesage = ee.Message;
            }
            return null;
        }

        /// <summary>
        /// The result begins with "&amp;", so it can only be appended after at least one existing
        /// parameter or a "?".
        /// </summary>
        public static string auth_token()
        {
            string authtoken = "&apisecretkey=" + clsSetting.secretkey_bd + "&clientid=" + clsSetting.clientid_bd;
            return authtoken;
        }
    }
}
