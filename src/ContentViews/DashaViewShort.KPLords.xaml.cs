/*
 * Drives the dasha table in this view: it fills the grid's MD, AD, PD, SD and End cells one level
 * at a time, steps through periods with Next and Previous, finds the period holding a date or a
 * set of planets, and builds KP lord panels. Two kinds of state are shared across calls.
 * currentPlottedDasha holds the level shown: -1 is maha, 0 antar, 1 pratyantar and 2 sookshma, as
 * the tap handlers set it. mdindex, antrindex and pantarindex are the cursors the buttons move
 * before PlotDasha redraws. The date finders start their walks at the birth date in bd and treat
 * each stored end date as the next period's start. Highlights are BoxViews tracked in lstboxview.
 * KP panels are StackLayouts tagged with ClassId "True", which is how ClearstackChilderns finds
 * and strips them.
 */
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.ContentViews {
    public partial class DashaViewShort : ContentView {
        /// <summary>
        /// Blanks the cells numbered 1 to 9 for each of the first three prefixes in lblnames, 27
        /// cells in all, so a new plot does not show values left by an earlier one.
        /// </summary>
        private void clearAllTextBoxes() {
            for (int a = 0; a < 3; a++) {
                var text = lblnames[a];
                for (int i = 1; i < 10; i++) {
                    FindtbAndSetText(text + i.ToString(), "");
                }
            }
        }

        /// <summary>
        /// Moves the cursors one period forward at the level shown, carrying into the level above
        /// like an odometer, then redraws through PlotDasha. At level 2 a pantarindex of 8 rolls to
        /// 0 and raises antrindex; if that is also 8, mdindex rises and both lower cursors reset.
        /// So md 3, ad 8, pd 8 becomes md 4, ad 0, pd 0, and md 8, ad 8, pd 8 wraps to all zeros.
        /// At level -1 no cursor changes, but the table is still redrawn.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e) {
            if (currentPlottedDasha < 3) {
                if (currentPlottedDasha == 2) {
                    if (pantarindex < 8) {
                        pantarindex = pantarindex + 1;
                    } else if (antrindex < 8) {
                        antrindex = antrindex + 1; pantarindex = 0;
                    } else if (mdindex < 8) {
                        mdindex = mdindex + 1; antrindex = 0; pantarindex = 0;
                    } else {
                        mdindex = 0; antrindex = 0; pantarindex = 0;
                    }
                }
                // At level 1, antrindex past 8 resets to 0 and raises mdindex while mdindex is
                // below 9; otherwise both cursors go back to 0. Level 0 moves only mdindex,
                // wrapping to 0 once it is no longer below 9.
                if (currentPlottedDasha == 1) {
                    if (antrindex < 8) {
                        antrindex = antrindex + 1;
                    } else if (mdindex < 9) { mdindex = mdindex + 1; antrindex = 0; } else { antrindex = 0; mdindex = 0; }
                }
                if (currentPlottedDasha == 0) {
                    if (mdindex < 9) {
                        mdindex = mdindex + 1;
                    } else mdindex = 0;
                }
                PlotDasha();
            }
        }

        /// <summary>
        /// Picks the first row of lst whose comma-separated Planets field holds plname as a whole
        /// item; Split plus Contains compares whole strings, so 1 does not match 11. It reads that
        /// row's nakshatra and sub lord, hands them to PlotNLSL, and returns the PlNames display
        /// name together with the index as text. If no row lists the planet, FirstOrDefault yields
        /// null and reading its keys throws.
        /// </summary>
        private string[] GetPlnameWithSignification(int plname, string stackname) {
            string[] array = new string[2];
            Dictionary<string, string> dictionary = lst.FirstOrDefault((Dictionary<string, string> x) => x["Planets"] != null && x["Planets"].Split(',').Contains(plname.ToString()));
            int nl = Convert.ToInt16(dictionary["NakshatraLord"]);
            int sl = Convert.ToInt16(dictionary["SubLord"]);
            PlotNLSL(plname, nl, sl, stackname);
            array[0] = PlNames[plname];
            array[1] = plname.ToString();
            return array;
        }

        /// <summary>
        /// Runs the same row lookup as the int overload, keyed by the index
        /// significations.getindexofPlanet gives for the name, and returns the name passed in
        /// unchanged.
        /// </summary>
        private string GetPlnameWithSignification(string plname, string stackname) {
            int plindex = significations.getindexofPlanet(plname);
            Dictionary<string, string> dictionary = lst.FirstOrDefault((Dictionary<string, string> x) => x["Planets"] != null && x["Planets"].Split(',').Contains(plindex.ToString()));
            int nl = Convert.ToInt16(dictionary["NakshatraLord"]);
            int sl = Convert.ToInt16(dictionary["SubLord"]);
            PlotNLSL(plindex, nl, sl, stackname);
            return plname;
        }

        private void PlotNLSL(int plindex, int nl, int sl, string stackname) {
        }

        #region KP

        /// <summary>
        /// Builds a two-by-two KP panel for one planet. tbNL takes cell 0,0 through the grid's
        /// default row and column; when showSignification is set, nl's significations sit under it.
        /// The sign, nakshatra and sub lord stacks from getRLNLSL fill cells 0,1, 1,0 and 1,1 in
        /// that order. The outer stack's ClassId "True" is the tag ClearstackChilderns removes by.
        /// With showSignification set, nl must be a key of dictsignification.
        /// </summary>
        private StackLayout getKPStackLayout(Label tbNL, int plindex, bool showSignification, int nl = -1) {
            var stacklayouts = getRLNLSL(plindex, showSignification);
            StackLayout mainKpStack = new StackLayout();
            mainKpStack.ClassId = true.ToString();
            Grid grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition());
            grid.RowDefinitions.Add(new RowDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            if (!showSignification) {
                grid.Children.Add(tbNL);
            } else {
                StackLayout stack2 = new StackLayout();
                stack2.Children.Add(tbNL);
                stack2.Children.Add(stkSignification(nl, false));
                grid.Children.Add(stack2);
            }
            // The cell placement relies on getRLNLSL returning RL, NL, SL in that order. Span is
            // false here, so the trailing span arguments have no effect.
            AddChilderntoGrid(stacklayouts[0], 0, 1, grid, false, 1, 1);
            AddChilderntoGrid(stacklayouts[1], 1, 0, grid, false, 1, 1);
            AddChilderntoGrid(stacklayouts[2], 1, 1, grid, false, 1, 1);
            mainKpStack.Children.Add(grid);
            return mainKpStack;
        }

        /// <summary>
        /// Row and column are always set before the add. Row and column spans are applied only when
        /// Span is true; otherwise rowspan and colspan are ignored.
        /// </summary>
        private void AddChilderntoGrid(Xamarin.Forms.Layout ctrl, int row, int column, Grid grid, bool Span = false, int rowspan = 1, int colspan = 1) {
            Grid.SetRow(ctrl, row);
            Grid.SetColumn(ctrl, column);
            if (Span) {
                Grid.SetRowSpan(ctrl, rowspan);
                Grid.SetColumnSpan(ctrl, colspan);
            }
            grid.Children.Add(ctrl);
        }

        /// <summary>
        /// Returns three stacks for planet val, in the order sign lord, nakshatra lord, sub lord.
        /// Each holds a horizontal row of caption plus lord name. When addsignification is set,
        /// that lord's significations sit right-aligned below it. The lst row is chosen by the same
        /// whole-item match as GetPlnameWithSignification.
        /// </summary>
        private List<StackLayout> getRLNLSL(int val, bool addsignification) {
            List<StackLayout> list = new List<StackLayout>();
            Dictionary<string, string> dictionary = lst.FirstOrDefault((Dictionary<string, string> x) => x["Planets"] != null && x["Planets"].Split(',').Contains(val.ToString()));
            Label[] labels = new Label[3];
            string[] source = new string[3] { "RL : ", "NL : ", "SL : " };
            int[] array = new int[3]
            {
                Convert.ToInt16(dictionary["SignLord"]),
                Convert.ToInt16(dictionary["NakshatraLord"]),
                Convert.ToInt16(dictionary["SubLord"])
            };
            // Lord codes become names through getPlnetLangwise with true. The colour is then
            // looked up from the name text, not from the code.
            string plnetLangwise = Gen_Classes.clsGen.getPlnetLangwise(array[0], true);
            string plnetLangwise2 = Gen_Classes.clsGen.getPlnetLangwise(array[1], true);
            string plnetLangwise3 = Gen_Classes.clsGen.getPlnetLangwise(array[2], true);
            labels[0] = new Label { Text = plnetLangwise, TextColor = Gen_Classes.clsGen.getPlanetColor(plnetLangwise) };
            labels[1] = new Label { Text = plnetLangwise2, TextColor = Gen_Classes.clsGen.getPlanetColor(plnetLangwise2) };
            labels[2] = new Label { Text = plnetLangwise3, TextColor = Gen_Classes.clsGen.getPlanetColor(plnetLangwise3) };

            for (int i = 0; i < labels.Count(); i++) {
                StackLayout stackLayout = new StackLayout();
                StackLayout stackLayout2 = new StackLayout { Orientation = StackOrientation.Horizontal, Margin = new Thickness(2) };
                stackLayout2.Children.Add(new Label { Text = source[i] });
                stackLayout2.Children.Add(labels[i]);
                stackLayout.Children.Add(stackLayout2);
                if (addsignification) {
                    stackLayout.Children.Add(stkSignification(array[i], true));
                }
                list.Add(stackLayout);
            }

            return list;
        }

        /// <summary>
        /// Lays out the comma-separated significations stored in dictsignification under plindex's
        /// text key as one horizontal row of labels. The first item gets a leading "+", a "," label
        /// follows every item but the last, and the -5 right margins pull the labels together. For
        /// example, a value "2,5" yields the labels "+2", "," and "5". blnshowright aligns the row
        /// and each label to the end, otherwise to the start. plindex must be a key here, since a
        /// missing key gives a default pair whose null Value is then split.
        /// </summary>
        private StackLayout stkSignification(int plindex, bool blnshowright) {
            StackLayout stackcnt = new StackLayout { Orientation = StackOrientation.Horizontal };
            stackcnt.ClassId = true.ToString();
            StackLayout stack = stackcnt;
            stackcnt.HorizontalOptions = blnshowright ? LayoutOptions.End : LayoutOptions.Start;
            if (blnshowright) {
                stack.Margin = new Thickness(0, 0, 0, 0);
            }

            Label ctrl;
            KeyValuePair<string, string> keyValuePair = dictsignification.FirstOrDefault((KeyValuePair<string, string> x) => x.Key == plindex.ToString());
            var values = keyValuePair.Value.Split(',');
            int cnt = 0;
            foreach (var cnv in values) {
                ctrl = new Label { Text = cnt == 0 ? "+" + cnv : cnv };
                ctrl.HorizontalOptions = blnshowright ? LayoutOptions.End : LayoutOptions.Start;
                ctrl.Margin = new Thickness(0, 0, -5, 0);
                int result = Convert.ToInt16(System.Text.RegularExpressions.Regex.Match(cnv, @"\d+").Value);
                stack.Children.Add(ctrl);
                if ((values.Count() - 1) != cnt) {
                    ctrl = new Label { Text = "," };
                    ctrl.Margin = new Thickness(0, 0, -5, 0);
                    stack.Children.Add(ctrl);
                }
                cnt++;
            }
            return stack;
        }

        /// <summary>
        /// Removes KP panels. For each StackLayout directly in mainGrid, it drops that stack's
        /// direct StackLayout children whose ClassId reads as true. The inner list is a ToList
        /// copy, so removing from stk.Children inside the loop does not disturb the enumeration.
        /// Only one level of nesting is searched, and a ClassId that is not boolean text makes
        /// Convert.ToBoolean throw.
        /// </summary>
        private void ClearstackChilderns() {
            var stacks = mainGrid.Children.OfType<StackLayout>().ToList();
            foreach (var stk in stacks) {
                var st = stk.Children.OfType<StackLayout>().ToList();
                foreach (var stc in st) {
                    if (stc.ClassId != null && Convert.ToBoolean(stc.ClassId.ToString())) stk.Children.Remove(stc);
                }
            }
        }

        private Label getnewtextbox(string text, bool admargin = false) {
            Label ctrl = new Label {
                FontSize = 11, Text = text, HorizontalTextAlignment = TextAlignment.Center
            };
            if (admargin) {
                ctrl.Margin = new Thickness(5, 2, 2, 2);
            } return ctrl;
        }

        private string getToolTipString(string plname) {
            return "";
        }

        #endregion KP

        #region eventshandling

        private void chkboxSPS_CheckedChanged(object sender, CheckedChangedEventArgs e) {
        }

        private void sub_ApplySetting(object sEnder, EventArgs e) {
        }

        private void rbtnSPS_Checked(object sender, CheckedChangedEventArgs e) {
        }

        private void rbtnKP_Checked(object sender, CheckedChangedEventArgs e) {
        }

        #endregion eventshandling

        #region FindPlanetsInGrid

        /// <summary>
        /// Plots the deepest level whose planet indices are set, reading -1 as unset and always
        /// counting from the first argument. For example, (3,5,-1,-1) plots the antar dashas for
        /// planets 3 and 5, while a call with plindex1 at -1 plots nothing. The cells are cleared
        /// only on the branch that plots.
        /// </summary>
        private void searchbyPL(int plindex1 = -1, int plindex2 = -1, int plindex3 = -1, int plindex4 = -1) {
            CollapsedAllCol();
            if (plindex1 >= 0 && plindex2 >= 0 && plindex3 >= 0 && plindex4 >= 0) {
                clearAllTextBoxes();
                PlotSooksham(plindex1, plindex2, plindex3, plindex4);
                return;
            }
            if (plindex1 >= 0 && plindex2 >= 0 && plindex3 >= 0) {
                clearAllTextBoxes();
                PlotPrtyAntarDasha(plindex1, plindex2, plindex3);
                return;
            }
            if (plindex1 >= 0 && plindex2 >= 0) {
                clearAllTextBoxes();
                PlotAntarDasha(plindex1, plindex2);
                return;
            }
            if (plindex1 >= 0) {
                clearAllTextBoxes();
                PlotMahaDasha(plindex1);
            }
        }

        /// <summary>
        /// Takes each tracked highlight BoxView off mainGrid but leaves lstboxview as it is.
        /// highlightRow empties that list before adding, so this must run before a new highlight;
        /// otherwise the old box stays in the grid with no reference left to remove it.
        /// </summary>
        private void clearAllRectangle() {
            foreach (var bview in lstboxview) {
                mainGrid.Children.Remove(bview);
            }
        }

        /// <summary>
        /// Finds and highlights the period holding dt at the level shown. The maha view (-1) is
        /// matched against the start and end labels already on screen. The deeper levels strip KP
        /// panels, then rebuild the table from the stored period arrays.
        /// </summary>
        private void searchbyDate(DateTime dt) {
            // below the maha dashas a date is found from the birth to the end of the ninth maha dasha, as the searches walk them
            if (currentPlottedDasha != -1 && !Gen_Classes.clsGen.dateFallsBetween(dt, Gen_Classes.clsGen.converttoDatetime(bd.Date + "/" + bd.Month + "/" + bd.Year), Gen_Classes.clsGen.converttoDatetime(mahaDasha[8, 1]))) return;
            clearAllRectangle();
            CollapsedAllCol();

            // A start label of "-" is read as DateTime.MinValue, so the first row has no lower
            // bound. The loop stops at the first row whose range contains dt.
            if (currentPlottedDasha == -1) {
                for (int i = 1; i < 10; i++) {
                    var lblStart = (Label)FindByName("lblStart" + i.ToString());
                    var lblEnd = (Label)FindByName("lblEnd" + i.ToString());

                    DateTime dtStart = (lblStart.Text == "-") ? DateTime.MinValue : Gen_Classes.clsGen.converttoDatetime(lblStart.Text, "0:0:0");
                    DateTime dtEnd = Gen_Classes.clsGen.converttoDatetime(lblEnd.Text, "0:0:0");
                    if (Gen_Classes.clsGen.dateFallsBetween(dt, dtStart, dtEnd)) {
                        highlightRow(i);
                        break;
                    }
                }
            } else if (currentPlottedDasha == 0) {
                ClearstackChilderns();
                findantarDasha(dt);
            } else if (currentPlottedDasha == 1) {
                ClearstackChilderns();
                FindPrtyAntarDasha(dt);
            } else if (currentPlottedDasha == 2) {
                ClearstackChilderns();
                findSooksham(dt);
            }
        }

        /// <summary>
        /// Rebuilds the antar table around dtfind. The first loop walks the nine maha periods: each
        /// starts where the previous one ended, the first at the birth date, and ends at
        /// mahaDasha[i,1]. It stops at the one containing dtfind. The range check in searchbyDate
        /// is what keeps ind from staying -1 for the array reads below. On the break, dtstart is
        /// left at that maha's start, which is also its first antar's start.
        /// </summary>
        private void findantarDasha(DateTime dtfind) {
            colAD.Width = new GridLength(25);
            lblHAD.IsVisible = true;
            int ind = -1;
            var _antarDashas = antarDasha;
            int len0 = _antarDashas.GetLength(1);
            DateTime dtstart = new DateTime(Convert.ToInt16(bd.Year),
                Convert.ToInt16(bd.Month), Convert.ToInt16(bd.Date));
            DateTime dtEnd = Convert.ToDateTime(mahaDasha[0, 1]);

            for (int i = 0; i < 9; i++) {
                if (Gen_Classes.clsGen.dateFallsBetween(dtfind, dtstart, dtEnd)) {
                    ind = i;
                    break;
                }
                dtstart = dtEnd;
                dtEnd = Convert.ToDateTime(mahaDasha[i + 1, 1]);
            }
            var plindMD = getDashaPLName(Convert.ToInt16(mahaDasha[ind, 0]));
            string dtstart1 = dtstart.ToString("dd-MM-yyyy");
            var plindAD = getDashaPLName(0);
            // Each row repeats the maha planet in MD and shows one antar in AD. dtstart1 carries
            // the previous row's end, formatted dd-MM-yyyy, as this row's start, so row i spans
            // from antar i-1's end to antar i's end. The row is highlighted when dtfind falls
            // inside it.
            for (int i = 0; i < len0; i++) {
                var plind = getDashaPLName(Convert.ToInt16(_antarDashas[ind, i, 0]));
                FindtbAndSetText("MD" + (i + 1).ToString(), GetPlnameWithSignification(plindMD, "stakMD" + (i + 1).ToString()), true, true);
                FindtbAndSetText("AD" + (i + 1).ToString(), GetPlnameWithSignification(plind, "stakAD" + (i + 1).ToString()), true, true);
                var dtlstart = dtstart1;
                dtstart1 = Convert.ToDateTime(_antarDashas[ind, i, 1]).ToString("dd-MM-yyyy");
                if (Gen_Classes.clsGen.dateFallsBetween(dtfind, Gen_Classes.clsGen.converttoDatetime(dtlstart, "0:0:0"),
                                                        Gen_Classes.clsGen.converttoDatetime(dtstart1, "0:0:0"))) {
                    highlightRow(i + 1);
                }
                FindtbAndSetText("End" + (i + 1).ToString(), dtstart1);
            }
        }

        /// <summary>
        /// Works like findantarDasha one level deeper. The maha loop, then the antar loop, each
        /// stop with dtstart1 at the found period's start, so after both loops it is the start of
        /// the first pratyantar row. With currentDasha set, the found positions are also stored in
        /// mdindex, antrindex and pantarindex, so Next and Previous continue from this period. Each
        /// row gets fixed MD and AD, its own PD, and the birth and current-date marks.
        /// </summary>
        private void FindPrtyAntarDasha(DateTime dt, bool currentDasha = false) {
            colAD.Width = new GridLength(25);
            colPD.Width = new GridLength(25);
            lblHAD.IsVisible = true;
            lblHPD.IsVisible = true;
            var _pratyantarDasha = pratyantarDasha;
            int len0 = _pratyantarDasha.GetLength(1);
            int indmd = -1, indAd = -1;
            string dtstart1 = bd.Date + "/" + bd.Month + "/" + bd.Year, dtEnd = "";

            for (int i = 0; i < 9; i++) {
                dtEnd = mahaDasha[i, 1];
                if (Gen_Classes.clsGen.dateFallsBetween(dt, Gen_Classes.clsGen.converttoDatetime(dtstart1, "0:0:0"),
                                                        Gen_Classes.clsGen.converttoDatetime(dtEnd, "0:0:0"))) {
                    indmd = i;
                    if (!currentDasha) break;
                    mdindex = i;
                    break;
                }
                dtstart1 = dtEnd;
            }
            // This loop resumes from dtstart1 as the maha loop left it, the start of maha indmd.
            // The first antar therefore needs no separate start date.
            for (int i = 0; i < 9; i++) {
                dtEnd = antarDasha[indmd, i, 1];
                if (Gen_Classes.clsGen.dateFallsBetween(dt, Gen_Classes.clsGen.converttoDatetime(dtstart1, "0:0:0"),
                                                        Gen_Classes.clsGen.converttoDatetime(dtEnd, "0:0:0"))) {
                    indAd = i;
                    if (!currentDasha) break;
                    antrindex = i;
                    break;
                }
                dtstart1 = dtEnd;
            }
            var plindMD = getDashaPLName(Convert.ToInt16(mahaDasha[indmd, 0]));
            var plindAD = getDashaPLName(Convert.ToInt16(antarDasha[indmd, indAd, 0]));

            string dtlstart = Gen_Classes.clsGen.converttoDatetime(dtstart1, "0:0:0").ToString("dd-MM-yyyy");
            for (int i = 0; i < len0; i++) {
                var plind = getDashaPLName(Convert.ToInt16(_pratyantarDasha[indmd, indAd, i, 0]));

                FindtbAndSetText("MD" + (i + 1).ToString(), GetPlnameWithSignification(plindMD, "stakMD" + (i + 1).ToString()), true, true);
                FindtbAndSetText("AD" + (i + 1).ToString(), GetPlnameWithSignification(plindAD, "stakAD" + (i + 1).ToString()), true, true);
                FindtbAndSetText("PD" + (i + 1).ToString(), GetPlnameWithSignification(plind, "stakPD" + (i + 1).ToString()), true, true);
                var dtpstart = dtlstart;
                dtlstart = Convert.ToDateTime(_pratyantarDasha[indmd, indAd, i, 1]).ToString("dd-MM-yyyy");
                if (Gen_Classes.clsGen.dateFallsBetween(dt, Gen_Classes.clsGen.converttoDatetime(dtpstart, "0:0:0"),
                                                        Gen_Classes.clsGen.converttoDatetime(dtlstart, "0:0:0"))) {
                    if (currentDasha) pantarindex = i;
                    highlightRow(i + 1);
                }
                HeighlightDOB(dtpstart, dtlstart, i + 1);
                HeighlightCurrent(dtpstart, dtlstart, i + 1);
                FindtbAndSetText("End" + (i + 1).ToString(), dtlstart);
            }
        }

        /// <summary>
        /// Three walks in turn (maha, antar, pratyantar), each reusing dtstart1 as the previous one
        /// left it, pin down the periods holding dt. The table then lists the sookshma periods of
        /// that pratyantar with MD, AD and PD fixed. Unlike FindPrtyAntarDasha, this updates no
        /// cursor. dt must lie in the range searchbyDate checks, or indmd stays -1.
        /// </summary>
        private void findSooksham(DateTime dt) {
            colAD.Width = new GridLength(25);
            colPD.Width = new GridLength(25);
            lblHAD.IsVisible = true;
            lblHPD.IsVisible = true;
            var _sookshamDasha = sookshamDasha;
            int len0 = _sookshamDasha.GetLength(1);
            int indmd = -1, indAd = -1, indpd = -1;
            string dtstart1 = bd.Date + "/" + bd.Month + "/" + bd.Year, dtEnd = "";
            for (int i = 0; i < 9; i++) {
                dtEnd = mahaDasha[i, 1];
                if (Gen_Classes.clsGen.dateFallsBetween(dt, Gen_Classes.clsGen.converttoDatetime(dtstart1, "0:0:0"),
                                                        Gen_Classes.clsGen.converttoDatetime(dtEnd, "0:0:0"))) {
                    indmd = i;
                    break;
                }
                dtstart1 = dtEnd;
            }
            for (int i = 0; i < 9; i++) {
                dtEnd = antarDasha[indmd, i, 1];
                if (Gen_Classes.clsGen.dateFallsBetween(dt, Gen_Classes.clsGen.converttoDatetime(dtstart1, "0:0:0"),
                                                        Gen_Classes.clsGen.converttoDatetime(dtEnd, "0:0:0"))) {
                    indAd = i;
                    break;
                }
                dtstart1 = dtEnd;
            }
            for (int i = 0; i < 9; i++) {
                dtEnd = pratyantarDasha[indmd, indAd, i, 1];
                if (Gen_Classes.clsGen.dateFallsBetween(dt, Gen_Classes.clsGen.converttoDatetime(dtstart1, "0:0:0"),
                                                        Gen_Classes.clsGen.converttoDatetime(dtEnd, "0:0:0"))) {
                    indpd = i;
                    break;
                }
                dtstart1 = dtEnd;
            }
            var plindMD = getDashaPLName(Convert.ToInt16(mahaDasha[indmd, 0]));
            var plindAD = getDashaPLName(Convert.ToInt16(antarDasha[indmd, indAd, 0]));
            var plindPD = getDashaPLName(Convert.ToInt16(pratyantarDasha[indmd, indAd, indpd, 0]));

            string dtlstart = Gen_Classes.clsGen.converttoDatetime(dtstart1, "0:0:0").ToString("dd-MM-yyyy");
            for (int i = 0; i < len0; i++) {
                var plind = getDashaPLName(Convert.ToInt16(_sookshamDasha[indmd, indAd, indpd, i, 0]));

                FindtbAndSetText("MD" + (i + 1).ToString(), GetPlnameWithSignification(plindMD, "stakMD" + (i + 1).ToString()), true, true);
                FindtbAndSetText("AD" + (i + 1).ToString(), GetPlnameWithSignification(plindAD, "stakAD" + (i + 1).ToString()), true, true);
                FindtbAndSetText("PD" + (i + 1).ToString(), GetPlnameWithSignification(plindPD, "stakPD" + (i + 1).ToString()), true, true);
                FindtbAndSetText("SD" + (i + 1).ToString(), GetPlnameWithSignification(plind, "stakSD" + (i + 1).ToString()), true, true);
                var dtpstart = dtlstart;
                dtlstart = Convert.ToDateTime(_sookshamDasha[indmd, indAd, indpd, i, 1]).ToString("dd-MM-yyyy");
                if (Gen_Classes.clsGen.dateFallsBetween(dt, Gen_Classes.clsGen.converttoDatetime(dtpstart, "0:0:0"),
                                                        Gen_Classes.clsGen.converttoDatetime(dtlstart, "0:0:0"))) {
                    highlightRow(i + 1);
                }
                HeighlightDOB(dtpstart, dtlstart, i + 1);
                HeighlightCurrent(dtpstart, dtlstart, i + 1);
                FindtbAndSetText("End" + (i + 1).ToString(), dtlstart);
            }
        }

        /// <summary>
        /// Replaces the tracked highlight with one pale BoxView across columns 0 to 6 of row i.
        /// LowerChild puts the box behind the row's labels so the text stays visible. Callers pass
        /// the 1-based row (i + 1), so row 0 is not highlighted by the plotters. The list is
        /// cleared without taking the old box off mainGrid; that is clearAllRectangle's job.
        /// </summary>
        private void highlightRow(int i) {
            lstboxview.Clear();
            var _boxview = new BoxView();
            _boxview.Color = Color.FromHex("#e7ff89");
            BoxView bview = _boxview; lstboxview.Add(bview);
            Grid.SetRow(bview, i);
            Grid.SetColumn(bview, 0);
            Grid.SetColumnSpan(bview, 7);
            mainGrid.Children.Add(bview);
            mainGrid.LowerChild(bview);
        }

        private void addremoveRectangles(int row, bool removeonly = false) {
        }

        private void addremoveRectangle(int row, bool removeonly = false) {
        }

        private void addremoveRectangle(int row, string name, bool removeonly = false) {
        }

        #endregion FindPlanetsInGrid

        #region Plot_Dasha

        /// <summary>
        /// Lists the maha periods for the maha view: every row of mahaDasha except the last, each
        /// with its planet, its end date and the birth and current-date marks. The first row starts
        /// at the raw birth text built from bd as Date/Month/Year; later rows start at the previous
        /// end, formatted dd-MM-yyyy. index is a planet index compared with each row's planet, and
        /// any match goes to addremoveRectangles.
        /// </summary>
        private void PlotMahaDasha(int index) {
            reInitialzevales();
            var plname = getDashaPLName(index);
            var _mahaDasha = mahaDasha;
            string dtstart1 = bd.Date + "/" + bd.Month + "/" + bd.Year;
            int len1 = _mahaDasha.GetLength(0);
            for (int j = 0; j < len1 - 1; j++) {
                var plind = getDashaPLName(Convert.ToInt16(_mahaDasha[j, 0]));
                FindtbAndSetText("MD" + (j + 1).ToString(), GetPlnameWithSignification(plind, "stakMD" + (j + 1).ToString()), true, true);
                if (plind == plname) {
                    addremoveRectangles(j + 1);
                }
                var dtlstart = dtstart1;
                dtstart1 = Convert.ToDateTime(_mahaDasha[j, 1]).ToString("dd-MM-yyyy");
                HeighlightDOB(dtlstart, dtstart1, j + 1);
                HeighlightCurrent(dtlstart, dtstart1, j + 1);
                FindtbAndSetText("End" + (j + 1).ToString(), dtstart1);
            }
        }

        /// <summary>
        /// Lists the antar periods of the maha whose planet matches index. The first loop turns
        /// that planet index into the maha's row; if no maha matches, index stays as passed in and
        /// is used as the row. The first antar starts at the previous maha's end, or at "-" for the
        /// first maha. With highhlight set, the row whose antar planet equals index2's is
        /// highlighted.
        /// </summary>
        private void PlotAntarDasha(int index, int index2, bool highhlight = true) {
            colAD.Width = new GridLength(25);
            lblHAD.IsVisible = true;
            setHeading(3);
            var _antarDashas = antarDasha;
            int len0 = _antarDashas.GetLength(1);
            var plindMD = getDashaPLName(index);
            for (int i = 0; i < 9; i++) {
                var plind2 = getDashaPLName(Convert.ToInt16(mahaDasha[i, 0]));
                if (plindMD == plind2) {
                    index = i;
                    break;
                }
            }
            string dtstart1 = "-";
            if (index > 0) {
                dtstart1 = Convert.ToDateTime(mahaDasha[index - 1, 1]).ToString("dd-MM-yyyy");
            }
            var plindAD = getDashaPLName(index2);
            for (int i = 0; i < len0; i++) {
                var plind = getDashaPLName(Convert.ToInt16(_antarDashas[index, i, 0]));

                FindtbAndSetText("MD" + (i + 1).ToString(), GetPlnameWithSignification(plindMD, "stakMD" + (i + 1).ToString()), true, true);
                if (plind == plindAD && highhlight) highlightRow(i + 1);
                FindtbAndSetText("AD" + (i + 1).ToString(), GetPlnameWithSignification(plind, "stakAD" + (i + 1).ToString()), true, true);
                var dtlstart = dtstart1;
                dtstart1 = Convert.ToDateTime(_antarDashas[index, i, 1]).ToString("dd-MM-yyyy");
                HeighlightDOB(dtlstart, dtstart1, i + 1);
                HeighlightCurrent(dtlstart, dtstart1, i + 1);
                FindtbAndSetText("End" + (i + 1).ToString(), dtstart1);
            }
        }

        /// <summary>
        /// The header taps each set the level to show and reset that level's cursor before
        /// redrawing. This one resets mdindex and selects the maha view (-1).
        /// </summary>
        private void md_Tapped(object sEnder, EventArgs e) {
            currentPlottedDasha = -1; mdindex = 0;
            PlotDasha();
        }

        private void ad_tapped(object sEnder, EventArgs e) {
            currentPlottedDasha = 0; antrindex = 0;
            PlotDasha();
        }

        private void Pd_tapped(object sEnder, EventArgs e) {
            currentPlottedDasha = 1; pantarindex = 0;
            PlotDasha();
        }

        /// <summary>
        /// The sookshma tap resets sookshmantr, which is not one of the three cursors Next and
        /// Previous move.
        /// </summary>
        private void Sd_tapped(object sEnder, EventArgs e) {
            currentPlottedDasha = 2; sookshmantr = 0;
            PlotDasha();
        }

        private void chkboxsign_CheckedChanged(object sender, CheckedChangedEventArgs e) {
            PlotCurrentDasha();
        }

        /// <summary>
        /// Steps one period back at the level shown, borrowing from the level above. At level 1, md
        /// 4, ad 0 becomes md 3, ad 8; at level 2, both lower cursors become 8 when mdindex drops.
        /// Unlike Next there is no wrap: at all zeros no cursor changes, though the table is still
        /// redrawn. Level -1 does nothing.
        /// </summary>
        private void btnPrevious_Clicked(object sender, EventArgs e) {
            if (currentPlottedDasha >= 0) {
                if (currentPlottedDasha == 2) {
                    if (pantarindex > 0) {
                        pantarindex = pantarindex - 1;
                    } else if (antrindex > 0) {
                        antrindex = antrindex - 1; pantarindex = 8;
                    } else if (mdindex > 0) {
                        mdindex = mdindex - 1; antrindex = 8; pantarindex = 8;
                    }
                }
                if (currentPlottedDasha == 1) {
                    if (antrindex > 0) {
                        antrindex = antrindex - 1;
                    } else if (mdindex > 0) { mdindex = mdindex - 1; antrindex = 8; }
                }
                if (currentPlottedDasha == 0) { if (mdindex > 0) mdindex = mdindex - 1; }
                PlotDasha();
            }
        }

        /// <summary>
        /// Opens the search popup and waits for it to close. SearchTappedDasha is wired before the
        /// push and combinationalsearch after it. The popup is kept in the popup field so that
        /// searchCombination can hand its results back through it. PopAllAsync is not awaited. On a
        /// confirmed search, old highlights go first; then searchType 0 searches by the chosen
        /// date, and 1 strips KP panels and searches by the chosen planet indices.
        /// </summary>
        private async void search_Clicked(object sender, EventArgs e) {
            popup = new Popups.popupDashaSearch(false);
            popup.SearchTappedDasha += Popup_SearchTappedDasha;
            await PopupNavigation.Instance.PushAsync(popup);
            popup.combinationalsearch += searchCombinational;

            string result = await popup.PopupClosedTask;
            Rg.Plugins.Popup.Services.PopupNavigation.PopAllAsync();

            if (popup.blnSearch) {
                clearAllRectangle();
                if (popup.searchType == 0) {//searchbystartDate
                    searchbyDate(popup.searchdt);
                } else if (popup.searchType == 1) {//searchbyPL
                    addremoveRectangle(0, true);
                    ClearstackChilderns();
                    searchbyPL(popup.plindex1, popup.plindex2, popup.plindex3, popup.plindex4);
                }
            }
        }
    }

    #endregion Plot_Dasha
}
