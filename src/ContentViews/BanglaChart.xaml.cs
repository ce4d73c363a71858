/*
 * Draws a fixed-sign chart whose planets come from a list of dictionaries, each giving a sign
 * index in "Rashi" and a planet number in "Planets". The constructor styles or hides the heading
 * and loads the planet names first, then calls LoadChart. LoadChart groups planets by sign and
 * hands each sign to setPlanets, which adds one colored Label per planet to the FlexLayout named
 * "flx" plus the 1-based sign number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using birthData.AstroClasses;
using birthData.Gen_Classes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.ContentViews
{
    /// <summary>
    /// East Indian (Bangla) chart: the signs stay in fixed places, Aries in the top middle box and
    /// the rest anticlockwise; each corner box is split by its diagonal into two signs.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BanglaChart : ContentView
    {
        public DrawImageHandler OnDrawing;
        public delegate void DrawImageHandler(Action<byte[]> action);
        public bool useSmallFont;
        string[] arrplnts;
        public BanglaChart(List<Dictionary<string, string>> lst, string Heading = "", clsGen.Tooltype charttype = clsGen.Tooltype.lagnachart, bool smallfont = false)
        {
            InitializeComponent();
            useSmallFont = smallfont;
            lblTransitChart.TextColor = clsGen.headingColor;
            if (charttype == clsGen.Tooltype.LagnaChartDetailed)
            {
                // The detailed chart type takes the full screen width.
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
            // setPlanets indexes this array by planet number, so it must be filled before
            // LoadChart runs.
            arrplnts = clsAstroCalc.getPlanetNames(true);
            LoadChart(lst);
        }
        void LoadChart(List<Dictionary<string, string>> lst)
        {
            for (int i = 0; i < 12; i++)
            {
                // Rashi is compared as text with "0" to "11", so a value such as "01" matches no
                // sign and its planet is not drawn.
                var lstplanets = lst.Where(px => px["Rashi"] == i.ToString()).Select(xp => xp["Planets"]).ToList();
                // Any failure for a sign, such as a missing flx box or a non-numeric planet, is
                // swallowed; labels added before the failure stay, and later signs are still
                // drawn.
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
            FlexLayout stk = (FlexLayout)this.FindByName("flx" + i);
            foreach (var s in arr)
            {
                // Thickness order is left, top, right, bottom, so the -5 bottom margin packs
                // stacked labels closer together.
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
