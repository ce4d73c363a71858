/*
 * Builds a twelve-slot chart on an AbsoluteLayout. The constructor sizes the layout, computes
 * twelve anchor points, and numbers and places twelve house labels. It then walks the supplied
 * list of house dictionaries and adds a coloured label for each planet index in each slot. The
 * list is rotated so the entry whose "Rashi" value matches the given number fills slot 1, while
 * the house numbers start one above that number and wrap past 12. Each planet label keeps its
 * index in StyleId; the line drawing code hands that index to clsSignificators and draws lines
 * from the planet label's centre to the returned house labels, and a tap on the layout removes
 * them.
 */
using birthData.AstroClasses;
using birthData.Gen_Classes;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
// untreated null warning
#pragma warning disable CS8602
namespace birthData.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NorthChart : ContentView, INotifyPropertyChanged
    {
        clsGen.Tooltype charttype;
        string[] arrplanets;
        /// <summary>
        /// Default drawing size in layout units. The constructor replaces either value only when
        /// given a positive size, and every anchor and number label position below is computed from
        /// these two fields.
        /// </summary>
        double height = 330, width = 330;
        /// <summary>
        /// Twelve rows of (x, y), where row k holds the anchor of slot k+1. It is built once in the
        /// constructor after the size overrides. With the 330 by 330 default, slot 1 is (165,
        /// 97.5), slot 4 is (97.5, 165), slot 7 is (165, 232.5) and slot 10 is (232.5, 165), so the
        /// slots run anticlockwise from top centre.
        /// </summary>
        double[,] centerpoints;
        private bool _showPanel;
        /// <summary>
        /// Passed unchanged to clsSignificators.getDrishtiHouse when lines are drawn; this class
        /// never assigns it.
        /// </summary>
        public int rotate;
        /// <summary>
        /// The constructor's parameter of the same name hides this field, and the constructor
        /// stores its value in rashinomain instead, so this field stays -1 unless it is set from
        /// outside.
        /// </summary>
        public int rashino = -1;
        public clsGen.Tooltype type;
        /// <summary>
        /// The list given to the constructor, kept so the line drawing code can pass it to
        /// clsSignificators.
        /// </summary>
        List<Dictionary<string, string>> lstmain;
        public EventHandler rotateChart;
        /// <summary>
        /// Copy of the constructor's rashino argument.
        /// </summary>
        int rashinomain;
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged for bindings against this view, which the constructor makes its
        /// own BindingContext. With no argument, the caller's member name is used.
        /// </summary>
        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyname = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyname));
        }
        private bool _blnShowCheckBox;
        /// <summary>
        /// Raises PropertyChanged on every assignment, even when the value does not change.
        /// </summary>
        public bool blnShowCheckbox
        {
            get { return _blnShowCheckBox; }
            set
            {
                _blnShowCheckBox = value;
                OnPropertyChanged("blnShowCheckbox");
            }
        }
        /// <summary>
        /// Set from the constructor's showHouse argument and from the checkbox. setData writes the
        /// degree labels only when this is true at the moment it runs, and changing it later does
        /// not rerun setData.
        /// </summary>
        public bool showPanel
        {
            get { return _showPanel; }
            set
            {
                _showPanel = value;
                OnPropertyChanged("showPanel");
            }
        }
        /// <summary>
        /// Entries in lst are read by key: "Rashi" in the slot 1 lookup, "Planets" in setData, and
        /// "House Degree" when showHouse is true. rashino selects which entry lands in slot 1.
        /// InitializeComponent must run first, because the named XAML elements used below exist
        /// only after it. A cheight or cwidth of zero or less keeps the 330 default.
        /// </summary>
        public NorthChart(List<Dictionary<string, string>> lst, int rashino, string Chartname, bool showHouse = false, double cheight = 0, double cwidth = 0)
        {
            InitializeComponent();
            arrplanets = clsAstroCalc.getPlanetNames();
            showPanel = showHouse;
            blnShowCheckbox = showHouse;
            BindingContext = this;
            lstmain = lst;
            // The size fields, the layout and imgchartT are resized together so the anchors
            // computed next match the requested size.
            if (cheight > 0)
            {
                height = cheight;
                this.absolute.HeightRequest = cheight;
                this.imgchartT.HeightRequest = cheight;
            }
            if (cwidth > 0)
            {
                width = cwidth;
                this.absolute.WidthRequest = cwidth;
                this.imgchartT.WidthRequest = cwidth;
            }
            // Computed here, after the size overrides, so the anchors scale with the requested
            // size. Every ±15 term pulls its slot toward the centre; slot 1's y, for example,
            // becomes 97.5 rather than 82.5 at the default size.
            centerpoints = new double[,] {{width / 2, (height / 4) + 15 },
            {width / 4+15, height / 8 },
            {width / 8, height / 4 },
            {width / 4 +15, height / 2},
            {width / 8 ,  (height*0.75) - 15},
            {width / 4, height -(height / 8) },
            {width / 2, (height * 0.75)-15 },
            {width*0.75 - 15, height - (height / 8) },
            {width - (width / 8), (height * 0.75) - 15 },
            {(width * 0.75) -15, (height / 2) },
            {width - width / 8,(height / 4) },
            {(width*0.75)-15, height / 8 }};
            lblChartName.Text = Chartname;
            lblChartName.TextColor = clsGen.headingColor;
            rashinomain = rashino;
            // Must run after centerpoints is built, because setPlanets reads it.
            GenerateChart(lst, rashino);
        }

        private void GenerateChart(List<Dictionary<string, string>> lst, int rashino)
        {
            // Numbers lblhouse1 to lblhouse12 starting at rashino + 1 and wrapping past 12. For
            // rashino 11 the labels read 12, 1, 2 … 11.
            setRashiNo(rashino + 1);
            // Finds the position of the first entry whose "Rashi" text equals rashino itself, not
            // rashino + 1. setData starts there so that entry fills slot 1.
            int indx = lst.IndexOf(lst.FirstOrDefault(X => { return X["Rashi"] == rashino.ToString(); }));
            setData(lst, indx);
            // Positions the number labels. The positions depend only on width and height, not on
            // the list.
            setRashiNos();
        }
        /// <summary>
        /// The wrap subtracts 12 at most once per step, so a start value from 1 to 24 yields
        /// numbers from 1 to 12. Any exception while finding or casting a label stops the numbering
        /// at that label without raising an error.
        /// </summary>
        private void setRashiNo(int no)
        {
            try
            {
                for (int i = 0; i < 12; i++)
                {
                    if ((no) > 12)
                    {
                        no = no - 12;
                    }
                    ((Label)this.FindByName("lblhouse" + (i + 1).ToString())).Text = no.ToString();
                    no++;
                }
            }
            catch (Exception ex)
            {
            }
        }
        private void setRashiNos()
        {
            // Each number label goes to a fixed offset from width and height. At 330 by 330,
            // lblhouse1 lands at (160, 130) and lblhouse7 at (165, 170). The size arguments come
            // from each label's own size requests.
            AbsoluteLayout.SetLayoutBounds(this.lblhouse1, new Rectangle((width / 2) - 5, (height / 2) - 35, lblhouse1.HeightRequest, lblhouse1.WidthRequest));
            AbsoluteLayout.SetLayoutBounds(this.lblhouse2, new Rectangle((width / 2) - 20, 10, lblhouse2.HeightRequest, lblhouse2.WidthRequest));
            AbsoluteLayout.SetLayoutBounds(this.lblhouse3, new Rectangle((width / 4) - 10, (height / 4) + 0, lblhouse3.HeightRequest, lblhouse3.WidthRequest));
            AbsoluteLayout.SetLayoutBounds(this.lblhouse4, new Rectangle((width / 2) - 25, (height / 2) - (12), lblhouse4.HeightRequest, lblhouse4.WidthRequest));
            AbsoluteLayout.SetLayoutBounds(this.lblhouse5, new Rectangle((width / 4) - 10, ((height / 1.5)), lblhouse5.HeightRequest, lblhouse5.WidthRequest));
            AbsoluteLayout.SetLayoutBounds(this.lblhouse6, new Rectangle((width / 2) - 20, height - 40, lblhouse6.HeightRequest, lblhouse6.WidthRequest));
            AbsoluteLayout.SetLayoutBounds(this.lblhouse7, new Rectangle(width / 2, (height / 2) + 5, lblhouse7.HeightRequest, lblhouse7.WidthRequest));
            AbsoluteLayout.SetLayoutBounds(this.lblhouse8, new Rectangle((width / 2) + 10, height - 40, lblhouse8.HeightRequest, lblhouse8.WidthRequest));
            AbsoluteLayout.SetLayoutBounds(this.lblhouse9, new Rectangle((width / 1.5) + 20, ((height / 1.5)), lblhouse9.HeightRequest, lblhouse9.WidthRequest));
            AbsoluteLayout.SetLayoutBounds(this.lblhouse10, new Rectangle((width / 2) + 10, (height / 2) - 15, lblhouse10.HeightRequest, lblhouse10.WidthRequest));
            AbsoluteLayout.SetLayoutBounds(this.lblhouse11, new Rectangle((width / 1.5) + 25, (height / 4), lblhouse11.HeightRequest, lblhouse11.WidthRequest));
            AbsoluteLayout.SetLayoutBounds(this.lblhouse12, new Rectangle((width / 2) + 10, 10, lblhouse12.HeightRequest, lblhouse12.WidthRequest));

        }

        /// <summary>
        /// Walks every entry once; slot i + 1 receives entry staringindex + i, wrapped at 12. For a
        /// twelve-entry list starting at 4, slots 1 to 12 get entries 4 … 11, then 0 … 3. The wrap
        /// is tied to 12 rather than Count, so the rotation matches a list of exactly twelve
        /// entries.
        /// </summary>
        private void setData(List<Dictionary<string, string>> lst, int staringindex)
        {
            int Count = lst.Count;
            int i = 0;
            for (i = 0; i < Count; i++)
            {
                if (staringindex >= 12)
                {
                    staringindex = staringindex - 12;
                }
                Dictionary<string, string> dic = lst[staringindex];
                // The degree labels lblh1 … lblh12 follow slot order, not entry order.
                if (showPanel)
                {
                    ((Label)this.FindByName("lblh" + (i + 1).ToString())).Text = dic["House Degree"];
                }

                // An empty or whitespace value leaves the slot without planet labels.
                string planets = dic["Planets"];
                if (!string.IsNullOrWhiteSpace(planets))
                {

                    // A value with commas becomes one label per piece. The pieces are not trimmed
                    // here, and each is parsed later as a planet index.
                    if (planets.Contains(","))
                    {
                        string[] arr = planets.Split(',');
                        setPlanets(i + 1, arr);
                    }
                    else
                    {
                        string[] arr = new string[] { planets };
                        setPlanets(i + 1, arr);
                    }
                }

                staringindex++;

            }

        }

        /// <summary>
        /// Places up to six planet labels around the anchor of slot i (1-based). Slots are grouped
        /// by where their anchor sits: 3 and 5 near the left edge, 9 and 11 near the right, 2 and
        /// 12 near the top, 6 and 8 near the bottom, and 1, 4, 7 and 10 inside. Each group has a
        /// fixed offset pattern for one to six names. An array of any other length matches no
        /// branch and adds nothing.
        /// </summary>
        private void setPlanets(int i, string[] arr)
        {
            // Example: slot 1 at the default size has X 165 and Y 97.5. With one planet, the inner
            // branch passes (165, 87.5), and generateandSetLabel shifts x left by 10 more, so the
            // label's left edge is at 155.
            double X = centerpoints[i - 1, 0];
            double Y = centerpoints[i - 1, 1];

            // Left-edge slots stack names vertically left of the anchor, adding a second column to
            // the right from three names on.
            if (i == 3 || i == 5)
            {
                if (arr.Count() == 1)
                {
                    generateandSetLabel(arr[0], X - 10, Y, this.absolute); return;
                }
                else if (arr.Count() == 2)
                {
                    generateandSetLabel(arr[0], X - 10, Y - 15, this.absolute);
                    generateandSetLabel(arr[1], X - 10, Y + 15, this.absolute);
                    return;
                }
                else if (arr.Count() == 3)
                {
                    generateandSetLabel(arr[0], X - 10, Y - 20, this.absolute);
                    generateandSetLabel(arr[1], X - 10, Y + 20, this.absolute);
                    generateandSetLabel(arr[2], X + 5, Y, this.absolute);
                    return;
                }
                else if (arr.Count() == 4)
                {
                    generateandSetLabel(arr[0], X - 30, Y - 30, this.absolute,true);
                    generateandSetLabel(arr[1], X - 30, Y + 30, this.absolute,true);
                    generateandSetLabel(arr[2], X - 30, Y, this.absolute,true);
                    generateandSetLabel(arr[3], X + 5, Y, this.absolute,true);
                    return;
                }
                else if (arr.Count() == 5)
                {
                    generateandSetLabel(arr[0], X - 25, Y - 40, this.absolute,true);
                    generateandSetLabel(arr[1], X - 25, Y, this.absolute,true);
                    generateandSetLabel(arr[2], X - 25, Y + 40, this.absolute, true);
                    generateandSetLabel(arr[3], X , Y - 20, this.absolute,true);
                    generateandSetLabel(arr[4], X, Y + 20, this.absolute,true);
                    return;
                }
                else if (arr.Count() == 6)
                {
                    generateandSetLabel(arr[0], X - 30, Y -50, this.absolute,true);
                    generateandSetLabel(arr[1], X - 30, Y -25, this.absolute,true);
                    generateandSetLabel(arr[2], X - 30, Y , this.absolute , true);
                    generateandSetLabel(arr[3], X - 30, Y +25, this.absolute, true);
                    generateandSetLabel(arr[4], X - 30, Y +50, this.absolute,true);
                    generateandSetLabel(arr[5], X + 5, Y, this.absolute,true);
                    return;
                }
            }
            else if (i == 9 || i == 11)
            {
                // Right-edge slots mirror the left pattern. The main column sits right of the
                // anchor at X + 10 or X + 25, with an extra column at X or X − 10.
                if (arr.Count() == 1)
                {
                    generateandSetLabel(arr[0], X  + 10, Y, this.absolute); return;
                }
                else if (arr.Count() == 2)
                {
                    generateandSetLabel(arr[0], X + 10, Y - 15, this.absolute);
                    generateandSetLabel(arr[1], X + 10, Y + 15, this.absolute);
                    return;
                }
                else if (arr.Count() == 3)
                {
                    generateandSetLabel(arr[0], X + 25, Y - 20, this.absolute);
                    generateandSetLabel(arr[1], X + 25, Y + 20, this.absolute);
                    generateandSetLabel(arr[2], X , Y, this.absolute);
                    return;
                }
                else if (arr.Count() == 4)
                {
                    generateandSetLabel(arr[0], X + 25, Y - 30, this.absolute,true);
                    generateandSetLabel(arr[1], X + 25, Y + 30, this.absolute,true);
                    generateandSetLabel(arr[2], X + 25, Y, this.absolute,true);
                    generateandSetLabel(arr[3], X - 10, Y, this.absolute,true);
                    return;
                }
                else if (arr.Count() == 5)
                {
                    generateandSetLabel(arr[0], X + 25, Y - 40, this.absolute,true);
                    generateandSetLabel(arr[1], X + 25, Y, this.absolute,true);
                    generateandSetLabel(arr[2], X + 25, Y + 40, this.absolute, true);
                    generateandSetLabel(arr[3], X - 10, Y - 20, this.absolute,true);
                    generateandSetLabel(arr[4], X - 10, Y + 20, this.absolute,true);
                    return;
                }
                else if (arr.Count() == 6)
                {
                    generateandSetLabel(arr[0], X + 25, Y - 50, this.absolute, true);
                    generateandSetLabel(arr[1], X + 25, Y -25, this.absolute, true);
                    generateandSetLabel(arr[2], X + 25, Y , this.absolute , true);
                    generateandSetLabel(arr[3], X + 25, Y +25, this.absolute, true);
                    generateandSetLabel(arr[4], X + 25, Y + 50, this.absolute, true);
                    generateandSetLabel(arr[5], X , Y, this.absolute,true);
                    return;
                }
            }
            else if (i == 2 || i == 12)
            {
                // Top-edge slots spread names horizontally in rows. The first row sits above the
                // anchor, and later names fill rows at or below it.
                if (arr.Count() == 1)
                {
                    generateandSetLabel(arr[0], X - 10, Y, this.absolute); return;
                }
                else if (arr.Count() == 2)
                {
                    generateandSetLabel(arr[0], X - 25, Y  - 10, this.absolute);
                    generateandSetLabel(arr[1], X + 25, Y - 10, this.absolute);
                    return;
                }
                else if (arr.Count() == 3)
                {
                    generateandSetLabel(arr[0], X + 30, Y - 25, this.absolute);
                    generateandSetLabel(arr[1], X - 30, Y - 25, this.absolute);
                    generateandSetLabel(arr[2], X, Y, this.absolute);
                    return;
                }
                else if (arr.Count() == 4)
                {
                    generateandSetLabel(arr[0], X + 40, Y - 30, this.absolute, true);
                    generateandSetLabel(arr[1], X - 40, Y - 30, this.absolute, true);
                    generateandSetLabel(arr[2], X, Y - 30, this.absolute, true);
                    generateandSetLabel(arr[3], X, Y + 5, this.absolute, true);
                    return;
                }
                else if (arr.Count() == 5)
                {
                    generateandSetLabel(arr[0], X + 40, Y - 35, this.absolute,true);
                    generateandSetLabel(arr[1], X - 50, Y - 35, this.absolute,true);
                    generateandSetLabel(arr[2], X - 7, Y - 35, this.absolute, true);
                    generateandSetLabel(arr[3], X -25, Y , this.absolute,true);
                    generateandSetLabel(arr[4], X + 20, Y, this.absolute, true);
                    return;
                }
                else if (arr.Count() == 6)
                {
                    generateandSetLabel(arr[0], X + 40, Y -35, this.absolute,true);
                    generateandSetLabel(arr[1], X - 50, Y -35, this.absolute,true);
                    generateandSetLabel(arr[2], X - 7, Y -35, this.absolute , true);
                    generateandSetLabel(arr[3], X - 25, Y-10, this.absolute, true);
                    generateandSetLabel(arr[4], X + 20, Y- 10, this.absolute, true);
                    generateandSetLabel(arr[5], X , Y + 15, this.absolute,true);
                    return;
                }
            }
            else if (i == 8 || i == 6)
            {
                // Bottom-edge slots flip the top pattern: the first row sits at or below the
                // anchor, and the last names rise above it, up to Y − 25 for six.
                if (arr.Count() == 1)
                {
                    generateandSetLabel(arr[0], X - 10, Y, this.absolute); return;
                }
                else if (arr.Count() == 2)
                {
                    generateandSetLabel(arr[0], X - 25, Y, this.absolute);
                    generateandSetLabel(arr[1], X + 25, Y, this.absolute);
                    return;
                }
                else if (arr.Count() == 3)
                {
                    generateandSetLabel(arr[0], X + 30, Y + 5, this.absolute);
                    generateandSetLabel(arr[1], X - 30, Y + 5, this.absolute);
                    generateandSetLabel(arr[2], X, Y - 20, this.absolute);
                    return;
                }
                else if (arr.Count() == 4)
                {
                    generateandSetLabel(arr[0], X + 40, Y+15, this.absolute,true);
                    generateandSetLabel(arr[1], X - 40, Y + 15, this.absolute,true);
                    generateandSetLabel(arr[2], X , Y + 15, this.absolute,true);
                    generateandSetLabel(arr[3], X, Y - 15, this.absolute,true);
                    return;
                }
                else if (arr.Count() == 5)
                {
                    generateandSetLabel(arr[0], X + 40, Y + 10, this.absolute, true);
                    generateandSetLabel(arr[1], X - 40, Y + 10, this.absolute,true);
                    generateandSetLabel(arr[2], X, Y + 10, this.absolute, true);
                    generateandSetLabel(arr[3], X -25, Y - 15, this.absolute,true);
                    generateandSetLabel(arr[4], X + 20, Y - 15, this.absolute, true);
                    return;
                }
                else if (arr.Count() == 6)
                {
                    generateandSetLabel(arr[0], X + 40, Y + 15, this.absolute,true);
                    generateandSetLabel(arr[1], X - 50, Y +15, this.absolute,true);
                    generateandSetLabel(arr[2], X ,Y +15, this.absolute , true);
                    generateandSetLabel(arr[3], X -25, Y-5, this.absolute, true);
                    generateandSetLabel(arr[4], X + 20, Y -5, this.absolute, true);
                    generateandSetLabel(arr[5], X , Y-25, this.absolute,true);
                    return;
                }
            }
            else
            {
                // Inner slots use a centred pattern. With six names, the sixth goes to Y − 50,
                // above the two rows at Y − 15 and Y + 15.
                if (arr.Count() == 1)
                {
                    generateandSetLabel(arr[0], X, Y - 10, this.absolute); return;
                }
                else if (arr.Count() == 2)
                {
                    generateandSetLabel(arr[0], X - 25, Y , this.absolute);
                    generateandSetLabel(arr[1], X + 25, Y, this.absolute);
                    return;
                }
                else if (arr.Count() == 3)
                {
                    generateandSetLabel(arr[0], X + 20, Y - 20, this.absolute);
                    generateandSetLabel(arr[1], X -20, Y - 20, this.absolute);
                    generateandSetLabel(arr[2], X, Y + 5, this.absolute);
                    return;
                }
                else if (arr.Count() == 4)
                {
                    generateandSetLabel(arr[0], X + 40, Y - 15, this.absolute,true);
                    generateandSetLabel(arr[1], X - 40, Y - 15, this.absolute, true);
                    generateandSetLabel(arr[2], X , Y - 15, this.absolute,true);
                    generateandSetLabel(arr[3], X, Y + 15, this.absolute,true);
                    return;
                }
                else if (arr.Count() == 5)
                {
                    generateandSetLabel(arr[0], X + 40, Y -15, this.absolute, true);
                    generateandSetLabel(arr[1], X - 50, Y -15, this.absolute,true);
                    generateandSetLabel(arr[2], X - 7, Y - 15, this.absolute,true);
                    generateandSetLabel(arr[3], X - 25, Y + 15, this.absolute,true);
                    generateandSetLabel(arr[4], X + 20, Y + 15, this.absolute,true);
                    return;
                }
                else if (arr.Count() == 6)
                {
                    generateandSetLabel(arr[0], X + 40, Y - 15, this.absolute, true);
                    generateandSetLabel(arr[1], X - 50, Y - 15, this.absolute, true);
                    generateandSetLabel(arr[2], X - 7, Y - 15, this.absolute, true);
                    generateandSetLabel(arr[3], X - 25, Y + 15, this.absolute, true);
                    generateandSetLabel(arr[4], X + 20, Y + 15, this.absolute, true);
                    generateandSetLabel(arr[5], X, Y - 50, this.absolute, true);
                    return;
                }
            }
        }
        private void lblRashi_TappedGesture(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Removes the planet labels, found by the "Rem" ClassId that generateandSetLabel sets, and
        /// leaves the XAML labels in place. ToList takes a snapshot so that removing children does
        /// not disturb the enumeration. All only drives the removal loop and stops at the first
        /// Remove that returns false.
        /// </summary>
        private void removePlanetLables()
        {
            absolute.Children.OfType<Label>()
                   .ToList()
                   .Where(x => x != null && x.ClassId == "Rem")
                   .All(x => absolute.Children.Remove(x));
        }
        /// <summary>
        /// Turns a planet index string into a label. The text is parsed as a 16-bit integer, which
        /// tolerates surrounding spaces, and indexes the planet name array; the colour comes from
        /// clsGen using the raw string. A non-numeric or out-of-range entry throws inside the try,
        /// so no label is added for it.
        /// </summary>
        private async void generateandSetLabel(string text, double x, double y, AbsoluteLayout absolute, bool blnsubstring = false)
        {
            try
            {
                Label lbl = new Label() { Text = arrplanets[Convert.ToInt16(text)] };
                lbl.TextColor = clsGen.getPlanetColor(text);
                // The "Rem" tag is what removePlanetLables looks for. StyleId keeps the raw index
                // string that drawline passes to clsSignificators.
                lbl.ClassId = "Rem";
                lbl.StyleId = text;
                // The extra 10 to the left applies on top of setPlanets' offsets. A new label's
                // size requests are still -1, the value AbsoluteLayout treats as auto size, so the
                // label is sized to its text.
                absolute.Children.Add(lbl, new Rectangle(x - 10, y, lbl.HeightRequest, lbl.WidthRequest), AbsoluteLayoutFlags.None);
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// Clears earlier lines and gets house numbers from clsSignificators using the label's
        /// StyleId, the stored list and rotate. It then draws one line per nonzero number from the
        /// label's centre. The first entry gets green text and a green line; the rest get the
        /// planet's colour and a red line. For {4, 0, 10}, lblhouse4 turns green, the 0 is skipped,
        /// and lblhouse10 takes the planet colour with a red line.
        /// </summary>
        private async void drawline(Label lbl)
        {
            try
            {
                removeAllLines();
                int[] houses = clsSignificators.getDrishtiHouse(lbl.StyleId, lstmain, rotate);
                // Uses the label's laid-out position and size, which are meaningful only after the
                // layout has measured it.
                Point p = getcenterpoint(lbl.X, lbl.Y, lbl.Width, lbl.Height);
                for (int i = 0; i < houses.Count(); i++)
                {
                    Color c = i == 0 ? Color.Green : lbl.TextColor;
                    var lineColor = i == 0 ? Brush.Green : Brush.Red;
                    if (houses[i] != 0)
                    {
                        plotLine(houses[i], p, c, lineColor);

                    }

                }
            }
            catch (Exception ex)
            {

            }

        }
        /// <summary>
        /// Removes every Line child, taking a snapshot first, and resets all twelve house number
        /// labels to grey, so a colour set by plotLine does not survive into the next drawing.
        /// </summary>
        private void removeAllLines()
        {
            absolute.Children.OfType<Xamarin.Forms.Shapes.Line>().ToList()
                .ForEach(x => { absolute.Children.Remove(x); });

            for (int i = 1; i <= 12; i++)
            {
                ((Label)this.FindByName("lblhouse" + i.ToString())).TextColor = Color.Gray;

            }

        }


        /// <summary>
        /// houseno picks lblhouse1 … lblhouse12. That label is recoloured, and a line joins the two
        /// centre points. The Line is added with no layout bounds, so it sits at the layout origin
        /// and its end points share the labels' X and Y coordinate space.
        /// </summary>
        private void plotLine(int houseno, Point p, Color c, Brush lineColor)
        {
            Label lbl = ((Label)this.FindByName("lblhouse" + houseno.ToString()));
            lbl.TextColor = c;
            Point p2 = getcenterpoint(lbl.X, lbl.Y, lbl.Width, lbl.Height);
            var line = new Xamarin.Forms.Shapes.Line { X1 = p.X, X2 = p2.X, Y1 = p.Y, Y2 = p2.Y, Stroke = lineColor };
            absolute.Children.Add(line);
        }

        /// <summary>
        /// A tap anywhere on the layout clears the lines and greys the house numbers again; planet
        /// labels stay.
        /// </summary>
        private void absoluteLayout_Tapped(object sender, EventArgs e)
        {
            removeAllLines();
        }

        /// <summary>
        /// Only flips showPanel, which raises PropertyChanged; the degree label texts are not
        /// refilled here.
        /// </summary>
        private void chkboxHouse_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            showPanel = chkboxHouse.IsChecked;
        }

        /// <summary>
        /// Returns the centre of a rectangle. For a label at (100, 50) sized 20 by 16, it returns
        /// (110, 58).
        /// </summary>
        private Point getcenterpoint(double x, double y, double width, double height)
        {
            return new Point(x + width / 2, y + height / 2);
        }
    }
}
