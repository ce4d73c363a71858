/*
 * Shows a popup with quick birth charts and planet positions for the birth record held in static
 * clsAstroCalc state. The constructor copies that shared data, and addControls builds the lagna
 * chart, the moon chart and the planet table from it. The plus and minus buttons shift one date or
 * time part, post the changed record, and rebuild the charts from the reply. A successful reply
 * also overwrites the shared clsAstroCalc values and the saved "bd" property, then raises
 * changedata. A downward drag past 75 units dismisses the popup.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using birthData.AstroClasses;
using birthData.ContentViews;
using birthData.Gen_Classes;
using birthData.Interfaces;
using birthData.Models;

namespace birthData.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class popQuickKundli : PopupPage
    {
        /// <summary>
        /// Holds the last positive vertical drag distance from a running pan, and is compared with
        /// 75 when the pan completes.
        /// </summary>
        public double Verticaltransition { get; private set; }
        string lagnaheading = "";
        string Moonheading = "";
        string Planetheading = "";
        private List<Dictionary<string, string>> lstchart;
        private List<Dictionary<string, string>> ppos;
        private NorthChart1 chart;
        private  PlanetPositions pp;
        private clsAstroCalc astro = new clsAstroCalc();
        public EventHandler closePopup;
        private birthdata bd;
        public event EventHandler changedata;
        /// <summary>
        /// clsAstroCalc.currentBirthdta, lagnachart and pp must already be set before this page is
        /// built, because they are read here without checks.
        /// </summary>
        public popQuickKundli()
        {
            InitializeComponent();
            
            bd = clsAstroCalc.currentBirthdta;

            lstchart = clsAstroCalc.lagnachart;
            // getpp turns the raw position array into the row dictionaries that PlanetPositions
            // displays.
            ppos = astro.getpp(clsAstroCalc.pp , true );
            lagnaheading = clsLanguage.getLanguageString("Lagna Chart");
            Moonheading= clsLanguage.getLanguageString("Moon Chart");
            Planetheading = clsLanguage.getLanguageString("Planet Positions");
            addControls();
        }

        private void addControls()
        {
            // Parts are joined without zero padding, so a time of 9:07 with seconds 0 shows as
            // "9:7:0 Hrs".
            lblname.Text = bd.Name + " " + bd.Date +"/"+bd.Month+"/"+ bd.Year + " " + bd.Hour + ":" + bd.Minutes + ":"+ bd.Seconds + " Hrs";
            lblplace.Text = bd.Place +" "+ bd.Country + " "+ bd.Lattitude+"  "+ bd.Longitude+"  "+bd.TimeZone;
            // Clearing the grids first lets ChangeValues call this method again and replace the
            // charts instead of stacking new ones on top.
            gridLagnaChart.Children.Clear();
            gridMoonChart.Children.Clear();


            // Only the North, South and Bangla styles are handled. For any other style both chart
            // grids stay empty, but the planet table is still added.
            if (clsAppSettings.ChartStyle == chartstyle.North)
            {
               

                // The starting sign is the first row's Rashi plus one, so a Rashi of "4" gives 5.
                chart = new NorthChart1(lstchart, Convert .ToInt32(lstchart[0]["Rashi"])+1, lagnaheading, false, 275, 300,clsGen.Tooltype.LagnaChartDetailed);
                // The moon chart's starting sign comes from the first row whose Planets value is
                // "2", plus one. If no row matches, reading ["Rashi"] on the null result throws.
                int mrashi = Convert .ToInt32(lstchart.FirstOrDefault(x => x["Planets"] == "2")["Rashi"]) + 1;
                
                gridLagnaChart.Children.Add(chart);
                gridMoonChart.Children.Add(new NorthChart1(lstchart, mrashi, Moonheading , false, 0, 300,clsGen.Tooltype.lagnachart ));
            }
            else if (clsAppSettings.ChartStyle == chartstyle.South)
            {
                gridLagnaChart.Children.Add(new SouthChart(lstchart, lagnaheading,clsGen.Tooltype.lagnachart,false) { HeightRequest = 275, WidthRequest = 300 });
                gridMoonChart.Children.Add(new SouthChart(lstchart, Moonheading,clsGen.Tooltype.moonchart,false) { HeightRequest = 275, WidthRequest = 300  });
                
            }
            else if ( clsAppSettings.ChartStyle == chartstyle.Bangla )
            {
                gridLagnaChart.Children.Add(new BanglaChart (lstchart, lagnaheading ,clsGen.Tooltype.lagnachart) { HeightRequest = 275, WidthRequest = 300 });
                gridMoonChart.Children.Add(new BanglaChart(lstchart, Moonheading ,clsGen.Tooltype.moonchart) { HeightRequest = 275, WidthRequest = 300 });
            }

            pp = new PlanetPositions(ppos , Planetheading);
            gridPlanetPos.Children.Clear();
            gridPlanetPos.Children.Add(pp);


        }
        private void btnAddSub_Clicked(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            int una = 0;
            // Any button text other than "-" counts as a step of +1.
            if (btn.Text == "-") { una = -1; } else { una = 1; }
            ChangeValues (btn.ClassId,una);

            

        }
        /// <summary>
        /// Stores each part as an unpadded string, which is the form ChangeValues parses back with
        /// Convert.ToInt16.
        /// </summary>
        private void setBdDate(DateTime d)
        {
            bd.Date = d.Day.ToString();
            bd.Month = d.Month.ToString();
            bd.Year = d.Year.ToString();
            bd.Hour = d.Hour.ToString();
            bd.Minutes = d.Minute.ToString();
            bd.Seconds = d.Second.ToString();
        }
        /// <summary>
        /// Only forwards the tap to closePopup subscribers and does not close the page itself.
        /// </summary>
        private void PopupPage_BackgroundClicked(object sender, EventArgs e)
        {
            closePopup?.Invoke(sender, e);
        }

        /// <summary>
        /// The button's ClassId picks the unit: "1" day, "2" month, "3" year, "4" hour, "5" minute,
        /// and anything else seconds. DateTime arithmetic clamps and carries, so adding one month
        /// to 31/1/2020 gives 29/2/2020.
        /// </summary>
        private async void ChangeValues(string steppertype, int value)
        {
            DependencyService.Get<IActivityIndicator>().ShowLoadingPage("Loading...");

            // The short delay yields to the UI thread so the loading page can appear before the
            // blocking API call.
            await Task.Delay(50);

            DateTime datestr = new DateTime(Convert.ToInt16(bd.Year), Convert.ToInt16(bd.Month), Convert.ToInt16(bd.Date), Convert.ToInt16(bd.Hour), Convert.ToInt16(bd.Minutes), Convert.ToInt16(bd.Seconds));
            // Keeps the original moment so the record can be rolled back if the reply cannot be
            // parsed.
            DateTime prev = datestr;
            switch (steppertype)
            {
                case "1":
                    datestr = datestr.AddDays(value);
                    break;
                case "2":
                    datestr = datestr.AddMonths(value);
                    break;
                case "3":
                    datestr = datestr.AddYears(value);
                    break;
                case "4":
                    datestr = datestr.AddHours(value);
                    break;
                case "5":
                    datestr = datestr.AddMinutes(value);
                    break;
                default:
                    datestr = datestr.AddSeconds(value);
                    break;
            }
            setBdDate(datestr);

            // The record is serialized after setBdDate, so the request carries the shifted date.
            // The same JSON is saved to the app properties only on success.
            string jsondata = JsonConvert.SerializeObject(bd);
            string url = clsApi.PostApijson("Horo/getbasicval" , jsondata, "https://api.example/");
            try
            {
                // The call's return value is treated as a JSON object whose values are themselves
                // JSON strings, and each one is deserialized separately.
                Dictionary<string, string> dic = JsonConvert.DeserializeObject<Dictionary<string, string>>(url);
                double[] dpp = JsonConvert.DeserializeObject<double[]>(dic["ppraw"]);

                List<Dictionary<string, string>> newppos = astro.getpp(dpp,true);
                List<Dictionary<string, string>> newchart = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(dic["lagnachartdetailed"]);
                double[] newppF2 = JsonConvert.DeserializeObject<double[]>(dic["ppF2"]);
                int[,] newvarga = JsonConvert.DeserializeObject<int[,]>(dic["varga"]);
                int newtithi = Convert.ToInt32(dic["Tithi"]);
                // Local copies and the shared clsAstroCalc fields are replaced only after every
                // field has been read, so a missing key leaves the earlier state in place.
                ppos = newppos;
                lstchart = newchart;

                clsAstroCalc.pp = JsonConvert.DeserializeObject<double[]>(dic["ppraw"]);
                clsAstroCalc.ppF2 = newppF2;
                clsAstroCalc.varga = newvarga;
                clsAstroCalc.lagnachart = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(dic["lagnachartdetailed"]);
                clsAstroCalc.currentBirthdta = bd;
                clsAstroCalc.Tithi = newtithi;

                Application.Current.Properties["bd"] = jsondata;

                addControls();
                // Raised after the rebuild so that subscribers can refresh from the updated
                // clsAstroCalc values.
                changedata?.Invoke(new object(), new EventArgs());
            }
            catch (Exception ex)
            {
                // Rolls bd back to its previous date and time so that it matches the charts still
                // on screen.
                setBdDate(prev);
                DependencyService.Get<IActivityIndicator>().HideLoadingPage();
                await DisplayAlert("Error", "Unable to update the chart. Please try again.", "OK");
                return;
            }

            DependencyService.Get<IActivityIndicator>().HideLoadingPage();
        }

        private async void PanGestureRecognizer_PanUpdated(object sender, PanUpdatedEventArgs e)
        {
            switch (e.StatusType)
            {
                case GestureStatus.Running:
                    if (e.TotalY > 0)
                    { 
                        // Only downward drags move the frame and update Verticaltransition. Upward
                        // movement is ignored.
                        await RecordPlayFrame.TranslateTo(0, e.TotalY, 250, null);
                        Verticaltransition = e.TotalY;
                    }                        break;
                case GestureStatus.Completed:
                    // A drag longer than 75 slides the frame to 200 and pops the top popup, but
                    // only if the popup stack is not empty.
                    if (Verticaltransition > 75)
                    {
                        await RecordPlayFrame.TranslateTo(0, 200, 100, null);
                        if (PopupNavigation.Instance.PopupStack.Any())
                        {
                            await PopupNavigation.Instance.PopAsync(true);
                            
                        }
                    }
                    else
                    {
                        
                        // A shorter drag moves the frame to the TotalY reported with the completed
                        // gesture.
                        await RecordPlayFrame.TranslateTo(0, e.TotalY, 250, null);
                    }

                    break;
            }
        }

        
    }
}
