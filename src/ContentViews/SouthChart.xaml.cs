/*
 * Renders a chart view from a list of entries, each with "Rashi" and "Planets" string keys, by
 * placing one colored planet label per entry into one of twelve named FlexLayout cells. The
 * constructor sets up the heading, loads the planet-name table and then calls LoadChart, which
 * groups entries by sign index and hands each non-empty group to setPlanets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using birthData.AstroClasses;
using birthData.Gen_Classes;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.ContentViews
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SouthChart : ContentView
    {
        public DrawImageHandler OnDrawing;
        public delegate void DrawImageHandler(Action<byte[]> action);
        public bool useSmallFont;
        string[] arrplnts;
        bool plotsymbols;
        public SouthChart(List<Dictionary<string, string>> lst,string Heading = "", birthData.Gen_Classes.clsGen.Tooltype charttype = clsGen.Tooltype.lagnachart, bool smallfont = false)
        {
            InitializeComponent();
            useSmallFont = smallfont;
            lblTransitChart.TextColor = clsGen.headingColor;
            if (charttype == clsGen.Tooltype.lagnachart)
            {
                var h = Convert.ToInt32(lst[0]["Rashi"]);
            }
            else if (charttype == clsGen.Tooltype.LagnaChartDetailed)
            {
                var h = Convert.ToInt32(lst[0]["Rashi"]);
                // Only the detailed chart type stretches the view to the app's screen width.
                WidthRequest = App.ScreenWidth;
            }
            if (!string.IsNullOrEmpty(Heading))
            {
                lblTransitChart.Text = Heading;
            }
            else
            {
                lblTransitChart.IsVisible = false;
            }
            // Must run before LoadChart, because setPlanets indexes this array.
            arrplnts = clsAstroCalc.getPlanetNames(true);
            LoadChart(lst);
        }
        void LoadChart(List<Dictionary<string,string>> lst)
        {
            for (int i = 0; i < 12; i++)
            {
                // Matches sign indexes 0 to 11 as strings, so an entry with Rashi "0" goes to cell
                // flx1 and one with "11" to flx12. A value such as "12" or "00" matches no index
                // and is never shown.
                var lstrashi = lst.Where(px => px["Rashi"] == i.ToString()).ToList();
                List<string> lstplanets = new List<string>();
                lstrashi.ForEach(xp =>
                {
                    lstplanets.Add(xp["Planets"]);
                });
                // Any exception stops the labels for this sign only, and the loop moves on to the
                // next sign.
                try
                {
                    if (lstplanets.Count > 0)
                    {
                        setPlanets(i + 1, lstplanets.ToArray());
                    }
                }
                catch (Exception)
                {
                   
                }
            }
        }
        void setPlanets(int i, string[] arr)
        {
            // Looks up the XAML element named "flx" plus the 1-based cell number.
            FlexLayout stk = (FlexLayout)this.FindByName("flx" + i);
            foreach(var s in arr)
            {
                // The Planets value is parsed as an integer index, so "3" shows arrplnts[3].
                Label l = new Label() { Text = arrplnts[Convert.ToInt32(s)], Margin = new Thickness(2, 0, 2, -5) };
                l.TextColor = clsGen.getPlanetColor(s);
                if (useSmallFont)
                {
                    l.FontSize = 12;
                }
                stk.Children.Add(l);
            }
        }
    }
}
