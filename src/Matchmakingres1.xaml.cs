/*
 * Shows a matchmaking result for two people. The page reads the couple's birth details and the
 * serialized result lists from application properties and fills one detail label per person. For
 * each person it then places a north chart and a planet-positions view into paired grids.
 * OnAppearing does this work behind a loading indicator, only when the result property exists, and
 * at most once per page instance.
 */
using birthData.Gen_Classes;
using birthData.ContentViews;
using birthData.Interfaces;
using birthData.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Matchmakingres1 : ContentPage
    {
        clsLanguage lang = new clsLanguage();
        public clsBirthdataMM bdMM;
        /// <summary>
        /// Set in the finally block, so the page never reloads its data, even after a load that
        /// threw.
        /// </summary>
        bool appearing;
        double[,] centerpointsMale;
        double height, widdth;
        public Matchmakingres1() 
        {
            InitializeComponent();
            clsGen.CurrentPage = "Matchmakingres1";
        }
        private void startindicator()
        {
            DependencyService.Get<IActivityIndicator>().ShowLoadingPage("Loading...");
        }
        private void stopindicator()
        {
            DependencyService.Get<IActivityIndicator>().HideLoadingPage();
        }
        protected override async void OnAppearing()
        {
            if (!clsGen.CheckPropertiesContains("MatchMakinResult")) 
                return;
            if (!appearing)
            {
                try
                {
                    startindicator();
                    // Yields once so the rest of the method runs as a continuation after the
                    // indicator call has returned.
                    await Task.Yield();
                    lang.LoadLanguage(mainGrid);
                    setData();
                }
                catch (Exception)
                {

                }
                finally
                {
                    appearing = true;
                    stopindicator();
                }
            }
        }
        public void setData() 
        {
            string str = clsLanguage.getLanguageString("Lagna Chart");
            gridchart2.Children.Clear();
            gridChart1.Children.Clear();
            // If the "bdMM" key is missing, the indexer throws, and OnAppearing's handler catches
            // that.
            bdMM = JsonConvert.DeserializeObject<clsBirthdataMM>(Application.Current.Properties["bdMM"].ToString());
            lblmaledetails.Text = bdMM.MName + " " +clsGen.getFormatedDate(bdMM.MDate, bdMM.MMonth, bdMM.MYear, bdMM.MHour, bdMM.MMinutes, bdMM.MSeconds) + "\n" + bdMM.MPlace + " " + bdMM.MCity + " " + bdMM.MCountry;
            lblFemaledetails.Text = bdMM.FName + " " + clsGen.getFormatedDate(bdMM.FDate, bdMM.FMonth, bdMM.FYear, bdMM.FHour, bdMM.FMinutes, bdMM.FSeconds) + "\n" + bdMM.FPlace + " " + bdMM.FCity + " " + bdMM.FCountry;
            // The outer list is read by position: 0 and 2 for the male chart and planets, 5 and 7
            // for the female ones, so it needs at least eight entries.
            List<List<Dictionary<string, string>>> dats = JsonConvert.DeserializeObject<List<List<Dictionary<string, string>>>>(Application.Current.Properties["MatchMakinResult"].ToString());
            // Only JsonReaderException is caught here; index or number-format errors reach
            // OnAppearing's handler.
            try
            {
                // The first entry's "Rashi" value is shifted by one before use, so "0" becomes 1.
                gridChart1.Children.Add(new NorthChart1(dats[0], Convert.ToInt32(dats[0][0]["Rashi"]) + 1, str, false, 0, 0, clsGen.Tooltype.LagnaChartDetailed, false, false));
                setPP(dats[2],grid1);
                gridchart2.Children.Add(new NorthChart1(dats[5], Convert.ToInt32(dats[5][0]["Rashi"]) + 1, str, false, 0, 0, clsGen.Tooltype.LagnaChartDetailed, false, false));
                setPP(dats[7],grid2);
            }
            catch (JsonReaderException) 
            {
            }
        }
        /// <summary>
        /// Clears the target grid first, so repeated calls leave a single planet-positions view.
        /// </summary>
        private void setPP(List<Dictionary<string, string>> lst,Grid grid)
        {
            ContentViews.PlanetPositions pp = new ContentViews.PlanetPositions(lst, clsLanguage.getLanguageString("Planet Positions"), false);
            grid.Children.Clear();
            grid.Children.Add(pp);
        }
        /// <summary>
        /// Places a centered label with the translated text in the given row and column.
        /// </summary>
        private void setLabel(string str,int row,int col,Grid grid)
        {
            Label lbl = new Label();
            lbl.Text = clsLanguage.getLanguageString(str);
            lbl.HorizontalTextAlignment = TextAlignment.Center;
            Grid.SetRow(lbl, row);
            Grid.SetColumn(lbl, col);
            grid.Children.Add(lbl);
        }
    }
}
