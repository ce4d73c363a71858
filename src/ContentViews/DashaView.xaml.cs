/*
 * Shows Vimshottari dasha periods in a grid of named labels, at four depths: maha, antar,
 * pratyantar and sooksham. The constructor calls getDashaResult once, which computes the nested
 * period arrays from the shared birth data, stores them as JSON in the application properties and
 * builds a signification string for each planet. PlotCurrentDasha then opens the view on the
 * pratyantar level around today. The fields mdindex, antrindex, pantarindex and
 * currentPlottedDasha record which level and which parent periods are on screen, and PlotDasha,
 * btnNext_Click, searchbyDate and the option handlers read them to redraw. Each redraw clears the
 * labels, the added stack panels and the highlight boxes, then fills rows 1 to 9 and attaches lord
 * and signification panels under each planet label.
 */
using birthData.Gen_Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.ContentViews
{
    public partial class DashaView : ContentView
    {
        /// <summary>
        /// Used only by the string overload of GetPlnameWithSignification, to turn a planet name
        /// into its index.
        /// </summary>
        Gen_Classes.clsSignificators significations = new Gen_Classes.clsSignificators();
        Popups.popupDashaSearch popup;
        /// <summary>
        /// Keys "0" to "9" are planet indices, and each value is a comma-joined signification list.
        /// getSignifications fills it and stkSignification splits it again.
        /// </summary>
        Dictionary<string, string> dictsignification;
        Models.birthdata bd;
        /// <summary>
        /// Passed to getSignificationPL when the dictionary is built, so changing it later has no
        /// effect until getSignifications runs again.
        /// </summary>
        public int rotate = 0;

        int indexDasha = 0;
        /// <summary>
        /// Indices of the selected maha, antar and pratyantar periods, used as the leading
        /// subscripts into the dasha arrays.
        /// </summary>
        int mdindex = 0, antrindex = 0, pantarindex = 0, sookshmantr = 0;
        /// <summary>
        /// -1 means the maha list (reInitialzevales sets this), 0 antar, 1 pratyantar and 2
        /// sooksham. PlotDasha plots the maha list for any other value.
        /// </summary>
        int currentPlottedDasha;
        int clickedPlanetIndex;

        /// <summary>
        /// In each dasha array the leading dimensions select the parent periods and the last one is
        /// the column. Column 0 holds a position in DashaPlSeq and column 1 holds the period's end
        /// date as a string, which is also the next period's start.
        /// </summary>
        string[,] mahaDasha;
        string[,,] antarDasha;
        string[,,,] pratyantarDasha;
        string[,,,,] sookshamDasha;
        /// <summary>
        /// Maps a dasha sequence position to the planet index used by PlNames, the chart rows and
        /// dictsignification.
        /// </summary>
        int[] DashaPlSeq;
        string[] PlNames;

        /// <summary>
        /// Highlight boxes that clearAllRectangle removes from mainGrid.
        /// </summary>
        List<BoxView> lstboxview = new List<BoxView>();
        /// <summary>
        /// Chart rows from clsAstroCalc.lagnachart. Each row is a dictionary whose "Planets" entry
        /// is a comma-separated list of planet indices, with "SignLord", "NakshatraLord" and
        /// "SubLord" entries read as planet indices.
        /// </summary>
        List<Dictionary<string, string>> lst = new List<Dictionary<string, string>>();
        /// <summary>
        /// Label names in the XAML are "lbl" + prefix + row number 1–9. clearAllTextBoxes uses only
        /// the first four prefixes.
        /// </summary>
        string[] lblnames = { "MD", "AD", "PD", "SD", "Start", "End" };

        /// <summary>
        /// The arrays and the signification dictionary must be built before anything is plotted, so
        /// getDashaResult has to run before PlotCurrentDasha.
        /// </summary>
        public DashaView()
        {
            InitializeComponent();
            getDashaResult();
            PlotCurrentDasha();
        }

        /// <summary>
        /// Builds the Dasavimyogini calculator from the static state in clsAstroCalc, runs
        /// KD_Vimshottari and copies out the four period arrays, the planet sequence, the planet
        /// names and the chart rows.
        /// </summary>
        private void getDashaResult()
        {
            AstroClass.Dasavimyogini dasha = new AstroClass.Dasavimyogini(AstroClasses.clsAstroCalc.pp, AstroClasses.clsAstroCalc.ppF2, AstroClasses.clsAstroCalc.varga, AstroClasses.clsAstroCalc.currentBirthdta.Date, AstroClasses.clsAstroCalc.currentBirthdta.Month, AstroClasses.clsAstroCalc.currentBirthdta.Year, AstroClasses.clsAstroCalc.pp[3]);
            bd = AstroClasses.clsAstroCalc.currentBirthdta;
            dasha.KD_Vimshottari(false, false);
            mahaDasha = dasha.kd_Maha;
            antarDasha = dasha.kd_ANTAR;
            pratyantarDasha = dasha.kd_Pratya;
            sookshamDasha = dasha.kd_Sooksh;

            DashaPlSeq = AstroClass.Dasavimyogini.PlanetSeq;
            PlNames = AstroClasses.clsAstroCalc.getPlanetNames(true);
            // lst must be assigned here, before getSignifications, because that method passes lst
            // to getSignificationPL.
            lst = AstroClasses.clsAstroCalc.lagnachart;
            getSignifications();

            // Every construction of this view overwrites these four Application.Current.Properties
            // entries with the newly computed arrays.
            Application.Current.Properties["MahaDasha"] = Newtonsoft.Json.JsonConvert.SerializeObject(mahaDasha);
            Application.Current.Properties["AntarDasha"] = Newtonsoft.Json.JsonConvert.SerializeObject(antarDasha);
            Application.Current.Properties["PratyantarDasha"] = Newtonsoft.Json.JsonConvert.SerializeObject(pratyantarDasha);
            Application.Current.Properties["SookshamDasha"] = Newtonsoft.Json.JsonConvert.SerializeObject(sookshamDasha);
        }

        /// <summary>
        /// Rebuilds the dictionary from scratch, one entry for each planet index from 0 to 9, so
        /// calling it again after rotate changes does not hit duplicate keys.
        /// </summary>
        private void getSignifications()
        {
            dictsignification = new Dictionary<string, string>();
            for (int i = 0; i < 10; i++)
            {
                dictsignification.Add(i.ToString(), string.Join(",", clsSignificators.getSignificationPL(i, lst, rotate, false)));
            }
        }

        /// <summary>
        /// 1 selects Maha, 2 Antar, 3 Pratyantar and any other number Sooksham. For example,
        /// setHeading(2) gives the localised "Vimshottari" + " " + "Antar" + " " + "Dasha".
        /// </summary>
        private void setHeading(int no)
        {
            tb.Text = (clsLanguage.getLanguageString("Vimshottari") + " ");
            if (no == 1)
                tb.Text += clsLanguage.getLanguageString("Maha");
            else if (no == 2)
                tb.Text += clsLanguage.getLanguageString("Antar");
            else if (no == 3)
                tb.Text += clsLanguage.getLanguageString("Pratyantar");
            else
                tb.Text += clsLanguage.getLanguageString("Sooksham");

            tb.Text += " " + clsLanguage.getLanguageString("Dasha");
        }

        /// <summary>
        /// Hides the AD, PD and SD columns and headers. Each plot method then widens only the
        /// columns it needs back to 65.
        /// </summary>
        private void CollapsedAllCol()
        {
            colAD.Width = colPD.Width = colSD.Width = 0;
            lblHAD.IsVisible = lblHPD.IsVisible = lblHSD.IsVisible = false;
        }

        /// <summary>
        /// Translates a sequence position from column 0 of a dasha array into a planet index. A
        /// position outside DashaPlSeq throws IndexOutOfRangeException.
        /// </summary>
        private int getDashaPLName(int index)
        {
            return DashaPlSeq[index];
        }

        /// <summary>
        /// Returns the state to the maha level with no period selected.
        /// </summary>
        void reInitialzevales()
        {
            mdindex = 0;
            antrindex = 0;
            pantarindex = 0;
            sookshmantr = 0;
            currentPlottedDasha = -1;
            clickedPlanetIndex = -1;
        }

        /// <summary>
        /// Opens on the pratyantar level (currentPlottedDasha = 1), so later redraws and
        /// btnNext_Click work at that depth.
        /// </summary>
        private void PlotCurrentDasha()
        {
            clearAllTextBoxes();
            CollapsedAllCol();
            setHeading(3);

            DateTime baseDate = DateTime.Now;
            clearAllRectangle();

            currentPlottedDasha = 1;
            ClearstackChilderns();
            // The time of day is dropped so that only the calendar date is compared against period
            // boundaries.
            FindPrtyAntarDasha(new DateTime(baseDate.Year, baseDate.Month, baseDate.Day), true);
        }

        /// <summary>
        /// Row i+1 shows maha period i. The first start is the birth date written unpadded, e.g.
        /// "5/3/1990" for Date 5, Month 3, Year 1990, while later starts are the previous row's end
        /// in dd-MM-yyyy. The loop stops at count1 - 1, so the last row of the array is never
        /// plotted.
        /// </summary>
        private void PlotMahaDasha()
        {
            reInitialzevales();
            setHeading(1);
            string[,] md = mahaDasha;
            string startDate = bd.Date + "/" + bd.Month + "/" + bd.Year;
            int count1 = md.GetLength(0);
            for (int i = 0; i < count1 - 1; i++)
            {
                int index1 = getDashaPLName(Convert.ToInt16(md[i, 0]));
                FindtbAndSetText("MD" + (i + 1), GetPlnameWithSignification(index1, "stakMD" + (i + 1)), true, true);
                FindtbAndSetText("Start" + (i + 1), startDate);
                string startdate = startDate;
                // The end of this period becomes the start of the next row, which is why the start
                // string is saved in startdate first.
                startDate = Convert.ToDateTime(md[i, 1]).ToString("dd-MM-yyyy");
                HeighlightDOB(startdate, startDate, i + 1);
                HeighlightCurrent(startdate, startDate, i + 1);
                FindtbAndSetText("End" + (i + 1), startDate);
            }
        }

        /// <summary>
        /// index is the maha position. Every row repeats the maha planet in the MD column, and the
        /// AD column lists its antar periods in order.
        /// </summary>
        private void PlotAntarDasha(int index)
        {
            lblHAD.IsVisible = true;
            colAD.Width = new GridLength(65);
            setHeading(2);
            string[,,] ad = antarDasha;
            int count1 = ad.GetLength(1);
            int mdIndex = getDashaPLName(Convert.ToInt16(mahaDasha[index, 0]));
            // The first antar period starts where the previous maha ended; for example, index 2
            // uses mahaDasha[1, 1]. For the first maha there is no earlier end, so "-" is shown,
            // and the highlight methods read it as DateTime.MinValue.
            string startDate = index == 0 ? "-" : Convert.ToDateTime(mahaDasha[index - 1, 1]).ToString("dd-MM-yyyy");
            for (int i = 0; i < count1; i++)
            {
                FindtbAndSetText("MD" + (i + 1), GetPlnameWithSignification(mdIndex, "stakMD" + (i + 1)), true, true);
                int adIndex = getDashaPLName(Convert.ToInt16(ad[index, i, 0]));
                FindtbAndSetText("AD" + (i + 1), GetPlnameWithSignification(adIndex, "stakAD" + (i + 1)), true, true);
                FindtbAndSetText("Start" + (i + 1), startDate);
                string startdate = startDate;
                startDate = Convert.ToDateTime(ad[index, i, 1]).ToString("dd-MM-yyyy");
                HeighlightDOB(startdate, startDate, i + 1);
                HeighlightCurrent(startdate, startDate, i + 1);
                FindtbAndSetText("End" + (i + 1), startDate);
            }
        }

        /// <summary>
        /// The index argument is not read. The method uses the mdindex and antrindex fields.
        /// adIndex holds the maha planet and pdIndex the antar planet, which fill the MD and AD
        /// columns on every row.
        /// </summary>
        private void PlotPrtyAntarDasha(int index)
        {
            lblHAD.IsVisible = true;
            lblHPD.IsVisible = true;
            colAD.Width = new GridLength(65);
            colPD.Width = new GridLength(65);
            setHeading(3);

            var pdashaArr = pratyantarDasha;
            int l2 = pdashaArr.GetLength(1);
            int adIndex = getDashaPLName(Convert.ToInt16(mahaDasha[mdindex, 0]));
            int pdIndex = getDashaPLName(Convert.ToInt16(antarDasha[mdindex, antrindex, 0]));
            // PeriodStart supplies the start of the first pratyantar under the selected maha and
            // antar, and each row's end then chains into the next row's start.
            string dasaStartDate = AstroClass.Dasavimyogini.PeriodStart(mahaDasha, antarDasha, pratyantarDasha, mdindex, antrindex);
            for (int i = 0; i < l2; i++)
            {
                FindtbAndSetText("MD" + (i + 1), GetPlnameWithSignification(adIndex, "stakMD" + (i + 1)), true, true);
                FindtbAndSetText("AD" + (i + 1), GetPlnameWithSignification(pdIndex, "stakAD" + (i + 1)), true, true);
                int sdIndex = getDashaPLName(Convert.ToInt16(pdashaArr[mdindex, antrindex, i, 0]));
                FindtbAndSetText("PD" + (i + 1), GetPlnameWithSignification(sdIndex, "stakPD" + (i + 1)), true, true);
                FindtbAndSetText("Start" + (i + 1), dasaStartDate);
                string dasaStartTemp = dasaStartDate;
                dasaStartDate = Convert.ToDateTime(pdashaArr[mdindex, antrindex, i, 1]).ToString("dd-MM-yyyy");
                HeighlightDOB(dasaStartTemp, dasaStartDate, i + 1);
                HeighlightCurrent(dasaStartTemp, dasaStartDate, i + 1);
                FindtbAndSetText("End" + (i + 1), dasaStartDate);
            }
        }

        /// <summary>
        /// Like PlotPrtyAntarDasha one level deeper: it reads mdindex, antrindex and pantarindex
        /// instead of index, and fills MD, AD and PD with the three fixed parent planets.
        /// </summary>
        private void PlotSooksham(int index)
        {
            lblHAD.IsVisible = true;
            lblHPD.IsVisible = true;
            lblHSD.IsVisible = true;
            colAD.Width = new GridLength(65);
            colPD.Width = new GridLength(65);
            colSD.Width = new GridLength(65);
            setHeading(4);

            var sdashaArr = sookshamDasha;
            int l2 = sdashaArr.GetLength(1);
            int adIndex = getDashaPLName(Convert.ToInt16(mahaDasha[mdindex, 0]));
            int pdIndex = getDashaPLName(Convert.ToInt16(antarDasha[mdindex, antrindex, 0]));
            int sdIndex = getDashaPLName(Convert.ToInt16(pratyantarDasha[mdindex, antrindex, pantarindex, 0]));
            string dasaStartDate = AstroClass.Dasavimyogini.PeriodStart(mahaDasha, antarDasha, pratyantarDasha, mdindex, antrindex, pantarindex);
            for (int i = 0; i < l2; i++)
            {
                FindtbAndSetText("MD" + (i + 1), GetPlnameWithSignification(adIndex, "stakMD" + (i + 1)), true, true);
                FindtbAndSetText("AD" + (i + 1), GetPlnameWithSignification(pdIndex, "stakAD" + (i + 1)), true, true);
                FindtbAndSetText("PD" + (i + 1), GetPlnameWithSignification(sdIndex, "stakPD" + (i + 1)), true, true);
                int tempindex = getDashaPLName(Convert.ToInt16(sdashaArr[mdindex, antrindex, pantarindex, i, 0]));
                FindtbAndSetText("SD" + (i + 1), GetPlnameWithSignification(tempindex, "stakSD" + (i + 1)), true, true);
                FindtbAndSetText("Start" + (i + 1), dasaStartDate);
                string dasaStartTemp = dasaStartDate;
                dasaStartDate = Convert.ToDateTime(sdashaArr[mdindex, antrindex, pantarindex, i, 1]).ToString("dd-MM-yyyy");
                HeighlightDOB(dasaStartTemp, dasaStartDate, i + 1);
                HeighlightCurrent(dasaStartTemp, dasaStartDate, i + 1);
                FindtbAndSetText("End" + (i + 1), dasaStartDate);
            }
        }

        /// <summary>
        /// Adds the default highlight to the row whose range contains the birth date. It also adds
        /// "heightlightrect1" when today falls in the range, the same check HeighlightCurrent
        /// performs. A "-" start opens the range at DateTime.MinValue.
        /// </summary>
        private void HeighlightDOB(string tbStart, string tbEnd, int i)
        {
            var now = DateTime.Now;
            DateTime dt1 = tbStart == "-" ? DateTime.MinValue : clsGen.converttoDatetime(tbStart);
            DateTime dt2 = clsGen.converttoDatetime(tbEnd);
            // The birth date comes from bd's Year, Month and Date fields converted to 16-bit
            // integers.
            if (clsGen.dateFallsBetween(new DateTime(Convert.ToInt16(bd.Year), Convert.ToInt16(bd.Month), Convert.ToInt16(bd.Date)), dt1, dt2))
            {
                addremoveRectangle(i);
            }
            // Today is round-tripped through a dd-MM-yyyy string so that it compares as a date
            // with no time, in the same format as the row strings.
            if (clsGen.dateFallsBetween(clsGen.converttoDatetime(now.ToString("dd-MM-yyyy")), dt1, dt2))
            {
                addremoveRectangle(i, "heightlightrect1");
            }
        }

        private void HeighlightCurrent(string tbStart, string tbEnd, int i)
        {
            var now = DateTime.Now;
            DateTime dt1 = tbStart == "-" ? DateTime.MinValue : clsGen.converttoDatetime(tbStart);
            DateTime dt2 = clsGen.converttoDatetime(tbEnd);

            if (clsGen.dateFallsBetween(clsGen.converttoDatetime(now.ToString("dd-MM-yyyy")), dt1, dt2))
            {
                addremoveRectangle(i, "heightlightrect1");
            }
        }

        /// <summary>
        /// Redraws the level recorded in currentPlottedDasha from the stored indices. The clears
        /// come first so that panels and highlight boxes from the previous plot do not accumulate.
        /// </summary>
        private void PlotDasha()
        {
            clearAllTextBoxes();
            ClearstackChilderns();
            clearAllRectangle();
            CollapsedAllCol();
            if (currentPlottedDasha == 0)
            {
                PlotAntarDasha(mdindex);
            }
            else if (currentPlottedDasha == 1)
            {
                PlotPrtyAntarDasha(antrindex);
            }
            else if (currentPlottedDasha == 2)
            {
                PlotSooksham(pantarindex);
            }
            else
            {
                PlotMahaDasha();
            }
        }

        /// <summary>
        /// Looks up the label "lbl" + postfix. If FindByName finds nothing, the cast yields null
        /// and setting Text throws NullReferenceException.
        /// </summary>
        private void FindtbAndSetText(string postfix, string text)
        {
            var tb = (Label)FindByName("lbl" + postfix);
            tb.Text = text;
            tb.Padding = new Thickness(5);
        }

        /// <summary>
        /// text[0] is displayed. text[1] is the planet index string from
        /// GetPlnameWithSignification, and it sets the text colour only when it is present.
        /// </summary>
        private void FindtbAndSetText(string postfix, string[] text, bool addcolor, bool blnbold = false)
        {
            var tb = (Label)FindByName("lbl" + postfix);
            tb.Text = text[0];
            tb.Padding = new Thickness(5);
            if (addcolor && !string.IsNullOrEmpty(text[1]))
            {
                tb.TextColor = clsGen.getPlanetColor(text[1]);
            }
        }

        /// <summary>
        /// Empties the MD, AD, PD and SD labels of rows 1–9. Start and End labels are left to be
        /// overwritten by the next plot.
        /// </summary>
        private void clearAllTextBoxes()
        {
            for (int i = 0; i < 4; i++)
            {
                string lbl = lblnames[i];
                for (int j = 1; j < 10; j++)
                {
                    FindtbAndSetText(lbl + j, "");
                }
            }
        }

        /// <summary>
        /// Steps to the next period at the current level and carries into the parent like an
        /// odometer. For example, at sooksham with md 2, ad 8, pd 8 the result is md 3, ad 0, pd 0.
        /// At the end of the last maha all indices wrap to 0. Only one branch changes indices per
        /// click, because the level value itself is not changed. At the maha level (-1) no index
        /// changes and the maha list is simply redrawn.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            if (currentPlottedDasha < 3)
            {
                if (currentPlottedDasha == 2)
                {
                    if (pantarindex < 8)
                    {
                        pantarindex++;
                    }
                    else if (antrindex < 8)
                    {
                        antrindex++;
                        pantarindex = 0;
                    }
                    else if (mdindex < 8)
                    {
                        mdindex++;
                        antrindex = 0;
                        pantarindex = 0;
                    }
                    else
                    {
                        mdindex = 0;
                        antrindex = 0;
                        pantarindex = 0;
                    }
                }
                if (currentPlottedDasha == 1)
                {
                    if (antrindex < 8)
                    {
                        antrindex++;
                    }
                    else if (mdindex < 9)
                    {
                        mdindex++;
                        antrindex = 0;
                    }
                    else
                    {
                        antrindex = 0;
                        mdindex = 0;
                    }
                }
                if (currentPlottedDasha == 0)
                {
                    if (mdindex < 9)
                    {
                        mdindex++;
                    }
                    else
                    {
                        mdindex = 0;
                    }
                }
                PlotDasha();
            }
        }

        /// <summary>
        /// Finds the first chart row whose Planets list contains the planet as an exact token, so
        /// "3,7" matches 3 or 7 but not 37. It then reads that row's nakshatra and sub lords and,
        /// as a side effect, adds their panel to the stack named stackname. If no row holds the
        /// planet, rainfo is null and the indexer throws.
        /// </summary>
        private string[] GetPlnameWithSignification(int plname, string stackname)
        {
            var retVal = new string[2];
            var rainfo = lst.FirstOrDefault(x => (x["Planets"]?.Split(',').Contains(plname.ToString())) == true);
            int nlindex = Convert.ToInt16(rainfo["NakshatraLord"]);
            int slindex = Convert.ToInt16(rainfo["SubLord"]);
            PlotNLSL(plname, nlindex, slindex, stackname);
            retVal[0] = PlNames[plname];
            // The index string in slot 1 is what FindtbAndSetText passes to getPlanetColor.
            retVal[1] = plname.ToString();
            return retVal;
        }

        /// <summary>
        /// Same lookup by planet name, converted to an index through getindexofPlanet. It returns
        /// the name unchanged.
        /// </summary>
        private string GetPlnameWithSignification(string plname, string stackname)
        {
            int plindex = significations.getindexofPlanet(plname);
            var rainfo = lst.FirstOrDefault(x => x["Planets"]?.Split(',').Contains(plindex.ToString()) == true);
            int nlindex = Convert.ToInt16(rainfo["NakshatraLord"]);
            int slindex = Convert.ToInt16(rainfo["SubLord"]);
            PlotNLSL(plindex, nlindex, slindex, stackname);
            return plname;
        }

        /// <summary>
        /// Adds nothing when both check boxes are clear. With only chkboxsign checked, it adds the
        /// planet's significations. With only chkboxSPS checked, it adds the NL/SL pair side by
        /// side (rbtnSPS) or the KP grid. With both checked, it adds the planet's significations
        /// followed by NL and SL each with its own significations, or the KP grid with
        /// significations.
        /// </summary>
        private void PlotNLSL(int plindex, int nl, int sl, string stackname)
        {
            var stack = (StackLayout)FindByName(stackname);
            var tbnl = getnewtextbox("NL: " + clsGen.getPlnetLangwise(nl));
            if (chkboxsign.IsChecked)
            {
                stack.Children.Add(stkSignification(plindex, false));
            }

            if (!chkboxsign.IsChecked && chkboxSPS.IsChecked)
            {
                var tbsl = getnewtextbox("SL: " + clsGen.getPlnetLangwise(sl), true);
                if (rbtnSPS.IsChecked)
                {
                    // A ClassId of "True" marks this panel for removal by ClearstackChilderns on
                    // the next redraw.
                    StackLayout mainstk = new StackLayout { Orientation = StackOrientation.Horizontal, ClassId = true.ToString() };
                    mainstk.Children.Add(tbnl);
                    mainstk.Children.Add(new BoxView { Color = Color.LightGray, WidthRequest = .5, Margin = new Thickness(5, 0, 0, 0) });
                    mainstk.Children.Add(tbsl);
                    stack.Children.Add(mainstk);
                }
                else
                {
                    stack.Children.Add(getKPStackLayout(tbnl, plindex, false));
                }
            }
            else if (chkboxsign.IsChecked && chkboxSPS.IsChecked)
            {
                if (rbtnSPS.IsChecked)
                {
                    StackLayout mainstk = new StackLayout { Orientation = StackOrientation.Horizontal, ClassId = true.ToString() };

                    StackLayout tempstk = new StackLayout();
                    // A new NL label is created here instead of reusing tbnl, and the nakshatra
                    // and sub lords' own significations are shown under their labels.
                    tempstk.Children.Add(getnewtextbox("NL: " + clsGen.getPlnetLangwise(nl)));
                    tempstk.Children.Add(stkSignification(nl, true));
                    mainstk.Children.Add(tempstk);

                    mainstk.Children.Add(new BoxView { Color = Color.LightGray, WidthRequest = .5, Margin = new Thickness(5, 0, 0, 0) });

                    tempstk = new StackLayout { Margin = new Thickness(5, 0, 0, 0) };
                    tempstk.Children.Add(getnewtextbox("SL: " + clsGen.getPlnetLangwise(sl)));
                    tempstk.Children.Add(stkSignification(sl, true));
                    mainstk.Children.Add(tempstk);
                    stack.Children.Add(mainstk);
                }
                else
                {
                    stack.Children.Add(getKPStackLayout(tbnl, plindex, true, nl));
                }
            }
        }

        /// <summary>
        /// Lays out a 2×2 grid: the NL label at row 0, column 0, and the three panels from
        /// getRLNLSL at (0,1), (1,0) and (1,1). nl must be passed when showSignification is true,
        /// because stkSignification looks it up in dictsignification, where -1 has no entry.
        /// </summary>
        private StackLayout getKPStackLayout(Label tbNL, int plindex, bool showSignification, int nl = -1)
        {
            var RLNLSL = getRLNLSL(plindex, showSignification);
            Grid maingrid = new Grid();
            StackLayout mainstk = new StackLayout { ClassId = true.ToString() };
            maingrid.RowDefinitions.Add(new RowDefinition());
            maingrid.RowDefinitions.Add(new RowDefinition());
            maingrid.ColumnDefinitions.Add(new ColumnDefinition());
            maingrid.ColumnDefinitions.Add(new ColumnDefinition());

            if (!showSignification)
            {
                maingrid.Children.Add(tbNL);
            }
            else
            {
                StackLayout tempstacklayout = new StackLayout();
                tempstacklayout.Children.Add(tbNL);
                tempstacklayout.Children.Add(stkSignification(nl, false));
                maingrid.Children.Add(tempstacklayout);
            }
            AddChilderntoGrid(RLNLSL[0], 0, 1, maingrid);
            AddChilderntoGrid(RLNLSL[1], 1, 0, maingrid);
            AddChilderntoGrid(RLNLSL[2], 1, 1, maingrid);

            mainstk.Children.Add(maingrid);
            return mainstk;
        }

        /// <summary>
        /// The row and column spans are applied only when Span is true; otherwise rowspan and
        /// colspan are ignored.
        /// </summary>
        private void AddChilderntoGrid(Xamarin.Forms.Layout ctrl, int row, int column, Grid grid, bool Span = false, int rowspan = 1, int colspan = 1)
        {
            Grid.SetRow(ctrl, row);
            Grid.SetColumn(ctrl, column);
            if (Span)
            {
                Grid.SetRowSpan(ctrl, rowspan);
                Grid.SetColumnSpan(ctrl, colspan);
            }
            grid.Children.Add(ctrl);
        }

        /// <summary>
        /// Returns three panels in the order sign lord, nakshatra lord and sub lord, taken from the
        /// first chart row containing val and prefixed "NL-RL", "NL-NL" and "NL-SL". When
        /// addsignification is true, each panel also carries that lord's significations.
        /// </summary>
        private List<StackLayout> getRLNLSL(int val, bool addsignification)
        {
            List<StackLayout> retValue = new List<StackLayout>();
            var rainfo = lst.FirstOrDefault(x => x["Planets"]?.Split(',').Contains(val.ToString()) == true);
            Label[] lblarr = new Label[3];
            string[] prefix = new string[] { "NL-RL : ", "NL-NL : ", "NL-SL : " };
            int[] intarr = new int[]
            {
            Convert.ToInt16(rainfo["SignLord"]),
            Convert.ToInt16(rainfo["NakshatraLord"]),
            Convert.ToInt16(rainfo["SubLord"])
            };
            string tb1 = clsGen.getPlnetLangwise(intarr[0]);
            string tb2 = clsGen.getPlnetLangwise(intarr[1]);
            string tb3 = clsGen.getPlnetLangwise(intarr[2]);

            lblarr[0] = new Label { Text = tb1 };
            // The colour is looked up from the localised planet name, not from the index.
            lblarr[0].TextColor = clsGen.getPlanetColor(tb1);
            lblarr[1] = new Label { Text = tb2 };
            lblarr[1].TextColor = clsGen.getPlanetColor(tb2);
            lblarr[2] = new Label { Text = tb3 };
            lblarr[2].TextColor = clsGen.getPlanetColor(tb3);

            for (int i = 0; i < lblarr.Count(); i++)
            {
                StackLayout tempstklayout = new StackLayout();
                StackLayout stkls = new StackLayout { Orientation = StackOrientation.Horizontal, Margin = new Thickness(2) };
                stkls.Children.Add(new Label { Text = prefix[i] });
                stkls.Children.Add(lblarr[i]);
                tempstklayout.Children.Add(stkls);
                if (addsignification)
                {
                    tempstklayout.Children.Add(stkSignification(intarr[i], true));
                }
                retValue.Add(tempstklayout);
            }
            return retValue;
        }

        /// <summary>
        /// Splits the planet's signification string into separate labels. The first is prefixed
        /// "+", and comma labels go between items, so "1,4,6" becomes "+1", ",", "4", ",", "6". The
        /// -5 right margins pull the labels together. A missing key leaves a default pair whose
        /// null Value throws on Split.
        /// </summary>
        private StackLayout stkSignification(int plindex, bool blnshowright)
        {
            StackLayout stacklayout = new StackLayout { Orientation = StackOrientation.Horizontal, ClassId = true.ToString(), HorizontalOptions = blnshowright ? LayoutOptions.End : LayoutOptions.Start };
            if (blnshowright)
            {
                stacklayout.Margin = new Thickness(0, 0, 0, 0);
            }
            Label lblsig;
            var dict = dictsignification.FirstOrDefault(x => x.Key == plindex.ToString());
            string[] arr = dict.Value.Split(',');
            int temp1 = 0;
            foreach (var item in arr)
            {
                lblsig = new Label { Text = temp1 == 0 ? "+" + item : item, HorizontalOptions = blnshowright ? LayoutOptions.End : LayoutOptions.Start, Margin = new Thickness(0, 0, -5, 0) };
                // Each item must contain a run of digits. An item without digits, including the
                // single empty item from an empty string, gives an empty match that
                // Convert.ToInt16 rejects with FormatException.
                int plindex1 = Convert.ToInt16(Regex.Match(item, @"\d+").Value);
                stacklayout.Children.Add(lblsig);
                if (arr.Count() - 1 != temp1)
                {
                    lblsig = new Label { Text = ",", Margin = new Thickness(0, 0, -5, 0) };
                    stacklayout.Children.Add(lblsig);
                }
                temp1++;
            }
            return stacklayout;
        }

        /// <summary>
        /// Removes only the StackLayout children one level below each StackLayout in mainGrid whose
        /// ClassId reads as true, which are the panels PlotNLSL adds. ToList snapshots both
        /// collections so removing during the loop is allowed. A ClassId that is not "True" or
        /// "False" makes Convert.ToBoolean throw.
        /// </summary>
        private void ClearstackChilderns()
        {
            foreach (StackLayout item in mainGrid.Children.OfType<StackLayout>().ToList())
            {
                foreach (var childitem in item.Children.OfType<StackLayout>().ToList())
                {
                    if (childitem.ClassId != null && Convert.ToBoolean(childitem.ClassId.ToString()))
                    {
                        item.Children.Remove(childitem);
                    }
                }
            }
        }

        /// <summary>
        /// Small centred label. The margin is applied only when admargin is true, which the SL
        /// label uses.
        /// </summary>
        private Label getnewtextbox(string text, bool admargin = false)
        {
            var tb = new Label { FontSize = 11, Text = text, HorizontalTextAlignment = TextAlignment.Center };
            if (admargin)
            {
                tb.Margin = new Thickness(5, 2, 2, 2);
            }
            return tb;
        }

        private string getToolTipString(string plname)
        {
            string retval = "";
            return retval;
        }

        /// <summary>
        /// The radio buttons only matter while chkboxSPS is checked, so they are enabled with it,
        /// and the view is redrawn either way.
        /// </summary>
        private void chkboxSPS_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            bool blnChecked = chkboxSPS.IsChecked;
            rbtnSPS.IsEnabled = blnChecked;
            rbtnKP.IsEnabled = blnChecked;
            PlotDasha();
        }

        private void sub_ApplySetting(object sEnder, EventArgs e)
        {
        }

        /// <summary>
        /// When chkboxSPS is clear the radio choice changes nothing on screen, so no redraw is
        /// done.
        /// </summary>
        private void rbtnSPS_Checked(object sender, CheckedChangedEventArgs e)
        {
            if (chkboxSPS.IsChecked)
            {
                PlotDasha();
            }
        }

        private void rbtnKP_Checked(object sender, CheckedChangedEventArgs e)
        {
            if (chkboxSPS.IsChecked)
            {
                PlotDasha();
            }
        }

        /// <summary>
        /// The number of leading non-negative arguments chooses the level: four gives sooksham,
        /// three pratyantar, two antar and one maha. Gaps count as a stop, so (2, -1, 3) plots only
        /// maha 2. With plindex1 negative, only the columns are collapsed.
        /// </summary>
        private void searchbyPL(int plindex1 = -1, int plindex2 = -1, int plindex3 = -1, int plindex4 = -1)
        {
            CollapsedAllCol();
            if (plindex1 >= 0 && plindex2 >= 0 && plindex3 >= 0 && plindex4 >= 0)
            {
                clearAllTextBoxes();
                PlotSooksham(plindex1, plindex2, plindex3, plindex4);
            }
            else if (plindex1 >= 0 && plindex2 >= 0 && plindex3 >= 0)
            {
                clearAllTextBoxes();
                PlotPrtyAntarDasha(plindex1, plindex2, plindex3);
            }
            else if (plindex1 >= 0 && plindex2 >= 0)
            {
                clearAllTextBoxes();
                PlotAntarDasha(plindex1, plindex2, true);
            }
            else if (plindex1 >= 0)
            {
                clearAllTextBoxes();
                PlotMahaDasha(plindex1);
            }
        }

        /// <summary>
        /// The boxes stay in lstboxview after being taken off mainGrid.
        /// </summary>
        private void clearAllRectangle()
        {
            foreach (BoxView item in lstboxview)
            {
                mainGrid.Children.Remove(item);
            }
        }

        private void searchbyDate(DateTime dt)
        {
            // below the maha dashas a date is found from the birth to the end of the ninth maha dasha, as the searches walk them
            if (currentPlottedDasha != -1 && !clsGen.dateFallsBetween(dt, clsGen.converttoDatetime(bd.Date + "/" + bd.Month + "/" + bd.Year), clsGen.converttoDatetime(mahaDasha[8, 1])))
                return;
            // At the maha level the existing labels are searched and not redrawn, so only the old
            // highlight boxes and extra columns are cleared here.
            clearAllRectangle();
            CollapsedAllCol();
            if (currentPlottedDasha == -1)
            {
                // Relies on the maha rows already being on screen. The first row whose Start–End
                // range holds the date is highlighted, and the search stops there.
                for (int i = 1; i < 10; i++)
                {
                    var tbStart = (Label)FindByName("lblStart" + i);
                    var tbend = (Label)FindByName("lblEnd" + i);
                    DateTime dt1 = tbStart.Text == "-" ? DateTime.MinValue : clsGen.converttoDatetime(tbStart.Text);
                    DateTime dt2 = clsGen.converttoDatetime(tbend.Text);
                    if (clsGen.dateFallsBetween(dt, dt1, dt2))
                    {
                        highlightRow(i);
                        break;
                    }
                }
            }
            else if (currentPlottedDasha == 0)
            {
                // The deeper levels redraw their periods around the date, so the old panels are
                // removed first.
                ClearstackChilderns();
                findantarDasha(dt);
            }
            else if (currentPlottedDasha == 1)
            {
                ClearstackChilderns();
                FindPrtyAntarDasha(dt, false);
            }
            else if (currentPlottedDasha == 2)
            {
                ClearstackChilderns();
                findSooksham(dt);
            }
        }

        /// <summary>
        /// Walks the maha periods from the birth date. The window starts as [birth, end of maha 0]
        /// and shifts to the next maha on each miss. For example, a date in the third maha misses
        /// at i = 0 and 1 and hits at i = 2, leaving dt1 at the end of maha 1. If none of the nine
        /// windows holds the date, plindex1 stays -1 and the array read below throws.
        /// currentPlottedDasha and mdindex are not changed.
        /// </summary>
        private void findantarDasha(DateTime dtfind)
        {
            colAD.Width = new GridLength(65);
            lblHAD.IsVisible = true;
            int plindex1 = -1;
            var ad = antarDasha;
            int l2 = ad.GetLength(1);

            DateTime dt1 = new DateTime(Convert.ToInt16(bd.Year), Convert.ToInt16(bd.Month), Convert.ToInt16(bd.Date));
            DateTime dt2 = Convert.ToDateTime(mahaDasha[0, 1]);

            for (int i = 0; i < 9; i++)
            {
                if (clsGen.dateFallsBetween(dtfind, dt1, dt2))
                {
                    plindex1 = i;
                    break;
                }
                else
                {
                    dt1 = dt2;
                    dt2 = Convert.ToDateTime(mahaDasha[i + 1, 1]);
                }
            }
            int planet = getDashaPLName(Convert.ToInt16(mahaDasha[plindex1, 0]));

            // The first antar starts where the found maha starts, which is the birth date for the
            // first maha rather than the "-" that PlotAntarDasha shows.
            string dasaStartDate = dt1.ToString("dd-MM-yyyy");

            int stackplname = getDashaPLName(0);

            for (int i = 0; i < l2; i++)
            {
                FindtbAndSetText("MD" + (i + 1), GetPlnameWithSignification(planet, "stakMD" + (i + 1)), true, true);
                int tempindex = getDashaPLName(Convert.ToInt16(ad[plindex1, i, 0]));
                FindtbAndSetText("AD" + (i + 1), GetPlnameWithSignification(tempindex, "stakAD" + (i + 1)), true, true);
                FindtbAndSetText("Start" + (i + 1), dasaStartDate);
                string dasaStartTemp = dasaStartDate;
                dasaStartDate = Convert.ToDateTime(ad[plindex1, i, 1]).ToString("dd-MM-yyyy");
                // Every antar row whose range holds the searched date is highlighted, not today's
                // row.
                if (clsGen.dateFallsBetween(dtfind, clsGen.converttoDatetime(dasaStartTemp), clsGen.converttoDatetime(dasaStartDate)))
                {
                    highlightRow(i + 1);
                }
                FindtbAndSetText("End" + (i + 1), dasaStartDate);
            }
        }
    }
}
