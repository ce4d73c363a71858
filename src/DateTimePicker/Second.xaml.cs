/*
 * Shows a view for picking seconds that passes its buttons' clicks to the host through three
 * events. It also keeps the last clicked button highlighted in light green, holding the earlier
 * one in a field so that button's highlight can be cleared.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.DateTimePicker
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Seconds : ContentView
    {
        public event EventHandler btnSeconds;
        public event EventHandler btnPreviousChange;
        public event EventHandler btnClose;

        Button btnCurrent;
        Button btnPrevious;

        public Seconds()
        {
            InitializeComponent();
        }

        void btnNext_Click(object sender, EventArgs e)
        {
            if (btnPreviousChange != null)
            {
                btnPreviousChange(sender, e);
            }
        }

        void btnCancel(object sender, EventArgs e)
        {
            if (btnClose != null)
            {
                btnClose(sender, e);
            }
        }

        /// <summary>
        /// If A is clicked first, A turns green and is stored as previous. Clicking B then clears A
        /// to transparent and stores B, while clicking A again leaves it green.
        /// </summary>
        void Button_Clicked(object sender, EventArgs e)
        {
            var selectButton = (Button)sender;
            btnCurrent = selectButton; //get the latest button when user clicked
            btnCurrent.BackgroundColor = Color.LightGreen;

            if (btnPrevious == null)
            {
                btnPrevious = selectButton;
                btnPrevious.BackgroundColor = Color.LightGreen;
            }

            if (btnPrevious != btnCurrent)
            {
                btnPrevious.BackgroundColor = Color.Transparent;
                btnPrevious = selectButton;
            }

            // Raised on every click, repeats of the same button included, with the clicked button
            // as sender.
            if (btnSeconds != null)
            {
                btnSeconds(sender, e);
            }
        }
    }
}
