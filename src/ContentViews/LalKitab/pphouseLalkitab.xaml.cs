/*
 * Fills a 12-row house table in gridhousepos after localizing the header labels. For each house,
 * column 1 lists the planets that lagnachart places in it, columns 2 to 5 list planets from
 * per-house clsLalkitab tables, and column 6 shows one planet name. Planet indices become
 * coloured, comma-separated name spans through plnames, which loadBhav fills before any label is
 * built.
 */
using birthData.AstroClasses;
using birthData.Gen_Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.ContentViews.LalKitab
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pphouseLalkitab : ContentView
    {
        /// <summary>
        /// Set in loadBhav and read by the int[] overload of setLabel, so it must be assigned
        /// before that overload runs.
        /// </summary>
        string[] plnames;
        public pphouseLalkitab()
        {
            InitializeComponent();
            lblh0.Text = clsLanguage.getLanguageString("Bhav");
            lblh2.Text = clsLanguage.getLanguageString("Owner");
            lblh3.Text = clsLanguage.getLanguageString("Pakka Ghar");
            lblh5.Text = clsLanguage.getLanguageString("Exal");
            lblh6.Text = clsLanguage.getLanguageString("Deb");
            lblh7.Text = clsLanguage.getLanguageString("Fortunate");
            lblh1.Text = clsLanguage.getLanguageString("Planets");
            // Runs after InitializeComponent because it adds children to gridhousepos.
            loadBhav();
        }
        private void loadBhav()
        {
            plnames = clsAstroCalc.getPlanetNames();
            string[] rashinames=clsAstroCalc.getRashiNames();
            List<Dictionary<string, string>> rashiinfo = clsAstroCalc.lagnachart;

            for (int i = 0; i < 12; i++)
            {
                List<int> lstpl=new List<int>();
                // Keeps chart entries whose "House" text equals the 1-based house number and whose
                // "Planets" value lies in 1 to 9; a non-numeric value makes Convert.ToInt32 throw.
                rashiinfo.Where(x => x["House"] == (i + 1).ToString()).ToList().ForEach(x => {
                    if(Convert.ToInt32(x["Planets"])<=9&& Convert.ToInt32(x["Planets"]) > 0)
                    { 
                    lstpl.Add(Convert.ToInt32(x["Planets"])); }
                });
                // House i goes to row i+1, so rows 1 to 12 are filled and row 0 is not used here.
                setLabel(lstpl.ToArray(),i+1,1);
                int[] arrmgrah = clsLalkitab.arrrashiMalikGrah[i];
                setLabel(arrmgrah, i + 1, 2);
                int[] arrap = clsLalkitab.arrGrahPakkeGhar[i];
                setLabel(arrap, i + 1, 3);
                int[] arruc = clsLalkitab.arrrashiucchGrah[i];
                setLabel(arruc, i + 1, 4);
                int[] arrman = clsLalkitab.arrrashineechGrah[i];
                setLabel(arrman, i + 1, 5);
                int arrkis = clsLalkitab.arrKismat[i];
                // Only one index per house, so it is looked up directly and shown with the default
                // colour.
                setLabel(plnames[arrkis], i + 1, 6, gridhousepos);
            }
        }
        private void setLabel(int[] plindex,int row,int col)
        {
            Label lbl = new Label();
            lbl.HorizontalTextAlignment=TextAlignment.Center;
            lbl.FormattedText= new FormattedString();
            // For {1,3} this adds three spans: name 1, a comma, and name 3; an empty array leaves
            // the label blank.
            for(int i=0;i<plindex.Count();i++)
            {
                lbl.FormattedText.Spans.Add(new Span { Text = plnames[plindex[i]],
                    ForegroundColor=clsGen.getPlanetColor(plindex[i].ToString())});
                if(i< plindex.Count()-1)
                {
                    lbl.FormattedText.Spans.Add(new Span { Text = "," });
                }
            }
            lbl.SetValue(Grid.RowProperty, row);
            lbl.SetValue(Grid.ColumnProperty, col);
            gridhousepos.Children.Add(lbl);
        }
        private void setLabel(string str, int row, int col, Grid grid,bool addcolor= false)
        {
            Label lbl = new Label();
            lbl.HorizontalTextAlignment = TextAlignment.Center;
            lbl.Text = clsLanguage.getLanguageString(str);
            if (addcolor)
            {
                // With addcolor, the untranslated string replaces the localized text so the colour
                // lookup uses the same value.
                lbl.Text = str;
                lbl.TextColor = clsGen.getPlanetColor(str);
            }
            lbl.SetValue(Grid.RowProperty, row);
            lbl.SetValue(Grid.ColumnProperty, col);
            grid.Children.Add(lbl);
        }
    }
}
