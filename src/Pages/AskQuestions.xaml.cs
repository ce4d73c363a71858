/*
 * Collects the details for a paid astrology question: the asker's name, email and phone, gender,
 * place with coordinates, and up to four life events with their dates and times. On its first
 * appearance, the page loads the price from the web API and pre-fills contact fields from the
 * logged-in user. It then replaces them with any question saved in Preferences and sets all four
 * time pickers to the current time. On every appearance it refreshes the place, using a place
 * passed through application properties, else the current birth data, else a fixed default. Event
 * pickers feed the shared view model through setEvents, which rebuilds the event lists from all
 * four rows each time.
 */
using birthData.Gen_Classes;
using birthData.Models;
using birthData.ViewModels;
using FFImageLoading.Forms;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AskQuestions : ContentPage
    {
        /// <summary>
        /// Logged-in user details copied from App.userdet during first-time setup; it stays null if
        /// no user is set.
        /// </summary>
        clsUserDetails user;
        /// <summary>
        /// Shows the activity indicator, then awaits a short delay so callers continue only after
        /// the indicator has had a moment to display.
        /// </summary>
        private async Task startindicator() //loding indicator
        {
            activity.IsRunning = true;
            activity.IsEnabled = true;
            activity.IsVisible = true;
            await Task.Delay(200);
        }
        private void stopindicator()
        {
            activity.IsEnabled = false;
            activity.IsVisible = false;
            activity.IsRunning = false;
        }
        /// <summary>
        /// View model bound as BindingContext; every field the page writes (ask, Amount, Discount,
        /// selected category and question) lives here.
        /// </summary>
        askQuestionVM vm = new askQuestionVM();
        /// <summary>
        /// Event names shown in each of the four event pickers; all pickers share this one list
        /// instance.
        /// </summary>
        List<string> events = new List<string>()
        {
            "Date of Marriage",
            "Joining of Service/Job",
            "Starting New Business",
            "Purchase of Vehicle",
            "Purchase of Land/Property",
            "Birth Date of Spouse",
            "Birth Date of First Child",
            "Birth Date of Father",
            "Birth Date of Mother",
            "Birth Date of Brother",
            "Birth Date of Sister",
            "Accident",
            "Death in Family"
        };
        /// <summary>
        /// Guards the one-time setup in OnAppearing so returning from a pushed page, such as place
        /// search, does not reload the price or overwrite what the user typed.
        /// </summary>
        bool appear = false;
        public AskQuestions()
        {
            InitializeComponent();
            BindingContext = vm;
            clsGen.CurrentPage = nameof(AskQuestions);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // When the internet check fails, the method returns before appear is set, so setup is
            // retried on the next appearance; the place refresh below is also skipped in that
            // case.
            if (!appear)
            {
                if (!clsGen.NetConnected)
                {
                    DisplayAlert(clsGen.appname, "Internet Required to Continue", "Ok");
                    return;
                }
                user = App.userdet;
                loadprice();
                DateTime rtime = DateTime.Now;
                if (user != null)
                {
                    vm.ask.name = user.Name;
                    vm.ask.email = user.Email;
                    vm.ask.phone = user.Phone;
                }
                // A saved question, if present, overrides the user details just filled in,
                // including name, email and phone.
                if (Preferences.ContainsKey("savedAskQuestion"))
                {
                    var json = Preferences.Get("savedAskQuestion", "");
                    var askques = JsonConvert.DeserializeObject<birthData_Lordenex.Models.clsAskQuestion>(json);
                    // Categories are loaded first when Questions is null, because the lookups
                    // below search Subjects and Questions.
                    if (vm.Questions == null)
                    {
                        vm.getCategory();
                    }
                    var Cat = vm.Subjects.FirstOrDefault(x => x.sid == askques.catid);
                    vm.selectedQuesCat = Cat;
                    var ques = vm.Questions.FirstOrDefault(x => x.ID == askques.qid);
                    vm.selectedQuestion = ques;
                    vm.ask.name = askques.name;
                    vm.ask.email = askques.email;
                    vm.ask.phone = askques.phone;
                    vm.ask.msg = askques.msg;
                }
                // Rows are numbered 1 to 4, so the loop bound is 5; each of tpkr1 to tpkr4 starts
                // at the current time.
                for (int i = 1; i < 5; i++)
                {
                    ((TimePicker)FindByName("tpkr" + i.ToString())).Time = new TimeSpan(rtime.Hour, rtime.Minute, rtime.Second);
                }
                appear = true;
            }
            // A place stored under "OtherPlace" takes priority and is removed after it is read, so
            // it is applied only once; later appearances fall back to birth data or the default.
            if (Application.Current.Properties.ContainsKey("OtherPlace"))
            {
                var place = (placeList)Application.Current.Properties["OtherPlace"];
                vm.ask.place = place.placename;
                vm.ask.country = place.country;
                // Coordinates are shown as the number followed by the hemisphere letter, for
                // example "28.40" plus "N" gives "28.40N".
                entLatt.Text = place.latitude + place.latsign;
                entLong.Text = place.longitude + place.longsign;
                btnsearchplace.Text = place.placename + "," + place.cityname + "," + place.country;
                Application.Current.Properties.Remove("OtherPlace");
            }
            else
            {
                if (AstroClasses.clsAstroCalc.currentBirthdta != null)
                {
                    vm.ask.place = AstroClasses.clsAstroCalc.currentBirthdta.Place;
                    vm.ask.country = AstroClasses.clsAstroCalc.currentBirthdta.TransitCountry;
                    entLatt.Text = AstroClasses.clsAstroCalc.currentBirthdta.Lattitude;
                    entLong.Text = AstroClasses.clsAstroCalc.currentBirthdta.Longitude;
                    btnsearchplace.Text = AstroClasses.clsAstroCalc.currentBirthdta.Place + ", " + AstroClasses.clsAstroCalc.currentBirthdta.City + ", " + AstroClasses.clsAstroCalc.currentBirthdta.Country;
                }
                else
                {
                    var defaultplace = new placeList
                    {
                        placename = "Delhi",
                        cityname = "Delhi",
                        country = "India",
                        latitude = "28.40",
                        longitude = "77.13",
                        latsign = "N",
                        longsign = "E",
                        statename = "Delhi",
                        Timezone = "5.30",
                        zone = "82.30",
                        zonesign = "E"
                    };

                    vm.ask.place = defaultplace.placename;
                    vm.ask.country = defaultplace.country;
                    entLatt.Text = defaultplace.latitude + defaultplace.latsign;
                    entLong.Text = defaultplace.longitude + defaultplace.longsign;
                    btnsearchplace.Text = defaultplace.placename + "," + defaultplace.cityname + "," + defaultplace.country;
                }
            }
        }

        /// <summary>
        /// Binds the event pickers, then asks the API for the full and discounted price and fills
        /// the offer labels.
        /// </summary>
        private void loadprice()
        {
            pkr1.ItemsSource = events;
            pkr2.ItemsSource = events;
            pkr3.ItemsSource = events;
            pkr4.ItemsSource = events;
            try
            {
                // The request body carries only the token and uid from the view model's ask
                // object.
                string data = JsonConvert.SerializeObject(new { vm.ask.token, vm.ask.uid });
                var res = clsApi.webResponsePost(data, "https://api.astroservice.example/askQuestion/AskAmt");
                // The price fields are filled only when the first element of the status check is
                // "1"; otherwise they stay unchanged.
                if (clsApi.chkErrstatus(res)[0] == "1")
                {
                    var obj = JsonConvert.DeserializeObject<Dictionary<string, string>>(res);
                    vm.Amount = Convert.ToDouble(obj["AskAmnt"]);
                    vm.ask.PaidAmount = Convert.ToDouble(obj["DiscountAmnt"]);
                    // Discount is the percentage saved; for example, an amount of 500 with a paid
                    // amount of 400 gives 100 - 400*100/500 = 20.
                    vm.Discount = 100 - vm.ask.PaidAmount * 100 / vm.Amount;
                    lblofferdiscount.Text = "Special Offer " + vm.Discount + "% off on ";
                    lbloldAmount.Text = vm.Amount.ToString();
                    lblnewAmount.Text = " : " + vm.ask.PaidAmount.ToString();
                }
            }
            catch (Exception) { }
        }

        async private void btnSeachPlace(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new searchplace() { SavingType = 4 });
        }

        private void rbtnMale_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            // The gender code is 0 when the male button is checked and 1 otherwise.
            if (rbtnMale.IsChecked)
            {
                vm.ask.gender = 0;
            }
            else
            {
                vm.ask.gender = 1;
            }
        }

        /// <summary>
        /// Rebuilds the event lists from scratch on every call, so changing one row never creates
        /// duplicates. lstEvents and lstEventsdt stay index-aligned, with one entry per completed
        /// row.
        /// </summary>
        void setEvents(string j)
        {
            var no = 5;
            vm.ask.lstEvents.Clear();
            vm.ask.lstEventsdt.Clear();
            for (int i = 1; i < no; i++)
            {
                var pkr = (Picker)FindByName("pkr" + i.ToString());
                var dpkr = (DatePicker)FindByName("dpkr" + i.ToString());
                var tpkr = (TimePicker)FindByName("tpkr" + i.ToString());
                try
                {
                    // A row whose picker has no selection throws NullReferenceException here; the
                    // catch skips only that row, so later rows are still collected.
                    var ev = pkr.SelectedItem.ToString();
                    // Combines the date picker's date with the time picker's hours, minutes and
                    // seconds into one DateTime.
                    var dt = new DateTime(dpkr.Date.Year, dpkr.Date.Month, dpkr.Date.Day, tpkr.Time.Hours, tpkr.Time.Minutes, tpkr.Time.Seconds);
                    vm.ask.lstEvents.Add(ev);
                    vm.ask.lstEventsdt.Add(dt);
                }
                catch (NullReferenceException) { }
            }
        }
        private void exp_Tapped(object sender, EventArgs e)
        {
            // Swaps the arrow image so it matches the expander's current state.
            if (expander.IsExpanded)
            {
                img.Source = "dropup.png";
            }
            else
            {
                img.Source = "dropdown.png";
            }
        }
        private void pkr_SelectedIndexChanged(object sender, EventArgs e)
        {
            // ClassId holds the row number, which is used to find that row's date picker; focus
            // then moves to it to guide entry in order.
            var p = (Picker)sender;
            var d = (DatePicker)FindByName("dpkr" + p.ClassId);
            d.Focus();
            setEvents(p.ClassId);
        }

        private void dpkr_DateSelected(object sender, DateChangedEventArgs e)
        {
            // After a date is chosen, focus moves on to the same row's time picker and the event
            // lists are rebuilt.
            var d = (DatePicker)sender;
            var t = (TimePicker)FindByName("tpkr" + d.ClassId);
            t.Focus();
            setEvents(d.ClassId);
        }

        private void imgHome_Tapped(object sender, EventArgs e)
        {
            Navigation.PopToRootAsync();
        }

        private void tpkr_Unfocused(object sender, FocusEventArgs e)
        {
            // Leaving a time picker rebuilds the event lists so the final time of that row is
            // captured.
            var t = (TimePicker)sender;
            setEvents(t.ClassId);
        }
    }
}
