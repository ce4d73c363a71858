/*
 * Runs the sign-up screen. A tap on register checks the name, email, phone and password fields in
 * turn, stops at the first failure with a toast, then posts the details as JSON to the register
 * endpoint off the UI thread. The reply text is matched against fixed substrings, and only one
 * containing "Userid" replaces the root page with the login page for the new user. The back button
 * asks before exiting the process, and an eye icon toggles password masking.
 */
using System;
using System.Threading.Tasks;
using birthData.Gen_Classes;
using birthData.Interfaces;
using birthData.Models;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace birthData.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class registeruser : ContentPage
    {
        public registeruser()
        {
            InitializeComponent();
            clsGen.CurrentPage = "registeruser";
        }
        /// <summary>
        /// The dialog is awaited inside the queued delegate, so this method returns before the user
        /// answers; the check below sees the initial false and returns true, so the back press is
        /// consumed and only a "Yes" exits.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            bool alert = false;
            Device.BeginInvokeOnMainThread(async () =>
            {
                alert =await DisplayAlert("Kundli Chakra Exit Confirmation", "Are you sure you want to Exit?", "Yes","No");
                if (alert)
                    System.Environment.Exit(0);
            });
            if (alert == false)
                return true;
            else
                return false;
        }
        private async Task startindicator()
        {
            activity.IsRunning = true; activity.IsEnabled = true; activity.IsVisible = true;
            // The short delay gives the indicator a chance to appear before the request starts.
            await Task.Delay(200);
        }
        private void stopindicator()
        {
            activity.IsEnabled = false; activity.IsVisible = false; activity.IsRunning = false;
        }
        private async void register_Clicked(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(entName.Text))
            {
                DependencyService.Get<IToastMessage>().Show("Name should not be blank");
                entName.Focus(); return;
            }
            if (string.IsNullOrEmpty(entEmail.Text) || !entEmail.Text.Contains("@") || !entEmail.Text.Contains("."))
            {
                DependencyService.Get<IToastMessage>().Show("Invalid Email id");
                entEmail.Focus(); return;
            }
            // The phone is optional: null or empty passes, a length of 1 to 9 is rejected (for
            // example "12345"), and 10 or more passes.
            if (entphone.Text != null && entphone.Text.Length<10 && entphone.Text.Length>0)
            {
                DependencyService.Get<IToastMessage>().Show("Invalid Mobile Number"); entphone.Focus(); return;
            }
            if (string.IsNullOrEmpty(entpassword.Text) || entpassword.Text.Length<4)
            {
                DependencyService.Get<IToastMessage>().Show("password must be at least 4 characters");
                entpassword.Focus(); return;
            }
            await startindicator();
            var apidetails = new clsUserDetails();
            apidetails.Name = entName.Text; apidetails.password = entpassword.Text;
            apidetails.Phone = entphone.Text; apidetails.Email = entEmail.Text;
            // The timestamp is rebuilt from its parts, which drops the fraction of a second, so
            // 10:15:30.742 becomes 10:15:30.
            apidetails.appname = clsGen.appname; apidetails.startdate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            var json = await Task.Run(() => clsApi.webResponsePost(JsonConvert.SerializeObject(apidetails), "https://api.astro-backend.example/loginregister/register"));
            // The indicator is hidden before any reply handling, so it is hidden on every path
            // below.
            stopindicator();
            if (string.IsNullOrEmpty(json))
            {
                DependencyService.Get<IToastMessage>().Show("Unable to Login"); return;
            }
            // The checks run in this order and the first match wins; a reply matching none of them
            // shows no message.
            if (json.Contains("Exists"))
                DependencyService.Get<IToastMessage>().Show("User Already Exists");
            else if (json.Contains("registered"))
            {
                DependencyService.Get<IToastMessage>().Show(clsGen.removeSpecialCharacter(json));
            }
            else if (json.Contains("Userid"))
            {
                DependencyService.Get<IToastMessage>().Show("Registered Succesfully");
                Application.Current.MainPage = new NavigationPage(new loginuser(apidetails));
             
            }
            else if (json.Contains("Failed"))
                DependencyService.Get<IToastMessage>().Show("Registration Failed");
        }

        private async void alreadyaccount_gesture(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new loginuser(false));
        }
        private void eyeshowhide_Tapped(object sender, EventArgs e)
        {
            if (!entpassword.IsPassword)
            {
                eyeicon.Source = "eyehide.png";
                entpassword.IsPassword = true;
            }
            else
            {
                eyeicon.Source = "eyeshow.png";
                entpassword.IsPassword = false;
            }
            // Moves the cursor after the last character; null text is skipped.
            if (entpassword.Text != null)
                entpassword.CursorPosition = entpassword.Text.Length;
        }
    }
}
