/*
 * Code-behind for a XAML view that re-raises its button clicks as events for a host: close, next
 * and previous forward to their own events, and each button wired to Button_Clicked is highlighted
 * light green, the earlier pick is cleared, and btnMonthChange is raised.
 */
using System;


using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.DateTimePicker
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Month : ContentView
    {

        /// <summary>
        /// Last highlighted button; null until the first Button_Clicked.
        /// </summary>
        Button btnPrevious;
        Button btnCurrent;

        public event EventHandler btnMonthChange;
        public event EventHandler btnNextChange;
        public event EventHandler btnPreviousChange;
        public event EventHandler btnClose;


        public Month ()
		{
			InitializeComponent ();
		}

        private void btnCancel(object sender, EventArgs e)
        {
            if (btnClose != null)
            {
                btnClose(sender, e);
            }

        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // Sends this view and empty args, while cancel and Button_Clicked forward the original
            // sender and args.
            if (btnNextChange != null)
                btnNextChange(this, EventArgs.Empty);
        }
        private void btnPrevious_Click(object sender, EventArgs e)
        {
            if (btnPreviousChange != null)
                btnPreviousChange(this, EventArgs.Empty);
        }

        private void Button_Clicked(System.Object sender, System.EventArgs e)
        {
            Button b = (Button)sender;
            btnCurrent = b;

            btnCurrent.BackgroundColor = Color.LightGreen;
            // On the first click both fields hold the same button, so the check below clears
            // nothing.
            if (btnPrevious == null)
            {
                btnPrevious = b;
                btnPrevious.BackgroundColor = Color.LightGreen;
            }

            // Clicking A then B turns B green and A transparent; clicking B again changes no
            // colour but still raises the event.
            if (btnPrevious != btnCurrent)
            {
                btnPrevious.BackgroundColor = Color.Transparent;
                btnPrevious = b;
            }
            if (btnMonthChange != null)
                btnMonthChange(sender, e);
        }
    }
}
