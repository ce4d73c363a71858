/*
 * Lets the user enter two people's birth dates, shows a Loshu grid for each, and lists the numbers
 * that each person's grid has and the other's lacks. The first person's name, date and gender are
 * loaded from the stored numerology input when the page appears, and the second person's date
 * starts at today. Each date button opens a popup picker and copies the chosen day, month and year
 * back once the popup closes. The report button rebuilds both grids, and when the second grid
 * raises its generated event the two number lists are compared to fill the two result labels.
 */
using birthData.ContentViews;
using birthData.DateTimePicker;
using birthData.Gen_Classes;
using birthData.Models;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages.Numerology
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgCompatibilityPArtner : ContentPage
    {
        /// <summary>
        /// Holds the stored input; OnAppearing replaces this initial instance with the saved one.
        /// </summary>
        bdshort numero = new bdshort();

        clsDateTime dt = new clsDateTime();
        clsDateTime dt1 = new clsDateTime();

        Button btnPrevious;
        Button btnCurrent;
        Button btnPrevious1;
        Button btnCurrent1;
        
        /// <summary>
        /// One label is reused by every report, and each report wraps it in a new frame placed
        /// between the two grids.
        /// </summary>
        Label lbl = new Label
        {    HorizontalOptions=LayoutOptions.CenterAndExpand,
            HorizontalTextAlignment = TextAlignment.Center
        };

        Loshugrid loshu1 ;
        Loshugrid loshu2 ;
        Frame frm ;
        protected override void OnAppearing ()
        {
            DateTime d = DateTime.Now;
            // This runs every time the page appears, so any edits to the first person are
            // overwritten and the second date resets to today. The key must already be stored, or
            // the dictionary indexer throws.
            numero = (bdshort) Application.Current.Properties["NumerologyInput"];
            EntName.Text = numero.Name;
            btnDate.Text = numero.Date;
            btnMonth.Text = numero.Month;
            btnyear.Text = numero.Year;
            // The partner's radio buttons get the opposite gender, and any value other than "1" is
            // handled the same as "0".
            if (numero.gender == "0")
            {
                rbtnMale.IsChecked = true;
                rbtnFeMale1.IsChecked = true;
            }
            else if (numero.gender == "1")
            {
                rbtnFeMale.IsChecked = true;
                rbtnMale1.IsChecked = true;
            }
            else
            {
                rbtnMale.IsChecked = true;
                rbtnFeMale1.IsChecked = true;
            }

            btnDate1.Text=d.Day.ToString();
                btnMonth1.Text=d.Month.ToString();
            btnyear1.Text=d.Year.ToString();
        }
        public pgCompatibilityPArtner ()
        {
            InitializeComponent();
        }
        async void openDatePicker1 (int popup = 0)
        {
            // The popup argument depends on the button pressed (0 for day, 1 for month, 2 for
            // year) and is passed to the picker. The buttons are updated only after the popup's
            // close task completes.
            var popdp = new DatePkr(btnDate1.Text,btnMonth1.Text,btnyear1.Text,popup);
            await PopupNavigation.Instance.PushAsync(popdp);
            await popdp.PopupClosedTask;
            btnDate1.Text = popdp.date;
            btnMonth1.Text = popdp.month;
            btnyear1.Text = popdp.year;
        }
        async void openDatePicker (int popup = 0)
        {
            // Same flow as openDatePicker1, but for the first person's buttons.
            var popdp = new DatePkr(btnDate.Text, btnMonth.Text, btnyear.Text, popup);
            await PopupNavigation.Instance.PushAsync(popdp);
            await popdp.PopupClosedTask;
            btnDate.Text = popdp.date;
            btnMonth.Text = popdp.month;
            btnyear.Text = popdp.year;
        }

        private async void btnDate_Clicked (object sender,EventArgs e)
        {
            openDatePicker();
        }

        private void btnMonth_Clicked (object sender,EventArgs e)
        {
            openDatePicker(1);
        }

        private void btnyear_Clicked (object sender,EventArgs e)
        {
            openDatePicker(2);
        }

        private async void btnDate1_Clicked (object sender,EventArgs e)
        {
            openDatePicker1();
        }

        private void btnMonth1_Clicked (object sender,EventArgs e)
        {
            openDatePicker1(1);
        }

        private void btnyear1_Clicked (object sender,EventArgs e)
        {
            openDatePicker1(2);
        }
        
        private void btnShowReport_Clicked (object sender,EventArgs e)
        {
            // Clearing first removes the previous grids and frame, so repeated reports replace the
            // old ones instead of stacking.
            showLoshuGrid.Children.Clear();

            loshu1 = new Loshugrid()
            {
                dd=btnDate.Text,
                mm=btnMonth.Text,
                yy=btnyear.Text,
                name=EntName.Text,
                showmissingnumbers=true,
                personno="for 1st person "+EntName.Text+": "

            };

            loshu2 = new Loshugrid()
            {
                dd=btnDate1.Text,
                mm=btnMonth1.Text,
                yy=btnyear1.Text,
                name=EntName1.Text,
                showmissingnumbers=true,
                personno="for 2nd person "+EntName1.Text+": "

            };

            // Only the second grid is subscribed, so the comparison assumes the first grid's nos
            // is already filled when this fires.
            loshu2.generated+=Loshugridgenerated;

            showLoshuGrid.Children.Add(loshu1);
            
            frm=new Frame { HasShadow=true, Padding=new Thickness(5),BackgroundColor=Color.White };
            frm.Content=lbl;
            showLoshuGrid.Children.Add(frm);
            showLoshuGrid.Children.Add(loshu2);
        }
        private void Loshugridgenerated (object sender,EventArgs e)
        {

            List<string> listWholeNumbers = (from x in loshu1.nos select x).ToList();
            List<string> listWholeNumbers2 = (from x in loshu2.nos select x).ToList();
            List<string> listWholeNumbers3 = (from x in loshu1.nos select x).ToList();
            List<string> listMissing1 = (from x in loshu2.nos select x).ToList();

            // Keeps each number of the second grid that is absent from the first. For example,
            // first {1,2,5} and second {2,7} give {7}.
            listMissing1.RemoveAll(p => listWholeNumbers3.Find(p2 => p2==p)!=null);

            // If nothing is left, the frame is hidden and its text is cleared, so no result from
            // an earlier report stays on screen.
            if (listMissing1.Count>0)
            {
                lbl.Text="Number Fulfilled by Partner "+ EntName.Text+" for "+EntName1.Text+" : "+String.Join(",",listMissing1);
                frm.IsVisible = true;
            }
            else
            {
                frm.IsVisible =false;
                lbl.Text="";
            }

            // This is the mirror comparison: with the same example, {1,5} remain from the first
            // grid and are shown in framelbl.
            listWholeNumbers.RemoveAll(p => listWholeNumbers2.Find(p2 => p2==p)!=null);

            if (listWholeNumbers.Count>0)
            {
                framelbl.IsVisible = true;
                lblfulfilled.Text="Number Fulfilled by Partner "+EntName1.Text+" for "+EntName.Text+" : "+String.Join(",",listWholeNumbers);
            }
            else
            {
                framelbl.IsVisible = false;
                lblfulfilled.Text="";
            }
        }

        private void imgHome_Tapped (object sender, EventArgs e)
        {
            Navigation.PopToRootAsync();
        }
       
    }
}
