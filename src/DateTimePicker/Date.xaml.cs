/*
 * A date-picker view that keeps the last tapped date button highlighted in light green and passes
 * date, next and close clicks to subscribers through three public events, with the original sender
 * and arguments.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.DateTimePicker
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Date : ContentView
    {
        /// <summary>
        /// Kept across clicks so that the button highlighted before can be reset.
        /// </summary>
        Button btnCurrent;
        Button btnPrevious;
        public Date()
        {
            InitializeComponent();
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            if (btnNextChange != null)
            {
                btnNextChange(sender, e);
            }
        }

        private void btnCancel(object sender, EventArgs e)
        {
            if (btnClose != null)
            {
                btnClose(sender, e);
            }
        }

        /// <summary>
        /// The sender must be a Button, or the cast throws.
        /// </summary>
        private void Button_Clicked(Object sender, EventArgs e)
        {
            Button currentButton = (Button)sender;
            btnCurrent = currentButton;
            btnCurrent.BackgroundColor = Color.LightGreen;

            if (btnPrevious == null)
            {
                btnPrevious = currentButton;
                btnPrevious.BackgroundColor = Color.LightGreen;
            }
            // If A is tapped and then B, A turns transparent and B stays green. Tapping the same
            // button again skips this step, so it stays green.
            if (btnPrevious != btnCurrent)
            {
                btnPrevious.BackgroundColor = Color.Transparent;
                btnPrevious = currentButton;
            }
            // Raised after the highlight changes, so handlers see the new selection.
            if (btnDateChange != null)
            {
                btnDateChange(sender, e);
            }
        }

        public event EventHandler btnDateChange;
        public event EventHandler btnNextChange;
        public event EventHandler btnClose;
    }
}
