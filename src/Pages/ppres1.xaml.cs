/*
 * On its first successful appearance, the page reads the birth data saved in application
 * properties and posts a reduced copy to the "horo/getPP" endpoint. It keeps the raw reply under
 * "ppResult" and parses it as a JSON array, adding four labels per element to the grid. The
 * appearing flag is set only after the grid has been filled. Any earlier exit leaves it false, so
 * the next appearance runs the whole load again.
 */
using System;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;


using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Application = Xamarin.Forms.Application;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using birthData.Models;
using birthData.Service;

namespace birthData.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ppres1 : ContentPage
    {
        bool appearing;
        birthdata bd = new birthdata();

        public ppres1()
        {
            InitializeComponent();
            // Records this page's name in a shared static, on construction rather than on
            // appearance.
            birthData.Gen_Classes.clsGen.CurrentPage = "ppres1";
        }

        private async void ContentPage_Appearing(object sender, EventArgs e)
        {
            if (!appearing)
            {
                activity.IsRunning = activity.IsVisible = activity.IsEnabled = true;
                // The await yields once before the synchronous PostApijson call, giving the
                // activity indicator a chance to show.
                await Task.Delay(200);
                if (Application.Current.Properties.ContainsKey("bd"))
                {
                    bd = JsonConvert.DeserializeObject<birthdata>(Application.Current.Properties["bd"].ToString());
                    var jsonobj = JsonConvert.SerializeObject(setbdShortVal());
                    string jsonstr = ApiService.PostApijson("horo/getPP", jsonobj);
                    // The raw reply is stored before parsing, so even a reply that fails to parse
                    // is kept.
                    Application.Current.Properties["ppResult"] = jsonstr;
                    JArray test = null;
                    int parsefail = 0;
                    try
                    {
                        test = JArray.Parse(jsonstr);
                    }
                    catch(JsonReaderException) {
                        parsefail = 1;
                    }
                    

                    // A reply that is exactly "{" is taken to mean a required input was empty, and
                    // the page is popped.
                    if (parsefail == 1 && jsonstr.Equals("{"))
                    {
                        await DisplayAlert("Error", "Required Field Empty", "Ok");
                        await Application.Current.MainPage.Navigation.PopAsync();
                        return;
                    }

                    // Any other reply that is not a JSON array ends here with the page still open.
                    if (test == null)
                    {
                        activity.IsRunning = false;
                        await DisplayAlert("Error", "Unable to load data", "Ok");
                        return;
                    }

                    // Element i goes to grid row i+1 and columns 1 to 4, so row 0 and column 0
                    // never get labels here. For example, element 0 fills row 1.
                    for (int i = 0; i < test.Count; i++)
                    {
                        JObject testvar = Newtonsoft.Json.Linq.JObject.Parse(test[i].ToString());
                        
                        if (testvar == null)
                        {
                            return;
                        }
                        setLabel((string)testvar.SelectToken("Rashi"), i+1,1);
                        setLabel((string)testvar.SelectToken("Degree"), i + 1, 2);
                        setLabel((string)testvar.SelectToken("SignLord"), i+1, 3);
                        setLabel((string)testvar.SelectToken("Nakshatra"),i+1,4);
                    }

                    appearing = true;
                }
                
                // This line is also reached when no "bd" key exists, with the flag still false.
                activity.IsRunning = false;
            }
        }

        /// <summary>
        /// Copies only the date, time, zone and coordinate fields from bd, then adds the API key
        /// from clsSetting.
        /// </summary>
        private bdshort setbdShortVal()
        {
            bdshort tbd = new bdshort();
            tbd.Date = bd.Date;
            tbd.Month = bd.Month;
            tbd.Year = bd.Year;
            tbd.Hour = bd.Hour;
            tbd.Minutes = bd.Minutes;
            tbd.Seconds = bd.Seconds;
            tbd.TimeZone = bd.TimeZone;
            tbd.Lattitude = bd.Lattitude;
            tbd.Longitude = bd.Longitude;
            tbd.MyAPIKey = clsSetting.MyAPIKey;

            return tbd;
        }

        /// <summary>
        /// Each call adds a new Label to the grid. No existing child at that cell is replaced.
        /// </summary>
        private void setLabel(string str, int row, int col)
        {
            var label = new Label();
            label.Text = str;

            Grid.SetRow(label, row);
            Grid.SetColumn(label, col);
            grid.Children.Add(label);

        }
    }
}
