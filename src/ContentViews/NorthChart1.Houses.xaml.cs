/*
 * Places planet numbers inside the houses of a chart held in an AbsoluteLayout, and manages the
 * aspect lines and degree labels shown over it. setPlanets takes one house's planet numbers and
 * chooses offsets from that house's centre point, based on the house's group and on how many
 * planets it holds. Each position goes through generateandSetLabel to addPlanet. Tapping a sign in
 * the detailed chart clears the overlays, recomputes rotate, raises rotateChart and redraws the
 * chart. The cleanup helpers find planet stacks by ClassId "Rem" and lines by their Line type. The
 * two checkboxes show or hide the labels gathered in lstDeginlbl, and minutes can be chosen only
 * while degrees are shown.
 */
using birthData.Gen_Classes;
using Plugin.Media;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Shapes;
using Xamarin.Forms.Xaml;
using static birthData.Gen_Classes.clsGen;

namespace birthData.ContentViews
{
    public partial class NorthChart1 : ContentView, INotifyPropertyChanged
    {
        /// <summary>
        /// Lays out the planets of one house, where i indexes centerpoints and arr holds that
        /// house's planet numbers. Planet "0" is added to house 0 and removed from any other house,
        /// so it shows only in the first house. Offsets depend on the house group and on the planet
        /// count, and a count of 0 or more than 6 places nothing. Reassigning arr changes only the
        /// local copy.
        /// </summary>
        private void setPlanets(int i, string[] arr)
        {
            var list = arr.ToList();
            if (i == 0 && !list.Contains("0"))
                list.Insert(0, "0");
            else if (i != 0 && list.Contains("0"))
                list.Remove("0");
            arr = list.ToArray();
            // This is the house's anchor point: the row is the house index, column 0 is X and
            // column 1 is Y.
            double x = centerpoints[i, 0];
            double y = centerpoints[i, 1];
            // Houses 2 and 4 put their labels left of the anchor. With anchor (100, 200) and two
            // planets, the labels go to (90, 185) and (90, 215), and addPlanet then moves each one
            // 15 further left, to X 75.
            if (i == 2 || i == 4)
            {
                if (arr.Count() == 1) {
                    generateandSetLabel(arr[0], x - 10, y, absolute, false);
                    return;
                }
                if (arr.Count() == 2)
                {
                    generateandSetLabel(arr[0], x - 10, y - 15, absolute, false);
                    generateandSetLabel(arr[1], x - 10, y + 15, absolute, false);
                    return;
                }
                if (arr.Count() == 3)
                {
                    generateandSetLabel(arr[0], x - 10, y - 20, absolute, false);
                    generateandSetLabel(arr[1], x - 10, y + 20, absolute, false);
                    generateandSetLabel(arr[2], x + 5, y, absolute, false);
                    return;
                }
                if (arr.Count() == 4)
                {
                    generateandSetLabel(arr[0], x - 30, y - 30, absolute, true);
                    generateandSetLabel(arr[1], x - 30, y + 30, absolute, true);
                    generateandSetLabel(arr[2], x - 30, y, absolute, true);
                    generateandSetLabel(arr[3], x + 5, y, absolute, true);
                    return;
                }
                if (arr.Count() == 5)
                {
                    generateandSetLabel(arr[0], x - 25, y - 40, absolute, true);
                    generateandSetLabel(arr[1], x - 25, y, absolute, true);
                    generateandSetLabel(arr[2], x - 25, y + 40, absolute, true);
                    generateandSetLabel(arr[3], x, y - 20, absolute, true);
                    generateandSetLabel(arr[4], x, y + 20, absolute, true);
                    return;
                }
                if (arr.Count() == 6)
                {
                    generateandSetLabel(arr[0], x - 30, y - 50, absolute, true);
                    generateandSetLabel(arr[1], x - 30, y - 25, absolute, true);
                    generateandSetLabel(arr[2], x - 30, y, absolute, true);
                    generateandSetLabel(arr[3], x - 30, y + 25, absolute, true);
                    generateandSetLabel(arr[4], x - 30, y + 50, absolute, true);
                    generateandSetLabel(arr[5], x + 5, y, absolute, true);
                    return;
                }
            }
            else if (i == 8 || i == 10)
            {
                // Houses 8 and 10 mirror houses 2 and 4, moving the offsets right instead of left;
                // for example, a single planet goes to x + 10 instead of x - 10.
                if (arr.Count() == 1)
                {
                    generateandSetLabel(arr[0], x + 10, y, absolute, false);
                    return;
                }
                if (arr.Count() == 2)
                {
                    generateandSetLabel(arr[0], x + 10, y - 15, absolute, false);
                    generateandSetLabel(arr[1], x + 10, y + 15, absolute, false);
                    return;
                }
                if (arr.Count() == 3)
                {
                    generateandSetLabel(arr[0], x + 25, y - 20, absolute, false);
                    generateandSetLabel(arr[1], x + 25, y + 20, absolute, false);
                    generateandSetLabel(arr[2], x, y , absolute, false);
                    return;
                }
                if (arr.Count() == 4)
                {
                    generateandSetLabel(arr[0], x + 25, y - 30, absolute, true);
                    generateandSetLabel(arr[1], x + 25, y + 30, absolute, true);
                    generateandSetLabel(arr[2], x + 25, y, absolute, true);
                    generateandSetLabel(arr[3], x - 10, y, absolute, true);
                    return;
                }
                if (arr.Count() == 5)
                {
                    generateandSetLabel(arr[0],x + 25, y - 40, absolute, true);
                    generateandSetLabel(arr[1], x + 25, y, absolute, true);
                    generateandSetLabel(arr[2], x + 25, y + 40, absolute, true);
                    generateandSetLabel(arr[3], x - 10, y - 20, absolute, true);
                    generateandSetLabel(arr[4], x - 10, y + 20, absolute, true);
                    return;
                }
                if (arr.Count() == 6)
                {
                    generateandSetLabel(arr[0], x + 25, y - 50, absolute, true);
                    generateandSetLabel(arr[1], x + 25, y - 25, absolute, true);
                    generateandSetLabel(arr[2], x + 25, y, absolute, true);
                    generateandSetLabel(arr[3], x + 25, y + 25, absolute, true);
                    generateandSetLabel(arr[4], x + 25, y + 50, absolute, true);
                    generateandSetLabel(arr[5], x , y , absolute, true);
                    return;
                }
            }
            else if (i == 1 || i == 11)
            {
                // Houses 1 and 11 spread their labels sideways, and most extra rows sit above the
                // anchor because their Y offsets are negative.
                if (arr.Count() == 1)
                {
                    generateandSetLabel(arr[0],x - 10, y, absolute, false);
                    return;
                }
                if (arr.Count() == 2)
                {
                    generateandSetLabel(arr[0], x - 25, y-10, absolute, false);
                    generateandSetLabel(arr[1], x + 25, y - 10, absolute, false);
                    return;
                }
                if (arr.Count() == 3)
                {
                    generateandSetLabel(arr[0], x + 30, y - 25, absolute, false);
                    generateandSetLabel(arr[1], x - 30, y - 25, absolute, false);
                    generateandSetLabel(arr[2], x , y , absolute, false);
                    return;
                }
                if (arr.Count() == 4)
                {
                    generateandSetLabel(arr[0], x + 40, y - 30, absolute, true);
                    generateandSetLabel(arr[1], x - 40, y - 30, absolute, true);
                    generateandSetLabel(arr[2], x, y - 30, absolute, true);
                    generateandSetLabel(arr[3], x, y+5, absolute, true);
                    return;
                }
                if (arr.Count() == 5)
                {
                    generateandSetLabel(arr[0],x + 40, y - 35, absolute, true);
                    generateandSetLabel(arr[1], x - 50, y - 35, absolute, true);
                    generateandSetLabel(arr[2], x - 7, y - 35, absolute, true);
                    generateandSetLabel(arr[3], x - 25, y, absolute, true);
                    generateandSetLabel(arr[4], x + 20, y, absolute, true);
                    return;
                }
                if (arr.Count() == 6)
                {
                    generateandSetLabel(arr[0],x + 40, y - 35, absolute, true);
                    generateandSetLabel(arr[1], x - 50, y - 35, absolute, true);
                    generateandSetLabel(arr[2], x - 7, y - 35, absolute, true);
                    generateandSetLabel(arr[3], x - 25, y - 10, absolute, true);
                    generateandSetLabel(arr[4], x + 20, y - 10, absolute, true);
                    generateandSetLabel(arr[5], x , y+15, absolute, true);
                    return;
                }
            }
            else if (i == 7 || i == 5)
            {
                // Houses 7 and 5 use the same sideways spread flipped vertically: the main row
                // sits below the anchor and the leftover planet goes above it.
                if (arr.Count() == 1)
                {
                    generateandSetLabel(arr[0], x - 10, y, absolute, false);
                    return;
                }
                if (arr.Count() == 2)
                {
                    generateandSetLabel(arr[0], x - 25, y, absolute, false);
                    generateandSetLabel(arr[1], x + 25, y, absolute, false);
                    return;
                }
                if (arr.Count() == 3)
                {
                    generateandSetLabel(arr[0], x + 30, y+5, absolute, false);
                    generateandSetLabel(arr[1], x - 30, y + 5, absolute, false);
                    generateandSetLabel(arr[2], x , y - 20, absolute, false);
                    return;
                }
                if (arr.Count() == 4)
                {
                    generateandSetLabel(arr[0], x + 40, y + 15, absolute, true);
                    generateandSetLabel(arr[1], x - 40, y + 15, absolute, true);
                    generateandSetLabel(arr[2], x, y + 15, absolute, true);
                    generateandSetLabel(arr[3], x, y - 15, absolute, true);
                    return;
                }
                if (arr.Count() == 5)
                {
                    generateandSetLabel(arr[0],x + 40, y + 10, absolute, true);
                    generateandSetLabel(arr[1], x - 40, y + 10, absolute, true);
                    generateandSetLabel(arr[2], x, y + 10, absolute, true);
                    generateandSetLabel(arr[3], x - 25, y - 15, absolute, true);
                    generateandSetLabel(arr[4], x + 20, y - 15, absolute, true);
                    return;
                }
                if (arr.Count() == 6)
                {
                    generateandSetLabel(arr[0],x + 40, y + 15, absolute, true);
                    generateandSetLabel(arr[1], x - 50, y + 15, absolute, true);
                    generateandSetLabel(arr[2], x, y + 15, absolute, true);
                    generateandSetLabel(arr[3], x - 25, y - 5, absolute, true);
                    generateandSetLabel(arr[4], x + 20, y - 5, absolute, true);
                    generateandSetLabel(arr[5], x, y - 25, absolute, true);
                    return;
                }
            }
            else
            {
                // Every other house index, 0 included, uses two centred rows. With six planets,
                // the sixth one is raised to y - 50, above the rest.
                if (arr.Count() == 1)
                {
                    generateandSetLabel(arr[0], x , y-10, absolute, false);
                    return;
                }
                if (arr.Count() == 2)
                {
                    generateandSetLabel(arr[0], x -25, y , absolute, false);
                    generateandSetLabel(arr[1], x +25, y , absolute, false);
                    return;
                }
                if (arr.Count() == 3)
                {
                    generateandSetLabel(arr[0], x + 20, y - 20, absolute, false);
                    generateandSetLabel(arr[1], x - 20, y - 20, absolute, false);
                    generateandSetLabel(arr[2], x, y + 5, absolute, false);
                    return;
                }
                if (arr.Count() == 4)
                {
                    generateandSetLabel(arr[0], x + 40, y - 15, absolute, true);
                    generateandSetLabel(arr[1], x - 40, y - 15, absolute, true);
                    generateandSetLabel(arr[2], x, y - 15, absolute, true);
                    generateandSetLabel(arr[3], x, y + 15, absolute, true);
                    return;
                }
                if (arr.Count() == 5)
                {
                    generateandSetLabel(arr[0],x + 40, y - 15, absolute, true);
                    generateandSetLabel(arr[1], x - 50, y - 15, absolute, true);
                    generateandSetLabel(arr[2], x - 7, y - 15, absolute, true);
                    generateandSetLabel(arr[3], x - 25, y + 15, absolute, true);
                    generateandSetLabel(arr[4], x + 20, y + 15, absolute, true);
                    return;
                }
                if (arr.Count() == 6)
                {
                    generateandSetLabel(arr[0],x + 40, y - 15, absolute, true);
                    generateandSetLabel(arr[1], x - 50, y - 15, absolute, true);
                    generateandSetLabel(arr[2], x - 7, y - 15, absolute, true);
                    generateandSetLabel(arr[3], x - 25, y + 15, absolute, true);
                    generateandSetLabel(arr[4], x + 20, y + 15, absolute, true);
                    generateandSetLabel(arr[5], x , y - 50, absolute, true);
                    return;
                }
            }
        }

        /// <summary>
        /// Re-centres the chart on the tapped sign, but only for the LagnaChartDetailed type.
        /// Planet stacks and lines are cleared first, so GenerateChart does not draw over old
        /// overlays.
        /// </summary>
        private void lblRashi_TappedGesture(object sender, EventArgs e)
        {
            if (type == clsGen.Tooltype.LagnaChartDetailed)
            {
                int hno = Convert.ToInt16(lblhouse1.Text);
                removePlanetLables();
                removeAllLines();
                Label lbl = (Label)sender;
                // The tapped sign label's text must be numeric, because it is converted directly.
                this.rashino = Convert.ToInt16(lbl.Text);
                int lagna = Convert.ToInt16(lstmain[0]["Rashi"]);
                // rotate is the tapped sign minus the lagna sign minus 1; for example, lagna 3 and
                // tapped sign 5 give 1. A non-zero rotate makes addPlanet hide planet "0", and
                // drawline passes rotate to the aspect lookup.
                rotate = (rashino - lagna);
                rotate = rotate - 1;
                // rotateChart is raised before the chart is regenerated, and only when it has
                // subscribers.
                if (rotateChart != null)
                {
                    rotateChart(sender, e);
                }
                this.GenerateChart(lstmain, rashino);
            }
        }

        /// <summary>
        /// Removes the planet stacks that addPlanet created, found by their StackLayout type and
        /// ClassId "Rem". The matches are copied to a list first, so Children is not changed while
        /// it is being enumerated.
        /// </summary>
        private void removePlanetLables()
        {
            absolute.Children.OfType<StackLayout>().ToList().Where(x => x != null && x.ClassId=="Rem").ToList().All(x => absolute.Children.Remove(x));
        }

        /// <summary>
        /// Passes the text and position to addPlanet, which does its own filtering and then moves X
        /// 15 to the left.
        /// </summary>
        private void generateandSetLabel(string text, double x, double y, AbsoluteLayout absolute, bool blnsubstring = false)
        {
            addPlanet(text, absolute, x, y);
        }

        /// <summary>
        /// Undoes both effects of plotLine: it removes every Line child and sets house labels
        /// lblhouse1 to lblhouse12 back to gray. Each of these names must exist in the XAML,
        /// because the cast result is used without a check.
        /// </summary>
        private void removeAllLines()
        {
            absolute.Children.OfType<Line>().ToList().ForEach(x => absolute.Children.Remove(x));

            for (int i = 1; i <= 12; i++)
            {
                var l = (Label)this.FindByName("lblhouse" + i.ToString());
                l.TextColor = Color.Gray;
            }
        }
        /// <summary>
        /// Colors the house label named by houseno, then draws a line from p to that label's
        /// centre. The label's X, Y, Width and Height come from layout, so the line lands in the
        /// right place only after the label has been laid out.
        /// </summary>
        private void plotLine(int houseno, Point p, Color c, Brush lineColor)
        {
            Label lbl1 = (Label)this.FindByName("lblhouse" + houseno.ToString());
            lbl1.TextColor = c;
            var p2 = getcenterpoint(lbl1.X, lbl1.Y, lbl1.Width, lbl1.Height);
            Line line = new Line()
            {
                X1 = p.X,
                X2 = p2.X,
                Y1 = p.Y,
                Y2 = p2.Y,
                Stroke = lineColor
            };
            absolute.Children.Add(line);
        }
        /// <summary>
        /// A tap on the chart background clears the aspect lines and resets the house label colors.
        /// </summary>
        private void absoluteLayout_Tapped(object sender, EventArgs e)
        {
            removeAllLines();
        }

        private void cbDegree_Tapped(object sender, EventArgs e)
        {
            plotDegree(chkboxDeg.IsChecked);
        }

        private void cbMinutes_Tapped(object sender, EventArgs e)
        {
            plotMin(chkboxMin.IsChecked);
        }

        /// <summary>
        /// The minutes checkbox and lblM are visible only while degrees are checked. Unchecking
        /// degrees also unchecks minutes, which raises chkboxMin_CheckedChanged and hides the
        /// minute labels too.
        /// </summary>
        private void chkboxDeg_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            if (chkboxDeg.IsChecked)
            {
                chkboxMin.IsVisible = true;
                lblM.IsVisible = true;
            }
            else
            {
                chkboxMin.IsVisible = false;
                lblM.IsVisible = false;
                chkboxMin.IsChecked = false;
            }
            plotDegree(chkboxDeg.IsChecked);
        }

        private void chkboxMin_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            plotMin(chkboxMin.IsChecked);
        }
        /// <summary>
        /// Shows or hides the degree labels that addPlanet registered in lstDeginlbl, matched by
        /// ClassId "deg". plotMin does the same for "min".
        /// </summary>
        private void plotDegree(bool plot)
        {
            lstDeginlbl.Where(x => x.ClassId.ToString() == "deg").ToList().ForEach(x => x.IsVisible = plot);
        }
        private void plotMin(bool plot)
        {
            lstDeginlbl.Where(x => x.ClassId.ToString() == "min").ToList().ForEach(x => x.IsVisible = plot);
        }
        /// <summary>
        /// Copies the house checkbox state into showPanel.
        /// </summary>
        private void chkboxHouse_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            this.showPanel = chkboxHouse.IsChecked;
        }

        /// <summary>
        /// Returns the centre of a rectangle; for example, x 10, y 20, width 40 and height 30 give
        /// (30, 35). It is used both for line start points on planet stacks and for end points on
        /// house labels.
        /// </summary>
        private Point getcenterpoint(double x, double y, double width, double height)
        {
            return new Point(x + width / 2, y + height / 2);
        }

    }
}
