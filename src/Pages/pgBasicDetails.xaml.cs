/*
 * Shows the current birth record's lagna chart and personal details, read from static state in
 * clsAstroCalc. On first appearance OnAppearing calls setData and then hides the loading overlay.
 * setData picks the chart view that matches the configured style and fills the detail labels.
 * getResult serializes a record to JSON and posts it to the chart endpoint.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using birthData.AstroClasses;
using birthData.Gen_Classes;
using birthData.Models;
using birthData.ContentViews;
using birthData.Interfaces;
using Newtonsoft.Json;

namespace birthData.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgBasicDetails : ContentPage
    {
        /// <summary>
        /// Set by setData even when loading fails, so later appearances skip reloading while it
        /// stays true.
        /// </summary>
        public bool appear;
        birthdata bd;
        List<Dictionary<string, string>> lst = new List<Dictionary<string, string>>();
        public pgBasicDetails()
        {
            this.InitializeComponent();
            clsGen.CurrentPage = "pgBasicDetails";
        }
        protected override void OnAppearing()
        {
            if (!appear)
            {
                setData();
                DependencyService.Get<IActivityIndicator>().HideLoadingPage();
            }
        }
        public void setData()
        {
            try
            {
                bd = clsAstroCalc.currentBirthdta;
                string dob = clsLanguage.getDateofBirthString(bd.Date, bd.Month, bd.Year, bd.Hour, bd.Minutes, bd.Seconds, true);
                string title = clsLanguage.getLanguageString("Lagna Chart") + "  (" + dob + ")";
                // Clearing first means that rerunning setData replaces the chart rather than
                // stacking a second one.
                stkchart.Children.Clear();
                lst = clsAstroCalc.lagnachart;
                // If the style is none of these three, no chart is added, but the labels are still
                // filled.
                if (clsAppSettings.ChartStyle == chartstyle.North)
                {
                    // The first entry's "Rashi" value plus one is passed on, so "3" gives 4; this
                    // requires lst to hold at least one entry.
                    stkchart.Children.Add(new NorthChart1(lst, Convert.ToInt32(lst[0]["Rashi"]) + 1, title, false, 0, 0, clsGen.Tooltype.lagnachart, false, false));
                }
                else if (clsAppSettings.ChartStyle == chartstyle.South)
                {
                    stkchart.Children.Add(new SouthChart(lst, title, clsGen.Tooltype.lagnachart, false));
                }
                else if (clsAppSettings.ChartStyle == chartstyle.Bangla)
                {
                    stkchart.Children.Add(new BanglaChart(lst, title, clsGen.Tooltype.lagnachart));
                }
                lblname.Text = clsAstroCalc.currentBirthdta.Name;
                // Parts are joined without padding, so day 5, month 3 shows as 5-3-1990.
                DOB.Text = clsAstroCalc.currentBirthdta.Date + "-" + clsAstroCalc.currentBirthdta.Month + "-" + clsAstroCalc.currentBirthdta.Year;
                TOB.Text = clsAstroCalc.currentBirthdta.Hour + ":" + clsAstroCalc.currentBirthdta.Minutes + ":" + clsAstroCalc.currentBirthdta.Seconds;
                POB.Text = clsAstroCalc.currentBirthdta.Place + ", " + clsAstroCalc.currentBirthdta.City + ", " + clsAstroCalc.currentBirthdta.Country;
                Latt.Text = clsAstroCalc.currentBirthdta.Lattitude;
                Longi.Text = clsAstroCalc.currentBirthdta.Longitude;
                timezone.Text = clsAstroCalc.currentBirthdta.TimeZone;
            }
            catch (Exception)
            {

            }
            // This runs after the catch as well, so a failed load is not retried.
            appear = true;
        }

        private string getResult(birthdata bd)
        {
            var jsonBody = JsonConvert.SerializeObject(bd);

            // The language goes in the query string as the enum's integer value, and the response
            // text is returned unchanged.
            return clsApi.PostApijson("Horo/getchart?lang=" + (int)clsAppSettings.DefaultLanguage, jsonBody, "http://astro.example/");

        }
    }

}
