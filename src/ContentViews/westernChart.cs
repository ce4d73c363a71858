/*
 * Draws a circular zodiac wheel into the grid: ellipses, twelve spokes, a label for each sign, and
 * stacked planet labels for each sign that has rows in the chart list. The constructor loads the
 * planet and sign names, stores the rows and calls drawWheel, which clears the grid and rebuilds
 * everything from the current center, zoom and font fields. Planet labels are kept in lstLables
 * with their planet index in ClassId, so the checkbox handler can switch their text between two
 * name tables without redrawing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using birthData.AstroClasses;
using Xamarin.Forms;
using Xamarin.Forms.Shapes;
using Xamarin.Forms.Xaml;

namespace birthData.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class westernChart : ContentView
    {
        float height = 0;
        float width = 0;
        string[] arrplanets;
        string[] arrrashi;
        List<Dictionary<string, string>> lstChart;
        List<Label> lstLables;
        /// <summary>
        /// Spokes and labels are placed around this point; changes take effect on the next
        /// drawWheel call.
        /// </summary>
        public double heightCenter = 175;
        public double widthCenter = 175;
        public double margintop = 0;
        public double marginleft = 0;
        public double zoomfont = 0;
        int type = 0;
        int setCircleMargin = 0;
        /// <summary>
        /// Added to the base radius of 150 in drawWheel.
        /// </summary>
        public int zoominout = 0;
        public westernChart(List<Dictionary<string, string>> lst)
        {
            InitializeComponent();
            arrplanets = clsAstroCalc.getPlanetNames();
            arrrashi = clsAstroCalc.getRashiNames();
            lstChart = lst;
            drawWheel();
        }

        void TapGestureRecognizer_Tapped(System.Object sender, System.EventArgs e)
        {
            // Toggling the checkbox raises CheckedChanged, which relabels the planets.
            cbGlipse.IsChecked = !cbGlipse.IsChecked;
        }
        private void cbGlipse_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {

	            arrplanets = (cbGlipse.IsChecked) ? clsAstroCalc.getPlGlipse() : clsAstroCalc.getPlanetNames();
            // ClassId holds the row's planet index, so each label looks up its new name in the
            // chosen table; only labels from the latest drawWheel are in the list.
            lstLables.ForEach(x => { x.Text = arrplanets[Convert.ToInt32(x.ClassId)]; });
        }

        public void drawWheel()
        {
            grid.Children.Clear();
            lstLables = new List<Label>();
            // For example, zoominout 20 gives radius 170, a sign-label circle 170 from the center
            // and an outer ellipse 300 across.
            setCircleMargin = 150 + zoominout;
            double angle = 30;
            setCircleMargin = 150 + zoominout;
            // Passing 180 as degree makes the angle terms in drawCircleWithline a plain
            // degrees-to-radians conversion.
            drawCircleWithline(setCircleMargin, setCircleMargin - 70, angle, 180, arrrashi);
        }
        void drawCircleWithline(double radius, double startingpoint, double rangle, int degree, string[] arrstring)
        {
            Ellipse el = new Ellipse() { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, HeightRequest = (radius - 20) * 2, WidthRequest = (radius - 20) * 2, StrokeThickness = 1, Stroke = Brush.Black };
            grid.Children.Add(el);
            el = new Ellipse() { HorizontalOptions = LayoutOptions.CenterAndExpand, VerticalOptions = LayoutOptions.CenterAndExpand, Stroke = Brush.Red, HeightRequest = 150, WidthRequest = 150, StrokeThickness = 1 };

            grid.Children.Add(el);
            el = new Ellipse() { HeightRequest = startingpoint, WidthRequest = startingpoint, StrokeThickness = 1, Stroke = Brush.Black };
            grid.Children.Add(el);
            double d1 = 0;
            // 360 / 30 gives 12 segments, and arrstring is indexed by segment, so it needs at
            // least that many entries.
            int drange = Convert.ToUInt16(360 / rangle);
            for (int i = 0; i < drange; i++)
            {
                d1 = i * rangle;

                // Each spoke runs from radius + 25 in to 75 from the center; subtracting cos and
                // sin puts 0° on the left and 90° above the center.
                var cx1 = widthCenter - (radius + 25) * Math.Cos((d1 * Math.PI) / degree);
                var cy1 = heightCenter - (radius + 25) * Math.Sin((d1 * Math.PI) / degree);
                var cx2 = widthCenter - (75) * Math.Cos((d1 * Math.PI) / degree);
                var cy2 = heightCenter - (75) * Math.Sin((d1 * Math.PI) / degree);

                // Text sits at the middle of the segment, 15° past its spoke; segment 1 uses 45°.
                double d2 = ((15 + (i * rangle)) * Math.PI) / 180;
                
                var tx = widthCenter - (radius) * Math.Cos(d2);
                var ty = heightCenter - (radius) * Math.Sin(d2);
                DrawText(arrstring[i], new Point(tx, ty), (i * rangle)-90, 12);
                Line l = new Line() { X1 = cx1, Y1 = cy1, X2 = cx2, Y2 = cy2, Stroke = Brush.Black, HorizontalOptions = LayoutOptions.StartAndExpand, VerticalOptions = LayoutOptions.StartAndExpand };
                grid.Children.Add(l);

                // Rows match on "Rashi" as the segment number in text, and each "Planets" value
                // must parse as an index into arrplanets.
                var lst = lstChart.Where(px => px["Rashi"] == i.ToString()).ToList();
                List<string> lstplanets = new List<string>();
                lst.ForEach(xp => { lstplanets.Add(xp["Planets"]);  });
                if (lstplanets.Count > 0 && lstplanets != null){

                    // Planets go 50 units inside the sign label, along the same midpoint angle.
                    var x = widthCenter - ((radius)-50) * Math.Cos((d2));
                    var y = heightCenter - ((radius)-50) * Math.Sin((d2));
                    DrawPlanetsText(lstplanets, new Point(x, y), (i*rangle) - 90, 12);

                }
                

            }
        }
        void DrawPlanetsText(List<string> lst, Point p, double angle, double textSize, int rotate = 0)
        {
            StackLayout sl = new StackLayout();
            int inc = 0;
            foreach (var s in lst)
            {
                // The negative top margin packs the stacked names closer together.
                var obj = new Label() { Text = arrplanets[Convert.ToInt16(s)], FontSize = textSize + zoomfont, HorizontalOptions = LayoutOptions.Start, Margin = new Thickness(0, -10, 0, 0), VerticalOptions = LayoutOptions.Start, ClassId = s };
                sl.Children.Add(obj);
                lstLables.Add(obj);
                inc = inc + 5;

            }
            // Shifts the stack up and left by 2.5 per planet, rounded down: three planets give inc
            // 15 and m 7.
            int m = inc / 2;
            sl.Margin = new Thickness((p.X)-m, p.Y-m, 0, 0);
            grid.Children.Add(sl);

        }
        void DrawText(string text,Point p, double angle, double textSize, int rotate = 0)
        {
            var _label = new Label() { Text = text, FontSize = textSize + zoomfont };
            int inc = 10;
            // The grid places the label by its margin from the top left, so subtracting 10 moves
            // it up and left of the computed point.
            _label.Margin = new Thickness( (p.X)-inc, (p.Y)-inc, 0, 0);
            _label.Padding = new Thickness(0, 0, 0, 0);
       
            grid.Children.Add(_label);
        }



    }

}
