/*
 * Builds a Lal Kitab horoscope page from clsAstroCalc.currentBirthdta the first time the page
 * appears. It posts the birth data to a remote API and reads back a string dictionary, then shows
 * the person's name, time and place. It draws the lagna chart rows as a plain lagna chart, a Lal
 * Kitab lagna chart and a moon chart, in North or South style per clsAppSettings.ChartStyle.
 * Planet positions fill two tables, one of which also receives the API dictionary.
 */
using birthData.ContentViews;
using birthData.ContentViews.Lalkitab;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using birthData.AstroClasses;
using Newtonsoft.Json;
using birthData.Gen_Classes;
using birthData.Models;

namespace birthData.Pages.LalKitab
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Lalkitab : ContentPage
    {
        NorthChart1 chart;
        PlanetPositions pp;
        planetposLalkitab pplalkitab;
        clsAstroCalc astro = new clsAstroCalc();

        /// <summary>
        /// Set after the first build so that coming back to the page does not add a second set of
        /// charts and tables to the grids.
        /// </summary>
        public bool appear = false;
        public Lalkitab()
        {
            InitializeComponent();
            Title = clsLanguage.getLanguageString("Lal Kitab Kundli");
            clsGen.CurrentPage = "Lalkitab";

        }
        protected override void OnAppearing()
        {
            if (!appear)
            {
                appearPage();
                appear = true;
            }
        }

        public void appearPage()
        {
            // Synchronous call: the page waits for the API reply, and the resulting dictionary is
            // used only by planetposLalkitab.
            Dictionary<string, string> dec = JsonConvert.DeserializeObject<Dictionary<string, string>>(clsApi.PostApijson("Lalkitab/getParibhasha", JsonConvert.SerializeObject(clsAstroCalc.currentBirthdta), "http://astro.chartservice.example/"));

            string p = clsLanguage.getLanguageString("Lal Kitab") + " ";
            string t = clsLanguage.getLanguageString("Lagna Chart");
            string str = p + t;

            string m = p + clsLanguage.getLanguageString("Moon Chart");

            string g = clsLanguage.getLanguageString("Planet Positions");

            string s = p + g;
            birthdata data = clsAstroCalc.currentBirthdta;

            lblname.Text = data.Name + " " + data.Date + "/" + data.Month + "/" + data.Year + " " + data.Hour + ":" + data.Minutes + ":" + data.Seconds + " " + "Hrs";
            lblplace.Text = data.Place + " " + data.Country + " " + data.Lattitude + "  " + data.Longitude + "  " + data.TimeZone;
            // Each row dictionary is copied so that later edits to these rows do not reach
            // clsAstroCalc.lagnachart.
            List<Dictionary<string, string>> dctlagnaKC = clsAstroCalc.lagnachart.Select(x => new Dictionary<string, string>(x)).ToList();
            List<Dictionary<string, string>> lstpos = astro.getpp(clsAstroCalc.pp, true);
            if (clsAppSettings.ChartStyle == chartstyle.North)
            {
                int rashi = Convert.ToInt32(dctlagnaKC[0]["Rashi"]);
                gridLagnaChart.Children.Add(new NorthChart1(dctlagnaKC, rashi + 1, t, false, 0, 0, clsGen.Tooltype.lagnachart,false,true));
                chart = new NorthChart1(dctlagnaKC, rashi + 1, str, false, 0, 0, clsGen.Tooltype.lagnachart, false, true);

                // The row whose Planets value is "2" supplies the moon's Rashi; if no row matches,
                // FirstOrDefault yields null and the indexer throws.
                int moonrashi = Convert.ToInt32(dctlagnaKC.FirstOrDefault(x => x["Planets"] == "2")["Rashi"]);

                int add = rashi - moonrashi;


                // Copied again so that the rotation below leaves dctlagnaKC, which chart still
                // holds, unchanged.
                List<Dictionary<string, string>> dctMoonKC = dctlagnaKC.Select(x => new Dictionary<string, string>(x)).ToList();
                foreach (var item in dctMoonKC)
                {
                    // Shifts each Rashi by the lagna-to-moon offset and wraps once by 12; for
                    // example, rashi 3 and moonrashi 7 give add = -4, so a Rashi of 7 becomes 7 -
                    // 4 - 1 = 2.
                    int rashino = Convert.ToInt32(item["Rashi"]) + add - 1;
                    if (rashino >= 12)
                    {
                        rashino = rashino - 12;
                    }
                    else if (rashino < 0)
                    {
                        rashino = rashino + 12;
                    }

                    item["Rashi"] = rashino.ToString();
                }
                var ch1 = new NorthChart1(dctMoonKC, 0, m, false, 0, 0, clsGen.Tooltype.lagnachart, false, true);

                gridLalkitabLagnaChart.Children.Add(chart);
                gridMoonChart.Children.Add(ch1);
                ch1.setRashiNo(1);
                chart.setRashiNo(1);
            }
            else if (clsAppSettings.ChartStyle == chartstyle.South)
            {
                // In South style, the moon chart gets the same unrotated rows as the lagna charts,
                // with only the moonchart tooltype to tell them apart, and setRashiNo is never
                // called.
                gridLalkitabLagnaChart.Children.Add(new SouthChart(dctlagnaKC, str, clsGen.Tooltype.lagnachart,false));
                gridMoonChart.Children.Add(new SouthChart(dctlagnaKC, m, clsGen.Tooltype.moonchart,false));
                gridLagnaChart.Children.Add(new SouthChart(dctlagnaKC, t, clsGen.Tooltype.lagnachart, false));
                
            }




            // lstpos comes from astro.getpp(clsAstroCalc.pp, true), while the Lal Kitab table
            // takes the API dictionary and the copied lagna rows.
            pp = new PlanetPositions(lstpos, g,false);
            pplalkitab = new planetposLalkitab(dec, dctlagnaKC, s);
            gridlalkitabpp.Children.Add(pplalkitab);
            gridPlanetPos.Children.Add(pp);

        }


    }

}
