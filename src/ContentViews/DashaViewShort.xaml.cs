/*
 * Builds a Vimshottari dasha table in a Xamarin.Forms view, at four nested levels: maha, antar,
 * pratyantar and sooksham. The constructors either compute the period arrays with Dasavimyogini
 * from birth and chart data, or deserialize them from JSON. Freshly computed arrays are also
 * stored as JSON in Application.Current.Properties. Plot methods then fill numbered XAML labels
 * (lblMD1, lblAD1, lblEnd1 …) one row per period, chaining each row's end date into the next row's
 * start. They highlight rows whose range contains the birth date or today. currentPlottedDasha
 * decides which level PlotDasha redraws, and mdindex, antrindex and pantarindex pick the parent
 * periods for the deeper levels.
 */
using AstroClass;
using birthData.AstroClasses;
using birthData.Popups;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using birthData.Gen_Classes;
using birthData.Models;

namespace birthData.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DashaViewShort : ContentView
    {
        birthData.Gen_Classes.clsSignificators significations = new birthData.Gen_Classes.clsSignificators();
        birthData.AstroClasses.clsAstroCalc astro = new birthData.AstroClasses.clsAstroCalc();
        popupDashaSearch popup;
        Dictionary<string, string> dictsignification;
        birthdata bd;
        /// <summary>
        /// Passed to getSignificationPL when dictsignification is built; that happens only in the
        /// constructors, so changing it afterwards leaves the cached significations as they were.
        /// </summary>
        public int rotate = 0;

        int indexDasha = 0, currentdashaindex = 0;
        bool blnApplyEvents = true;

        /// <summary>
        /// Selected parent period at each level; PlotPrtyAntarDasha and PlotSooksham read their
        /// parents from these fields.
        /// </summary>
        int mdindex = 0, antrindex = 0, pantarindex = 0, sookshmantr = 0;


        int[] positiveno, negativeno, supportingno;
        /// <summary>
        /// Level chosen in PlotDasha: 0 draws antar, 1 pratyantar, 2 sooksham, and any other value,
        /// such as the -1 set by reInitialzevales, draws maha.
        /// </summary>
        int currentPlottedDasha;
        int clickedPlanetIndex;

        /// <summary>
        /// Column 0 of each level holds a position into DashaPlSeq as a string, and column 1 holds
        /// the period end date as a string that Convert.ToDateTime can parse. Each deeper array
        /// adds one leading index for the parent period, e.g. antarDasha[md, ad, col].
        /// </summary>
        string[,] mahaDasha;
        string[,,] antarDasha;
        string[,,,] pratyantarDasha;
        string[,,,,] sookshamDasha;
        /// <summary>
        /// Maps a dasha sequence position to the planet index used for names and significations.
        /// </summary>
        int[] DashaPlSeq;
        string[] PlNames;

        List<BoxView> lstboxview = new List<BoxView>();

        List<Dictionary<string, string>> lst = new List<Dictionary<string, string>>();
        string[] lblnames = { "MD", "AD", "PD", "", "", "Start", "End" };
        /// <summary>
        /// Computes and caches the arrays from the shared clsAstroCalc state but plots nothing; a
        /// later PlotDasha call is needed to fill the labels.
        /// </summary>
        public DashaViewShort()
        {
            InitializeComponent();
            getDashaResult();
        }
        /// <summary>
        /// Computes from the supplied chart data and immediately shows today's pratyantar periods.
        /// </summary>
        public DashaViewShort(birthdata bd, double[] pp, double[] ppF2, int[,] varga, List<Dictionary<string, string>> lst)
        {
            InitializeComponent();
            getDasha(bd, pp, ppF2, varga, lst);
            PlotCurrentDasha();
        }
        /// <summary>
        /// The birth day, month and year and pp[3] go to the Dasavimyogini constructor.
        /// KD_Vimshottari must run before the kd_ arrays are read.
        /// </summary>
        private void getDasha(birthdata bd, double[] pp, double[] ppF2, int[,] varga, List<Dictionary<string, string>> lst)
        {
            AstroClass.Dasavimyogini obj = new AstroClass.Dasavimyogini(pp, ppF2, varga, bd.Date, bd.Month, bd.Year, pp[3]);
            this.bd = bd;                  
            obj.KD_Vimshottari(false, false);
            mahaDasha = obj.kd_Maha;
            antarDasha = obj.kd_ANTAR;
            pratyantarDasha = obj.kd_Pratya;
            sookshamDasha = obj.kd_Sooksh;

            DashaPlSeq = Dasavimyogini.PlanetSeq;
            PlNames = clsAstroCalc.getPlanetNames(true);
            // Must be assigned before getSignifications, which reads lst to build the planet
            // significations.
            this.lst = lst;
            getSignifications();
        }

        public DashaViewShort(Dictionary<string, string> dict, birthdata bdata)
        {
            InitializeComponent();
            bd = bdata;
            // When the cache flag exists in application properties, all four arrays are read from
            // dict. In that case dict must carry all four keys, or the indexer throws
            // KeyNotFoundException.
            if (clsGen.CheckPropertiesContains("MahaDasha"))
            {
                mahaDasha = JsonConvert.DeserializeObject<string[,]>(dict["MahaDasha"]);
                antarDasha = JsonConvert.DeserializeObject<string[,,]>(dict["AntarDasha"]);
                pratyantarDasha = JsonConvert.DeserializeObject<string[,,,]>(dict["PratyantarDasha"]);
                sookshamDasha = JsonConvert.DeserializeObject<string[,,,,]>(dict["SookshamDasha"]);
            }
            else
            {
                AstroClass.Dasavimyogini dasha = new AstroClass.Dasavimyogini(clsAstroCalc.pp, clsAstroCalc.ppF2, clsAstroCalc.varga, clsAstroCalc.currentBirthdta.Date, clsAstroCalc.currentBirthdta.Month, clsAstroCalc.currentBirthdta.Year, clsAstroCalc.pp[3]);
                dasha.KD_Vimshottari(false, false);
                mahaDasha = dasha.kd_Maha;
                antarDasha = dasha.kd_ANTAR;
                pratyantarDasha = dasha.kd_Pratya;
                sookshamDasha = dasha.kd_Sooksh;

                // Stores the computed arrays under the same key names that the check above looks
                // for, so later constructions take the deserialization branch.
                Application.Current.Properties["MahaDasha"] = JsonConvert.SerializeObject(mahaDasha);
                Application.Current.Properties["AntarDasha"] = JsonConvert.SerializeObject(antarDasha);
                Application.Current.Properties["PratyantarDasha"] = JsonConvert.SerializeObject(pratyantarDasha);
                Application.Current.Properties["SookshamDasha"] = JsonConvert.SerializeObject(sookshamDasha);
            }
            PlNames = clsAstroCalc.getPlanetNames(true);
            DashaPlSeq = Dasavimyogini.PlanetSeq;
            lst = clsAstroCalc.lagnachart;
            PlotCurrentDasha();
        }
        /// <summary>
        /// Builds the title from three localized parts joined by spaces: level 1 gives Maha, 2
        /// Antar, 3 Pratyantar, and any other number Sooksham.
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
        /// Sets up the pratyantar layout (AD and PD columns at width 25, heading level 3) and marks
        /// level 1 as plotted. It then passes today's date, with the time cut off, to
        /// FindPrtyAntarDasha.
        /// </summary>
        private void PlotCurrentDasha()
        {
            CollapsedAllCol();

            lblHAD.IsVisible = lblHPD.IsVisible = true;
            colAD.Width = colPD.Width = 25;
            setHeading(3);

            DateTime baseDate = DateTime.Now;
            clearAllRectangle();

            currentPlottedDasha = 1;            
            ClearstackChilderns();
            FindPrtyAntarDasha(new DateTime(baseDate.Year, baseDate.Month, baseDate.Day), true);
        }
        

        /// <summary>
        /// Replaces the dictionary on each call, so the Add calls never hit duplicate keys. Keys
        /// are "0" to "9"; each value is the planet's significations joined by commas, e.g.
        /// elements 1, 5 and 9 become "1,5,9".
        /// </summary>
        private void getSignifications()
        {
            dictsignification = new Dictionary<string, string>();
            for (int i = 0; i < 10; i++)
            {
                dictsignification.Add(i.ToString(), string.Join(",", clsSignificators.getSignificationPL(i, lst, rotate, false)));
            }
        }
        private void CollapsedAllCol()
        {          

        }

        /// <summary>
        /// Throws IndexOutOfRangeException for a position outside DashaPlSeq.
        /// </summary>
        private int getDashaPLName(int index)
        {
            return DashaPlSeq[index];
        }



        /// <summary>
        /// Same computation as the dictionary constructor's fallback branch, plus significations,
        /// using the globally current birth data.
        /// </summary>
        private void getDashaResult()
        {
            AstroClass.Dasavimyogini dasha = new AstroClass.Dasavimyogini(clsAstroCalc.pp, clsAstroCalc.ppF2, clsAstroCalc.varga, clsAstroCalc.currentBirthdta.Date, clsAstroCalc.currentBirthdta.Month, clsAstroCalc.currentBirthdta.Year, clsAstroCalc.pp[3]);
            bd = clsAstroCalc.currentBirthdta;
            dasha.KD_Vimshottari(false, false);
            mahaDasha = dasha.kd_Maha;
            antarDasha = dasha.kd_ANTAR;
            pratyantarDasha = dasha.kd_Pratya;
            sookshamDasha = dasha.kd_Sooksh;

            DashaPlSeq = Dasavimyogini.PlanetSeq;
            PlNames = clsAstroCalc.getPlanetNames(true);
            lst = clsAstroCalc.lagnachart;
            getSignifications();

            Application.Current.Properties["MahaDasha"] = JsonConvert.SerializeObject(mahaDasha);
            Application.Current.Properties["AntarDasha"] = JsonConvert.SerializeObject(antarDasha);
            Application.Current.Properties["PratyantarDasha"] = JsonConvert.SerializeObject(pratyantarDasha);
            Application.Current.Properties["SookshamDasha"] = JsonConvert.SerializeObject(sookshamDasha);
        }


        /// <summary>
        /// Setting currentPlottedDasha to -1 makes PlotDasha fall through to the maha branch.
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
        /// The first row starts at the birth date built from bd's day, month and year. Each row's
        /// end becomes the next row's start. Example: row 0 spans birth to mahaDasha[0,1], and row
        /// 1 spans mahaDasha[0,1] to mahaDasha[1,1]. Rows up to row-2 are drawn, and row i fills
        /// labels with suffix i+1.
        /// </summary>
        private void PlotMahaDasha()
        {
            reInitialzevales();
            setHeading(1);
            string[,] MddashCalc = mahaDasha;

            string start = bd.Date + "-" + bd.Month + "-" + bd.Year;
            int row = MddashCalc.GetLength(0);
            for (int i = 0; i < row - 1; i++)
            {
                int MDnameindex = getDashaPLName(Convert.ToInt16(MddashCalc[i, 0]));

                FindtbAndSetText(string.Concat("MD" ,(i + 1).ToString()), GetPlnameWithSignification(MDnameindex, string.Concat("stakMD" ,(i + 1).ToString())), true, true);
                string tempstart = start;
                start = Convert.ToDateTime(MddashCalc[i, 1]).ToString("dd-MM-yyyy");


                HeighlightDOB(tempstart, start, i+1);
                HeighlightCurrent(tempstart, start, i+1);

                FindtbAndSetText(string.Concat("End", (i + 1).ToString()), start);
            }
        }


        /// <summary>
        /// Every row repeats the parent maha planet in the MD column. For the first maha period the
        /// start is "-", which the highlight methods treat as DateTime.MinValue. Otherwise the
        /// first antar starts at the previous maha's end date.
        /// </summary>
        private void PlotAntarDasha(int index)
        {
            lblHAD.IsVisible = true;
            colAD.Width = 25;
            setHeading(2);
            string[,,] AdashCalc = antarDasha;
            int row = AdashCalc.GetLength(1);

            int MDnameindex = getDashaPLName(Convert.ToInt16(mahaDasha[index, 0]));
            string start = index == 0 ? "-" : Convert.ToDateTime(mahaDasha[index-1, 1]).ToString("dd-MM-yyyy");
            for (int i = 0; i < row; i++)
            {
                FindtbAndSetText(string.Concat("MD", (i + 1).ToString()), GetPlnameWithSignification(MDnameindex, string.Concat("stakMD", (i + 1).ToString())), true, true);

                int Adnameindex = getDashaPLName(Convert.ToInt16(AdashCalc[index, i, 0]));
                FindtbAndSetText(string.Concat("AD", (i + 1).ToString()), GetPlnameWithSignification(Adnameindex, string.Concat("stakAD", (i + 1).ToString())), true, true);

                string tempstart = start;
                start = Convert.ToDateTime(AdashCalc[index, i, 1]).ToString("dd-MM-yyyy");


                HeighlightDOB(tempstart, start, i + 1);
                HeighlightCurrent(tempstart, start, i + 1);

                FindtbAndSetText(string.Concat("End", (i + 1).ToString()), start);
            }
        }
        /// <summary>
        /// The parent periods come from mdindex and antrindex, and the first row's start comes from
        /// Dasavimyogini.PeriodStart for that maha and antar pair. MD and AD columns repeat the
        /// parent planets on every row.
        /// </summary>
        private void PlotPrtyAntarDasha(int index)
        {
            lblHAD.IsVisible = true;
            lblHPD.IsVisible = true;
            colAD.Width = 25;
            colPD.Width = 25;
            setHeading(3);
            string[,,,] PRdashCalc = pratyantarDasha;
            int row = PRdashCalc.GetLength(1);
            int MDnameindex = getDashaPLName(Convert.ToInt16(mahaDasha[mdindex, 0]));
            int ADnameindex = getDashaPLName(Convert.ToInt16(antarDasha[mdindex, antrindex, 0]));

            string start = AstroClass.Dasavimyogini.PeriodStart(mahaDasha, antarDasha, pratyantarDasha, mdindex, antrindex);
            for (int i = 0; i < row; i++)
            {
                FindtbAndSetText(string.Concat("MD", (i + 1).ToString()), GetPlnameWithSignification(MDnameindex, string.Concat("stakMD", (i + 1).ToString())), true, true);
                FindtbAndSetText(string.Concat("AD", (i + 1).ToString()), GetPlnameWithSignification(ADnameindex, string.Concat("stakAD", (i + 1).ToString())), true, true);

                int PDnameindex = getDashaPLName(Convert.ToInt16(PRdashCalc[mdindex, antrindex, i, 0]));
                FindtbAndSetText(string.Concat("PD", (i + 1).ToString()), GetPlnameWithSignification(PDnameindex, string.Concat("stakPD", (i + 1).ToString())), true, true);


                string tempstart = start;
                start = Convert.ToDateTime(PRdashCalc[mdindex, antrindex, i, 1]).ToString("dd-MM-yyyy");

                HeighlightDOB(tempstart, start, i + 1);
                HeighlightCurrent(tempstart, start, i + 1);

                FindtbAndSetText(string.Concat("End", (i + 1).ToString()), start);
            }
        }


        /// <summary>
        /// Same layout as the pratyantar table with an extra SD column; the parent pratyantar is
        /// pantarindex, and PeriodStart receives all three parent indices.
        /// </summary>
        private void PlotSooksham(int index)
        {
            lblHAD.IsVisible = true;
            lblHPD.IsVisible = true;
            colAD.Width = 25;
            colPD.Width = 25;
            setHeading(4);
            int row = sookshamDasha.GetLength(1);

            int MDnameindex = getDashaPLName(Convert.ToInt16(mahaDasha[mdindex, 0]));
            int ADnameindex = getDashaPLName(Convert.ToInt16(antarDasha[mdindex, antrindex, 0]));
            int PDnameindex = getDashaPLName(Convert.ToInt16(pratyantarDasha[mdindex, antrindex, pantarindex, 0]));

            string start = AstroClass.Dasavimyogini.PeriodStart(mahaDasha, antarDasha, pratyantarDasha, mdindex, antrindex, pantarindex);
            for (int i = 0; i < row; i++)
            {
                FindtbAndSetText(string.Concat("MD", (i + 1).ToString()), GetPlnameWithSignification(MDnameindex, string.Concat("stakMD", (i + 1).ToString())), true, true);
                FindtbAndSetText(string.Concat("AD", (i + 1).ToString()), GetPlnameWithSignification(ADnameindex, string.Concat("stakAD", (i + 1).ToString())), true, true);
                FindtbAndSetText(string.Concat("PD", (i + 1).ToString()), GetPlnameWithSignification(PDnameindex, string.Concat("stakPD", (i + 1).ToString())), true, true);

                int SDnameindex = getDashaPLName(Convert.ToInt16(sookshamDasha[mdindex, antrindex, pantarindex, i, 0]));
                FindtbAndSetText(string.Concat("SD", (i + 1).ToString()), GetPlnameWithSignification(SDnameindex, string.Concat("stakSD", (i + 1).ToString())), true, true);

                string tempstart = start;
                start = Convert.ToDateTime(sookshamDasha[mdindex, antrindex, pantarindex, i, 1]).ToString("dd-MM-yyyy");

                HeighlightDOB(tempstart, start, i + 1);
                HeighlightCurrent(tempstart, start, i + 1);

                FindtbAndSetText(string.Concat("End", (i + 1).ToString()), start);
            }
        }
        /// <summary>
        /// Dates are parsed at midnight ("0:0:0"). A row containing the birth date gets the default
        /// rectangle, and a row containing today also gets heightlightrect1. Today is formatted and
        /// re-parsed so its time of day does not affect the range test.
        /// </summary>
        private void HeighlightDOB(string tbStart, string tbEnd, int i)
        {
            DateTime currentdate = DateTime.Now;
            DateTime dtstart = tbStart == "-" ? DateTime.MinValue : clsGen.converttoDatetime(tbStart, "0:0:0");
            DateTime dtend = clsGen.converttoDatetime(tbEnd, "0:0:0");
            if (clsGen.dateFallsBetween(new DateTime(Convert.ToInt16(bd.Year), Convert.ToInt16(bd.Month), Convert.ToInt16(bd.Date)), dtstart, dtend))
            {
                addremoveRectangle(i, false);
            }
            if (clsGen.dateFallsBetween(clsGen.converttoDatetime(currentdate.ToString("dd-MM-yyyy"), "0:0:0"), dtstart, dtend))
            {
                addremoveRectangle(i, "heightlightrect1", false);
            }
        }


        /// <summary>
        /// Marks only the row containing today, using the same midnight comparison and open "-"
        /// start as HeighlightDOB.
        /// </summary>
        private void HeighlightCurrent(string tbStart, string tbEnd, int i)
        {
            DateTime currentdate = DateTime.Now;
            DateTime dtstart = tbStart == "-" ? DateTime.MinValue : clsGen.converttoDatetime(tbStart, "0:0:0");
            DateTime dtend = clsGen.converttoDatetime(tbEnd, "0:0:0");
            if (clsGen.dateFallsBetween(clsGen.converttoDatetime(currentdate.ToString("dd-MM-yyyy"), "0:0:0"), dtstart, dtend))
            {
                addremoveRectangle(i, "heightlightrect1", false);
            }
        }
        /// <summary>
        /// Labels, stacks and rectangles are cleared first, so rows left over from a level with
        /// more periods do not remain on screen.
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
        /// Looks up the XAML element named "lbl" plus the suffix. A missing name makes FindByName
        /// return null, so setting Text throws; a non-Label element makes the cast throw
        /// InvalidCastException.
        /// </summary>
        private void FindtbAndSetText(string postfix, string text)
        {
            Label tb = (Label)FindByName("lbl" + postfix);
            tb.Text = text;
            tb.Padding = new Thickness(5);
        }
        /// <summary>
        /// text[0] is shown and text[1] is a colour key for getPlanetColor. Because of the
        /// short-circuit, text[1] is read only when addcolor is true, and the colour is left
        /// unchanged when the key is null or empty.
        /// </summary>
        private void FindtbAndSetText(string postfix, string[] text, bool addcolor, bool blnbold = false)
        {
            Label tb = (Label)FindByName("lbl" + postfix);
            tb.Text = text[0];
            tb.Padding = new Thickness(5);
            if (addcolor && !string.IsNullOrEmpty(text[1]))
                tb.TextColor = clsGen.getPlanetColor(text[1]);
        }

    }
}
