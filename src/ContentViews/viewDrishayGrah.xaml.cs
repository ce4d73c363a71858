/*
 * Builds a planet table inside a XAML grid from a list of per-planet dictionaries. The constructor
 * loads the planet, nakshatra and rashi name arrays before calling load, which indexes into them,
 * so that order is required. For each of the first 13 entries, load sets the existing row label,
 * then adds cells for rashi, degree, nakshatra and pad through setLabel. It also adds yuti and
 * drishti planet lists through setYutiandDrishti. clsSignificators computes those lists from the
 * same entry index and the whole list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class viewDrishayGrah : ContentView
    {
        string[] plnames;
        string[] naknames;
        string[] rashinames;
        public viewDrishayGrah(List<Dictionary<string, string>> lst)
        {
            InitializeComponent();
            naknames = AstroClasses.clsAstroCalc.getNakNames();
            plnames = AstroClasses.clsAstroCalc.getPlanetNames();
            rashinames = AstroClasses.clsAstroCalc.getRashiNames();
            load(lst);
        }
        private void load(List<Dictionary<String, string>> lst)
        {

            // Reads entries 0 to 12, so lst must hold at least 13 items; grid rows are i + 1, so
            // row 0 is not filled here.
            for (int i = 0; i < 13; i++)
            {
                Dictionary<String, string> d = lst[i];
                int idx = i + 1;
                Label lbl = (Label)this.FindByName("lbl" + i);
                lbl.Text = plnames[i];
                lbl.TextColor = Gen_Classes.clsGen.getPlanetColor(i + "");

                // Rashi and Nakshatra hold numeric indexes into the name arrays; a non-numeric
                // value makes Convert.ToInt16 throw.
                setLabel(rashinames[Convert.ToInt16(d["Rashi"])], idx, 1, grid);
                setLabel(d["Degree"], i + 1, 2, grid);
                setLabel(naknames[Convert.ToInt16(d["Nakshatra"])], idx, 5, grid);
                setLabel(d["Pad"], idx, 6, grid);

                int[] yuti = Gen_Classes.clsSignificators.getYuti(i, lst);
                int[] drishti = Gen_Classes.clsSignificators.getDrishtionPl(i + "", lst,0);

                setYutiandDrishti(yuti, idx, 4,true);
                setYutiandDrishti(drishti, idx, 3,false);
            }
        }
        private void setLabel(string str, int row, int col, Grid grid, bool addcolor = false, bool blnleftalign = false)
        {
            // Text is passed through the language lookup; with addcolor it is then treated as a
            // planet index and replaced by that planet's name and colour.
            Label lbl = new Label { HorizontalTextAlignment = TextAlignment.Center, Text = Gen_Classes.clsLanguage.getLanguageString(str) };
            if (blnleftalign)
            {
                lbl.HorizontalTextAlignment = TextAlignment.Start;
            }
            if (addcolor)
            {
                String text = plnames[Convert.ToInt16(str)];
                lbl.Text = text;
                lbl.TextColor = Gen_Classes.clsGen.getPlanetColor(str);
            }
            Grid.SetRow(lbl, row);
            Grid.SetColumn(lbl, col);
            grid.Children.Add(lbl);
        }
        private void setYutiandDrishti(int[] planets, int row, int col, bool isyuti)
        {
            GridLength width = col5.Width;
            if (!isyuti)
            {
                width = col4.Width;
                // Only the first 0 is dropped, because List.Remove removes a single occurrence.
                if(Array.IndexOf(planets, 0) > -1)
                {
                    List<int> pl = planets.ToList();
                    pl.Remove(0);
                    planets = pl.ToArray();
                }
            }
            
            StackLayout st = new StackLayout();
            st.Orientation = StackOrientation.Horizontal;
            int lblw = 0;
            foreach (int s in planets)
            {
                Label lblyuti = new Label { HorizontalTextAlignment = TextAlignment.Center, Text = plnames[s] };
                lblyuti.TextColor = Gen_Classes.clsGen.getPlanetColor(s);
                // Each planet label is budgeted 30 units, so 3 planets give 90; a column narrower
                // than 90 is widened to 90 and is never narrowed.
                lblw = lblw + 30;
                st.Children.Add(lblyuti);
            }
            if (width.Value < lblw)
            {
                // Drishti widens the col4 definition and yuti widens col5, the same definitions
                // whose widths were read above.
                if (!isyuti)
                     col4.Width = new GridLength(lblw);
                else
                    col5.Width = new GridLength(lblw);
            }
            Grid.SetRow(st, row);
            Grid.SetColumn(st, col);
            grid.Children.Add(st);

        }
       
    }
}
