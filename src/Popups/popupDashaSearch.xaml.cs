/*
 * Lets the user pick one of three search criteria and hands the choice back to whoever opened the
 * popup: a calendar date, a dasha sequence of up to four planets, or a combination of up to four
 * planets. The constructor fills eight pickers from DashaPlanet and restores the last criteria
 * from Application.Current.Properties["DashaSearch"], a 1x2 string array holding a type code and
 * its data. For date and dasha searches, Search saves the criteria there and completes
 * PopupClosedTask with "true". Combination search instead raises combinationalsearch and lists
 * lstdasha in a results row, leaving the task pending. The date is entered through day, month and
 * year sub-views, and CheckValidDateTime is run on most steps.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using birthData.ContentViews;

using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static birthData.Gen_Classes.clsGen;

namespace birthData.Popups {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class popupDashaSearch : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Created in the constructor. Only the first TrySetResult takes effect, so PopupClosedTask
        /// yields whichever of "true" or "false" is set first.
        /// </summary>
        private TaskCompletionSource<string> taskCompletionSource;
        public Task<string> PopupClosedTask => taskCompletionSource.Task;
        public DateTime searchdt;
        /// <summary>
        /// Replaced by a new collection on each combination search before combinationalsearch is
        /// raised, so that handler must fill the instance that exists at that moment.
        /// </summary>
        public  ObservableCollection<dashaFound> lstdasha = new ObservableCollection<dashaFound>();
        public event EventHandler SearchTappedDasha;
        /// <summary>
        /// A public delegate field rather than an event, so any holder of the popup can assign or
        /// invoke it.
        /// </summary>
        public EventHandler combinationalsearch;
        /// <summary>
        /// -1 until a search runs, then 0 for date, 1 for dasha and 2 for combination.
        /// </summary>
        public int searchType = -1;
        /// <summary>
        /// Each plindex is the picker index minus one, or -1 for "-Select-". For example, picking
        /// Ketu gives 0 and picking Sun gives 2.
        /// </summary>
        public int plindex1 = -1;
        public int plindex2 = -1;
        public int plindex3 = -1;
        public int plindex4 = -1;
        public bool blnSearch;

        /// <summary>
        /// Index 0 is the placeholder, so planet i of the list sits at picker index i+1.
        /// </summary>
        public static string[] DashaPlanet = new String[] { "-Select-","Ketu", "Venus","Sun", "Moon", "Mars",  "Rahu", "Jupiter", "Saturn", "Mercury" };
        public popupDashaSearch(Boolean isopenfromYoginiDasha = false)
        {
            InitializeComponent();
            taskCompletionSource= new TaskCompletionSource<string>();
            rbtnDate.IsChecked = true;
            var dt = DateTime.Now;
            btnDate.Text = dt.Day.ToString();
            btnMonth.Text = dt.Month.ToString();
            btnyear.Text = dt.Year.ToString();
            // Hides the three criteria radio buttons and collapses grid rows 1 to 4.
            if(isopenfromYoginiDasha)
            {
                rbtnDate.IsVisible = false;
                rbtnCombinationsearch.IsVisible = false;
                rbtnDasha.IsVisible = false;
                row1.Height = new GridLength(0);
                row2.Height = new GridLength(0);
                row3.Height = new GridLength(0);
                row4.Height = new GridLength(0);
            }
            
            foreach (string s in DashaPlanet)
            {
                pkrDs1.Items.Add(s);
                pkrDs2.Items.Add(s);
                pkrDs3.Items.Add(s);
                pkrDs4.Items.Add(s);
                pkrcs1.Items.Add(s);
                pkrcs2.Items.Add(s);
                pkrcs3.Items.Add(s);
                pkrcs4.Items.Add(s);
            }

            pkrDs1.SelectedIndex = 0;
            pkrDs2.SelectedIndex = 0;
            pkrDs3.SelectedIndex = 0;
            pkrDs4.SelectedIndex = 0;
            pkrcs1.SelectedIndex = 0;
            pkrcs2.SelectedIndex = 0;
            pkrcs3.SelectedIndex = 0;
            pkrcs4.SelectedIndex = 0;
            // The stored codes mirror what search_CLicked writes. A code of "0" means the data is
            // a date string, "1" means dasha and any other code means combination.
            if (CheckPropertiesContains("DashaSearch"))
            {
                var strdata = ((string[,])Application.Current.Properties["DashaSearch"]);
                var searchType = strdata[0, 0];
                var searchdata = strdata[0, 1];
                if (searchType == "0")
                {
                    // Parses the text written by searchdt.ToString() back with Convert.ToDateTime.
                    DateTime dta = Convert.ToDateTime(searchdata);
                    btnDate.Text = dta.Day.ToString();
                    btnMonth.Text = dta.Month.ToString();
                    btnyear.Text = dta.Year.ToString();
                }
                else
                {
                    if (searchType == "1")
                    {
                        rbtnDasha.IsChecked = true;
                        var searchdata1 = searchdata.Split(',');
                        // The stored -1 maps back to the placeholder and any other value is
                        // shifted up by one. For example, "2,-1,-1,-1" selects Sun in the first
                        // picker and "-Select-" in the rest.
                        pkrDs1.SelectedIndex = Convert.ToInt32(searchdata1[0]) == -1 ? 0 : Convert.ToInt32(searchdata1[0]) + 1;
                        pkrDs2.SelectedIndex = Convert.ToInt32(searchdata1[1]) == -1 ? 0 : Convert.ToInt32(searchdata1[1]) + 1;
                        pkrDs3.SelectedIndex = Convert.ToInt32(searchdata1[2]) == -1 ? 0 : Convert.ToInt32(searchdata1[2]) + 1;
                        pkrDs4.SelectedIndex = Convert.ToInt32(searchdata1[3]) == -1 ? 0 : Convert.ToInt32(searchdata1[3]) + 1;
                    }
                    else
                    {
                        rbtnCombinationsearch.IsChecked = true;
                        var searchdata1 = searchdata.Split(',');
                        pkrcs1.SelectedIndex = Convert.ToInt32(searchdata1[0]) == -1 ? 0 : Convert.ToInt32(searchdata1[0]) + 1;
                        pkrcs2.SelectedIndex = Convert.ToInt32(searchdata1[1]) == -1 ? 0 : Convert.ToInt32(searchdata1[1]) + 1;
                        pkrcs3.SelectedIndex = Convert.ToInt32(searchdata1[2]) == -1 ? 0 : Convert.ToInt32(searchdata1[2]) + 1;
                        pkrcs4.SelectedIndex = Convert.ToInt32(searchdata1[3]) == -1 ? 0 : Convert.ToInt32(searchdata1[3]) + 1;
                    }
                }
            }
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            blnSearch = false;
            // Completes with "false" before popping, so a caller awaiting PopupClosedTask resumes.
            taskCompletionSource.TrySetResult("false");
            PopupNavigation.Instance.PopAsync(true);
        }

        private void search_CLicked(object sender, EventArgs e)
        {
            // Same 1x2 shape the constructor reads back: [0,0] holds the type code and [0,1] holds
            // the data.
            Array itemvalue = new string[1, 2];
            if (rbtnDate.IsChecked)
            {
                blnSearch = true;
                try
                {
                    // Throws when a field is not a number or the day does not exist in that month,
                    // for example 31 with month 4.
                    searchdt = new DateTime(Convert.ToInt32(btnyear.Text), Convert.ToInt32(btnMonth.Text), Convert.ToInt32(btnDate.Text));
                }
                catch (Exception)
                {
                    // a day the month doesn't have is not searched: the date check tells the user and reopens the day picker
                    CheckValidDateTime();
                    return;
                }
                searchType = 0;
                itemvalue.SetValue("0", 0, 0);
                itemvalue.SetValue(searchdt.ToString(), 0, 1);
                hidecombinationresut();
            }
            else if (rbtnDasha.IsChecked)
            {
                blnSearch = true;
                // If every picker is still on "-Select-", the method returns without saving or
                // completing the task.
                if (pkrDs1.SelectedIndex == 0 && pkrDs2.SelectedIndex == 0 && pkrDs4.SelectedIndex == 0 && pkrDs3.SelectedIndex == 0)
                {
                    return;
                }
                searchType = 1;
                plindex1 = pkrDs1.SelectedIndex > 0 ? pkrDs1.SelectedIndex - 1 : -1;
                plindex2 = pkrDs2.SelectedIndex > 0 ? pkrDs2.SelectedIndex - 1 : -1;
                plindex3 = pkrDs3.SelectedIndex > 0 ? pkrDs3.SelectedIndex - 1 : -1;
                plindex4 = pkrDs4.SelectedIndex > 0 ? pkrDs4.SelectedIndex - 1 : -1;
                itemvalue.SetValue("1", 0, 0);
                // Serialised as four comma-separated indexes, for example "2,-1,-1,-1", which the
                // constructor splits back apart.
                itemvalue.SetValue(plindex1.ToString() + "," + plindex2.ToString() + "," + plindex3.ToString() + "," + plindex4.ToString(), 0, 1);
                hidecombinationresut();
            }
            else if (rbtnCombinationsearch.IsChecked)
            {
                // As with dasha search, all four pickers left on "-Select-" means nothing happens.
                if (pkrcs1.SelectedIndex == 0 && pkrcs2.SelectedIndex == 0 && pkrcs4.SelectedIndex == 0 && pkrcs3.SelectedIndex == 0)
                {
                    return;
                }
                lstdasha = new ObservableCollection<dashaFound>();
                // Opens the results row to 100 units. hidecombinationresut collapses it again for
                // the other search types.
                rowcombnationresult.Height = new GridLength(100);
                blnSearch = true;
                searchType = 2;
                plindex1 = pkrcs1.SelectedIndex > 0 ? pkrcs1.SelectedIndex-1 : -1;
                plindex2 = pkrcs2.SelectedIndex > 0 ? pkrcs2.SelectedIndex-1 : -1;
                plindex3 = pkrcs3.SelectedIndex > 0 ? pkrcs3.SelectedIndex-1 : -1;
                plindex4 = pkrcs4.SelectedIndex > 0 ? pkrcs4.SelectedIndex -1 : -1;
                itemvalue.SetValue("2", 0, 0);
                itemvalue.SetValue(plindex1.ToString() + "," + plindex2.ToString() + "," + plindex3.ToString() + "," + plindex4.ToString(), 0, 1);
                // The handler is expected to fill lstdasha. ItemsSource is bound only after the
                // handler returns.
                combinationalsearch?.Invoke(sender, e);
                lstcombinationalsearch.ItemsSource = lstdasha;
                // Returning here skips saving the criteria and completing the task, so the popup
                // stays open with its results.
                return;
            }
            // Reached only for date and dasha searches.
            Application.Current.Properties["DashaSearch"] = itemvalue;
            blnSearch = true;
            // Does not pop the popup. Closing it is left to the code awaiting PopupClosedTask.
            taskCompletionSource.TrySetResult("true");
        }

        private void hidecombinationresut()
        {
            rowcombnationresult.Height = new GridLength(0);
            lstdasha.Clear();
        }


        /// <summary>
        /// Opens the day view without validating, unlike the month and year buttons.
        /// </summary>
        private async void btnDate_Clicked(object sender, EventArgs e)
        {

            dateview.IsVisible = true;
        }

        private void btnMonth_Clicked(object sender, EventArgs e)
        {
            Monthview.IsVisible = true;
            CheckValidDateTime();
        }

        private void btnyear_Clicked(object sender, EventArgs e)
        {
            yearview.IsVisible = true;
            CheckValidDateTime();
        }

        private void dateview_btnNextChange(object sender, EventArgs e)
        {
            dateview.IsVisible = false;
            Monthview.IsVisible = true;
        }

        private async void Monthview_btnMonthChange(object sender, EventArgs e)
        {
            // Takes the month number from the button's ClassId rather than its text.
            Button a = (Button)sender;
            btnMonth.Text = a.ClassId;
            // The 500 ms pause keeps the pressed button visible before switching to the year view.
            await Task.Delay(500);
            Monthview.IsVisible = false;
            yearview.IsVisible = true;
            CheckValidDateTime();
        }

        private async void dateview_btnDateChange(object sender, EventArgs e)
        {
            Button a = (Button)sender;
            // Takes the day number from the button's text.
            btnDate.Text = a.Text;
            await Task.Delay(500);
            dateview.IsVisible = false;
            Monthview.IsVisible = true;
        }

        private void Monthview_btnPreviousChange(object sender, EventArgs e)
        {
            Monthview.IsVisible = false;
            dateview.IsVisible = true;
        }

        private void Monthview_btnNextChange(object sender, EventArgs e)
        {
            hideAllDtPickers();
            yearview.IsVisible = true;
            CheckValidDateTime();
        }

        private void hideAllDtPickers()
        {
            dateview.IsVisible = false;
            Monthview.IsVisible = false;
            yearview.IsVisible = false;
        }

        private void yearview_btnNextChange(object sender, EventArgs e)
        {
            hideAllDtPickers();
            CheckValidDateTime();
        }
        /// <summary>
        /// Because this is async void, callers continue before the alert closes. On an invalid
        /// date, all pickers are hidden once the alert is dismissed and the day view reopens, so
        /// the user starts again from the day.
        /// </summary>
        private async void CheckValidDateTime()
        {
            try
            {
                // The value is discarded; constructing it only tests whether the three fields form
                // a real date, for example day 30 with month 2 fails.
                var dt1 = new DateTime(Convert.ToInt32(btnyear.Text), Convert.ToInt32(btnMonth.Text), Convert.ToInt32(btnDate.Text));
            }
            catch (Exception ex)
            {
                await DisplayAlert("Kundli Chakra 2021 Lite", "Invalid Date", "Ok");
                    hideAllDtPickers();
                    dateview.IsVisible = true;
            }
        }
        private void yearview_btnYearChange(object sender, EventArgs e)
        {
            Button a = (Button)sender;
            // Picking a year ends the picking sequence and validates the full date straight away.
            btnyear.Text = a.Text;
            hideAllDtPickers();
            CheckValidDateTime();
        }

        private void yearview_btnPreviousChange(object sender, EventArgs e)
        {
            hideAllDtPickers();
            Monthview.IsVisible = true;
        }

        private void lstcombinationalsearch_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Forwards the tapped dashaFound item through the ItemTappedEventArgs passed as e.
            SearchTappedDasha?.Invoke(sender, e);

        }

        /// <summary>
        /// Each of the three close buttons hides every sub-view and validates whatever has been
        /// entered so far.
        /// </summary>
        private void dateview_btnClose(object sender, EventArgs e)
        {
            hideAllDtPickers();
            CheckValidDateTime();
        }

        private void Monthview_btnClose(object sender, EventArgs e)
        {
            hideAllDtPickers();
            CheckValidDateTime();
        }

        private void yearview_btnClose(object sender, EventArgs e)
        {
            hideAllDtPickers();
            CheckValidDateTime();
        }
    }
}
