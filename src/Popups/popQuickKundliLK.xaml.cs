/*
 * Shows a popup with a Lagna chart, a Moon chart and a planet-position table, built from the birth
 * data, chart and planet positions held in static fields of clsAstroCalc, and lets the user step
 * the birth date or time up or down. Each step rebuilds a DateTime from the string fields of bd,
 * shifts one unit, posts bd to the remote API and, when the reply parses, replaces the local lists
 * and the clsAstroCalc statics before addControls redraws every grid. A background tap raises
 * closePopup, and dragging the frame down past 75 units slides it off and pops the top popup.
 */
using birthData.AstroClasses;
using birthData.ContentViews;
using birthData.Gen_Classes;
using birthData.Interfaces;
using birthData.Models;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class popQuickKundliLK : Rg.Plugins.Popup.Pages.PopupPage
    {
        public double Verticaltransition { get; private set; }
        /// <summary>
        /// Lagna chart rows keyed by "Rashi" and "Planets"; addControls uses it for both charts.
        /// </summary>
        List<Dictionary<string, string>> lstchart;
        List<Dictionary<string, string>> ppos;
        /// <summary>
        /// Raised on a background tap so the page that opened the popup decides how to close it.
        /// </summary>
        public EventHandler closePopup;
        clsAstroCalc astro = new clsAstroCalc();
        NorthChart1 chart;
        PlanetPositions pp;
        birthdata bd;
        public popQuickKundliLK()
        {
            InitializeComponent();
            bd = clsAstroCalc.currentBirthdta;
            lstchart = clsAstroCalc.lagnachart;
            // The raw positions are turned into display rows by getpp before they reach the
            // PlanetPositions view.
            ppos = astro.getpp(clsAstroCalc.pp, true);
            addControls();

        }
        void addControls()
        {
            lblname.Text = bd.Name+ " " + bd.Date + "/"+bd.Month+"/"+bd.Year+" "+ bd.Hour+":"+bd.Minutes+":"+bd.Seconds+" Hrs";
            lblplace.Text = bd.Place + " "+ bd.Country+" "+bd.Lattitude+"  "+ bd.Longitude+"  "+bd.TimeZone;
            string language = clsLanguage.getLanguageString("Lal Kitab") + " ";
            string s1 = language + clsLanguage.getLanguageString("Lagna Chart");
            string s2 = language + clsLanguage.getLanguageString("Moon Chart");
            string s3 = clsLanguage.getLanguageString("Planet Positions");
            gridLagnaChart.Children.Clear();
            gridMoonChart.Children.Clear();
            if (clsAppSettings.ChartStyle == chartstyle.North)
            {
                // The first row's Rashi is the ascendant sign, and the North chart is given it
                // plus one.
                int l = Convert.ToInt32(lstchart[0]["Rashi"]);
                chart = new NorthChart1(lstchart, l + 1, s1, false, 0, 0, clsGen.Tooltype.lagnachart,false,true);
                // The row whose Planets value is "2" is taken as the Moon row; if no row matches,
                // FirstOrDefault returns null and the indexer throws.
                int moonRashi = Convert.ToInt32(lstchart.Where(x => x["Planets"] == "2").FirstOrDefault()["Rashi"]);
                // Offset that turns the Lagna chart into a Moon chart. For example, with l = 5 and
                // moonRashi = 9, y = -4.
                int y = l - moonRashi;
                // Each row is copied so that rewriting Rashi below leaves lstchart untouched.
                List<Dictionary<string, string>> moonchart = lstchart.Select(x => new Dictionary<string, string>(x)).ToList();
                foreach (Dictionary<string,string> item in moonchart)
                {
                    // Continuing the example, the Moon row becomes 9 - 4 - 1 = 4, which is l - 1,
                    // and a row with Rashi 2 becomes -3.
                    int rashi = Convert.ToInt32(item["Rashi"]) + y - 1; 
                    // Wraps by a single 12 in either direction, so -3 becomes 9.
                    if (rashi >= 12)
                    {
                        rashi = rashi - 12;
                    }
                    else if (rashi < 0)
                    {
                        rashi = rashi + 12;
                    }
                    item["Rashi"] = rashi.ToString();
                }
                NorthChart1 chart1 = new NorthChart1(moonchart, 0, s2, false, 0, 0, clsGen.Tooltype.lagnachart,false,true);
                gridLagnaChart.Children.Add(chart);
                gridMoonChart.Children.Add(chart1);
                chart1.setRashiNo(1);
                chart.setRashiNo(1);
            }
            else if (clsAppSettings.ChartStyle == chartstyle.South)
            {
                gridLagnaChart.Children.Add(new SouthChart(lstchart, s1, clsGen.Tooltype.lagnachart,false));
                // The South style draws both charts from the same unshifted lstchart and differs
                // only in the tool type.
                gridMoonChart.Children.Add(new SouthChart(lstchart, s2, clsGen.Tooltype.moonchart,false));
            }
            pp = new PlanetPositions(ppos, s3, false);
            gridPlanetPos.Children.Clear();
            gridPlanetPos.Children.Add(pp);
        }
        private void btnAddSub_Clicked(object sender, EventArgs e)
        {
            Button b = (Button)sender;
            // Any button text other than "-" counts as +1.
            int t = b.Text == "-" ? -1 : 1;
            // ClassId picks the date or time unit that ChangeValues shifts.
            ChangeValues(b.ClassId, t);
        }
        private async void ChangeValues(string steppertype, int value)
        {
            DependencyService.Get<IActivityIndicator>().ShowLoadingPage("Loading...");
            // The short await yields so the loading page can appear before the rebuild and the API
            // call run.
            await Task.Delay(50);
            DateTime d = new DateTime(Convert.ToInt16(bd.Year), Convert.ToInt16(bd.Month), Convert.ToInt16(bd.Date), Convert.ToInt16(bd.Hour), Convert.ToInt16(bd.Minutes), Convert.ToInt16(bd.Seconds));
            // Kept so bd can be restored if the reply cannot be used.
            DateTime prev = d;
            switch (steppertype)
            {
                case "1":
                    d = d.AddDays(value);
                    break;
                case "2":
                    // AddMonths clamps the day, so 31 Jan plus one month gives the last day of
                    // February.
                    d = d.AddMonths(value);
                    break;
                case "3":
                    d = d.AddYears(value);
                    break;
                case "4":
                    d = d.AddHours(value);
                    break;
                case "5":
                    d = d.AddMinutes(value);
                    break;
                default:
                    // Any ClassId other than "1" to "5" shifts seconds.
                    d = d.AddSeconds(value);
                    break;
            }
            // bd must hold the new date before it is serialized for the request.
            setBdDate(d);
            string response = clsApi.PostApijson("Horo/getbasicval", JsonConvert.SerializeObject(bd), "https://api.example/");
            try
            {
                // Every field is parsed into locals first, so a bad reply throws before ppos,
                // lstchart or any clsAstroCalc static is replaced.
                Dictionary<string, string> apiresult = JsonConvert.DeserializeObject<Dictionary<string, string>>(response);
                double[] pposraw = JsonConvert.DeserializeObject<double[]>(apiresult["ppraw"]);
                List<Dictionary<string, string>> newppos = astro.getpp(pposraw, true);
                List<Dictionary<string, string>> newchart = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(apiresult["lagnachartdetailed"]);
                double[] newppF2 = JsonConvert.DeserializeObject<double[]>(apiresult["ppF2"]);
                int[,] newvarga = JsonConvert.DeserializeObject<int[,]>(apiresult["varga"]);
                int newtithi = Convert.ToInt32(apiresult["Tithi"]);
                ppos = newppos;
                lstchart = newchart;
                clsAstroCalc.pp = JsonConvert.DeserializeObject<double[]>(apiresult["ppraw"]);
                clsAstroCalc.ppF2 = newppF2;
                clsAstroCalc.varga = newvarga;
                clsAstroCalc.lagnachart = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(apiresult["lagnachartdetailed"]);
                clsAstroCalc.currentBirthdta = bd;
                clsAstroCalc.Tithi = newtithi;
                // Redraws from the new lists, so the labels, both charts and the table show the
                // shifted date.
                addControls();
            }
            catch (Exception)
            {
                // Puts the old date back into bd so the labels and later steps match the charts
                // still on screen.
                setBdDate(prev);
                DependencyService.Get<IActivityIndicator>().HideLoadingPage();
                await DisplayAlert("Error", "Unable to update the chart. Please try again.", "OK");
                return;
            }
            DependencyService.Get<IActivityIndicator>().HideLoadingPage();
        }
        /// <summary>
        /// Stores each component as an unpadded string, for example 5 rather than 05, which
        /// ChangeValues parses back on the next step.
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
        private void PopupPage_BackgroundClicked(object sender, EventArgs e)
        {
            closePopup?.Invoke(sender, e);
        }
        private async void PanGestureRecognizer_PanUpdated(object sender, PanUpdatedEventArgs e)
        {
            switch (e.StatusType)
            {
                case GestureStatus.Running:
                    // TotalY grows as the finger moves down, so upward drags leave the frame in
                    // place.
                    if (e.TotalY > 0)//Check if we are panning down
                    {
                        await RecordPlayFrame.TranslateTo(0, e.TotalY, 250);//Translate (move) the frame with the user pan
                        // Remembered for the Completed case, whose own TotalY is not used to
                        // decide the dismissal.
                        Verticaltransition = e.TotalY;
                    }
                    break;
                case GestureStatus.Completed:
                    // A drag of more than 75 units dismisses the popup; anything shorter returns
                    // the frame.
                    if (Verticaltransition > 75)
                    {
                        await RecordPlayFrame.TranslateTo(0, 200, 100);//If user pan down and we should remove the popup, translate it out of the screen and later close
                        // Pops only when a popup is on the stack, since PopAsync on an empty stack
                        // would fail.
                        if (PopupNavigation.Instance.PopupStack.Any())
                        {
                            await PopupNavigation.Instance.PopAsync();
                        }
                    }
                    else
                    {
                        await RecordPlayFrame.TranslateTo(0, e.TotalY, 250);
                    }
                    break;
            }
        }
    }
}
