/*
 * Chooses the app's first page at startup. Unless a user record is held and clsGen marks the user
 * as logged in, the constructor asks CheckTimePeriod whether the device is still inside its trial:
 * true opens the home carousel and false opens the login page. CheckTimePeriod posts the device id
 * and time to the trial endpoint and checks the reply for marker strings. Otherwise it counts down
 * 60 days from the returned start date into clsGen.daysRemaining.
 */
using birthData.Gen_Classes;
using birthData.Models;
using birthData.Pages;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using birthData.Interfaces;

namespace birthData
{
    public partial class App : Application
    {

        public static int ScreenHeight { get; set; }
        public static int ScreenWidth { get; set; }
        /// <summary>
        /// When this is null, or clsGen.isUserLogin is false, the constructor runs the trial check
        /// instead of going straight to the home page.
        /// </summary>
        public static clsUserDetails userdet;

        public App()
        {
            // Turns on the experimental Expander, RadioButton, SwipeView and Shapes controls
            // before InitializeComponent loads any XAML that uses them.
            Device.SetFlags(new[] { "Expander_Experimental", "RadioButton_Experimental", "SwipeView_Experimental", "Shapes_Experimental" });
            InitializeComponent();
            if (userdet == null || !clsGen.isUserLogin)
            {
                // A constructor cannot await, so .Result blocks until the check finishes.
                if (!CheckTimePeriod().Result)
                {

                    MainPage = new NavigationPage(new loginuser(false));
                }
                else
                {
                    clsGen.isUserLogin = false;
                    MainPage = new NavigationPage(new HomeCarouselPage());
                }
            }
            else
            {
                MainPage = new NavigationPage(new HomeCarouselPage());
            }
        }

        public App(bool isupdate)
        {
            Device.SetFlags(new[] { "Expander_Experimental", "RadioButton_Experimental", "SwipeView_Experimental", "Shapes_Experimental" });
            InitializeComponent();
        }

        private async Task<bool> CheckTimePeriod()
        {
            // Offline devices skip the server check and are let in as if still inside the trial.
            if (!clsGen.NetConnected)
            {
                return true;
            }

            var datetime = DateTime.Now;

            // Rebuilding the DateTime from its parts drops sub-second ticks, so 10:15:30.842 is
            // sent as 10:15:30.
            var reqobj = new clsUserDetails()
            {
                device_id = DependencyService.Get<IServiceIMEI>().getImei(),
                logindate = new DateTime(datetime.Year, datetime.Month, datetime.Day, datetime.Hour, datetime.Minute, datetime.Second)
            };

            string postdata = JsonConvert.SerializeObject(reqobj);

            string response = clsApi.webResponsePost(postdata, "http://api.horoscope-service.example/loginregister/TrialMode");

            if (response.Contains("Device Blocked"))
            {

                await Current.MainPage.DisplayAlert(clsGen.appname, "Device Blocked", "Exit");
                Environment.Exit(0);

                return false;
            }
            else if (response.Contains("Login Mandatory"))
            {
                return false; //for login module
            }

            try
            {
                var dt1 = JsonConvert.DeserializeObject<clsUserDetails>(response);

                // Example: a start date of 1 April 00:00 ends the window at 31 May 00:00. At 20
                // May 12:00 that leaves 10.5 days, which the int cast shows as "10 Days
                // Remaining". Under one day goes to login, and once the window has passed this
                // branch is skipped and true is returned.
                if (dt1.startdate.AddDays(60) > DateTime.Now)
                {
                    TimeSpan ts = dt1.startdate.AddDays(60) - DateTime.Now;
                    var remianingDays = ts.TotalDays;
                    if (remianingDays < 1)
                    {
                        return false; //for login module
                    }
                    clsGen.daysRemaining = (int)remianingDays + " Days Remaining";
                }
                return true;
            }
            catch
            {
                return false; //for login module
            }

        }

        protected async override void OnStart()
        {
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
        }
    }
}
