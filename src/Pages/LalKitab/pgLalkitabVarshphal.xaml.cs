/*
 * Draws a yearly Lal Kitab chart for any of 120 years, starting at the birth year. The picker
 * years feed clsAstroCalc.getLalVarsh, which gives a new house for each of the 12 birth-chart
 * houses. The planets are moved into those houses and drawn as a NorthChart1. The previous and
 * next buttons move the picker, and each change of selection redraws the chart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using birthData.Gen_Classes;
using birthData.AstroClasses;
using birthData.ContentViews;
using birthData.Models;

namespace birthData.Pages.LalKitab
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgLalkitabVarshphal : ContentPage
    {
        public pgLalkitabVarshphal()
		{
			InitializeComponent ();
            Title = clsLanguage.getLanguageString("Varsh Phal");
            clsGen.CurrentPage = "pgLalkitabVarshphal";
        }
        public bool appear = false;
        birthdata bd;
        protected override void OnAppearing()
        {
            if (appear == false)
            {
                bd = clsAstroCalc.currentBirthdta;
                int startyear = Convert.ToInt32(bd.Year);
                pkrstart.Items.Clear();
                // For birth year 1990 this lists 1990 through 2109, so the picker index runs from
                // 0 to 119.
                for (int i = 1; i <= 120; i++)
                {
                    pkrstart.Items.Add(startyear.ToString());
                    startyear++;
                }
                pkrstart.SelectedIndex = 0;
                appearPage();
                appear = true;
            }
        }
        public void appearPage()
        {
            gridchart.Children.Clear();
            // Year number is one-based, so index 0 (the birth year) passes 1. The array is read as
            // house i at arrHouses[i - 1].
            int[] arrHouses = clsAstroCalc.getLalVarsh(pkrstart.SelectedIndex + 1);
            // Copies each dictionary, so the rewrites below leave the shared lagnachart unchanged.
            var dicCal = clsAstroCalc.lagnachart.Select(x => new Dictionary<string, string>(x)).ToList();
            List<Dictionary<string, string>> numbers = new List<Dictionary<string, string>>();
            for (int i = 1; i <= 12; i++)
            {
                foreach (var dic in dicCal.Where(x => x["House"] == i.ToString()).ToList())
                {
                    var houseDic = dic.ToDictionary(k => k.Key, k => k.Value.ToString());
                    // If arrHouses[0] is 5, entries in house 1 move to House "5" with Rashi "4".
                    houseDic["House"] = arrHouses[i - 1].ToString();
                    houseDic["Rashi"] = (arrHouses[i - 1] - 1).ToString();
                    numbers.Add(new Dictionary<string, string>(houseDic));
                }
            }

            gridchart.Children.Add(new NorthChart1(numbers, 1, birthData.Gen_Classes.clsLanguage.getLanguageString("Varsh Kundli") + " " + pkrstart.SelectedItem.ToString(), false, 300, 300, clsGen.Tooltype.lagnachart, false, false));

        }
        private void previous_Clicked(object sender, EventArgs e)
        {
            if (pkrstart.SelectedIndex > 0)
            {
                pkrstart.SelectedIndex = pkrstart.SelectedIndex - 1;
            }
        }

        private void next_clicked(object sender, EventArgs e)
        {
            // 119 is the last index of the 120 years added in OnAppearing.
            if (pkrstart.SelectedIndex < 119)
            {
                pkrstart.SelectedIndex = pkrstart.SelectedIndex + 1;
            }
        }

        private void imgHome_Tapped(object sender, EventArgs e)
        {
            Navigation.PopToRootAsync();
        }

        private void pkrstart_SelectedIndexChanged(object sender, EventArgs e)
        {
            appearPage();
        }

    }
}
