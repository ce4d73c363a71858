/*
 * Keeps one tapped label highlighted at a time: each tap colors the sender green and resets the
 * previously tapped label to white.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class dateTime : ContentView
    {
        /// <summary>
        /// Label highlighted by the last tap; null until the first tap.
        /// </summary>
        Label previouslbl;
        Label nextlbl;
        public dateTime()
        {
            InitializeComponent();
        }

        void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            Label lbl = (Label)sender;

            if (previouslbl == null)
            {
                previouslbl = lbl;
                nextlbl = lbl;
                previouslbl.Background = Brush.LightSeaGreen;
            }
            else
            {
                nextlbl = lbl;
                nextlbl.Background = Brush.LightSeaGreen;
                previouslbl.Background = Brush.White;
                previouslbl = lbl;
            }
            // Restores green when the same label is tapped twice, since the line above turned it
            // white.
            nextlbl.Background = Brush.LightSeaGreen;
        }
    }
}
