/*
 * Shows a minute-picking view that forwards its button clicks to subscribers as events and keeps
 * the last clicked minute button highlighted in light green.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.DateTimePicker
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Minutes : ContentView
    {
        /// <summary>
        /// Tracks the highlighted button so that only one stays green at a time.
        /// </summary>
        Button btnCurrent,btnPrevious;
        
        #region public events
        public event EventHandler btnMinutes;
        public event EventHandler btnNextChange;
        public event EventHandler btnPreviousChange;
        public event EventHandler btnClose;
        
        #endregion

        public Minutes()
        {
            InitializeComponent();
        }
        
        void btnNext_Click(object sender, EventArgs e)
        {
            // An event with no subscribers is null, and invoking it would throw.
            if (btnNextChange != null)
            {
                btnNextChange(sender, e);
            }
        }

        void btnCancel(object sender, EventArgs e)
        {
            if (btnClose != null)
            {
                btnClose(sender, e);
            }
        }

        void btnPrevious_Click(object sender, EventArgs e)
        {
            if (btnPreviousChange != null)
            {
                // Unlike the other handlers, this one sends this view and EventArgs.Empty instead
                // of the clicked button and its arguments.
                btnPreviousChange(this, EventArgs.Empty);
            }
        }

        void Button_Clicked(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            btnCurrent = btn;
            btnCurrent.BackgroundColor = Color.LightGreen;

            // On the first click, both fields point to the same button, so the check below skips
            // clearing.
            if (btnPrevious == null)
            {
                btnPrevious = btn;
                btnPrevious.BackgroundColor = Color.LightGreen;
            }

            // Clicking a different button clears the old highlight, while clicking the same button
            // again leaves it green.
            if (btnPrevious != btnCurrent)
            {
                btnPrevious.BackgroundColor = Color.Transparent;
                btnPrevious = btn;
            }
            if (btnMinutes != null)
            {
                btnMinutes(sender, e);
            }
        }
    }
}
