/*
 * Builds a localized table of house positions, one grid row per entry in the house list, showing
 * sign, degree, nakshatra, pad and three lords (sign, nakshatra and sub lord). Each lord gets a
 * planet name label and, optionally, its signification numbers. The constructor and
 * rotationPosition both first fill dictsignification from the planet list and the current rotate
 * value, then rebuild the grid rows from it. Callers change the public rotate or
 * showsignifications fields and then call rotationPosition or showSignifications to apply them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using birthData.Gen_Classes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using birthData.AstroClasses;

namespace birthData.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HousePositions : ContentView
    {
        private string[] plnames;
        public int rotate = 0;
        public bool showsignifications = false;
        /// <summary>
        /// Keys 0 to 12, each holding the signification array returned for that planet index;
        /// rebuilt on every getSignifications call.
        /// </summary>
        public Dictionary<int, int[]> dictsignification;
        private List<Dictionary<string, string>> lst;
        private List<Dictionary<string, string>> lstpp;
        /// <summary>
        /// Holds only the signification number labels, not the planet name labels, so toggling
        /// their visibility hides the numbers while the lord names stay visible.
        /// </summary>
        private List<Label> lstlblsignifications = new List<Label>();

        public HousePositions(List<Dictionary<string, string>> lst, List<Dictionary<string, string>> lstpp, string heading = "")
        {
            InitializeComponent();

            // A caller-supplied heading is set here; otherwise the default localized "House
            // Positions (Chalit)" title is set further down.
            if (!string.IsNullOrEmpty(heading))
            {
                lblhP.Text = heading;
            }

            //change headers
            lblh0.Text = clsLanguage.getLanguageString("Bhav");
            lblh1.Text = clsLanguage.getLanguageString("Sign");
            lblh3.Text = clsLanguage.getLanguageString("D:M:S");
            lblh2.Text = clsLanguage.getLanguageString("Lord");
            lblh4.Text = clsLanguage.getLanguageString("Nak");
            lblh5.Text = clsLanguage.getLanguageString("Pad");
            lblh6.Text = clsLanguage.getLanguageString("NL");
            lblh7.Text = clsLanguage.getLanguageString("SL");

            this.lst = lst;
            this.lstpp = lstpp;

            if (string.IsNullOrEmpty(heading))
            {
                lblhP.Text = clsLanguage.getLanguageString("House Positions") + " (" + clsLanguage.getLanguageString("Chalit") + ")";
            }

            // Significations must be computed before loadBhav, because getsignificationandPlanet
            // reads dictsignification for every lord.
            getSignifications(lstpp);

            loadBhav(lst);
        }

        public void rotationPosition()
        {
            // Uses the current rotate field, so a caller sets rotate before calling this to redraw
            // the table.
            getSignifications(lstpp);

            loadBhav(lst);
        }

        private void getSignifications(List<Dictionary<string, string>> lst)
        {
            dictsignification = new Dictionary<int, int[]>();
            // One entry per index 0 through 12, all computed with the same rotate value.
            for (int i = 0; i < 13; i++)
            {
                dictsignification.Add(i, clsSignificators.getSignificationPL(i, lst, rotate, false));
            }
        }

        private void loadBhav(List<Dictionary<string, string>> lst)
        {

            // Elements with ClassId "NA" survive the clear, so the header row stays while
            // previously generated rows are removed before rebuilding.
            gridhousepos.Children.OfType<Label>().Where(x => x.ClassId != "NA").ToList().ForEach(x => gridhousepos.Children.Remove(x));

            gridhousepos.Children.OfType<StackLayout>().Where(x => x.ClassId != "NA").ToList().ForEach(x => gridhousepos.Children.Remove(x));
            lstlblsignifications.Clear();


            string[] nakothers = AstroClasses.clsAstroCalc.getNakNames();
           
            // plnames must be filled before GetLable runs with addcolor set, since that path
            // indexes it by planet number.
            plnames = AstroClasses.clsAstroCalc.getPlanetNames();

            string[] rashi = AstroClasses.clsAstroCalc.getRashiNames();

            // Row 0 holds the headers, so house i goes to row i + 1; for example, the first
            // dictionary fills row 1.
            for (int i = 0; i < lst.Count; i++)
            {
                Dictionary<string, string> dict = lst[i];
                string signlord = dict["SignLord"];
                string nakLord = dict["NakshatraLord"];
                string subLord = dict["SubLord"];
               

                setLabel(rashi[System.Convert.ToInt32(dict["Rashi"])], (i + 1), 1, gridhousepos);
                setLabel(dict["Degree"], (i + 1), 2, gridhousepos);
                setLabel(nakothers[System.Convert.ToInt32(dict["Nakshatra"])], (i + 1), 3, gridhousepos);
                setLabel(dict["Pad"], (i + 1), 4, gridhousepos);

                setWidhtofColumns();

                //signlord
                setStack(getsignificationandPlanet(signlord, rotate), i + 1, 5);

                //nakshatra lord
                setStack(getsignificationandPlanet(nakLord, rotate), i + 1, 8);

                //subLord
                setStack(getsignificationandPlanet(subLord, rotate), i + 1, 11);


            }

            // New signification labels take the current showsignifications state so a rebuild
            // keeps the user's choice.
            lstlblsignifications.ForEach(x => x.IsVisible = showsignifications);
        }

        private void setWidhtofColumns()
        {
            // When significations are shown, the signification columns get widths 25 and 40 and
            // the control widens to 575; otherwise they collapse to zero width and the control
            // shrinks to 400.
            if (showsignifications)
            {
                collord1.Width = 25;
                collord1_1.Width = 40;

                colNL1.Width = 25;
                colNL1_1.Width = 40;

                colSL1.Width = 25;
                colSL1_1.Width = 40;

                bv1.IsVisible = true;
                bv3.IsVisible = true;
                bv2.IsVisible = true;
                this.WidthRequest = 575;
            }
            else
            {
                collord1.Width = 0;
                collord1_1.Width = 0;

                colNL1.Width = 0;
                colNL1_1.Width = 0;

                colSL1.Width = 0;
                colSL1_1.Width = 0;


                bv1.IsVisible = false;
                bv3.IsVisible = false;
                bv2.IsVisible = false;
                this.WidthRequest = 400;
            }

        }

        /// <summary>
        /// Only toggles existing labels and column widths without rebuilding rows; set
        /// showsignifications before calling.
        /// </summary>
        public void showSignifications()
        {
            lstlblsignifications.ForEach(x => x.IsVisible = showsignifications);
            setWidhtofColumns();
        }

        /// <summary>
        /// The list must hold at least two labels; index 0 is the planet, 1 is the first
        /// signification, and any further labels are laid out horizontally in one cell.
        /// </summary>
        private void setStack(List<Label> lst, int row, int col, bool addplanet = true)
        {
            if (addplanet) SetItemtoGrid(lst[0], row, col);
            SetItemtoGrid(lst[1], row, col + 1);

            StackLayout sl = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal
            };

            for (int i = 2; i < lst.Count(); i++)
            {
                sl.Children.Add(lst[i]);
            }


            SetItemtoGrid(sl, row, col + 2);
        }

        private void SetItemtoGrid(View element, int row, int col)
        {
            Grid.SetRow(element, row);
            Grid.SetColumn(element, col);
            gridhousepos.Children.Add(element);
        }


        private void setLabel(string str, int row, int col, Grid grid, bool addcolor = false)
        {
            Label lbl = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                Text = clsLanguage.getLanguageString(str)
            };


            if (addcolor)
            {
                // With addcolor, str is read as a planet index and the text is replaced by that
                // planet's name and color.
                lbl.Text = plnames[Convert.ToInt16(str)];
                lbl.TextColor = clsGen.getPlanetColor(str);
            }

            Grid.SetRow(lbl, row);
            Grid.SetColumn(lbl, col);
            grid.Children.Add(lbl);
        }

        public List<Label> getsignificationandPlanet(string planame, int rotate = 0, bool addrashi = false)
        {
            List<Label> lstsig = new List<Label>();


            // planame must parse to a key from 0 to 12; for any other value FirstOrDefault returns
            // a default pair whose array is null.
            int[] sigitems = dictsignification.Where(x => x.Key == System.Convert.ToInt32(planame)).FirstOrDefault().Value;

            Label lblsig = GetLable(planame, Color.Black, true);
            lstsig.Add(lblsig);

            Label lblsigf = GetLable("+" + sigitems[0], Color.Black, false);
            lstsig.Add(lblsigf);
            lstlblsignifications.Add(lblsigf);

            string sem = "";
            // Zero entries after the first are skipped, but the comma prefix switches on after
            // index 1 regardless. For example {3, 5, 0, 9} gives "+3", "5", ",9", and {3, 0, 7}
            // gives "+3", ",7".
            for (int a = 1; a < sigitems.Count(); a++)
            {
                if (sigitems[a] != 0)
                {
                    Label lblsub = GetLable(sem + sigitems[a], Color.Black, false);
                    lstsig.Add(lblsub);
                    lstlblsignifications.Add(lblsub);
                }

                sem = ",";
            }

            return lstsig;
        }

        /// <summary>
        /// To get Label
        /// </summary>
        private Label GetLable(string str, Color cl, bool addcolor = false)
        {
            Label lbl = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                Text = clsLanguage.getLanguageString(str),
                VerticalOptions = LayoutOptions.Center,
                TextColor = cl
            };


            if (addcolor)
            {
                // The localized text set above is replaced by the planet name for index str, in
                // that planet's color.
                lbl.Text = plnames[Convert.ToInt32(str)];
                lbl.TextColor = clsGen.getPlanetColor(str);
            }
            else
            {
                // Negative side margins pull adjacent signification labels closer inside the
                // horizontal stack.
                lbl.Margin = new Thickness(-2, 0, -2, 0);
            }

            return lbl;
        }

    }
}
