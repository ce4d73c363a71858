/*
 * Loads the current birth data, posts it to the match API and parses the reply as a list of
 * groups, each a list of string dictionaries. From that reply the page draws Lagna and Moon charts
 * in the configured chart style and shows the Manglik text for each chart. It keeps the prediction
 * lines for the Show button and stores the parihar text in application properties. Loading runs on
 * appearing until one load succeeds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using birthData.AstroClasses;
using birthData.ContentViews;
using birthData.Gen_Classes;
using birthData.Interfaces;
using birthData.Models;
using birthData.Pages.Predictions;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgManglikDosh : ContentPage
    {
        /// <summary>
        /// Set true only after setData completes without an exception, so after a failure the next
        /// appearance tries again.
        /// </summary>
        public bool appear = false;
        /// <summary>
        /// Parsed from the Prediction entry, or null when that entry is absent, and passed to
        /// manglikPrediction.
        /// </summary>
        string[] prediciontext;
        public pgManglikDosh()
        {
            InitializeComponent();
            clsGen.CurrentPage = "pgManglikDosh";

            lblmanglikDetails.Text = clsLanguage.getLanguageString("Details & Remedies");
            manglikPred.Text = clsLanguage.getLanguageString(" Show");
        }
        protected override void OnAppearing()
        {
            if (appear == false)
            {
                setData();
                // Runs after setData whether it succeeded or showed its error alert.
                DependencyService.Get<IActivityIndicator>().HideLoadingPage();
            }
        }
        public void setData()
        {
            try
            {
                birthdata bd = clsGen.getCurrnetbirthdata();

                var result1 = getResult(bd);

                // Groups 3 and 4 are read below; a missing group, entry or key throws and lands in
                // the catch.
                var rootObject = JsonConvert.DeserializeObject<List<List<Dictionary<string, string>>>>(result1);

               
                string title = clsLanguage.getLanguageString("Lagna Chart");
                string title1 =clsLanguage.getLanguageString("Moon Chart");
                gridChartL.Children.Clear();
                gridChartM.Children.Clear();

                var planets = clsAstroCalc.lagnachart;
                // The Rashi value of the first entry plus one; for example "4" gives 5.
                int startindex = Convert.ToInt32(planets[0]["Rashi"]) + 1;
                // Uses the entry whose Planets value is "2"; if none exists, FirstOrDefault gives
                // null and the indexer throws into the catch.
                int startindex1 = Convert.ToInt32(planets.FirstOrDefault(x => x["Planets"] == "2")["Rashi"]) + 1;

                // For any other chart style neither branch adds a chart, so both grids stay empty.
                if (clsAppSettings.ChartStyle == chartstyle.North)
                {
                    gridChartL.Children.Add(new NorthChart1(planets, startindex, title, false,
                        300, 300, clsGen.Tooltype.lagnachart, false, false));
                    gridChartM.Children.Add(new NorthChart1(planets, startindex1, title1, false,
                        300, 300, clsGen.Tooltype.lagnachart, false, false));

                }
                else if (clsAppSettings.ChartStyle == chartstyle.South)
                {

                    gridChartL.Children.Add(new SouthChart(planets, title, clsGen.Tooltype.lagnachart, false));
                    gridChartM.Children.Add(new SouthChart(planets, title1, clsGen.Tooltype.moonchart, false));

                }
                else if (clsAppSettings.ChartStyle == chartstyle.Bangla)
                {

                    gridChartL.Children.Add(new BanglaChart(planets, title, clsGen.Tooltype.lagnachart));
                    gridChartM.Children.Add(new BanglaChart(planets, title1, clsGen.Tooltype.moonchart));
                }

                // The chart, position and result strings are each translated and then joined with
                // newlines.
                LagnaManglik.Text = clsLanguage.getLanguageString(rootObject[3][0]["chart"]) +
                        "\n" + clsLanguage.getLanguageString(rootObject[3][0]["Position"]) + "\n" + clsLanguage.getLanguageString(rootObject[3][0]["Result"]);

                MoonManglik.Text = clsLanguage.getLanguageString(rootObject[4][0]["chart"]) +"\n" + clsLanguage.getLanguageString(rootObject[4][0]["Position"]) + "\n" + clsLanguage.getLanguageString(rootObject[4][0]["Result"]);

                // The Prediction value is itself a JSON string array; without it both the button
                // and the details label are hidden.
                if (rootObject[3][0].ContainsKey("Prediction"))
                {
                    manglikPred.IsVisible = true;
                    prediciontext = JsonConvert.DeserializeObject<string[]>(rootObject[3][0]["Prediction"]);
                }
                else
                {
                    manglikPred.IsVisible = false;
                    lblmanglikDetails.IsVisible = false;
                    prediciontext = null;
                }

                // Taken from the second dictionary of group 3 and kept under the "Parihar" key in
                // the app-wide Properties dictionary.
                string parihar = rootObject[3][1]["parihar"];

                Application.Current.Properties["Parihar"] = parihar;
            }
            catch (Exception)
            {
                // Returns before appear is set, leaving the page to reload on its next appearance.
                DisplayAlert(clsGen.appname, "Unable to load data", "Ok");
                return;

            }
            appear = true;
        }

        string getResult(birthdata bd)
        {
            // The birth data goes in the request body; language and shortname are sent as enum
            // integers and the planet setting as a bool string.
            var cur_bd = JsonConvert.SerializeObject(bd);
            var result = clsApi.PostApijson("match/getMatchpp?lang=" + ((int)clsAppSettings.DefaultLanguage).ToString() +
            "&shortname=" + ((int)clsAppSettings.plShortname).ToString() + "&showuranepplu="+clsAppSettings.ShowAllPlanets.ToString()+"&blnretnum=true",
                cur_bd,
                "http://astro.example/");

            return result;
        }

        private void manglikPred_Clicked(object sender, EventArgs e)
        {
            // Checks the network flag before opening the prediction page.
            if (!clsGen.NetConnected)//network not working ignore the Api
            {
                DisplayAlert(clsGen.appname, "Internet Required", "Ok");
                return;
            }

            Navigation.PushAsync(new manglikPrediction(prediciontext));

        }

       async private void btnAsknow_Clicked(object sender, EventArgs e)
        {
            // Logged-in users go to AskQuestions and everyone else goes to loginuser with false.
            if (clsGen.isUserLogin)
            {
                await Application.Current.MainPage.Navigation.PushAsync(new AskQuestions());
            }
            else
            {
                Application.Current.MainPage.Navigation.PushAsync(new loginuser(false));
            }
        }
    }
}
