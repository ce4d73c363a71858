/*
 * Shows a live clock, the current panchang and two-day predictions for a stored place, and, when a
 * saved user profile exists, that user's birth summary, lagna chart, dasha view and planet
 * positions. OnAppearing loads the place from preferences, creating and saving a default the first
 * time. On the first appearance only, it either calls UpdateUserDetails, which sets bd and then
 * calls getDailyPredictionres, or calls getDailyPredictionres directly. The bd field is the shared
 * state: once set, the prediction request sends the birth date instead of today's date. The
 * loading overlay is shown by OnAppearing or the refresh button and hidden by both paths.
 */
using birthData.AstroClasses;
using birthData.ContentViews;
using birthData.Gen_Classes;
using birthData.Interfaces;
using birthData.Models;
using birthData.Popups;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.Xaml;
using Application = Xamarin.Forms.Application;

namespace birthData.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SwipePageDetail : ContentPage
    {
        /// <summary>
        /// Raised by OnBackButtonPressed, which leaves it to the subscriber to decide what back
        /// does.
        /// </summary>
        public event EventHandler backpress;
        /// <summary>
        /// Returned by UpdatetimeLabel, so setting it false stops the repeating timer at its next
        /// tick.
        /// </summary>
        bool playtimer { get; set; }
        /// <summary>
        /// Name tables loaded in the constructor; code indexes them with 1-based numbers minus one.
        /// </summary>
        private string[] arrpl;
        private string[] arrRashi;
        private string[] arrNak;
        /// <summary>
        /// Reloaded on every appearance and used by both the prediction request and the place
        /// label.
        /// </summary>
        private placeList place;
        /// <summary>
        /// Stays null until UpdateUserDetails reads a saved profile.
        /// </summary>
        private birthdata bd;
        /// <summary>
        /// Guards the one-time loading so that later appearances do not fetch again.
        /// </summary>
        private bool appear;
        public SwipePageDetail()
        {
            InitializeComponent();
            arrpl = clsAstroCalc.getPlanetNames();
            arrRashi = clsAstroCalc.getRashiNames();
            arrNak = clsAstroCalc.getNakNamesFull();

        }
        /// <summary>
        /// Fills the heading labels from fixed positions 0 to 3 of arrpl and from language strings.
        /// </summary>
        void loadPageLables()
        {

            this.lblAsch.Text = arrpl[0];
            this.lblSunh.Text = arrpl[1];
            this.lblMooh.Text = arrpl[2];
            this.lblUAsch.Text = arrpl[0];
            this.lblUSunh.Text = arrpl[1];
            this.lblUMooh.Text = arrpl[2];
            this.lblUMarh.Text = arrpl[3];
            this.lbltih.Text = clsLanguage.getLanguageString("Tithi");
            this.lblVarh.Text = clsLanguage.getLanguageString("Vaar");
            this.lblNakh.Text = clsLanguage.getLanguageString("Nakshatra");
            this.lblYogh.Text = clsLanguage.getLanguageString("Yoga");
            this.lblKaranh.Text = clsLanguage.getLanguageString("Karan");
            this.lblUBnoh.Text = clsLanguage.getLanguageString("Birth No.");
            this.lblULnoh.Text = clsLanguage.getLanguageString("Life No.");
            this.lblUTith.Text = clsLanguage.getLanguageString("Tithi");
            this.lblUNakh.Text = clsLanguage.getLanguageString("Nakshatra");

        }
        protected override async void OnAppearing()
        {
            playtimer = true;
            // A one-tick interval makes the callback fire as often as the platform timer allows;
            // it keeps running until playtimer is false.
            Device.StartTimer(TimeSpan.FromTicks(1), UpdatetimeLabel);
            DependencyService.Get<IActivityIndicator>().ShowLoadingPage("Loading...");

            // Any exception here is swallowed, and the finally block still removes the overlay.
            try
            {

                // Reads and parses the preference off the UI thread.
                await Task.Run(() =>
                {
                    // Reuses the stored place; otherwise the default is saved so that later
                    // appearances read the same place.
                    if (Preferences.ContainsKey("SwipeDefaultPlace"))
                        place = JsonConvert.DeserializeObject<placeList>(Preferences.Get("SwipeDefaultPlace", ""));
                    else
                    {
                        place = clsGen.GetDefaultPlace();
                        Preferences.Set("SwipeDefaultPlace", JsonConvert.SerializeObject(place));
                    }
                });
                loadPageLables();
                // Rebuilt on each appearance, so the label shows whatever place is currently
                // stored.
                this.lblPlace.Text = place.placename + ", " + place.cityname + ", " + place.country;
                // Later appearances skip this block and do not refetch, even if the stored place
                // changed; only the refresh button requests again.
                if (appear == false)
                {
                    if (Preferences.ContainsKey("UserProfileValues"))
                        UpdateUserDetails();
                    else
                    {
                        // With no profile, bd is null, so the request carries today's date in both
                        // parts.
                        this.getDailyPredictionres();
                        imgEditPlace.Source = "addprofile.png";
                        this.stkuserProfile.IsVisible = false;
                    }
                    appear = true;
                }
            }
            catch (Exception)
            {

            }
            finally { DependencyService.Get<IActivityIndicator>().HideLoadingPage(); }
        }
        /// <summary>
        /// Builds the request, posts it on a worker thread and fills the panchang and prediction
        /// labels. Because it is async void, callers do not wait for it.
        /// </summary>
        public async void getDailyPredictionres()
        {
            DateTime d = DateTime.Now;
            bdshort bds = new bdshort();
            // The short record carries the birth date when a profile is loaded, otherwise today's
            // date.
            if (bd != null)
            {
                bds.Date = bd.Date;
                bds.Month = bd.Month;
                bds.Year = bd.Year;
            }
            else
            {
                bds.Date = d.Day.ToString();
                bds.Month = d.Month.ToString();
                bds.Year = d.Year.ToString();
            }


            // Describes the current moment at the stored place; latitude and longitude are string
            // concatenations of a value field and a sign field.
            birthdata d1 = new birthdata{Date = d.Day.ToString(),Month = d.Month.ToString(),Year = d.Year.ToString(),Seconds = d.Second.ToString(),
                Minutes = d.Minute.ToString(),Hour = d.Hour.ToString(),Lattitude = place.latitude+place.latsign,Longitude = place.longitude+place.longsign,
                    TimeZone = place.Timezone,WarTimeHour = place.wtHour,WarTimeMin = place.wtMinute,MyAPIKey=clsApi.MyAPIKey};

            // Each item is already JSON text, and the list is serialized again, so the body is a
            // JSON array of JSON strings.
            List<string> dat = new List<string> {
                JsonConvert.SerializeObject(d1), JsonConvert.SerializeObject(bds), JsonConvert.SerializeObject(d) };
            string rt = JsonConvert.SerializeObject(dat);


            try
            {
                // The language is sent as the integer value of the DefaultLanguage enum.
                string resp = await Task.Run(() => clsApi.webResponsePost(rt, "https://api.example/Common/getPanchangandPrediciton?lang=" + ((int)clsAppSettings.DefaultLanguage).ToString()));
                Dictionary<string, string> data = JsonConvert.DeserializeObject<Dictionary<string, string>
                        >(resp);

                // DailyPrediction is itself JSON array text; element 0 is shown for today and
                // element 3 for tomorrow.
                string[] arrpred = JsonConvert.DeserializeObject<string[]>(data["DailyPrediction"]);
                lbltoday.Text = clsLanguage.getLanguageString("Today") + " " + d.ToString("dd-MMM-yyyy") + " " + clsLanguage.getLanguageString("for You");
                lbltom.Text = clsLanguage.getLanguageString("Tommorrow") + " " + d.AddDays(1).ToString("dd-MMM-yyyy") + " " + clsLanguage.getLanguageString("for You");
                // Splitting on '.' puts one sentence per line: "Good day. Rest." gives "Good day",
                // " Rest" and "", so the text ends with a newline.
                string[] arr2 = arrpred[0].Split('.');
                string[] arrtom = arrpred[3].Split('.');
                lblTodayPred.Text = string.Join("\n", arr2);
                lblTomPred.Text = string.Join("\n", arrtom);
                // Raw angles; indices 1, 2 and 3 are shown as ascendant, sun and moon.
                double[] ip = JsonConvert.DeserializeObject<double[]>(data["ppraw"]);

                string strtithi = clsLanguage.getLanguageString(data["C_TithiName"]) + " (" + data["C_Tithi"] + ")";
                string strvaar = data["C_Vaar"];
                string strNakshatra = data["C_Nakshatra"];
                string strkaran = data["C_Karan"];
                string stryog = data["C_Yog"];
                string strpaksh = data["C_Paksh"];
                string strMaaas = data["C_Maas"];

                double ascang = ip[1];
                double surang = ip[2];
                double moonang = ip[3];

                // GetRashiNum returns a 1-based sign number, so 1 is subtracted to index arrRashi.
                string strasc = arrRashi[clsAstroCalc.GetRashiNum(ascang) - 1] + " " + clsAstroCalc.toDegMt(ascang, 0);
                string strsur = arrRashi[clsAstroCalc.GetRashiNum(surang) - 1] + " " + clsAstroCalc.toDegMt(surang, 0);
                string strMoon = arrRashi[clsAstroCalc.GetRashiNum(moonang) - 1] + " " + clsAstroCalc.toDegMt(moonang, 0);


                lblAscR.Text = strasc;
                lblSunR.Text = strsur;
                lblMooR.Text = strMoon;
                lbltithiR.Text = strtithi;
                lblVarR.Text = strvaar;
                // The nakshatra arrives as numeric text; for example "1" selects arrNak[0].
                lblNakR.Text = arrNak[Convert.ToInt32(strNakshatra) - 1];
                lblKaranR.Text = strkaran;
                lblYogR.Text = stryog;
            }
            catch (Exception)
            {

            }


            // Hides the overlay whether the request succeeded or failed, which also ends the
            // refresh button's overlay.
            DependencyService.Get<IActivityIndicator>().HideLoadingPage();
        }
        /// <summary>
        /// Reads the saved profile, a dictionary whose values are themselves JSON strings, and
        /// rebuilds the user panels.
        /// </summary>
        private void UpdateUserDetails()
        {
            string json = (Preferences.Get("UserProfileValues", ""));
            clsAstroCalc ac = new clsAstroCalc();
            Dictionary<string, string> dic = JsonConvert.DeserializeObject<Dictionary
                    <string, string>>(json);

            // bd must be set before the next call so that the request uses the birth date.
            this.bd = JsonConvert.DeserializeObject<birthdata>(dic["bd"]);

            // This call is not awaited; the rest of this method runs while the request is in
            // flight.
            getDailyPredictionres();
            imgEditPlace.Source = "editicon.png";

            this.lblUdatetime.Text = bd.Name + "  " + bd.Date + "-" + bd.Month + "-" + bd.Year + "  " + bd.Hour + ":" + bd.Minutes + ":" + bd.Seconds + " Hrs";

            this.lblUPlace.Text = bd.Place + ", " + bd.City + ", " + bd.Country;

            double[] pp = JsonConvert.DeserializeObject<double[]>(dic["ppraw"]);
            double[] ppone = JsonConvert.DeserializeObject<double[]>(dic["ppF2"]);

            // The varga grid is parsed as a 2D int array and passed on to DashaViewShort.
            int[,] paksh = JsonConvert.DeserializeObject<int[,]>(dic["varga"]);

            List<Dictionary<string, string>> lgn = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(dic["lagnachartdetailed"]);

            int ttno = Convert.ToInt32(dic["Tithi"]);
            string ttnm = dic["TithiName"];

            this.lblUTitR.Text = ttnm + "(" + ttno.ToString() + ")";
            lblUBnoR.Text = clsNumerology.getSingleDigitNo(Convert.ToInt32(bd.Date)).ToString();
            // Date, Month and Year are joined as strings before conversion: "5" + "12" + "1990"
            // gives 5121990, which is then passed to getSingleDigitNo.
            lblULnoR.Text = clsNumerology.getSingleDigitNo(Convert.ToInt32(bd.Date + bd.Month + bd.Year)).ToString();
            lblUNakR.Text = arrNak[Convert.ToInt32(dic["Nakshatra"]) - 1];
            PlanetPositions pp1 = new PlanetPositions(ac.getpp(pp, true), clsLanguage.getLanguageString("Planets Position At Birth"), true);
            pp1.lblName.TextColor = Color.White;
            pp1.lblSignificators.TextColor = Color.White;
            // The lagna rashi is taken from the first chart row plus one; the chart is requested
            // at 200 by 200.
            NorthChartSudarshan n = new NorthChartSudarshan(lgn, Convert.ToInt32(lgn[0]["Rashi"]) + 1, clsLanguage.getLanguageString("Lagna Chart"), false, 200, 200, clsGen.Tooltype.lagnachart, true, true);
            n.lblHeading.TextColor = Color.White;
            n.lblHeading.FontSize = 14;
            // Fills lblU1R to lblU4R from pp[1] to pp[4], looked up by name, so the XAML must
            // declare those four names.
            for (int i = 1; i < 5; i++)
            {
                int rno = clsAstroCalc.GetRashiNum(pp[i]);
                string str = clsAstroCalc.toDegMt(pp[i], 0);
                ((Label)this.FindByName("lblU" + i.ToString() + "R")).Text = arrRashi[rno - 1] + "  " + str;
            }

            // Each panel is cleared before it is filled, so repeated calls replace the old views
            // instead of stacking them.
            stkChart.Children.Clear();
            var l = new Label();
            l.Text = bd.Name + "\n" + bd.Date + "-" + bd.Month + "-" + bd.Year + "  " + bd.Hour + ":" + bd.Minutes + ":" + bd.Seconds + " Hrs" +
            	"\n" + bd.Place + ", " + bd.City + ", " + bd.Country;

            l.TextColor = Color.White;
            l.WidthRequest = n.Width;
            stkChart.Children.Add(l);
            stkChart.Children.Add(n);

            stkDasha.Children.Clear();
            var c = new DashaViewShort(bd, pp, ppone, paksh, lgn);
            c.tb.TextColor = Color.White;
            stkDasha.Children.Add(c);
            stkPP.Children.Clear();
            stkPP.Children.Add(pp1);
        }

        protected override void OnDisappearing()
        {
            playtimer = false;
        }
        /// <summary>
        /// Timer callback: captures the time, sets the label through the dispatcher and returns
        /// playtimer to keep or stop the timer.
        /// </summary>
        private bool UpdatetimeLabel()
        {

            DateTime d = DateTime.Now;
            this.Dispatcher.BeginInvokeOnMainThread(() =>
            {
                lbldatetime.Text = d.ToString("dd-MMM-yyyy ddd HH:mm:ss") + " Hrs";
            });
            return playtimer;

        }

        /// <summary>
        /// Shows the overlay and yields for 30 ms before requesting; getDailyPredictionres hides
        /// the overlay when it finishes.
        /// </summary>
        private async void imgref_Clicked(object sender, EventArgs e)
        {
            DependencyService.Get<IActivityIndicator>().ShowLoadingPage("Loading...");
            await Task.Delay(30);
            getDailyPredictionres();
        }

        private void ImageButton_Clicked(object sender, EventArgs e)
        {
            // Opens place search with SavingType 5; this page rereads the stored place on its next
            // appearance.
            Navigation.PushAsync(new searchplace { SavingType = 5 });
        }

        /// <summary>
        /// Opens PopupBD with argument 8; only an "Ok" result with a saved profile reloads and
        /// reveals the user sections.
        /// </summary>
        private async void imgEditPlace_Clicked(object sender, EventArgs e)
        {
            var p = new PopupBD(8);
            await PopupNavigation.Instance.PushAsync(p);
            if (await p.PopupClosedTask == "Ok")
                if (Preferences.ContainsKey("UserProfileValues"))
                {
                    UpdateUserDetails();
                    this.stkuserProfile.IsVisible = true;
                    this.gridTop.IsVisible = true;
                }

        }

        /// <summary>
        /// Returning true suppresses the default back navigation; subscribers receive a new object
        /// as the sender.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (backpress != null)
                backpress(new object(), new EventArgs());
            return true;
        }
    }
}
