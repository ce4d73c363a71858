/*
 * Builds a North-style birth-chart view from a list of sign/planet entries. The constructor fixes
 * the chart's width and height and sizes the layout to match. It then derives twelve house centre
 * points and sets up the degree/minute legend for the detailed chart type. Last, it calls
 * GenerateChart, which writes the house sign numbers, places planets by sign and positions the
 * house-number labels. The width and height fields are shared by the centre points and the label
 * positions, so both must be final before either is computed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using birthData.Gen_Classes;
using FFImageLoading.Forms;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SKPath = SkiaSharp.SKPath;

namespace birthData.ContentViews {
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class NorthChart1 : ContentView, System.ComponentModel.INotifyPropertyChanged {
        public DrawImageHandler OnDrawing;
        string[] arrplanets;
        /// <summary>
        /// Default size; the constructor replaces height only when cheight is positive, and always
        /// replaces width, with cwidth or else App.ScreenWidth.
        /// </summary>
        double height = 330;
        double width = 330;
        private double fontsize;
        /// <summary>
        /// One row per house position 0..11, with column 0 as x and column 1 as y, filled once in
        /// the constructor. With width = height = 330, row 0 is (165, 97.5).
        /// </summary>
        double[,] centerpoints;
        private bool _showPanel;
        public int rotate;
        public int rashino = -1;
        public bool isLalkitab;
        private bool usesmallfont;
        public clsGen.Tooltype type;
        private List<Dictionary<string, string>> lstmain;
        public EventHandler rotateChart;
        /// <summary>
        /// Recreated on every GenerateChart call, so labels from an earlier build are not carried
        /// over.
        /// </summary>
        private List<Label> lstDeginlbl = new List<Label> ();
        /// <summary>
        /// Keeps the starting sign number passed to the constructor; the public rashino field is
        /// not assigned there, because the parameter shadows it.
        /// </summary>
        private int rashinomain;
        private bool _blnShowCheckBox;
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so setters can call this with no
        /// argument.
        /// </summary>
        protected virtual void OnPropertyChanged ([System.Runtime.CompilerServices.CallerMemberName] string propertyname = null) {
            this.PropertyChanged?.Invoke (this, new System.ComponentModel.PropertyChangedEventArgs (propertyname));
        }
        public Render.ViewRender getStack {
            get { return mainStack; }
        }
        public bool blnShowCheckbox {
            get { return _blnShowCheckBox; }
            set {
                _blnShowCheckBox = value;
                OnPropertyChanged ();
            }
        }
        public bool showPanel {
            get => _showPanel;
            set {
                _showPanel = value;
                OnPropertyChanged ();
            }
        }
        /// <summary>
        /// A cheight or cwidth of zero or less keeps the default height or uses the screen width.
        /// changefont switches to a font size derived from the final size.
        /// </summary>
        public NorthChart1 (List<Dictionary<string, string>> lst, int rashino, string Chartname, bool showHouse = false, double cheight = 0, double cwidth = 0, 
                clsGen.Tooltype charttype = clsGen.Tooltype.lagnachart, bool changefont = false, bool islalkitabchart = false)
        {
            InitializeComponent();
            arrplanets = AstroClasses.clsAstroCalc.getPlanetNames();
            showPanel = showHouse;
            type = charttype;
            blnShowCheckbox = showHouse;
            // Without the house panel the grid gets a fixed 350 height request.
            if (!showHouse)
            {
                maingrid.HeightRequest = 350;
            }
            // Bindings in the XAML resolve against this view, so they read showPanel and
            // blnShowCheckbox directly.
            this.BindingContext = this;
            lstmain = lst;
            isLalkitab = islalkitabchart;
            if (cheight > 0) {
                height = cheight;
                absolute.HeightRequest = cheight;
                imgchartT.HeightRequest = cheight;
                absolute.Margin = new Thickness (0, -20, 0, 0);
                imgchartT.Margin = new Thickness (10, 0, 0, 0);
            }

            if (cwidth > 0) {
                width = cwidth;
                absolute.WidthRequest = cwidth;
                imgchartT.WidthRequest = cwidth;
                imgchartT.Margin = new Thickness (-10, 0, 0, 0);
            } else {
                width = App.ScreenWidth;
                absolute.WidthRequest = width;
                
                imgchartT.WidthRequest = width - 5;
            }
            
            // The font size is h1 + h2/2, not an average. With 330 × 330, h1 = h2 ≈ 9.43, giving a
            // font size of about 14.14.
            if (changefont) {
                double h1 = width / 35;
                double h2 = height / 35;
                fontsize = h1 + (h2) / 2;
                usesmallfont = true;
            }
            // Must come after the size block, since every point is a fraction of the final width
            // and height, and some get a fixed 15-unit offset.
            centerpoints = new double[,] {
                { width / 2, height / 4 + 15 },
                { width / 4 + 15, height / 8 },
                { width / 8, height / 4 },
                { width / 4 + 15, height / 2 },
                { width / 8, (height * .75) - 15 },
                { width / 4, height - (height / 8) },
                { width / 2, (height * .75) - 15 },
                { width * .75 - 15, height - (height / 8) },
                { width - width / 8, (height * .75) - 15 },
                { width * .75 - 15, height / 2 },
                { width - width / 8, height / 4 },
                { width * .75 - 15, height / 8 }};

            lblChartName.Text = Chartname;
            // The detailed chart gets a legend of symbol and abbreviation pairs. Each abbreviation
            // has a -5 left margin to sit against its symbol, and degrees start checked. Every
            // other chart type hides the D/M controls.
            if (charttype == clsGen.Tooltype.LagnaChartDetailed) {
                lblD.Text = clsLanguage.getLanguageString ("D");
                lblM.Text = clsLanguage.getLanguageString ("M");
                stkDetailed.IsVisible = true;
                Label l = new Label () { Text = "⁃" };
                l.TextColor = Color.Red;
                stkDetailed.Children.Add (l);
                l = new Label () { Text = "Ret" };
                l.Margin = new Thickness (-5, 0, 0, 0);
                stkDetailed.Children.Add (l);
                l = new Label () { Text = "☀" };
                stkDetailed.Children.Add (l);
                l = new Label () { Text = "Com" };
                l.Margin = new Thickness (-5, 0, 0, 0);
                stkDetailed.Children.Add (l);
                l = new Label () { Text = "✷" };
                l.TextColor = Color.Red;
                stkDetailed.Children.Add (l);
                l = new Label () { Text = "Deb" };
                l.Margin = new Thickness (-5, 0, 0, 0);
                stkDetailed.Children.Add (l);
                l = new Label () { Text = "＋" };
                l.TextColor = Color.Red;
                stkDetailed.Children.Add (l);
                l = new Label () { Text = "Exl" };
                l.Margin = new Thickness (-5, 0, 0, 0);
                stkDetailed.Children.Add (l);
                chkboxDeg.IsChecked = true;
            } else {
                hidedmgChkbox ();
            }
            lblChartName.TextColor = birthData.Gen_Classes.clsGen.headingColor;
            rashinomain = rashino;
            GenerateChart (lst, rashino);
        }
        /// <summary>
        /// Order matters: reset the degree labels, write the sign numbers, place the planets, then
        /// position the number labels.
        /// </summary>
        private void GenerateChart (List<Dictionary<string, string>> lst, int rashino) {
            lstDeginlbl = new List<Label> ();
            setRashiNo (rashino);
            setData (lst, rashino);
            setRashiNosPositions ();
        }
        private void hidedmgChkbox () {
            lblD.IsVisible = false;
            lblM.IsVisible = false;
            chkboxDeg.IsVisible = false;
            chkboxMin.IsVisible = false;
            // Unchecking as well as hiding leaves degree display off for non-detailed charts.
            chkboxDeg.IsChecked = false;
        }
        /// <summary>
        /// Writes consecutive sign numbers into lblhouse1..lblhouse12, starting at no and wrapping
        /// past 12. For example, no = 11 gives 11, 12, 1, 2, … 10. Each step subtracts 12 at most
        /// once. Any exception, such as a name that FindByName does not resolve to a Label, ends
        /// the loop and leaves the later labels as they were.
        /// </summary>
        public void setRashiNo (int no) {
            try {
                for (int a = 0; a < 12; a++) {
                    if (no > 12) {
                        no -= 12;
                    }
                    ((Label) this.FindByName ("lblhouse" + (a + 1).ToString ())).Text =
                          no.ToString ();
                    no++;
                }
            } catch (Exception) {

            }
        }
        /// <summary>
        /// Label positions are fixed offsets from fractions of width and height. Any width other
        /// than 330 shifts every label 5 units left.
        /// </summary>
        private void setRashiNosPositions () {
            int xx = 0;
            if (width != 330) {
                 xx = -5;
            }

            // The house-1 label sits just above the chart centre. The other labels follow the same
            // house order as setRashiNo's numbering.
            AbsoluteLayout.SetLayoutBounds (lblhouse1, new Rectangle (width/2 - 7 + xx, height / 2 - 35, lblhouse1.HeightRequest, lblhouse1.WidthRequest));
            AbsoluteLayout.SetLayoutBounds (lblhouse2, new Rectangle (width / 2 - 25 + xx, 5, lblhouse2.HeightRequest, lblhouse2.WidthRequest));
            AbsoluteLayout.SetLayoutBounds (lblhouse3, new Rectangle (width / 4 - 10 + xx, (height / 4), lblhouse3.HeightRequest, lblhouse3.WidthRequest));
            AbsoluteLayout.SetLayoutBounds (lblhouse4, new Rectangle (width / 2 - 25 + xx, height/2-12, lblhouse4.HeightRequest, lblhouse4.WidthRequest));
            AbsoluteLayout.SetLayoutBounds (lblhouse5, new Rectangle (width / 4 - 10+ xx, (height / 1.5), lblhouse5.HeightRequest, lblhouse5.WidthRequest));
            AbsoluteLayout.SetLayoutBounds (lblhouse6, new Rectangle (width / 2 - 20 + xx, height - 35 , lblhouse6.HeightRequest, lblhouse6.WidthRequest));
            AbsoluteLayout.SetLayoutBounds (lblhouse7, new Rectangle (width / 2 - 10 + xx, height / 2 + 5 , lblhouse7.HeightRequest, lblhouse7.WidthRequest));
            AbsoluteLayout.SetLayoutBounds (lblhouse8, new Rectangle (width / 2 + 10 + xx, height - 35, lblhouse8.HeightRequest, lblhouse8.WidthRequest));
            AbsoluteLayout.SetLayoutBounds (lblhouse9, new Rectangle (width / 1.5 + 20 + xx, (height / 1.5), lblhouse9.HeightRequest, lblhouse9.WidthRequest));
            AbsoluteLayout.SetLayoutBounds (lblhouse10, new Rectangle (width / 2 + 12 + xx, height/2-10, lblhouse10.HeightRequest, lblhouse10.WidthRequest));
            AbsoluteLayout.SetLayoutBounds (lblhouse11, new Rectangle (width / 1.5 + 25 + xx, (height / 4), lblhouse11.HeightRequest, lblhouse11.WidthRequest));
            AbsoluteLayout.SetLayoutBounds (lblhouse12, new Rectangle (width / 2 + 10 + xx, 5, lblhouse12.HeightRequest, lblhouse12.WidthRequest));
            }
        /// <summary>
        /// For each house position i, this collects the "Planets" value of every entry whose
        /// "Rashi" equals staringindex − 1 as text, so Rashi is zero-based. It then hands them to
        /// setPlanets for that position. With staringindex = 3, position 0 takes Rashi "2", and
        /// position 10 wraps to 13 − 12 = 1, taking Rashi "0". Every entry must have both keys, or
        /// the dictionary indexer throws.
        /// </summary>
        private void setData (List<Dictionary<string, string>> lst, int staringindex) {
            for (int i = 0; i < 12; i++) {
                if (staringindex > 12) {
                    staringindex -= 12;
                }
                List<Dictionary<string, string>> F = lst.Where (px => px["Rashi"] == ((staringindex - 1)).ToString ()).ToList ();
                List<string> lstplanets = new List<string> ();
                F.ForEach (xp => { lstplanets.Add (xp["Planets"]); });
                // Positions with no matching entry are skipped, so setPlanets never receives an
                // empty array.
                if (lstplanets.Count > 0) {
                    if (lstplanets.Count > 1) {
                        setPlanets (i, lstplanets.ToArray ());
                    } else {
                        setPlanets (i, new string[] { lstplanets[0] });
                    }
                }
                // Advances to the next sign; the wrap check at the top of the next pass keeps it
                // within 1..12.
                staringindex++;
            }
        }
    }
}
