/*
 * Shows the signed-in user's profile from a credentials record stored as JSON in preferences, and
 * lets the user toggle password masking, change the password, log out or go home. The constructor
 * loads that record into a field that every handler shares; OnAppearing copies it into the labels.
 * Saving a password checks the entries against the field, posts the updated record and writes it
 * back to preferences only on a success reply. Logout removes the stored record before showing the
 * login page modally.
 */
using birthData.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class userProfile : ContentPage
    {
        clsUserDetails logindetails = new clsUserDetails();
        public userProfile()
        {
            InitializeComponent();
            // The record must be loaded here, before OnAppearing reads it and before any password
            // change uses it.
            logindetails = JsonConvert.DeserializeObject<clsUserDetails>(Xamarin.Essentials.Preferences.Get("LoginCredential", "").ToString());
            Gen_Classes.clsGen.CurrentPage = "userProfile";

        }
        protected override void OnAppearing()
        {
            useremail.Text = logindetails.Email;
            usermob.Text = logindetails.Phone;
            username.Text = logindetails.Name;
        }

        private void changedPassword_Tapped(object sender, EventArgs e)
        {
            // The arrow image follows the expander's IsExpanded value as read when the tap is
            // handled.
            if (expChangePassword.IsExpanded)
            {
                imgchangePass.Source = "dropup.png";
            }
            else
            {
                imgchangePass.Source = "dropdown.png";
            }
        }

        private void eyeshowhide_Tapped(object sender, EventArgs e)
        {
            // Each tap flips masking and sets the eye icon to match the new state.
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
            // Text stays null until something is typed, so the cursor is moved to the end only
            // when there is text to measure.
            if (entpassword.Text != null)
            {
                entpassword.CursorPosition = entpassword.Text.Length;
            }
        }

        private async void stkLogout_Tapped(object sender, EventArgs e)
        {
            var confirmation = await DisplayAlert("Kundli Chakra Lite", "Ara You Sure You want to Logout?", "Ok", "Cancel");
            if (confirmation)
            {
                Xamarin.Essentials.Preferences.Remove("LoginCredential");
                await Navigation.PushModalAsync(new loginuser(false));             
            }
        }

        async Task startindicator()
        {
            activity.IsRunning = true;
            activity.IsEnabled = true;
            activity.IsVisible = true;
            // The short delay yields so the indicator can show before the post call, which is not
            // awaited and runs on this thread.
            await Task.Delay(200);
        }
        void stopindicator()
        {
            activity.IsEnabled = false;
            activity.IsVisible = false;
            activity.IsRunning = false;
        }
        private async void saveNewPassword_Clicked(object sender, EventArgs e)
        {
            // The checks run in order: current password matches the stored one, new password
            // differs from the current one, and confirmation equals the new password. Each failure
            // alerts and returns before any network call.
            if (entpassword.Text != logindetails.password)
            {
                await DisplayAlert("Kundli Chakra Lite", "Current Password Does not match", "Ok");
                return;
            }
            if (entpassword.Text == entNewpassword.Text)
            {
                await DisplayAlert("Kundli Chakra Lite", "Current Password and New Password Must be different  ", "Ok");
                return;
            }
            if (entNewpassword.Text != entCnfrmpassword.Text)
            {
                await DisplayAlert("Kundli Chakra Lite", "New Password and Confirm Password Does not match", "Ok");
                return;
            }
            await startindicator();
            // The old value is kept so the in-memory record can be restored when the reply lacks
            // "Successfull". Preferences are rewritten only on success, so memory and storage hold
            // the same password.
            var oldPassword = logindetails.password;
            logindetails.password = entNewpassword.Text;
            var result = clsApi.webResponsePost(JsonConvert.SerializeObject(logindetails), "https://api.astro-service.example/loginregister/changepass");
            stopindicator();
            if (result.Contains("Successfull"))
            {
                Xamarin.Essentials.Preferences.Set("LoginCredential", JsonConvert.SerializeObject(logindetails));
                DependencyService.Get<Interfaces.IToastMessage>().Show("Password Changed Successfully");
            }
            else
            {
                logindetails.password = oldPassword;
            }
        }

        private void imgHome_Tapped(object sender, EventArgs e)
        {
            // This replaces the root page with a fresh navigation stack instead of pushing onto
            // the current one.
            Application.Current.MainPage = new NavigationPage(new HomePage());
        }
    }
}
