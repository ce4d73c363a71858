/*
 * Shows Yogini dasha periods as a table of named labels in a Xamarin.Forms grid. The table drills
 * down from maha dasha to antar dasha to pratyantar dasha. The constructor computes all three
 * levels once through AstroClass.Dasavimyogini into string arrays of (yogini index, date) pairs,
 * then draws the maha level. Tap handlers record the selected maha and antar indexes and the
 * current level in currentplottedDasha, and the plot methods rewrite every cell through
 * FindtbAndSetText by control name. A search popup takes a date, redraws the period that contains
 * it at the current level and highlights the matching row with a BoxView kept in lstboxview.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using birthData.AstroClasses;
using birthData.Gen_Classes;
using birthData.Models;
using birthData.Popups;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace birthData.ContentViews
{
    public partial class viewYogniDasha : ContentView
    {

        /// <summary>
        /// Highlight boxes currently added to mainGrid; clearAllRectangle removes them all, so
        /// highlightRow leaves at most one on screen.
        /// </summary>
        List<BoxView> lstboxview = new List<BoxView>();
        /// <summary>
        /// Static and filled by the constructor; getYoginiPLName indexes into it, so an instance
        /// must have been constructed before that method is called.
        /// </summary>
        static string[] plname;
        birthdata bd;
        /// <summary>
        /// Row k holds the yogini index in column 0 and, in column 1, the date that starts period k
        /// and ends period k-1. Plotting and searching read up to row 29, so at least 30 rows are
        /// expected.
        /// </summary>
        string[,] arrMahaDasha;
        /// <summary>
        /// Indexed [maha, antar, field]; field 0 is the yogini index and field 1 is the end date of
        /// that antar period.
        /// </summary>
        string[,,] arrAntarDasha;
        string[,,,] arrPAntarDasha;
        /// <summary>
        /// mdindex and antrindex are the maha and antar selections last made by tapping; both start
        /// at 0, so the AD and PD buttons work before any tap.
        /// </summary>
        int mdindex = 0, antrindex = 0, indexDasha = 0;
        popupDashaSearch popup;
        /// <summary>
        /// Takes a yogini index from 0 to 7 into two parallel name tables and returns the Hindi
        /// name when the app language is Hindi. Any other index throws IndexOutOfRangeException.
        /// </summary>
        public static string getYogniName( int yogninum)
        {
            string[] str = new string[] { "Mangla", "Pingla", "Dhanya", "Bhramari", "Bhadrika", "Ulka", "Sidha", "Sankata" };
            string[] strhi = new string[] { "मंगला", "पिंग्ला", "धान्या", "भ्रामरी", "भद्रिका", "उल्का", "सिद्धा", "संकटा" };
            string tempstr = str[yogninum];
            if(clsAppSettings.DefaultLanguage == language.Hindi)
            {
                tempstr = strhi[yogninum];
            }
            return tempstr;
        }

        public static string getYoginiPLName(int yogninum)
        {
            // Maps a yogini index to a planet index into plname; for example, yogini 2 gives
            // plname[5].
            int[] temppl = new int[] { 2, 1, 5, 3, 4, 7, 6, 8 };
            int tp = temppl[yogninum];
            return plname[tp];
        }

        /// <summary>
        /// Column name prefixes used to build control names such as "lblMD3" or "lblEnd12".
        /// </summary>
        string[] lblnames = new string[] { "MD", "AD", "PD", "Start", "End" };
        /// <summary>
        /// -1 means the maha table is shown, 0 the antar table and 1 the pratyantar table.
        /// PlotDasha treats 2 as "draw nothing".
        /// </summary>
        int currentplottedDasha = -1;

        public viewYogniDasha()
        {
            InitializeComponent();

            // Must run before plotMahaDasha, whose getYoginiPLName calls read plname.
            plname = clsAstroCalc.getPlanetNames(false);
            getDashaResult();
            plotMahaDasha();
        }


        void getDashaResult()
        {
            bd = clsAstroCalc.currentBirthdta;
            AstroClass.Dasavimyogini dyogini = new AstroClass.Dasavimyogini(clsAstroCalc.pp, clsAstroCalc.ppF2, clsAstroCalc.varga, clsAstroCalc.currentBirthdta.Date, clsAstroCalc.currentBirthdta.Month, clsAstroCalc.currentBirthdta.Year, clsAstroCalc.pp[3]);

            // The maha and antar arrays come from the call with -1; the pratyantar array is read
            // only after the second call, with 0.
            dyogini.KD_YoginiDasa(-1);
            arrMahaDasha = dyogini.KD_yMaha;

            arrAntarDasha = dyogini.KD_yANTAR;

            dyogini.KD_YoginiDasa(0);
            arrPAntarDasha = dyogini.KD_yPAnatar;

        }

        void md_Tapped(object Sender, EventArgs e)
        {
            currentplottedDasha = -1;
            plotMahaDasha();
            // Rows 9 to 30 are expanded to 40 units because the maha table uses 29 rows, while the
            // antar and pratyantar plots collapse them with hiderows(0).
            hiderows(40);
        }
        void ad_tapped(object Sender, EventArgs e)
        {
            currentplottedDasha = 0;
            plotAntarDasha(mdindex);
        }

         void Pd_tapped(object Sender, EventArgs e)
         {
            currentplottedDasha = 1;
            plotPAntarDasha(mdindex, antrindex);
        }
        void Sd_tapped(object Sender, EventArgs e)
        {

        }
         void plotMahaDasha()
        {
            clearAllRectangle();
            clearAllTextBoxes();
            lblplotteddasha.Text = "Yogini Maha Dasha";
            string stt = "";
            // Draws 29 maha rows, each ending where the next begins. Row 1 runs from
            // arrMahaDasha[0,1] to arrMahaDasha[1,1], and that end becomes row 2's start.
            for (int i = 1; i < 30; i++)
            {

                // stt is empty only on the first pass; later passes reuse the previous end date as
                // the start.
                if(stt == "")
                {
                    stt = System.Convert.ToDateTime(arrMahaDasha[i - 1, 1]).ToString("dd-MM-yyyy");
                }
                short ind = System.Convert.ToInt16(arrMahaDasha[i - 1, 0]);

                FindtbAndSetText("MD" + i.ToString(), getYogniName(ind), getYoginiPLName(ind));
                FindtbAndSetText("Start" + i.ToString(), stt);
                stt = System.Convert.ToDateTime(arrMahaDasha[i, 1]).ToString("dd-MM-yyyy");
                FindtbAndSetText("End" + i.ToString(), stt);
            }
        }

         void plotAntarDasha(int index)
        {
            clearAllRectangle();
            lblplotteddasha.Text = "Yogini Antar Dasha";
            hiderows(0);
            currentplottedDasha = 0;
            clearAllTextBoxes();
            short ind = System.Convert.ToInt16(arrMahaDasha[index, 0]);
            string str = getYogniName( ind);
            string plstr = getYoginiPLName(ind);

            // Fills every MD cell with the chosen maha name; only the first nine rows stay visible
            // after hiderows(0).
            for (int i = 1; i < 31; i++)
            {
                FindtbAndSetText("MD" + i.ToString(), str, plstr);
            }
            string stt = "";
            // Eight antar periods. The first starts at the maha start, and each end date becomes
            // the next start.
            for (int i = 0; i < 8; i++)
            {

                if (stt == "")
                {
                    stt = System.Convert.ToDateTime(arrMahaDasha[index, 1]).ToString("dd-MM-yyyy");
                }
                short temppl = System.Convert.ToInt16(arrAntarDasha[index, i, 0]);
                FindtbAndSetText("AD" + (i + 1).ToString(), getYogniName(temppl), getYoginiPLName(temppl));
                FindtbAndSetText("Start" + (i + 1).ToString(), stt);
                stt = System.Convert.ToDateTime(arrAntarDasha[index, i, 1]).ToString("dd-MM-yyyy");
                FindtbAndSetText("End" + (i + 1).ToString(), stt);
            }           
        }

    

        void plotPAntarDasha(int mdindex, int adindex)
        {
            clearAllRectangle();
            lblplotteddasha.Text = "Yogini Pratyantar Dasha";
            hiderows(0);
            currentplottedDasha = 1;
            clearAllTextBoxes();
            short ind = System.Convert.ToInt16(arrMahaDasha[mdindex, 0]);
            string str = getYogniName( ind);
            string plstr = getYoginiPLName(ind);
            for (int i = 1; i < 31; i++)
            {
                FindtbAndSetText("MD" + i.ToString(), str, plstr);
            }
            short temps = System.Convert.ToInt16(arrAntarDasha[mdindex, adindex, 0]);
            string adstr = getYogniName( temps);
            string adpl = getYoginiPLName(temps);
            string stt = "";
            for (int i = 0; i < 8; i++)
            {
                if (stt == "")
                {
                    // The first pratyantar starts where the previous antar ended, or at the maha
                    // start when adindex is 0. For example, adindex 3 starts at
                    // arrAntarDasha[mdindex, 2, 1].
                    stt = adindex > 0 ? System.Convert.ToDateTime(arrAntarDasha[mdindex, adindex - 1, 1]).ToString("dd-MM-yyyy") : System.Convert.ToDateTime(arrMahaDasha[mdindex, 1]).ToString("dd-MM-yyyy");
                }
                FindtbAndSetText("AD" + (i + 1).ToString(), adstr, adpl);
                short temppl = System.Convert.ToInt16(arrPAntarDasha[mdindex, adindex, i, 0]);

                FindtbAndSetText("PD" + (i + 1).ToString(), getYogniName(temppl), getYoginiPLName(temppl));
                FindtbAndSetText("Start" + (i + 1).ToString(), stt);
                stt = System.Convert.ToDateTime(arrPAntarDasha[mdindex, adindex, i, 1]).ToString("dd-MM-yyyy");
                FindtbAndSetText("End" + (i + 1).ToString(), stt);
            }
        }

        /// <summary>
        /// Finds the label "lbl"+postfix by name and sets its text. For columns other than Start
        /// and End it also finds the StackLayout "stak"+postfix and sets, or creates once, a
        /// colored planet-name label inside it. Any exception, such as a missing name or a wrong
        /// cast, is swallowed, so a bad postfix silently does nothing.
        /// </summary>
        void FindtbAndSetText(string postfix, string text, string plname = "")
        {
            try
            {
                Label lbl = (Label)this.FindByName("lbl" + postfix);


                lbl.Text = "";
                lbl.Text = text;

                if (!(postfix.Contains("Start")) && !(postfix.Contains("End")))
                {
                    StackLayout sl = (StackLayout)this.FindByName("stak" + postfix);
                    // The planet-name label is told apart from other labels in the stack by having
                    // no ClassId; the first call creates it with a negative top margin.
                    Label planetname = sl.Children.OfType<Label>().FirstOrDefault(x => x.ClassId == null);
                    if (planetname != null)
                    {
                        planetname.Text = "";
                        planetname.TextColor = clsGen.getPlanetColor(plname);
                        planetname.Text = plname;
                    }
                    else
                    {
                        Label lblplntaetname = new Label()
                        {
                            Text = "",
                            Margin = new Thickness(0, -5, 0, 0)
                        };
                        lblplntaetname.TextColor = clsGen.getPlanetColor(plname);
                        lblplntaetname.Text = plname;
                        sl.Children.Add(lblplntaetname);
                    }
                }

        }
            catch (Exception ex)
            {

            }
        }

        public void hiderows(int height = 0)
        {
            // A height of 0 collapses the table to the first nine rows, with column boxes spanning
            // 9 rows. Any other height shows all rows, with spans of 30.
            bool bshow = height == 0 ? false : true;
            int span = (bshow == true) ? 30 : 9;

            Grid.SetRowSpan(bxcol1, span);
            Grid.SetRowSpan(bxcol2, span);
            Grid.SetRowSpan(bxcol3, span);
            Grid.SetRowSpan(bxcol4, span);
            Grid.SetRowSpan(bxcol5, span);
            // Sets the heights of rows 9 to 30 and toggles the row separators bxrow10 to bxrow30
            // and the MD stacks stakMD9 to stakMD30.
            for (int i = 9; i < 31; i++)
            {
                ((RowDefinition)this.FindByName("row" + i.ToString())).Height = new GridLength(height);
                if (i < 30)
                {
                    ((BoxView)this.FindByName("bxrow" + (i + 1).ToString())).IsVisible = bshow;
                }
                ((StackLayout)this.FindByName("stakMD" + i.ToString())).IsVisible = bshow;
            }
        }

        void clearAllTextBoxes()
        {
            for (int i = 0; i < 5; i++)
            {
                string ln = lblnames[i];
                for (int j = 1; j < 31; j++)
                {
                    // The AD and PD columns exist only for rows 1 to 9, so they are skipped above
                    // row 9, while MD, Start and End are cleared for rows 1 to 30.
                    if (i != 0 && i < 3 && j > 9)
                    {
                        continue;
                    }
                    FindtbAndSetText(ln + j.ToString(), "", "");
                }
            }
        }

        void MahaDasha_Tapped(object Sender, EventArgs e)
        {
            // The tapped label's ClassId carries the maha row index; a non-numeric ClassId throws
            // here.
            int index = Convert.ToInt16(((Label)Sender).ClassId);
            indexDasha = 0;
            // indexDasha was just set to 0, so only currentplottedDasha decides the result. From
            // the maha table the tap selects mdindex and switches to antar; from the antar or
            // pratyantar table it shows antar of the already selected maha. For example, ClassId
            // "4" in the maha view shows the antar periods of arrMahaDasha[4].
            if (indexDasha == 0 && currentplottedDasha == -1)
            {
                mdindex = index;
                currentplottedDasha = 0;
            }
            else if (indexDasha == 0 && currentplottedDasha == 0 || indexDasha == 0 && currentplottedDasha == 1 || indexDasha == 0 && currentplottedDasha == 2)
            {
                currentplottedDasha = 0;
            }
            PlotDasha();
        }

        void AntarDasha_Tapped(object Sender, EventArgs e)
        {
            int index = Convert.ToInt32(((Label)Sender).ClassId);
            indexDasha = 1;
            // The tap stores antrindex and moves to pratyantar only from the antar table. From
            // pratyantar it redraws pratyantar, and from the maha view currentplottedDasha stays
            // -1, so the maha table is redrawn.
            if (indexDasha == 1 && currentplottedDasha == 0)
            {
                antrindex = index;
                currentplottedDasha = 1;
            }
            else if (indexDasha == 1 && currentplottedDasha == 1 || indexDasha == 1 && currentplottedDasha == 2)
            {
                currentplottedDasha = 1;
            }
            PlotDasha();
        }

        void PrytAntarDasha_Tapped(object Sender, EventArgs e)
        {

        }
        void SookshamDasha_Tapped(object Sender, EventArgs e)
        {

        }

        /// <summary>
        /// Chooses the plot for the current level; -1 and any value other than 0, 1 or 2 draw the
        /// maha table.
        /// </summary>
        public void PlotDasha()
        {
            clearAllTextBoxes();
            if (currentplottedDasha == 0)
            {
                plotAntarDasha(mdindex);
            }
            else if (currentplottedDasha == 1)
            {
                plotPAntarDasha(mdindex, antrindex);
            }
            else if (currentplottedDasha != 2)
            {
                plotMahaDasha();
            }
        }




        private async void search_Clicked(object sender, EventArgs e)
        {
            popup = new popupDashaSearch(true);
            // Waits until the popup reports it has closed before reading blnSearch and searchdt.
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(popup, true);
            await popup.PopupClosedTask;
            Rg.Plugins.Popup.Services.PopupNavigation.PopAllAsync(true);
            if (popup.blnSearch)
            {
                try
                {
                    // Dates before the birth date or after arrMahaDasha[29,1] return without any
                    // change. Any parse or lookup exception in the search is caught below and
                    // ignored.
                    if (Convert.ToDateTime(popup.searchdt) < new DateTime(Convert.ToInt32(bd.Year), Convert.ToInt32(bd.Month), Convert.ToInt32(bd.Date)) || Convert.ToDateTime(popup.searchdt) > Convert.ToDateTime(arrMahaDasha[29, 1]))
                    {
                        return;
                    }
                    else if (currentplottedDasha == -1)
                    {

                        findMahaDasha(popup.searchdt);
                    }
                    else if (currentplottedDasha == 0)
                    {
                        findantarDasha(popup.searchdt);
                    }
                    else if (currentplottedDasha == 1)
                    {
                        FindPrtyAntarDasha(popup.searchdt);
                    }
                }
                catch (Exception ex)
                {

                }
            }
        }

        /// <summary>
        /// Reads the start and end dates back from the visible labels rather than the arrays, so it
        /// relies on the maha table being drawn. Each match calls highlightRow, which clears the
        /// previous highlight, so only the last matching row stays highlighted.
        /// </summary>
        void findMahaDasha(DateTime dt)
        {
            for (int i = 1; i < 30; i++)
            {
                Label st = (Label)this.FindByName("lblStart" + i.ToString());
                Label e = (Label)this.FindByName("lblEnd" + i.ToString());
                DateTime df = clsGen.converttoDatetime(st.Text, "0:0:0");
                DateTime dl = clsGen.converttoDatetime(e.Text, "0:0:0");
                if (clsGen.dateFallsBetween(dt, df, dl))
                {
                    highlightRow(i);
                }
            }
        }

        void findantarDasha(DateTime dtfind)
        {
            // Widens the AD column so antar names fit next to the maha column.
            colAD.Width = new GridLength(70);
            int search = -1;
            int cnsearch = arrAntarDasha.GetLength(1);
            DateTime df = Convert.ToDateTime(arrMahaDasha[0, 1]);
            // Walks the maha boundaries pairwise to find the period containing dtfind. If none
            // matches, search stays -1 and the array access below throws, which search_Clicked
            // catches.
            for (int i = 0; i < 30; i++)
            {
                DateTime dt = Convert.ToDateTime(arrMahaDasha[i + 1, 1]);

                if (clsGen.dateFallsBetween(dtfind, df, dt))
                {
                    search = i;
                    break;
                }

                df = dt;
            }

            short mdtemp = Convert.ToInt16(arrMahaDasha[search, 0]);
            string stt = Convert.ToDateTime(arrMahaDasha[search, 1]).ToString("dd-MM-yyyy");
            // cnsearch is the number of antar periods per maha, taken from the array's second
            // dimension.
            for (int x = 0; x < cnsearch; x++)
            {
                FindtbAndSetText("MD" + (x + 1).ToString(), getYogniName(mdtemp), getYoginiPLName(mdtemp));
                short temppl = Convert.ToInt16(arrAntarDasha[search, x, 0]);
                FindtbAndSetText("AD" + (x + 1).ToString(), getYogniName(temppl), getYoginiPLName(temppl));
                FindtbAndSetText("Start" + (x + 1).ToString(), stt);
                string stttemp = stt;
                stt = Convert.ToDateTime(arrAntarDasha[search, x, 1]).ToString("dd-MM-yyyy");

                FindtbAndSetText("End" + (x + 1).ToString(), stt);


                // stttemp keeps this row's start so the row's full range can be tested after stt
                // moves on to its end.
                if (clsGen.dateFallsBetween(dtfind, clsGen.converttoDatetime(stttemp, "0:0:0"), clsGen.converttoDatetime(stt, "0:0:0")))
                {
                    highlightRow(x + 1);
                }
            }
        }


        void FindPrtyAntarDasha(DateTime dt)
        {

            colAD.Width = new GridLength(70);
            colPD.Width = new GridLength(70);
            int searchmaha = -1;

            int searchantara = -1;

            // Starts from the birth date, not arrMahaDasha[0,1]. Because sta carries forward,
            // after the first loop it holds the start of the found maha, and after the second loop
            // the start of the found antar.
            string sta = bd.Date + "/" + bd.Month + "/" + bd.Year;

            string end = "";
            for (int i = 0; i < 30; i++)
            {
                end = arrMahaDasha[i + 1, 1];

                if ((clsGen.dateFallsBetween(dt, clsGen.converttoDatetime(sta, "0:0:0"), clsGen.converttoDatetime(end, "0:0:0"))))
                {
                    searchmaha = i;
                    break;
                }
                sta = end;
            }


            for (int i = 0; i < 8; i++)
            {
                end = arrAntarDasha[searchmaha, i, 1];
                if ((clsGen.dateFallsBetween(dt, clsGen.converttoDatetime(sta, "0:0:0"), clsGen.converttoDatetime(end, "0:0:0"))))
                {
                    searchantara = i;
                    break;
                }
                sta = end;
            }

            short stmaha = Convert.ToInt16(arrMahaDasha[searchmaha, 0]);
            short stant = Convert.ToInt16(arrAntarDasha[searchmaha, searchantara, 0]);


            // The start of the found antar is also the start of its first pratyantar period.
            string stt = (clsGen.converttoDatetime(sta, "0:0:0").ToString("dd-MM-yyyy"));
            // GetLength(1) is the antar dimension of the pratyantar array, used here as the count
            // of pratyantar rows.
            int cnsearch = arrPAntarDasha.GetLength(1);

            for (int j = 0; j < cnsearch; j++)
            {
                FindtbAndSetText("MD" + (j + 1).ToString(), getYogniName(stmaha), getYoginiPLName(stmaha));
                FindtbAndSetText("AD" + (j + 1).ToString(), getYogniName(stant), getYoginiPLName(stant));
                short temppl = Convert.ToInt16(arrPAntarDasha[searchmaha, searchantara, j, 0]);
                FindtbAndSetText("PD" + (j + 1).ToString(), getYogniName(temppl), getYoginiPLName(temppl));
                FindtbAndSetText("Start" + (j + 1).ToString(), stt);
                string syysrt = stt;
                stt = (Convert.ToDateTime(arrPAntarDasha[searchmaha, searchantara, j, 1]).ToString("dd-MM-yyyy"));

                if (clsGen.dateFallsBetween(dt, clsGen.converttoDatetime(syysrt, "0:0:0"), clsGen.converttoDatetime(stt, "0:0:0")))
                {
                    highlightRow(j + 1);
                }
                FindtbAndSetText("End" + (j + 1).ToString(), stt);
            }
        }




        void clearAllRectangle()
        {
            // Each box is also made transparent before being removed from mainGrid.
            lstboxview.ForEach(x =>
            {
                x.Color = Color.Transparent;
                mainGrid.Children.Remove(x);
            }
            );
            lstboxview.Clear();
        }

        void highlightRow(int i)
            {

            // Clears the previous highlight, then adds a box across grid row i, columns 0 to 4.
            clearAllRectangle();
            BoxView bx = new BoxView
            {
                Color = Color.FromHex("#e7ff89")
            };


            lstboxview.Add(bx);
                Grid.SetRow(bx, i);
                Grid.SetColumn(bx, 0);
                Grid.SetColumnSpan(bx, 5);
                mainGrid.Children.Add(bx);

            // Sends the box behind the row's labels so their text stays visible.
            mainGrid.LowerChild(bx);
        }

    }
}
