/*
 * Lets the user pick an hour and passes its button clicks on to subscribers through public events,
 * keeping the last clicked hour button light green. The markup wires the click handlers, and
 * btnCurrent and btnPrevious hold the highlight state between clicks.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.DateTimePicker
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Hour : ContentView
    {
        public event EventHandler btnHourChange;
        public event EventHandler btnNextChange;
        public event EventHandler btnPreviousChange;
        public event EventHandler btnClose;
        /// <summary>
        /// Together with btnPrevious, this records which hour button is highlighted; both stay null
        /// until the first hour click.
        /// </summary>
        Button btnCurrent;
        Button btnPrevious;
        public Hour()
        {
            InitializeComponent();
        }
        void btnNext_Click(object sender, EventArgs e)
        {
            if (btnNextChange != null)
                btnNextChange(sender, e);
        }
        void btnCancel(object sender, EventArgs e)
        {
            if (btnClose != null)
                btnClose(sender, e);
        }
        void btnPrevious_Click(object sender, EventArgs e)
        {
            //call our btnPrevious_Click event
            if (btnPreviousChange != null)
                btnPreviousChange(this, EventArgs.Empty);
        }

        private void Button_Clicked(object sender, EventArgs e)
        {
            Button btnHour = (Button)sender;
            btnCurrent = btnHour;
            btnCurrent.BackgroundColor = Color.LightGreen;
            // On the first click the clicked button also becomes the previous one, so the next
            // check finds them equal and nothing is cleared.
            if (btnPrevious == null)
            {
                btnPrevious = btnHour;
                btnPrevious.BackgroundColor = Color.LightGreen;
            }
            // Clicking hour 3 after hour 5 turns 5 transparent and records 3; clicking 3 again
            // skips this block, so 3 stays green.
            if (btnPrevious != btnCurrent)
            {
                btnPrevious.BackgroundColor = Color.Transparent;
                btnPrevious = btnHour;
            }
            // This is raised only after the highlight has been updated, and it passes the clicked
            // button as sender.
            if (btnHourChange != null)
                //call our btnHourChange_Clicked event  
                btnHourChange(sender, e);
        }
    }
}
