/*
 * Shows a popup that steps the user from a day grid to a month grid to a year grid and keeps the
 * picked day, month and year as strings in public fields. Each pick highlights its button, waits
 * 200 ms and moves to the next grid; after the year grid the popup pops itself. Callers await
 * PopupClosedTask, which gets "Ok" when the popup closes through ClosePicker. The year grid shows
 * 28 years at a time and can be paged backwards or forwards by 28.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using System.Threading.Tasks;
using birthData.Converter;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace birthData.DateTimePicker
{
    public partial class DatePkr : PopupPage, INotifyPropertyChanged
    {
        private TaskCompletionSource<string> taskCompletionSource;
        /// <summary>
        /// Completed by ClosePicker; TrySetResult lets a second close run without throwing.
        /// </summary>
        public Task<string> PopupClosedTask { get { return taskCompletionSource.Task; } }

        public string date;
        public string month;
        public string year;

        // The picker shown: 0 date, 1 month, 2 year.
        private int popup;
        private Button btnDateCurrent, btnDatePrevious, btnMonthCurrent, btnMonthPrevious;
        private ObservableCollection<clsyears> lstyears = new ObservableCollection<clsyears>();

        public DatePkr(string date, string month, string year, int popup = 0)
        {
            InitializeComponent();
            taskCompletionSource = new TaskCompletionSource<string>();
            this.date = date;
            this.month = month;
            this.year = year;
            this.popup = popup;
            LoadDataBind();
            int selectedYear;
            // If the year is not a number, the grid is built around the current year, but no entry
            // is marked because the comparison uses the unchanged string.
            if (!int.TryParse(year, out selectedYear))
            {
                selectedYear = DateTime.Now.Year;
            }
            // Puts the chosen year 13 places into the page: for year "2000" the grid runs from
            // 1987 to 2014.
            LoadYears(selectedYear - 13);
            ShowPicker();
        }

        /// <summary>
        /// Fills the year list with 28 years from start; the chosen year is marked selected.
        /// </summary>
        void LoadYears(int start)
        {
            // The whole collection is replaced each time, so the list always holds exactly 28
            // entries.
            lstyears = new ObservableCollection<clsyears>();
            for (int i = 0; i < 28; i++)
            {
                // Compares as strings against the year field, so only an exact text match is
                // highlighted.
                lstyears.Add(new clsyears { year = start + i, isselected = (start + i).ToString() == year });
            }
            obcollectionyear.ItemsSource = lstyears;
        }

        void ShowPicker()
        {
            // A popup value outside 0–2 leaves every panel hidden.
            stkDate.IsVisible = popup == 0;
            stkMonth.IsVisible = popup == 1;
            stkYear.IsVisible = popup == 2;
        }

        /// <summary>
        /// Date leads to month and month to year; after the year the picker closes.
        /// </summary>
        void NextPicker()
        {
            // A picker opened with popup 2 closes as soon as a year is chosen.
            if (popup < 2)
            {
                popup++;
                ShowPicker();
            }
            else
            {
                ClosePicker();
            }
        }

        async void ClosePicker()
        {
            taskCompletionSource.TrySetResult("Ok");
            await PopupNavigation.Instance.PopAsync(true);
        }

        async void SelectYear(clsyears selected)
        {
            foreach (clsyears y in lstyears)
            {
                // Clears every other entry so only one year is highlighted.
                y.isselected = y == selected;
            }
            year = selected.year.ToString();
            // Lets the new highlight show before the picker moves on.
            await Task.Delay(200);
            NextPicker();
        }

        void btnYear_Clicked(object sender, EventArgs e)
        {
            SelectYear((clsyears)((Button)sender).BindingContext);
        }

        void obcollectionyear_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (obcollectionyear.SelectedItem != null)
            {
                var selected = (clsyears)obcollectionyear.SelectedItem;
                // Clearing the selection raises this event again with a null item, which the check
                // above ignores; it also lets the same year be chosen twice.
                obcollectionyear.SelectedItem = null;
                SelectYear(selected);
            }
        }

        void previousYears_Click(object sender, EventArgs e)
        {
            // With 1987 as the first year, the new page runs from 1959 to 1986.
            LoadYears(lstyears[0].year - 28);
        }

        void nextYears_Click(object sender, EventArgs e)
        {
            // With 2014 as the last year, the new page starts at 2015.
            LoadYears(lstyears[lstyears.Count - 1].year + 1);
        }

        void btnPrevious_Click(object sender, EventArgs e)
        {
            // Stays on the day grid instead of wrapping around.
            if (popup > 0)
            {
                popup--;
                ShowPicker();
            }
        }

        void btnNext_Click(object sender, EventArgs e)
        {
            NextPicker();
        }

        void btnClose_Click(object sender, EventArgs e)
        {
            ClosePicker();
        }

        public void LoadDataBind()
        {
            DataTemplate dataTemplate = new DataTemplate(
               () => 
               {
                   var btnyear = new Button();
                   btnyear.Clicked += btnYear_Clicked;

                   btnyear.SetBinding(
                       Button.TextProperty,
                        new Binding("year"));

                   // The background comes from the page resource keyed "converter", applied to the
                   // entry's isselected flag.
                   btnyear.SetBinding(Button.BackgroundColorProperty, new Binding
                   {
                         Path="isselected",
                           Converter= (IValueConverter)this.Resources["converter"]
                   
                   });

                   return btnyear;
               });



            obcollectionyear.ItemTemplate = dataTemplate;
        }


        #region Events

        public async void OnMonthClick(object sender, EventArgs e)
        {
            var ob = (Button)sender;

            // The last clicked button is kept so its highlight can be cleared when another month
            // is picked.
            btnMonthCurrent = ob;

            btnMonthCurrent.BackgroundColor = Color.LightGreen;


            // On the first click previous and current are the same button, so the check below
            // clears nothing.
            if (btnMonthPrevious == null)
            {
                btnMonthPrevious = ob;

                btnMonthPrevious.BackgroundColor = Color.LightGreen;
            }

            if (btnMonthPrevious != btnMonthCurrent)
            {

                btnMonthPrevious.BackgroundColor = Color.Transparent;

                btnMonthPrevious = ob;


            }

            // The month is read from the button's ClassId, not from its text.
            month = ob.ClassId.ToString();

            await Task.Delay(200);

            NextPicker();

        }

        public async void OnDateClick(object sender, EventArgs e)
        {

            var ob = (Button)sender;

            btnDateCurrent = ob;

            btnDateCurrent.BackgroundColor = Color.LightGreen;



            if (btnDatePrevious == null)
            {
                btnDatePrevious = ob;

                btnDatePrevious.BackgroundColor = Color.LightGreen;
            }

            if (btnDatePrevious != btnDateCurrent)
            {

                btnDatePrevious.BackgroundColor = Color.Transparent;

                btnDatePrevious = ob;


            }

            // The day is taken from the button's text.
            date = ob.Text;


            await Task.Delay(200);

            NextPicker();

        }

        #endregion

    }

}
