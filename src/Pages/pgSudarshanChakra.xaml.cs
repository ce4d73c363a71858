/*
 * Renders a page with three views of one birth chart: the ascendant chart in the user's chosen
 * style, plus sun-based and moon-based rings of twelve houses filled from the same list.
 * Everything reads `clsAstroCalc.lagnachart`, a list of string dictionaries whose "Rashi" values
 * are 0-based sign numbers. `setData()` runs on first appearance, again whenever either chart grid
 * is resized afterwards, and on the quick-show change event. Each run clears and rebuilds all
 * dynamic children, so repeated calls don't stack labels.
 */
using birthData.AstroClasses;
using birthData.ContentViews;
using birthData.Gen_Classes;
using birthData.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Shapes;
using Xamarin.Forms.Xaml;

namespace birthData.Pages {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgSudarshanChakra : ContentPage {
        /// <summary>
        /// Set after the first render in OnAppearing, so size changes before then don't trigger a
        /// render.
        /// </summary>
        bool appear = false;
        /// <summary>
        /// Short planet names feed the house rings; full names feed the details table.
        /// </summary>
        string[] arrplanets, arrRashi, arrnak, arrplFull;
        public pgSudarshanChakra() {
            InitializeComponent();
            arrplanets = clsAstroCalc.getPlanetNames(true);
            arrRashi = clsAstroCalc.getRashiNames(true);
            arrnak = clsAstroCalc.getNakNamesFull();
            arrplFull = clsAstroCalc.getPlanetNames();
            // Both grids must have a real size, because setData sizes the chart and cross lines
            // from their current dimensions.
            EventHandler onSize = (s, e) => { if (appear && SunchartGrid.Height > 0 && gridLagnaChart.Height > 0) setData(); };
            SunchartGrid.SizeChanged += onSize;
            gridLagnaChart.SizeChanged += onSize;
            clsGen.CurrentPage = "pgSudarshanChakra";          
            
        }
        protected override void OnAppearing() {
            base.OnAppearing();
            if (!appear) {
                setData();
                appear = true;
            }
        }
        public void setData() {
            double height = SunchartGrid.Height;
            double width = SunchartGrid.Width;
            // Stretches the two lines to the grid's current width and height.
            line1.Y2 = height;
            line1.X2 = width;
            line2.X2 = width;
            line2.Y1 = height;
            string chartinfo = "";
            var lst = clsAstroCalc.lagnachart;
            gridLagnaChart.Children.Clear();
            var w = gridLagnaChart.Height;
            var h = gridLagnaChart.Width;
            var la = lst[0];
            // Matches by planet number inside the comma-separated "Planets" field: "2" for the
            // moon, "1" for the sun.
            var moon = lst.FirstOrDefault(x => x["Planets"].Split(',').Contains("2"));
            var sun = lst.FirstOrDefault(x => x["Planets"].Split(',').Contains("1"));
            if (clsAppSettings.ChartStyle == chartstyle.North) {
                NorthChartSudarshan clsNorth = new NorthChartSudarshan(lst, Convert.ToInt32(la["Rashi"]) + 1, chartinfo, false, h, h, clsGen.Tooltype.lagnachart, PlotAsc: true);
                gridLagnaChart.Children.Add(clsNorth);
            }
            else if (clsAppSettings.ChartStyle == chartstyle.South) {
                SouthChart clsNorth = new SouthChart(lst, chartinfo, clsGen.Tooltype.lagnachart);
                gridLagnaChart.Children.Add(clsNorth);
            }
            else if (clsAppSettings.ChartStyle == chartstyle.Bangla) {
                gridLagnaChart.Children.Add(new BanglaChart(lst, chartinfo, clsGen.Tooltype.lagnachart));
            }
            // Shifts the stored 0-based sign to the 1-12 numbering used by SetRashinos and the
            // ring builder.
            var moonindex = Convert.ToInt32(moon["Rashi"]) + 1;
            var sunindex = Convert.ToInt32(sun["Rashi"]) + 1;
            SetRashinos("SR", sunindex);
            SetRashinos("MR", moonindex);
            setData(lst, moonindex, "M");
            setData(lst, sunindex, "S");
            // Keeps the header in row 0 and removes earlier planet rows before rows 1-3 are added
            // again.
            foreach (var v in griddetails.Children.Where(x => Grid.GetRow(x) > 0).ToList()) griddetails.Children.Remove(v);
            setDetailsofPlanets(1, la, 0);
            setDetailsofPlanets(2, sun, 1);
            setDetailsofPlanets(3, moon, 2);

        }
        /// <summary>
        /// Fills one table row for `row` from the chart entry `dict`. `plno` selects the name and
        /// colour of the first column. Header texts are re-localized on every call.
        /// </summary>
        private void setDetailsofPlanets(int row,Dictionary<string,string> dict,int plno) {
            lbl1.Text = clsLanguage.getLanguageString("Pl");
            lbl2.Text = clsLanguage.getLanguageString("Rashi");
            lbl3.Text = clsLanguage.getLanguageString("RL");
            lbl4.Text = clsLanguage.getLanguageString("D:M:S");
            lbl6.Text = clsLanguage.getLanguageString("SL");
            lbl5.Text = clsLanguage.getLanguageString("Nak");
            lbl7.Text = clsLanguage.getLanguageString("NL");
            var nak=dict["Nakshatra"];
            var nl = dict["NakshatraLord"];
            var sl = dict["SignLord"];
            var rl = dict["RL"];
            Label lbl = new Label {  Text=arrplFull[plno] };
            lbl.TextColor = clsGen.getPlanetColor(plno);
            addLabeltoGrid(lbl, row, 0);
            // "Rashi", "RL", "SignLord", "NakshatraLord" and "Nakshatra" hold numeric indexes into
            // the name arrays, so a non-numeric value throws here.
            addLabeltoGrid(new Label { Text = arrRashi[Convert.ToInt32(dict["Rashi"])] }, row, 1);
            addLabeltoGrid(new Label { Text = arrplFull[Convert.ToInt32(rl)] }, row, 2);
            addLabeltoGrid(new Label { Text = dict["Degree"]}, row, 3);
            Label lblSL = new Label { Text = arrplFull[Convert.ToInt32(sl)] };
            lblSL.TextColor = clsGen.getPlanetColor(sl);
            addLabeltoGrid(lblSL, row, 4);
            addLabeltoGrid(new Label { Text = arrnak[Convert.ToInt32(nak)] + "-" + dict["Pad"] }, row, 5);
            Label lblNL = new Label { Text =  arrplFull[Convert.ToInt32(nl)] };
            lblNL.TextColor = clsGen.getPlanetColor(nl);            
            addLabeltoGrid(lblNL, row, 6);
        }
        private void addLabeltoGrid(Label lbl,int row,int col) {
            Grid.SetColumn(lbl, col);
            Grid.SetRow(lbl, row);
            griddetails.Children.Add(lbl);
        }
        /// <summary>
        /// Writes sign numbers into twelve labels named prefix plus 1-12, starting at `rashino` and
        /// wrapping after 12. For example, 11 yields 11, 12, 1, 2 … 10. Any exception, such as a
        /// missing named label, ends the numbering silently.
        /// </summary>
        private void SetRashinos(string lblprefix, int rashino) {
            try {
                
                for (int i = 1; i <= 12; i++) {
                    if (rashino > 12) {
                        rashino -= 12;
                    }
                    ((Label)FindByName("lbl" + lblprefix + i.ToString())).Text = rashino.ToString();
                    rashino += 1;
                }
            } catch (Exception) {
                
            }
        }
        /// <summary>
        /// Builds one ring: house i holds the entries whose 0-based "Rashi" equals the wrapped sign
        /// for that house. With `staringindex` 11, house 1 matches "10", house 2 matches "11", and
        /// house 3 wraps to sign 1 and matches "0".
        /// </summary>
        private void setData(List<Dictionary<string, string>> lst, int staringindex, string flexprefix) {
            var navamsacount = lst.Count;
            for (int i = 1; i <= 12; i++) {
                if (staringindex > 12) {
                    staringindex -= 12;
                }
                var templst = lst.Where(px => px["Rashi"] == (staringindex - 1).ToString()).ToList();
                var lstplanets = new List<string>();
                templst.ForEach(xp => {
                    lstplanets.Add(xp["Planets"]);
                });
                // Only the first "0" value is dropped, because List.Remove removes a single
                // occurrence.
                if (lstplanets.Contains("0")) {
                    lstplanets.Remove("0");
                }
                var flx = (FlexLayout)FindByName("flx" + flexprefix + i.ToString());
                flx.Children.Clear();
                foreach (var pl in lstplanets) {
                    // Planet numbers 10, 11 and 12 get no label in the rings.
                    if (pl == "10" || pl == "12" || pl == "11") {
                        continue;
                    }
                    Label lbl = new Label { Text = arrplanets[Convert.ToInt16(pl)] };                   
                    lbl.TextColor = clsGen.getPlanetColor(pl);
                    // Marks generated labels and stores the planet number in StyleId so other code
                    // can identify them.
                    lbl.ClassId = "Rem";
                    lbl.StyleId = pl;
                    lbl.Margin = new Thickness(2, 0);
                    flx.Children.Add(lbl);
                }
                staringindex += 1;
            }
        }
        private void Quickshow_ChangeData(object sender, EventArgs e) {
            setData();
        }
    }
}
