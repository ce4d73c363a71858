/*
 * Shows one card for each antar dasha period, with prediction text fetched from a remote
 * prediction service. On its first appearance, the page posts the current birth data to the
 * service and caches the reply under "DashaPhalResult" in Application.Current.Properties. If that
 * key already exists, it builds the cards straight from the cache instead. setData unpacks the
 * cached reply and turns each clsDashaPhal item into a framed stack of three labels, mapping
 * numeric planet codes through the full names loaded in the constructor. The request year comes
 * from the time the page was constructed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using birthData.AstroClasses;
using birthData.Gen_Classes;
using birthData.Interfaces;
using birthData.Models;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages.DashaPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgAntarDashaPhal : ContentPage
    {
        public pgAntarDashaPhal()
        {
            InitializeComponent();
            plnames = clsAstroCalc.getPlanetNamesFull();
        }
        public bool appear;
        /// <summary>
        /// Captured once at construction; only its Year is sent with the request.
        /// </summary>
        DateTime now = DateTime.Now;
        string[] plnames;
        protected override async void OnAppearing()
        {
            
            if (!appear)
            {
                // The fetch path builds the cards itself once the request finishes, because
                // OnAppearing does not wait for the async void call.
                if (!clsGen.CheckPropertiesContains("DashaPhalResult"))
                {
                    getDashaResult();
                }
                else {
                    await Task.Delay(50);
                    DependencyService.Get<IActivityIndicator>().ShowLoadingPage("Loading...");
                    setData();
                    DependencyService.Get<IActivityIndicator>().HideLoadingPage();
                }
                // Set right after the fetch starts, so a fetch that fails is not retried on later
                // appearances of this page instance.
                appear = true;
                
            }
            
            
        }
        public void setData() {
            mainstack.Children.Clear();
            // The cached reply is a JSON object of string values, and its "AntarDashaPhal" value
            // is itself JSON text for a list of clsDashaPhal, hence the second deserialization.
            Dictionary<string, string> popup3 = JsonConvert.DeserializeObject<Dictionary<string, string>>(Application.Current.Properties["DashaPhalResult"].ToString());

            foreach (var item in JsonConvert.DeserializeObject<List<clsDashaPhal>>(popup3["AntarDashaPhal"]))
            {
                

                Frame frame = new Frame()
                {
                    CornerRadius = 10,
                    Margin = new Thickness(10),
                    Padding = new Thickness(10)
                };
                // Instantiate the StackLayout and its children
                StackLayout stacklayout = new StackLayout();
                // plnum is a dash-separated chain of planet indexes; for example, "3-5" gives
                // plnames[3]-plnames[5] in the heading, followed by both dates formatted as
                // dd-MMM-yyyy.
                var valQuote =item.plnum.Split('-');
                
                Label label = new Label()
                {
                    Text = String.Join("-",valQuote.ToList().Select(x => plnames[Convert.ToInt32(x)])) + " (" + item.startdate.ToString("dd-MMM-yyyy")+" to "+item.enddate.ToString("dd-MMM-yyyy")+")",
                    TextColor = Color.FromHex("#0068eb"),
                    FontSize = 16,
                    TextDecorations = Xamarin.Forms.TextDecorations.Underline,
                    HorizontalTextAlignment = TextAlignment.Center
                };
                stacklayout.Children.Add(label);
                                
                // The last index in the chain names the antar dasha planet; the sentence is built
                // in English and then passed through clsLanguage.getLanguageString.
                stacklayout.Children.Add(new Label() { Text = clsLanguage.getLanguageString("You will be under influence of "+plnames[Convert.ToInt32(valQuote[valQuote.Count()-1])]+ " Antar Dasha during this period")});
                
                Label labelTitle = new Label()
                {
                    Text = item.text
                };
                stacklayout.Children.Add(labelTitle);

                // Assign the final Content of our Frame
                frame.Content = stacklayout;
                mainstack.Children.Add(frame);                
            }   
            
        }
        async void getDashaResult() {
            try
            {

                DependencyService.Get<IActivityIndicator>().ShowLoadingPage("Loading...");
                // The request and the caching run off the UI thread. The page is built afterwards
                // in finally, when a cached result is available.
                await Task.Run(() =>
                {
                    string json = JsonConvert.SerializeObject(clsAstroCalc.currentBirthdta);
                    // The language setting is sent as its integer enum value.
                    string api = "Pred/getDashaPhal?year="+now.Year.ToString()+"&lang=" + ((int)clsAppSettings.DefaultLanguage).ToString();
                    string DashaPhalResult = clsApi.PostApijson(api, json,"http://horoscope-api.example/");
                    // Only a reply whose error status starts with "1" is cached, so any other
                    // reply or an exception leaves the key absent and the finally block builds no
                    // cards.
                    if (clsApi.chkErrstatus(DashaPhalResult)[0] == "1")
                        Application.Current.Properties["DashaPhalResult"] = DashaPhalResult;
                });
                
            }
            catch (Exception)
            {
                
                
            }
            finally {
                if (clsGen.CheckPropertiesContains("DashaPhalResult"))
                    setData();
                DependencyService.Get<IActivityIndicator>().HideLoadingPage();
            }
            
        }
        /// <summary>
        /// Does the same index-to-name lookup as in setData; a non-numeric code makes
        /// Convert.ToInt32 throw, and an out-of-range one throws on the array index.
        /// </summary>
        string getPlanetName(string x) {
            return plnames[Convert.ToInt32(x)];
        }
    }
    /// <summary>
    /// Holds one entry of the "AntarDashaPhal" list, filled by JSON deserialization; setData reads
    /// only plnum, text, startdate and enddate.
    /// </summary>
    public class clsDashaPhal
    {
        public int id { get; set; }
        public string plnum { get; set; }
        public int house { get; set; }
        public string text { get; set; }
        public DateTime startdate { get; set; }
        public DateTime enddate { get; set; }
    }
}
