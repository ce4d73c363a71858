/*
 * Shows the user's lagna chart in the chart style picked in the app settings, with gemstone advice
 * for three houses taken from clsPredictions, filled in once when the page first appears. Chart
 * data and planet positions come from static state on clsAstroCalc, so they must be computed
 * before this page opens. The ask button sends logged-in users to the question page and others to
 * login.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using birthData.Gen_Classes;
using birthData.AstroClasses;
using birthData.ContentViews;
using birthData.Models;


namespace birthData.Pages.Predictions
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgGems : ContentPage
    {
        NorthChart1 lagnachart;
        /// <summary>
        /// Stays true after the first load, so coming back to the page keeps its content instead of
        /// building it again.
        /// </summary>
        public bool appear=false;
        public pgGems()
        {
            InitializeComponent();
            // Records this page in the shared clsGen.CurrentPage.
            clsGen.CurrentPage = nameof(pgGems);
        }

        protected override void OnAppearing()
        {
            if (appear == false)
            {
                setData();
                appear = true;
            }
        }
        public void setData()
        {
            try
            {
                string titleLS = clsLanguage.getLanguageString("Lagna Chart");
                List<Dictionary<string, string>> _Lagnachart = clsAstroCalc.lagnachart;
                // Clearing first keeps a new chart from stacking on top of an earlier one.
                gridLagnaChart.Children.Clear();
                if (clsAppSettings.ChartStyle == chartstyle.North)
                {
                    // Passes the first entry's Rashi plus one, so a stored "3" becomes 4.
                    lagnachart = new NorthChart1(_Lagnachart,
                        Convert.ToInt32(_Lagnachart[0]["Rashi"])+1,
                        "Lagna Chart", false, 0, 300, Gen_Classes.clsGen.Tooltype.lagnachart, false, false);
                    gridLagnaChart.Children.Add(lagnachart);
                }
                else if (clsAppSettings.ChartStyle == chartstyle.South)
                {
                    gridLagnaChart.Children.Add(new SouthChart(_Lagnachart, titleLS, clsGen.Tooltype.lagnachart, false));
                }
                else if (clsAppSettings.ChartStyle == chartstyle.Bangla)
                {
                    gridLagnaChart.Children.Add(new BanglaChart(_Lagnachart, titleLS, clsGen.Tooltype.lagnachart));
                }

                // Each row of res holds a planet index (column 0), a sign index (column 1) and
                // "stone_purpose" text (column 2), used in that order below.
                string[,] res = clsPredictions.getGemsPrediction(clsAstroCalc.pp);
                string[] planetNames = clsAstroCalc.getPlanetNames(false);
                string[] rashiNames = clsAstroCalc.getRashiNames(false);


                string l1 = planetNames[Convert.ToInt32(res[0, 0])];
                string l2 = planetNames[Convert.ToInt32(res[1, 0])];
                string l3 = planetNames[Convert.ToInt32(res[2, 0])];

                lblrashidetails.Text = $"Sign of First House is {rashiNames[Convert.ToInt32(res[0, 1])]} and Its lord is {l1}\n\n" +
                    $"Sign of Second House is {rashiNames[Convert.ToInt32(res[1, 1])]} and Its lord is {l2}\n\n" +
                    $"Sign of Ninth House is {rashiNames[Convert.ToInt32(res[2, 1])]} and Its lord is {l3}";

                string[] s1, s2, s3;
                // If the text has no underscore, indexing [1] throws and the empty catch swallows
                // it, so any label not yet set keeps its old text.
                s1 = res[0, 2].Split('_');
                s2 = res[1, 2].Split('_');
                s3 = res[2, 2].Split('_');

                lblFisrtHouse.Text = $"The stone of {l1}..i.e.." + s1[0] + " is for.." + s1[1];
                lblFifthHouse.Text = $"The stone of {l2}..i.e.." + s2[0] + " is for.." + s2[1];
                lblNinthtHouse.Text = $"The stone of {l3}..i.e.." + s3[0] + " is for.." + s3[1];
            }
            catch (Exception) { }

        }

        async void btnAsknow_Clicked(object sender, System.EventArgs e)
        {
            // Only logged-in users reach the question page.
            if(clsGen.isUserLogin == true)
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
