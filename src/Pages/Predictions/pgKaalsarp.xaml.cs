/*
 * Shows the dosh result that clsPredictions.getKaalSarp returns for the current planet positions.
 * setData reads a dictionary of strings, some of them JSON, and fills the prediction, dosh text
 * and a nine-row planet table from it. It also draws the lagna chart in the style set in app
 * settings. The appear flag makes OnAppearing load data only once per page instance, and a button
 * sends logged-in users to AskQuestions and others to the login page.
 */
using System;
using System.Collections.Generic;
using birthData.AstroClasses;
using birthData.Gen_Classes;
using birthData.Models;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages.Predictions
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgKaalsarp : ContentPage
    {
        public bool appear = false;
        ContentViews.NorthChart1 lagnachart;
        public pgKaalsarp()
        {
            InitializeComponent();

            clsGen.CurrentPage = "pgKaalsarp";
        }

        protected override void OnAppearing()
        {
            if (!appear)
            {
                setData();
            }
        }
        public void setData()
        {
            string[] planetname = clsAstroCalc.getPlanetNames();
            string[] rashiname = clsAstroCalc.getRashiNames();
            clsGen.startindicator();
            try
            {
                clsPredictions cs = new clsPredictions();
                Dictionary<string, string> dictKaalsarp = cs.getKaalSarp(clsAstroCalc.pp);
                // PlanetPosition must hold a two-dimensional array of at least nine rows and four
                // columns: a rashi index, a planet index, then two display strings; the indices
                // select names from the arrays read above.
                string[,] arrKaalsarp = JsonConvert.DeserializeObject<string[,]>(dictKaalsarp["PlanetPosition"]);
                if (dictKaalsarp.ContainsKey("Prediction"))
                {
                    string[] arrKaalsarpPred = JsonConvert.DeserializeObject<string[]>(dictKaalsarp["Prediction"]);
                    // Only the second element of the prediction array is shown.
                    lblPrediction.Text = arrKaalsarpPred[1];
                }
                else
                {
                    lblPrediction.IsVisible = false;
                }
                lbldosh.Text = dictKaalsarp["Dosh"];
                tbKaalSarpgrid.Text = dictKaalsarp["DoshGridHeading"];
                var lcName = clsLanguage.getLanguageString("Lagna Chart");
                // Clearing first stops a repeated call from stacking a second chart; a chart style
                // other than the three handled below leaves the grid empty.
                gridLagnaChart.Children.Clear();
                if (clsAppSettings.ChartStyle == 0)
                {
                    // The sign passed is the first lagnachart entry's Rashi plus one, so a stored
                    // 3 is passed as 4.
                    lagnachart = new ContentViews.NorthChart1(
                    clsAstroCalc.lagnachart,
                    Convert.ToInt32(
                        clsAstroCalc.lagnachart[0]["Rashi"]) + 1, lcName, false, 0, 330, clsGen.Tooltype.lagnachart, false, false);
                    gridLagnaChart.Children.Add(lagnachart);
                }
                else if (clsAppSettings.ChartStyle == chartstyle.South)
                {
                    gridLagnaChart.Children.Add(new ContentViews.SouthChart(clsAstroCalc.lagnachart, lcName, clsGen.Tooltype.lagnachart, false));
                }
                else if (clsAppSettings.ChartStyle == chartstyle.Bangla)
                {
                    gridLagnaChart.Children.Add(new ContentViews.BanglaChart(clsAstroCalc.lagnachart, lcName, clsGen.Tooltype.lagnachart));
                }

                // Row i fills the labels whose names end in i + 1, from tbrashi1 through tbvalue9.
                for (int i = 0; i < 9; i++)
                {
                    ((Label)FindByName("tbrashi" + (i + 1).ToString())).Text = rashiname[Convert.ToInt32(arrKaalsarp[i, 0])];
                    ((Label)FindByName("tbPl" + (i + 1).ToString())).Text = planetname[Convert.ToInt32(arrKaalsarp[i, 1])];
                    ((Label)FindByName("tbdms" + (i + 1).ToString())).Text = arrKaalsarp[i, 2];
                    ((Label)FindByName("tbvalue" + (i + 1).ToString())).Text = arrKaalsarp[i, 3];
                }

            }
            catch (Exception) { }
            // Reached even after an exception, so a failed load is not retried and the indicator
            // still stops.
            appear = true;
            clsGen.stopindicator();
        }

        private async void btnAsknow_Clicked(object sender, EventArgs e)
        {
            if (clsGen.isUserLogin)
            {
                await Application.Current.MainPage.Navigation.PushAsync(new AskQuestions());
            }
            else
            {
                // The push is started without awaiting it.
                _ = Application.Current.MainPage.Navigation.PushAsync(new loginuser(false));
            }

        }
    }
}
