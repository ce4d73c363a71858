/*
 * Builds each planet's widget on the chart and draws its aspect lines. addPlanet filters out
 * hidden planets and finds the planet's row in lstmain. For the detailed type it also adds status
 * glyphs, degree and minute labels, and a tap handler. That tap calls drawline, which fetches the
 * aspected houses from the planet number and rotate and draws them through plotLine.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using birthData.Gen_Classes;
using birthData.Models;
using Rg.Plugins.Popup.Services;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Shapes;
using Xamarin.Forms.Xaml;
using FFImageLoading.Forms;
using birthData.Render;



namespace birthData.ContentViews
{
    /// <summary>
    /// North Indian Chart to display Bhav Kundli
    /// </summary>
    public partial class NorthChart1 : ContentView, INotifyPropertyChanged
    {
        #region delegate

        /// <summary>
        /// To get context from shared to get image bytes
        /// </summary>
        public delegate void DrawImageHandler(Action<byte[]> action);

        #endregion

        #region Xaml Actions

        #region 1 bys

        /// <summary>
        /// To remove childview Line
        /// </summary>
        /// <param name="x">Line object View</param>
        private void bys(Line x)
        {
            absolute.Children.Remove(x);
        }

        #endregion

        #endregion

        #region Methods

        #region 1 addPlanet

        /// <summary>
        /// Add planet text with its status and degree details at the given position of the chart
        /// </summary>
        /// <param name="text">Planet number</param>
        /// <param name="absolute">Layout in which planet is placed</param>
        /// <param name="x">X position of planet</param>
        /// <param name="y">Y position of planet</param>
        private async void addPlanet(string text, AbsoluteLayout absolute, double x, double y)
        {
            // Planets are skipped before any layout: 10, 11 and 12 unless ShowAllPlanets is set, 0
            // whenever rotate is non-zero, and 0, 10, 11 and 12 when isLalkitab is set.
            if (!clsAppSettings.ShowAllPlanets && (text == "10" || text == "11" || text == "12")) return;
            if (string.IsNullOrEmpty(text)) return;
            if (rotate != 0 && text == "0" ||
                isLalkitab && (text == "0" || text == "10" || text == "11" || text == "12")) return;

            // Takes the first lstmain row whose comma-separated "Planets" field contains this
            // number. The status and degree fields below are read from that row.
            var planetData = lstmain.FirstOrDefault(xn => xn["Planets"] != null && xn["Planets"].Split(',').Contains(text));
            // ClassId "Rem" lets removePlanetLables find the stack. The planet label's StyleId
            // holds the planet number, which drawline reads later.
            var stkmain = new StackLayout { Orientation = StackOrientation.Horizontal, ClassId = "Rem" };

            var lblPlanet = new Label
            {
                Text = arrplanets[Convert.ToInt16(text)],
                TextColor = clsGen.getPlanetColor(text),
                ClassId = "Rem",
                StyleId = text
            };
            if (usesmallfont) lblPlanet.FontSize = fontsize;

            if (type == clsGen.Tooltype.LagnaChartDetailed)
            {
                var isCombust = false;
                var lblStatus = new Label { TextColor = Color.Red };
                // Status glyphs are stacked one per line in a fixed order: retrograde,
                // debilitated, combust, exalted. When a planet is both retrograde and combust, two
                // spaces are put in front.
                if (!string.IsNullOrEmpty(planetData["Retrograde"])) lblStatus.Text += "⁃";
                if (!string.IsNullOrEmpty(planetData["Deblitated"]))
                    lblStatus.Text += string.IsNullOrEmpty(lblStatus.Text) ? "✷" : "\n✷";
                if (planetData.ContainsKey("Combust") && !string.IsNullOrEmpty(planetData["Combust"]))
                {
                    lblStatus.Text += string.IsNullOrEmpty(lblStatus.Text) ? "☀" : "\n☀";
                    isCombust = true;
                    if (lblStatus.Text.Contains("⁃")) lblStatus.Text = "  " + lblStatus.Text;
                }

                if (!string.IsNullOrEmpty(planetData["Exalted"]))
                    lblStatus.Text += string.IsNullOrEmpty(lblStatus.Text) ? "＋" : "\n＋";

                if (!string.IsNullOrEmpty(lblStatus.Text))
                {
                    lblPlanet.Margin = isCombust ? new Thickness(-8, -3, 0, 0) : new Thickness(-5, 0, 0, 0);
                    lblPlanet.VerticalOptions = LayoutOptions.CenterAndExpand;
                    lblPlanet.VerticalTextAlignment = TextAlignment.Center;
                    stkmain.Children.Add(lblStatus);
                }
            }

            stkmain.Children.Add(lblPlanet);

            if (type == clsGen.Tooltype.LagnaChartDetailed)
            {
                // Degree must contain a colon; for example, "12:34" gives "12°" and "34".
                var degree = planetData["Degree"].ToString().Split(':');
                var showDeg = chkboxDeg.IsChecked;
                var showMin = chkboxMin.IsChecked;
                var stkDegree = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Margin = new Thickness(-3, -5, 0, 0)
                };
                var lblDeg = new Label
                {
                    Text = degree[0] + "°",
                    Margin = new Thickness(-3, 0, 0, 0),
                    FontSize = 10,
                    IsVisible = showDeg,
                    ClassId = "deg"
                };
                var lblMin = new Label
                {
                    Text = degree[1],
                    FontSize = 10,
                    IsVisible = showMin,
                    Margin = new Thickness(-5, 0, 0, 0),
                    ClassId = "min"
                };
                stkDegree.Children.Add(lblDeg);
                stkDegree.Children.Add(lblMin);
                // Registering the labels here lets the checkboxes toggle them later, and their
                // starting visibility copies the current checkbox state.
                lstDeginlbl.Add(lblDeg);
                lstDeginlbl.Add(lblMin);
                stkmain.Children.Add(stkDegree);
            }

            // lblPlanet sets no size requests, so both stay -1, which AbsoluteLayout treats as
            // auto-size.
            absolute.Children.Add(stkmain,
                new Xamarin.Forms.Rectangle(x - 15, y, lblPlanet.HeightRequest, lblPlanet.WidthRequest),
                AbsoluteLayoutFlags.None);

            if (type == clsGen.Tooltype.LagnaChartDetailed)
            {
                var tap = new TapGestureRecognizer();
                tap.Tapped += (s, e) => drawline(stkmain);
                lblPlanet.GestureRecognizers.Add(tap);
            }
        }

        #endregion

        #region 2 drawline

        /// <summary>
        /// Draw line accodering to planet position and with the help of Drishti Class
        /// </summary>
        /// <param name="stk">Stacklayout which contain planetText and line will draw form its center</param>
        private async void drawline(StackLayout stk)
        {
            removeAllLines();

            // The planet label is the only direct child Label tagged "Rem". The status label has
            // no tag, and the degree labels sit in a nested stack.
            var lbl = stk.Children.OfType<Label>().FirstOrDefault(x => x.ClassId == "Rem");
            var lstDrisitHouse = clsSignificators.getDrishtiHouse(lbl.StyleId, lstmain, rotate);
            var centerPoint = getcenterpoint(stk.X, stk.Y, stk.Width, stk.Height);

            for (var i = 0; i < lstDrisitHouse.Count(); i++)
            {
                // The first house gets a green line and green label, and the others get red lines
                // in the planet's color. Entries of 0 are skipped.
                var arrclr = i == 0 ? Color.Green : lbl.TextColor;
                var brush = i == 0 ? Brush.Green : Brush.Red;

                if (lstDrisitHouse[i] != 0) plotLine(lstDrisitHouse[i], centerPoint, arrclr, brush);
            }
        }

        #endregion

        #endregion
    }
}
