/*
 * Shows a page of 28 consecutive years on buttons btn1 to btn28 and lets the user page, swipe or
 * pick one. Paging reads the years on the first or last button and rewrites the whole grid through
 * LoadValues. Picking a year highlights that button, clears the old highlight and raises
 * btnYearChange. The other buttons only forward their clicks as events.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Xamarin.Forms;
namespace birthData.DateTimePicker
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Year : ContentView
	{
         /// <summary>
         /// Both stay null until the first year is clicked.
         /// </summary>
         Button btnPrevious, btnCurrent;
        public event EventHandler btnYearChange;
        public event EventHandler btnNextChange;
        public event EventHandler btnPreviousChange;
         public event EventHandler btnClose;
        public Year ()
		{
			InitializeComponent ();
			DateTime d = DateTime.Now;
           // Starting 27 years back makes btn28 show the current year.
           LoadValues(d.Year-27);
		}
		
		 void LoadValues(int year)
        {
            // Each btn1 to btn28 must exist by name, or the null result fails on Text.
            for (int i = 1; i < 29; i++)
            {
                Button b = (Button)this.FindByName("btn" + i);
                b.Text = year.ToString();
                year += 1;

            }
        }

		void btnCancel(object sender, EventArgs e) {
			if (btnClose != null)
			{
				btnClose(sender, e);
			}
		}
        void previousbtn_click(object sender, EventArgs e)
        {
            // If btn1 shows Y, this loads Y-28 to Y-1, the page just before.
            int  year = Convert.ToInt32(btn1.Text);
            LoadValues(year-28);
                    }

        void nextbtn_Click(object sender, EventArgs e)
        {
            int year = Convert.ToInt32(btn28.Text);
            LoadValues(year+1);
        }

        void SwipeGestureRecognizer_Swiped(object sender, SwipedEventArgs e)
        {
            int year = 0;
            switch (e.Direction)
            {
                case SwipeDirection.Right:
                    // If btn28 shows Y, the new page runs from Y to Y+27, so Y stays on screen as
                    // btn1.
                    year = Convert.ToInt32(btn28.Text);
                    LoadValues(year);
                    break;

                case SwipeDirection.Left:
                    
                     // If btn1 shows Y, the new page ends at Y on btn28.
                     year = Convert.ToInt32(btn1.Text);
                    LoadValues(year - 27);
                    break;

            }
            
        }
		 /// <summary>
		 /// Same paging as SwipeGestureRecognizer_Swiped, under a second handler name.
		 /// </summary>
		 void yearSwipe(object sender, SwipedEventArgs e)
        {
           int year=0;
            switch (e.Direction)
            {
                case SwipeDirection.Right:
                    year = Convert.ToInt32(btn28.Text);
                    LoadValues(year);
                    break;

                case SwipeDirection.Left:
                    
                     year = Convert.ToInt32(btn1.Text);
                    LoadValues(year - 27);
                    break;

            }
            
        }

        void btnPrevious_Click(object sender, EventArgs e)
        {
             // The sender is this control, not the clicked button.
             if (btnPreviousChange != null)
            {
                btnPreviousChange(this, EventArgs.Empty);
            }
        }

       void btnNext_Click(object sender, EventArgs e)
        {
           
         if (btnNextChange != null)
            {
                btnNextChange(this, EventArgs.Empty);
            }
        }
        void Button_Clicked(object sender, EventArgs e)
        {
            Button b = (Button)sender;
           btnCurrent = b;
            btnCurrent.BackgroundColor = Color.LightGreen;
            if (btnPrevious == null)
            {
                btnPrevious = b;
                btnPrevious.BackgroundColor = Color.LightGreen;
            }
            // When the same button is clicked twice, the old highlight is not cleared, so it stays
            // green.
            if (btnPrevious != btnCurrent)
            {
                btnPrevious.BackgroundColor =Color.Transparent;
                btnPrevious = b;
            }
            

            if (btnYearChange != null)
            {
                // The clicked button is passed on, so handlers can read the chosen year from its
                // Text.
                btnYearChange(sender, e);
            }

        }
	}
}
