/*
 * Draws a North Indian style chart from rows keyed "Rashi" and "Planets". The constructor sizes
 * the layout, derives twelve planet anchor points from the width and height, and then calls
 * GenerateChart. GenerateChart numbers the twelve house labels from a starting rashi, adds planet
 * labels at each house's anchor, and positions the house labels. lstmain keeps the rows so that a
 * tap on a house number in the detailed chart type can clear the planet labels and lines, compute
 * rotate, raise rotateChart and redraw with the tapped rashi in the first house. drawline and
 * plotLine add Line shapes from a planet's stack to the houses returned by
 * clsSignificators.getDrishtiHouse, and removeAllLines clears those lines and greys the house
 * labels again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using birthData.AstroClasses;
using birthData.Gen_Classes;
using birthData.Render;
using Xamarin.Forms;
using Xamarin.Forms.Shapes;
using Xamarin.Forms.Xaml;
using Point = Xamarin.Forms.Point;
using Rectangle = Xamarin.Forms.Rectangle;
namespace birthData.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NorthChartSudarshan : ContentView, INotifyPropertyChanged
    {
        /// <summary>
        /// A handler of this type is given an Action&lt;byte[]&gt; callback; OnDrawing holds one
        /// such handler.
        /// </summary>
        public delegate void DrawImageHandler(Action<byte[]> action);

        public DrawImageHandler OnDrawing;
        /// <summary>
        /// Planet names from clsAstroCalc.getPlanetNames(true), indexed by the numeric code stored
        /// in each "Planets" value, so code "3" shows arrplanets[3].
        /// </summary>
        string[] arrplanets;
        /// <summary>
        /// Set only when the constructor gets changefont, and applied to planet labels only while
        /// usesmallfont is true.
        /// </summary>
        double fontsize;

        #region Fields

        /// <summary>
        /// Twelve planet anchors, one row per house position counted from the top-centre house,
        /// with column 0 as x and column 1 as y. With the default 330 by 330 size, row 0 is (180,
        /// 82.5) and row 2 is (41.25, 82.5).
        /// </summary>
        double[,] centerpoints;
        private bool _showPanel;
        /// <summary>
        /// Offset set by the rashi tap handler. It is passed to getDrishtiHouse, and while it is
        /// non-zero the label for code "0" is not drawn.
        /// </summary>
        public int rotate = 0;
        public bool isLalkitab = false;
        bool usesmallfont;
        /// <summary>
        /// Only LagnaChartDetailed lets a tap on a house number rotate the chart.
        /// </summary>
        public clsGen.Tooltype type = clsGen.Tooltype.lagnachart;
        private int rashinomain;
        /// <summary>
        /// When false, the entry with code "0" gets no planet label.
        /// </summary>
        bool plotasc;

        /// <summary>
        /// Declared with new, and the class lists INotifyPropertyChanged again, so the interface
        /// maps to this event rather than to the inherited one; showPanel and blnShowCheckbox raise
        /// their changes through it.
        /// </summary>
        public new event PropertyChangedEventHandler PropertyChanged;

        protected new virtual void OnPropertyChanged([CallerMemberName] string propertyname = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyname));
        }
        
        #endregion

        #region Constructor

        /// <summary>
        /// The order matters: height and width must hold their final values before the font size
        /// and centerpoints are computed, because both read them. A cheight or cwidth of 0 leaves
        /// the 330 default in place. GenerateChart runs last, once the anchors exist.
        /// </summary>
        public NorthChartSudarshan(List<Dictionary<string, string>> lst, int rashino, string Chartname, bool showHouse = false, double cheight = 0, double cwidth = 0, clsGen.Tooltype charttype = clsGen.Tooltype.lagnachart, bool changefont = false, bool PlotAsc = true)
        {
            InitializeComponent();
            arrplanets = clsAstroCalc.getPlanetNames(true);
            showPanel = showHouse;
            type = charttype;
            blnShowCheckbox = showHouse;
            plotasc = PlotAsc;
            // With no house panel the grid is 350 high, but a positive cheight below replaces that
            // value.
            if (!showHouse)
            {
                maingrid.HeightRequest = 350;
            }
            if (!string.IsNullOrEmpty(Chartname))
            {
                lblHeading.Text = Chartname;
                lblHeading.IsVisible = true;
            }
            // Binding to the view itself lets XAML bindings on showPanel and blnShowCheckbox
            // resolve against these properties.
            BindingContext = this;
            // Stored for later redraws from the tap handler and for the planet lookups in
            // drawline.
            lstmain = lst;
            if (cheight > 0d)
            {
                height = cheight;
                absolute.HeightRequest = cheight;
                imgchartT.HeightRequest = cheight;
                maingrid.HeightRequest = cheight;
            }
            if (cwidth > 0d)
            {
                width = cwidth;
                maingrid.WidthRequest = cwidth;
                absolute.WidthRequest = cwidth;
                imgchartT.WidthRequest = cwidth;
            }
            if (changefont)
            {
                // The font grows with both sides, weighting height at half. For a 300 by 300
                // chart, h = 12 and h2 = 12, so fontsize = 12 + 6 = 18.
                double h = width / 25d;
                double h2 = height / 25d;
                fontsize = h + h2 / 2d;
                usesmallfont = true;
            }
            // Every anchor is a fraction of width and height plus small fixed nudges, so planet
            // clusters scale with the chart. Rows 2 and 4 sit on the left edge at width/8, rows 8
            // and 10 on the right at width - width/8, rows 1 and 11 near the top at height/8, and
            // rows 5 and 7 near the bottom.
            centerpoints = new double[12, 2]
            {
                {
                    width / 2d + 15d,
                    height / 4d
                },
                {
                    width / 4d + 15d,
                    height / 8d
                },
                {
                    width / 8d,
                    height / 4d
                },
                {
                    width / 4d + 15d,
                    height / 2d
                },
                {
                    width / 8d,
                    height * 0.75 - 15d
                },
                {
                    width / 4d,
                    height - height / 8d
                },
                {
                    width / 2d + 15d,
                    height * 0.75 - 5d
                },
                {
                    width * 0.75,
                    height - height / 8d
                },
                {
                    width - width / 8d,
                    height * 0.75 - 15d
                },
                {
                    width * 0.75 + 10d,
                    height / 2d
                },
                {
                    width - width / 8d,
                    height / 4d
                },
                {
                    width * 0.75 + 5d,
                    height / 8d
                }
            };
            // Keeps the rashi the chart was first built with; a tap stores its own starting rashi
            // in rashino instead.
            rashinomain = rashino;
            GenerateChart(lst, rashino);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Numbers the house labels, places the planets for that numbering, and then lays out the
        /// house labels. It removes no earlier planet labels itself, so the tap handler clears them
        /// before calling it again.
        /// </summary>
        private void GenerateChart(List<Dictionary<string, string>> lst, int rashino)
        {
           
            setRashiNo(rashino);
            setData(lst, rashino);
            setRashiNosPositions();
        }
        /// <summary>
        /// Writes consecutive rashi numbers into lblhouse1 through lblhouse12, starting at no and
        /// subtracting 12 once a value passes 12. For example, no = 11 gives 11, 12, 1, 2 and so
        /// on, ending at 10 on lblhouse12. If a lookup or cast throws, the remaining labels keep
        /// their old text.
        /// </summary>
        public void setRashiNo(int no)
        {
            try
            {
                
               
                for (int i = 0; i < 12; i++)
                {
                    if (no > 12)
                        no = no - 12;
                    ((Label)FindByName("lblhouse"+ (i+1))).Text = no.ToString();
                    no++;
                }
            }
            catch (Exception ex)
            {
                
            }
        }

        /// <summary>
        /// Places the twelve house-number labels at fixed fractions of width and height, in
        /// absolute layout coordinates. With the 330 default, lblhouse1 lands at (160, 135) and
        /// lblhouse2 at (145, -5). It reads width and height only, so it must run after the
        /// constructor has set them.
        /// </summary>
        void setRashiNosPositions()
        {
            
            AbsoluteLayout.SetLayoutBounds(lblhouse1, new Rectangle(width / 2-5, height / 2 - 30, lblhouse1.HeightRequest, lblhouse1.WidthRequest));
            AbsoluteLayout.SetLayoutBounds(lblhouse2, new Rectangle(width / 2-20, -5, lblhouse2.HeightRequest, lblhouse2.WidthRequest));
            AbsoluteLayout.SetLayoutBounds(lblhouse3, new Rectangle(width / 4-10, height / 4-10, lblhouse3.HeightRequest, lblhouse3.WidthRequest));

            AbsoluteLayout.SetLayoutBounds(lblhouse4, new Rectangle(width / 2-20, height / 2-15, lblhouse4.HeightRequest, lblhouse4.WidthRequest));

            AbsoluteLayout.SetLayoutBounds(lblhouse5, new Rectangle(width / 4-15, height / 1.5-5, lblhouse5.HeightRequest, lblhouse5.WidthRequest));
            AbsoluteLayout.SetLayoutBounds(lblhouse6, new Rectangle(width / 2-20, height-25, lblhouse6.HeightRequest, lblhouse6.WidthRequest));
            AbsoluteLayout.SetLayoutBounds(lblhouse7, new Rectangle(width / 2-10, height / 2, lblhouse7.HeightRequest, lblhouse7.WidthRequest));

            AbsoluteLayout.SetLayoutBounds(lblhouse8, new Rectangle(width / 2, height-25, lblhouse8.HeightRequest, lblhouse8.WidthRequest));
            AbsoluteLayout.SetLayoutBounds(lblhouse9, new Rectangle(width / 1.5+10, height / 1.5-5, lblhouse9.HeightRequest, lblhouse9.WidthRequest));

            AbsoluteLayout.SetLayoutBounds(lblhouse10, new Rectangle(width / 2+5, height / 2-15, lblhouse10.HeightRequest, lblhouse10.WidthRequest));

            AbsoluteLayout.SetLayoutBounds(lblhouse11, new Rectangle(width / 1.5+10, height / 4-10, lblhouse11.HeightRequest, lblhouse11.WidthRequest));
            AbsoluteLayout.SetLayoutBounds(lblhouse12, new Rectangle(width / 2, -5, lblhouse12.HeightRequest, lblhouse12.WidthRequest));

            


        }
        /// <summary>
        /// Walks the twelve house positions while staringindex advances from the given rashi and
        /// wraps after 12, the same way setRashiNo does. Rows are matched on "Rashi" equal to
        /// staringindex - 1, so rashi values in the data are one lower than the numbers shown on
        /// the house labels. For a start of 3, house 0 collects rows whose Rashi is "2".
        /// </summary>
        void setData(List<Dictionary<string, string>> lst, int staringindex)
        {

            int totrashi = lst.Count;
            double increment = centerpoints[0,0];
            double init = centerpoints[0,1];
            
            for (int i = 0; i < 12; i++)
            {
            

                if(staringindex > 12)
                    staringindex = staringindex - 12;

              

                // Compared as strings, so each row must hold a "Rashi" key whose value is written
                // exactly like the integer's ToString. A row without the key makes the Dictionary
                // indexer throw KeyNotFoundException.
                var rashiMyplanets = (from px in lst
                                      where px["Rashi"] == (staringindex - 1).ToString()
                                      select px).ToList();

                List<string> lstplanets = new List<string>();
                rashiMyplanets.ForEach(xp =>
                {
                    // Each matching row adds one planet code, kept in list order, and that order
                    // decides which offset each code gets in setPlanets.
                    lstplanets.Add(xp["Planets"]);
                }); 
               
                // A house with no matching rows gets no planet labels. One code or several, the
                // codes reach setPlanets as an array.
                if (lstplanets.Count > 0)
                {
                    if (lstplanets.Count() > 1)
                        setPlanets(i, lstplanets.ToArray());
                    else
                        setPlanets(i, new[] { lstplanets[0] });


                }


                staringindex++;
                

            }
        }
        /// <summary>
        /// Spreads up to six planet labels around house i's anchor, with offsets that depend on
        /// which group of houses i belongs to and on how many planets there are. A count outside
        /// one to six matches no branch and adds nothing. For example, with the default size, two
        /// planets in house 2 are requested at (51.25, 67.5) and (51.25, 97.5), and
        /// generateandSetLabel then shifts each x left by 15.
        /// </summary>
        void setPlanets(int i, string[] arr)
        {
           


            double x = centerpoints[i, 0];
            double y = centerpoints[i, 1];



           

                



                // Houses 2 and 4 are the left-edge positions, so labels are stacked vertically
                // around the anchor.
                if (i == 2 || i == 4)
                {
                    if(arr.Count()==1)
                    {
                        generateandSetLabel(arr[0], x, y,absolute);
                    }
                    else if(arr.Count()==2)
                    {
                        generateandSetLabel(arr[0], x+10, y - 15, absolute);
                        generateandSetLabel(arr[1], x+10 , y + 15, absolute);
                    }
                    else if(arr.Count() == 3)
                    {
                        generateandSetLabel(arr[0], x , y - 15, absolute);
                        generateandSetLabel(arr[1], x , y + 15, absolute);

                        generateandSetLabel(arr[2], x + 15, y,absolute);
                    }
                    else if(arr.Count() == 4)
                    {
                        generateandSetLabel(arr[0], x, y - 20, absolute,true);
                        generateandSetLabel(arr[1], x, y + 20, absolute,true);
                        generateandSetLabel(arr[2], x, y, absolute,true);
                        generateandSetLabel(arr[3], x+15, y, absolute,true);
                    }
                    else if (arr.Count() == 5)
                    {
                        generateandSetLabel(arr[0], x, y - 30, absolute, true);
                        generateandSetLabel(arr[1], x, y, absolute, true);
                        generateandSetLabel(arr[2], x, y + 30, absolute, true);
                        generateandSetLabel(arr[3], x+10, y-15, absolute, true);
                        generateandSetLabel(arr[4], x + 10, y + 15, absolute, true);
                    }
                    else if (arr.Count() == 6)
                    {
                        generateandSetLabel(arr[0], x, y - 30, absolute, true);
                        generateandSetLabel(arr[1], x, y - 15, absolute, true);
                        generateandSetLabel(arr[2], x, y, absolute, true);
                        generateandSetLabel(arr[3], x, y + 30, absolute, true);
                        generateandSetLabel(arr[4], x, y + 15, absolute, true);
                        generateandSetLabel(arr[5], x + 15, y, absolute, true);
                    }
                }
                else if (i == 8 || i == 10)
                {
                // Houses 8 and 10 are the right-edge positions, so most labels are pushed right of
                // the anchor by 10 to 25 and stacked vertically.
                if (arr.Count() == 1)
                {
                    generateandSetLabel(arr[0], x+10, y , absolute);
                    
                }
                else if (arr.Count() == 2)
                {
                    generateandSetLabel(arr[0], x+10, y - 15, absolute);
                    generateandSetLabel(arr[1], x + 10, y+15, absolute);
                    
                }
                else if (arr.Count() == 3)
                {
                    generateandSetLabel(arr[0], x+20, y - 20, absolute);
                    generateandSetLabel(arr[1], x+20, y + 20, absolute);
                    generateandSetLabel(arr[2], x + 5, y, absolute);
                }
                else if (arr.Count() == 4)
                {
                    generateandSetLabel(arr[0], x+20, y - 20, absolute, true);
                    generateandSetLabel(arr[1], x+20, y + 20, absolute, true);
                    generateandSetLabel(arr[2], x+20, y, absolute, true);
                    generateandSetLabel(arr[3], x, y, absolute, true);

                }
                else if (arr.Count() == 5)
                {
                    generateandSetLabel(arr[0], x + 25, y - 25, absolute, true);
                    generateandSetLabel(arr[1], x + 25, y , absolute, true);
                    generateandSetLabel(arr[2], x + 25, y + 25, absolute, true);
                    generateandSetLabel(arr[3], x + 10, y-15, absolute, true);
                    generateandSetLabel(arr[4], x + 10, y+15, absolute, true);
                }
                else if (arr.Count() == 6)
                {
                    generateandSetLabel(arr[0], x + 20, y - 30, absolute, true);
                    generateandSetLabel(arr[1], x + 20, y-15, absolute, true);
                    generateandSetLabel(arr[2], x + 20, y , absolute, true);
                    generateandSetLabel(arr[3], x + 20, y+15, absolute, true);
                    generateandSetLabel(arr[4], x + 20, y + 30, absolute, true);
                    generateandSetLabel(arr[5], x + 5, y , absolute, true);
                }
            }
                else if (i == 1 || i == 11)
                {
                    // Houses 1 and 11 are the top-edge positions, so labels mostly sit side by
                    // side above the anchor, with the last one at or below the anchor row.
                    if (arr.Count() == 1)
                    {
                        generateandSetLabel(arr[0], x, y, absolute);
                        
                    }
                    else if (arr.Count() == 2)
                    {
                        generateandSetLabel(arr[0], x - 10, y - 10, absolute);
                        generateandSetLabel(arr[1], x + 10, y - 10, absolute);
                        
                    }
                    else if (arr.Count() == 3)
                    {
                        generateandSetLabel(arr[0], x + 15, y - 20, absolute);
                        generateandSetLabel(arr[1], x - 15, y - 20, absolute);
                        generateandSetLabel(arr[2], x, y, absolute);
                       
                    }
                    else if (arr.Count() == 4)
                    {
                        generateandSetLabel(arr[0], x +15 , y-15, absolute,true);
                        generateandSetLabel(arr[1], x - 15, y - 15, absolute,true);
                        generateandSetLabel(arr[2], x, y - 15, absolute, true);

                        generateandSetLabel(arr[3], x, y+5, absolute, true);

                    }
                    else if (arr.Count() == 5)
                    {
                        generateandSetLabel(arr[0], x+15, y - 20, absolute, true);
                        generateandSetLabel(arr[1], x - 20, y - 20, absolute, true);
                        generateandSetLabel(arr[2], x, y - 20, absolute, true);
                        generateandSetLabel(arr[3], x - 10, y, absolute, true);
                        generateandSetLabel(arr[4], x + 10, y, absolute, true);
                    }
                    else if (arr.Count() == 6)
                    {
                        generateandSetLabel(arr[0], x+15, y - 20, absolute, true);
                        generateandSetLabel(arr[1], x - 20, y - 20, absolute, true);
                        generateandSetLabel(arr[2], x, y - 20, absolute, true);
                        generateandSetLabel(arr[3], x - 15, y - 10, absolute, true);
                        generateandSetLabel(arr[4], x + 15, y - 10, absolute, true);
                        generateandSetLabel(arr[5], x , y , absolute, true);
                    }
                }
                else if (i == 7 || i == 5)
                {
                    // Houses 5 and 7 are the bottom-edge positions, so labels are laid out mainly
                    // in horizontal rows to the right of the anchor.
                    if (arr.Count() == 1)
                    {
                        generateandSetLabel(arr[0], x+10, y , absolute);
                        
                    }
                    else if (arr.Count() == 2)
                    {
                        generateandSetLabel(arr[0], x, y, absolute);
                        generateandSetLabel(arr[1], x +20 , y, absolute);
                       
                    }
                    else if (arr.Count() == 3)
                    {
                        generateandSetLabel(arr[0], x + 25, y + 5, absolute);
                        generateandSetLabel(arr[1], x , y + 5, absolute);
                        generateandSetLabel(arr[2], x + 15, y - 15, absolute);
                       
                    }
                    else if (arr.Count() == 4)
                    {
                        generateandSetLabel(arr[0], x + 35, y, absolute, true);
                        generateandSetLabel(arr[1], x-0, y, absolute, true);
                        generateandSetLabel(arr[2], x + 20 , y, absolute, true);

                        generateandSetLabel(arr[3], x + 20, y - 15, absolute, true);

                    }
                    else if (arr.Count() == 5)
                    {
                        generateandSetLabel(arr[0], x + 30, y, absolute, true);
                        generateandSetLabel(arr[1], x, y, absolute, true);
                        generateandSetLabel(arr[2], x + 15, y , absolute, true);
                        generateandSetLabel(arr[3], x + 10, y-15, absolute, true);
                        generateandSetLabel(arr[4], x + 25, y-15, absolute, true);

                    }
                    else if (arr.Count() == 6)
                    {
                        generateandSetLabel(arr[0], x + 30, y+5, absolute, true);
                        generateandSetLabel(arr[1], x - 10, y + 5, absolute, true);
                        generateandSetLabel(arr[2], x+10, y + 5, absolute, true);
                        generateandSetLabel(arr[3], x+0, y - 5, absolute, true);
                        generateandSetLabel(arr[4], x + 20, y - 5, absolute, true);
                        generateandSetLabel(arr[5], x + 10, y - 20, absolute, true);
                    }
                }
                else
                {
                // The remaining positions, 0, 3, 6 and 9, are the central houses, so labels form
                // two short rows centred on the anchor.
                if (arr.Count() == 1)
                {
                    generateandSetLabel(arr[0], x, y, absolute);
                }
                else if (arr.Count() == 2)
                {
                    generateandSetLabel(arr[0], x-10, y, absolute);
                    generateandSetLabel(arr[1], x +10, y, absolute);
                }
                else if (arr.Count() == 3)
                {
                    generateandSetLabel(arr[0], x+10, y - 15, absolute);
                    generateandSetLabel(arr[1], x - 10, y-15, absolute);
                    generateandSetLabel(arr[2], x, y+5, absolute);
                    
                }
                else if (arr.Count() == 4)
                {
                    generateandSetLabel(arr[0], x+17, y - 10, absolute, true);
                    generateandSetLabel(arr[1], x - 17, y - 10, absolute, true);
                    generateandSetLabel(arr[2], x, y-10, absolute, true);

                    generateandSetLabel(arr[3], x, y+5, absolute, true);

                }
                else if (arr.Count() == 5)
                {
                    generateandSetLabel(arr[0], x+15, y - 15, absolute, true);
                    generateandSetLabel(arr[1], x - 20, y - 15, absolute, true);
                    generateandSetLabel(arr[2], x - 5, y - 15, absolute, true);
                    generateandSetLabel(arr[3], x - 10, y+5, absolute, true);
                    generateandSetLabel(arr[4], x + 10, y +5, absolute, true);
                }
                else if (arr.Count() == 6)
                {
                    generateandSetLabel(arr[0], x + 10, y - 15, absolute, true);
                    generateandSetLabel(arr[1], x - 20, y - 15, absolute, true);
                    generateandSetLabel(arr[2], x - 5, y - 15, absolute, true);
                    generateandSetLabel(arr[3], x - 20, y, absolute, true);
                    generateandSetLabel(arr[4], x + 10, y, absolute, true);
                    generateandSetLabel(arr[5], x - 5, y, absolute, true);
                }
            }
        }
        /// <summary>
        /// Only the detailed chart type reacts. Existing planet labels and lines are removed first
        /// so the redraw does not overlay them. rotate is the tapped rashi minus the first row's
        /// Rashi, minus one: tapping 5 when lstmain[0]["Rashi"] is "2" gives 5 - 2 - 1 = 2. The
        /// label text and the first row's Rashi must parse as integers, and lstmain must contain at
        /// least one row.
        /// </summary>
        void lblRashi_TappedGesture(object sender, EventArgs e)
        {
            if(type == clsGen.Tooltype.LagnaChartDetailed)
            {
                int FirstRashi = Convert.ToInt16(lblhouse1.Text);
                removePlanetLables();
                removeAllLines();
                
                Label l = (Label)sender;
                rashino = Convert.ToInt16(l.Text);
                int FirstrashiRashi = Convert.ToInt16(lstmain[0]["Rashi"]);
                rotate = rashino - FirstrashiRashi;
                rotate--;
                // Subscribers are notified before the chart is regenerated, and the tapped label
                // is passed as sender.
                if (rotateChart != null)
                {
                    rotateChart(sender, e);
                }
                GenerateChart(lstmain, rashino);

            }
        }
        /// <summary>
        /// Removes only labels tagged "Rem", which are the planet labels made by
        /// generateandSetLabel, so the house-number labels stay. ToList takes a snapshot so that
        /// removing items does not disturb the enumeration. All serves as the loop and stops at the
        /// first Remove that returns false.
        /// </summary>
        void removePlanetLables()
        {
            (from x in absolute.Children.OfType<Label>().ToList()
             where x != null && x.ClassId=="Rem"
             select x).ToList().All(x => absolute.Children.Remove(x));
        }
      

        #endregion

        #region Fields

        /// <summary>
        /// The rows passed to the constructor, reused for redraws, for the rotate calculation and
        /// by getDrishtiHouse.
        /// </summary>
        private List<Dictionary<string, string>> lstmain;
        /// <summary>
        /// Raised by the rashi tap handler before the chart is redrawn.
        /// </summary>
        public EventHandler rotateChart;
        /// <summary>
        /// Exposes mainStack to callers.
        /// </summary>
        public ViewRender getStack
        {
            get
            {
                return mainStack;
            }
        }
        /// <summary>
        /// Turns one planet code into a coloured label on the given layout. Code "0" is skipped
        /// when plotasc is false or rotate is non-zero, and codes "10", "11" and "12" are skipped
        /// in every case. Each label is placed 15 to the left of the requested x.
        /// </summary>
        async void generateandSetLabel(string text, double x, double y, AbsoluteLayout absolute, bool blnsubstring = false)
        {
            if (!string.IsNullOrEmpty(text))
            {
                if (!plotasc && text == "0")
                {
                    return;
                }
                if (text == "12" || text == "11" || text == "10")
                {
                    return;
                }
                if (rotate != 0)
                {
                    if (text == "0")
                    {
                        return;
                    }
                }
                
                lstmain.FirstOrDefault(xn => xn["Planets"] != null && xn["Planets"].Contains(text));
                {
                    // The code must parse as a short and must be a valid index into arrplanets. A
                    // non-numeric code makes Convert.ToInt16 throw.
                    Label lbl = new Label() {Text = arrplanets[(int) Convert.ToInt16(text)]};
                    
                    lbl.TextColor = clsGen.getPlanetColor(text);
                    // The "Rem" tag lets removePlanetLables and drawline find planet labels, and
                    // StyleId keeps the raw code for getDrishtiHouse.
                    lbl.ClassId = "Rem";
                    lbl.StyleId = text;
                    if (usesmallfont)
                        lbl.FontSize = fontsize;
                    absolute.Children.Add(lbl, new Rectangle(x-15, y, lbl.HeightRequest, lbl.WidthRequest));

                }
            }
        }

        /// <summary>
        /// Raises a change notification on every set, even when the value is the same.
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
        /// Raises a change notification on every set; the constructor sets it from showHouse.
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
        /// Default chart size, used whenever the constructor receives 0 for a dimension. These
        /// initializers run before the constructor body reads them.
        /// </summary>
        double height = 330, width = 330;
        bool _blnShowCheckBox;
        /// <summary>
        /// Holds -1 until a tap stores the tapped rashi here.
        /// </summary>
        public int rashino = -1;
        #endregion

        #region EventHandler
        /// <summary>
        /// Starts by clearing earlier lines. The planet code comes from the first "Rem" label in
        /// stk, so the stack must contain one, or x is null. Every line starts at the stack's
        /// centre. The first house returned is drawn in green, and later houses use the planet's
        /// text colour on the label with a red stroke. Entries of 0 are skipped.
        /// </summary>
        private async void drawline(StackLayout stk)
        {
            removeAllLines();
            var x = stk.Children.OfType<Label>().FirstOrDefault(lb => lb.ClassId == "Rem");
            int[] house = clsSignificators.getDrishtiHouse(x.StyleId, lstmain, rotate);
            Point p1 = getcenterpoint(stk.X, stk.Y, stk.Width, stk.Height);
            for (int i = 0; i < house.Count(); i++)
            {
                Color lineColor = (i == 0) ? Color.Green : x.TextColor;
                Brush brsh = (i == 0) ? Brush.Green : Brush.Red;
                if (house[i] != 0)
                {
                    plotLine(house[i], p1, lineColor, brsh);
                }
            }
        }
        /// <summary>
        /// Removes every Line on the layout, using a snapshot list so removal is safe while
        /// iterating, and then resets all twelve house labels to gray, which undoes the colours set
        /// by plotLine.
        /// </summary>
        void removeAllLines()
        {
            var lines = absolute.Children.OfType<Line>().ToList();

            lines.ForEach(x=> {
                                absolute.Children.Remove(x);
                               
            });
            for (int i = 1; i <= 12; i++)
            {
                ((Label)FindByName("lblhouse" + i.ToString())).TextColor = Color.Gray;
            }
        }
        /// <summary>
        /// Colours the target house label and draws a line from p1 to that label's centre. It reads
        /// the label's X, Y, Width and Height after layout, so the result is only meaningful once
        /// the labels have been measured.
        /// </summary>
        void plotLine(int houseno,Point p1,Color c,Brush lineColor)
        {
           Label lbl= (Label)FindByName("lblhouse"+houseno.ToString());
            lbl.TextColor = c;
            var p2 = getcenterpoint(lbl.X, lbl.Y, lbl.Width, lbl.Height);

            var line = new Line
            {
                X1 = p1.X,
                X2 = p2.X,
                Y1 = p1.Y,
                Y2 = p2.Y,
                Stroke = lineColor
            };
            absolute.Children.Add(line);


        }
        /// <summary>
        /// A tap on the layout clears any lines and restores the house label colours.
        /// </summary>
        void absoluteLayout_Tapped(object sender, EventArgs e)
        {
            removeAllLines();
        }
        /// <summary>
        /// Returns the centre of a rectangle; for example, x 10, y 20, width 40 and height 30 give
        /// (30, 35).
        /// </summary>
        Point getcenterpoint(double x,double y,double width,double height)
        {
            return new Point(x + width / 2d, y + height / 2d);
        }
        /// <summary>
        /// Removes one given line from the layout.
        /// </summary>
        void removeLine(Line line)
        {
            absolute.Children.Remove(line);
        }

        #endregion
    }
}
