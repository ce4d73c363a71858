/*
 * Collects a name, gender and birth date for a numerology reading, stores that input in the
 * application properties and then opens the numerology tab page. On its first appearance the page
 * fills its fields from a saved numerology input, or else from a saved JSON birth record, or else
 * from fixed defaults. The date is picked through three overlay views in order: day, then month,
 * then year, and each pick moves on to the next view. Closing any of the three views hides them
 * all and checks that the day, month and year shown on the buttons form a real calendar date. The
 * clsDateTime instance is the binding context and tracks each pick alongside the button texts.
 */
using birthData.Gen_Classes;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using birthData.Models;
using Newtonsoft.Json;

namespace birthData.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class numerology : ContentPage
    {
        Button btnPrevious,btnCurrent;
        /// <summary>
        /// Set at the end of the first OnAppearing, so coming back from the tab page keeps the
        /// user's edits instead of reloading stored values.
        /// </summary>
        public bool appear;
        clsLanguage lang = new clsLanguage();
        bdshort numero = new bdshort();
        /// <summary>
        /// Captured once at construction, so the bound date starts at today even when the buttons
        /// show stored or default values.
        /// </summary>
        DateTime now = DateTime.Now;
        clsDateTime dt = new clsDateTime();

        public numerology()
        {
            InitializeComponent();
            lang.LoadLanguage(stkTitle);
            lang.LoadLanguage(mainGrid);
            dt.Date = now.Day.ToString();
            dt.Month = now.Month.ToString();
            dt.Year = now.Year.ToString();
            clsGen.CurrentPage = "numerology";
        }
        protected override void OnAppearing()
        {
            this.BindingContext = dt;
            if (!appear)
            {
                // A previous numerology submission takes precedence over the general birth record.
                if (clsGen.CheckPropertiesContains("NumerologyInput"))
                {
                    // The cast expects this key to hold a bdshort, which is what show_Clicked
                    // stores under it.
                    numero = (bdshort)Xamarin.Forms.Application.Current.Properties["NumerologyInput"];
                }
                else if (clsGen.CheckPropertiesContains("bd"))
                {
                    birthdata bd = JsonConvert.DeserializeObject<birthdata>((Xamarin.Forms.Application.Current.Properties["bd"].ToString()));
                    numero.Name = bd.Name;
                    numero.Date = bd.Date;
                    numero.Month = bd.Month;
                    numero.Year = bd.Year;
                    // Any other gender value, including null, checks the female button.
                    // show_Clicked writes gender as "0" or "1", and those values are not compared
                    // with this string.
                    if (bd.gender == "Male")
                    {
                        rbtnMale.IsChecked = true;
                    }
                    else
                    {
                        rbtnFeMale.IsChecked = true;
                    }
                }
                else
                {
                    numero.Name = "Amit Verma";
                    numero.Date = "01";
                    numero.Month = "01";
                    numero.Year = "2000";
                }
                EntName.Text = numero.Name;
                btnDate.Text = numero.Date;
                btnMonth.Text = numero.Month;
                btnyear.Text = numero.Year;
                appear = true;
            }
        }

        private void pickerloop(Picker pkr, int start, int ending, String selecteditem)
        {
            for (int z = start; z <= ending; z++)
            {
                pkr.Items.Add(z.ToString());
            }
            pkr.SelectedItem = selecteditem;
        }
         
        
        private void show_Clicked(object sender, EventArgs e)
        {
            if( String.IsNullOrEmpty( EntName.Text))
            {
                DependencyService.Get<Interfaces.IToastMessage>().Show("Enter Name First");
                return;
            }

            // Removes any previously stored prediction entries so they are not left in place next
            // to the new input.
            Application.Current.Properties.Remove("Prediction");
            Application.Current.Properties.Remove("DailyPrediction");
            numero.Name = EntName.Text;
            numero.Date = btnDate.Text;
            numero.Month = btnMonth.Text; 
            numero.Year = btnyear.Text;
            // The birth time is fixed at midnight, because only the date is collected here.
            numero.Hour = "0";
            numero.Minutes = "0";
            numero.Seconds = "0";
            // Gender is encoded as "0" for male and "1" for any other state of the radio buttons.
            numero.gender = rbtnMale.IsChecked ? "0" : "1";
            numero.MyAPIKey = clsApi.MyAPIKey;
            numero.blnUseChaldean = true;
            numero.blnYasVowel = false;
            // Storing the input here lets a new instance of this page restore it first in
            // OnAppearing.
            Xamarin.Forms.Application.Current.Properties["NumerologyInput"] = numero;
            Navigation.PushAsync(new Numerology.NumerologyTabPage());

        }

        private void Monthview_btnNextChange(object sender, EventArgs e)
        {
            Monthview.IsVisible = false;
            yearview.IsVisible = true;
            

        }

        private void Monthview_btnPreviousChange(object sender, EventArgs e)
        {
            Monthview.IsVisible = false;
            dateview.IsVisible = true;
        }

        private void yearview_btnNextChange(object sender, EventArgs e)
        {

        }
        private void yearview_btnPreviousChange(object sender, EventArgs e)
        {
            yearview.IsVisible = false;
            Monthview.IsVisible = true;
        }
        /// <summary>
        /// Picking a year only hides the year view. Validation runs only through the close
        /// handlers.
        /// </summary>
        private void yearview_btnYearChange(object sender, EventArgs e)
        {
            Button b = (Button)sender;
            dt.Year = b.Text;
            btnyear.Text = b.Text;
            yearview.IsVisible = false;
        }




        private void imgHome_Tapped(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private void btnDate_Clicked(object sender, EventArgs e)
        {
            dateview.IsVisible = true;
        }

        private void btnMonth_Clicked(object sender, EventArgs e)
        {
            Monthview.IsVisible = true;
        }

        private void btnyear_Clicked(object sender, EventArgs e)
        {
            yearview.IsVisible = true;
        }

        private void dateview_btnNextChange(object sender, EventArgs e)
        {
            dateview.IsVisible = false;
            Monthview.IsVisible = true;
        }

        private async void  Monthview_btnMonthChange(object sender, EventArgs e)

        {
            Button b = (Button)sender;
            // The month value comes from ClassId rather than from the label, so the value that is
            // stored and validated need not match the button's caption.
            dt.Month = b.ClassId;
            btnMonth.Text = b.ClassId;
            // The half-second pause lets the user see the pick register before the view switches
            // to the year view.
            await Task.Delay(500);

            Monthview.IsVisible = false;
            yearview.IsVisible = true;

        }
        /// <summary>
        /// Shared by the three close handlers and by the invalid-date path, so at most one picker
        /// view is left showing afterwards.
        /// </summary>
        private void hideAllDtPickers()
        {
            dateview.IsVisible = false;
            Monthview.IsVisible = false;
            yearview.IsVisible = false;

        }

        private void dateview_btnClose(object sender, EventArgs e)
        {
            hideAllDtPickers();
            CheckValidDateTime();
        }
        private void yearview_btnClose(object sender, EventArgs e)
        {
            hideAllDtPickers();
            CheckValidDateTime();
        }

        private void Monthview_btnClose(object sender, EventArgs e)
        {
            hideAllDtPickers();
            CheckValidDateTime();
        }
        /// <summary>
        /// The result is discarded. Only whether construction succeeds matters here.
        /// </summary>
        private async void CheckValidDateTime()
        {
            try
            {
                // Both Convert.ToInt32 and the DateTime constructor throw on bad input. For
                // example, year "2000", month "2" and day "31" fail because February 2000 has only
                // 29 days.
                DateTime dtTest = new DateTime(Convert.ToInt32(btnyear.Text), Convert.ToInt32(btnMonth.Text), Convert.ToInt32(btnDate.Text));

            }
            catch (Exception ex)
            {
                await DisplayAlert("Kundli Chakra 2021 Lite", "Invalid Date", "Ok");
                hideAllDtPickers();
                // After the alert is dismissed, the day view reopens, because the day is the usual
                // part to correct.
                dateview.IsVisible = true;
            }
        }

        private async void dateview_btnDateChange(object sender, EventArgs e)
        {
            Button b = (Button)sender;
            dt.Date = b.Text;
            btnDate.Text = b.Text;
            // Same pause as for the month pick, then the month view opens next.
            await Task.Delay(500);
            dateview.IsVisible = false;
            Monthview.IsVisible = true;
        }
    }
}
