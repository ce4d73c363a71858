/*
 * Shows a popup that collects a name, a birth date and a gender. The caller fills the public
 * fields dd, mm, yy, name and gender before showing it, and the first layout pass copies them into
 * the controls. The day, month and year buttons each open a DatePkr popup and take its values
 * back. Submit checks for a name, stores a bdshort in
 * Application.Current.Properties["NumerologyInput"] and copies the values back into the public
 * fields. Callers await PopupClosedTask, which yields "save" or "cancel".
 */
using System;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;
using birthData.Interfaces;
using birthData.Models;
using birthData.DateTimePicker;
using Rg.Plugins.Popup.Services;
using birthData.Gen_Classes;

namespace birthData.Popups
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class bdShortInput : PopupPage
    {
        /// <summary>
        /// Created in the constructor and completed by submit or cancel; TrySetResult ignores any
        /// later completion.
        /// </summary>
        TaskCompletionSource<string> taskCompletionSource;
        public bool appear;
        public Task<string> PopupClosedTask { get { return taskCompletionSource.Task; } }
        public string name, DOB, dd, mm, yy, gender;
        DateTime now = DateTime.Now;
        clsDateTime dt = new clsDateTime();
        public bdShortInput()
        {
            InitializeComponent();
            taskCompletionSource = new TaskCompletionSource<string>();
        }


        private void PopupPage_LayoutChanged(object sender, EventArgs e)
        {
            // Layout can change many times, so the flag limits this copy to the first pass and
            // keeps later edits from being overwritten.
            if (!appear)
            {
                btnDate.Text = dd;
                btnMonth.Text = mm;
                btnyear.Text = yy;
                EntName.Text = name;
                // "Male", "0", null or empty select male, and any other value such as "1" selects
                // female.
                if (gender == "Male" || gender == "0")
                {
                    rbtnMale.IsChecked = true;
                }
                else if(string.IsNullOrEmpty(gender))
                {
                    rbtnMale.IsChecked = true;
                }
                else
                {
                    rbtnFeMale.IsChecked = true;
                }

                appear = true;
            }

        }

        private async void btnDate_Clicked(object sender, EventArgs e)
        {
            openDatePicker();
        }

        private void btnMonth_Clicked(object sender, EventArgs e)
        {
            openDatePicker(1);
        }

        private void btnyear_Clicked(object sender, EventArgs e)
        {
            openDatePicker(2);
        }

        /// <summary>
        /// The argument is 0 from the day button, 1 from month and 2 from year. The buttons are
        /// updated only after DatePkr closes.
        /// </summary>
        private async void openDatePicker(int popup = 0)
        {
            DatePkr popdp = new DatePkr(btnDate.Text, btnMonth.Text, btnyear.Text, popup);
            await PopupNavigation.Instance.PushAsync(popdp);
            await popdp.PopupClosedTask;
            btnDate.Text = popdp.date;
            btnMonth.Text = popdp.month;
            btnyear.Text = popdp.year;

        }

        private void submit_Clicked(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(EntName.Text))
            {
                DependencyService.Get<IToastMessage>().Show("Enter Name");
                return;
            }
            bdshort bd = new bdshort
            {
                Date = btnDate.Text,
                Month = btnMonth.Text,
                Year = btnyear.Text,
                Name = EntName.Text
            };
            // Stores "0" for male and "1" for female, which the layout handler reads back.
            if(rbtnMale.IsChecked)
            {
                bd.gender = "0";
            }
            else
            {
                bd.gender = "1";
            }

            gender = bd.gender;
            Application.Current.Properties["NumerologyInput"] = bd;

            name = bd.Name;
            DOB = bd.Date + "/" + bd.Month + "/" + bd.Year;

            dd = btnDate.Text;
            mm = btnMonth.Text;
            yy = btnyear.Text;
            name = EntName.Text;
            DOB = btnDate.Text + "/" + btnMonth.Text + "/" + btnyear.Text;
            // Completes the awaited task before the popup is removed, and PopAsync is not awaited.
            taskCompletionSource.TrySetResult("save");
            PopupNavigation.Instance.PopAsync(true);
        }

        private void cancel_Click(object sender, EventArgs e)
        {
            taskCompletionSource.TrySetResult("cancel");
            PopupNavigation.Instance.PopAsync(true);
        }
    }
}
