/*
 * Login page code-behind: it checks that email and password are filled in and the device is
 * online, then posts the credentials as JSON to the login endpoint, along with the device name,
 * device id and the time truncated to whole seconds. A successful reply is parsed into user
 * details, which are stored in App, clsGen and Preferences. The page then either replaces the
 * app's main page or pops itself, depending on how it was constructed. A loading overlay is shown
 * through a dependency service for the whole attempt. The page also toggles password masking,
 * opens registration, and restores a recent saved otp before showing the forgot-password popup.
 */
using System;
using System.Threading.Tasks;
using birthData.Gen_Classes;
using birthData.Interfaces;
using birthData.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class loginuser
    {
        /// <summary>
        /// When true, a successful login pops this page off the navigation stack instead of
        /// replacing the app's main page.
        /// </summary>
        private bool blnpopup = false;
        public loginuser(bool popup = false)
        {
            InitializeComponent();
            blnpopup = popup;
            clsGen.CurrentPage = "LoginPage";
        }

        /// <summary>
        /// Prefills both entries from the given details; unlike the other constructor it leaves
        /// blnpopup false and does not set clsGen.CurrentPage.
        /// </summary>
        public loginuser(clsUserDetails userdet)
        {
            InitializeComponent();
            entEmail.Text = userdet.Email;
            entPassword.Text = userdet.password;
        }

        async Task startindicator()
        {
            DependencyService.Get<IActivityIndicator>().ShowLoadingPage("Loading...");
            // Waits 200 ms after showing the overlay before returning to the caller.
            await Task.Delay(200);
        }

        void stopindicator()
        {
            DependencyService.Get<IActivityIndicator>().HideLoadingPage();
        }

        async void btnlogin_Clicked(object sender, EventArgs e)
        {
            // Email is checked before password, so at most one toast appears per click.
            if (string.IsNullOrEmpty(entEmail.Text))
            {
                DependencyService.Get<IToastMessage>().Show("Enter Email");
                return;
            }
            else
            if (string.IsNullOrEmpty(entPassword.Text))
            {
                DependencyService.Get<IToastMessage>().Show("Enter Password");
                return;
            }
            if (!clsGen.NetConnected)
            {
                await DisplayAlert(clsGen.appname, "Internet Required to continue", "Ok");
                return;
            }
            try
            {
                await startindicator();
                // The pool task immediately marshals back to the main thread, so entry reads, the
                // request and navigation all run on the UI thread. The outer await completes only
                // after that work, so finally hides the overlay at the end of the attempt.
                await Task.Run(async () =>
                {
                    await Device.InvokeOnMainThreadAsync(async () =>
                    {

                        if (!string.IsNullOrEmpty(entEmail.Text) && !string.IsNullOrEmpty(entPassword.Text))
                        {
                            clsUserDetails k = new clsUserDetails();
                            k.password = entPassword.Text;
                            k.Email = entEmail.Text;
                            DateTime curdate = DateTime.Now;

                            k.device_name = DeviceInfo.Name;
                            // Drops the sub-second part of the current time, e.g. 10:15:42.837
                            // becomes 10:15:42.
                            k.logindate = new DateTime(curdate.Year, curdate.Month, curdate.Day, curdate.Hour, curdate.Minute, curdate.Second);
                            k.device_id = DependencyService.Get<IServiceIMEI>().getImei();
                            string serializeData = JsonConvert.SerializeObject(k);
                            string baseurl = "https://api.horoscope-service.example/loginregister/login?makelogEntry=true";
                            // The blocking post runs on a pool task so it is awaited rather than
                            // called directly.
                            string jsonres = await Task.Run(() => clsApi.webResponsePost(serializeData, baseurl));
                            clsResponse tempres = JsonConvert.DeserializeObject<clsResponse>(jsonres);
                            // Only the exact value "Error" counts as failure, and its Result is
                            // the message shown. Any other value means Result is taken as
                            // serialized user details.
                            if (tempres.Response == "Error")
                            {
                                DependencyService.Get<IToastMessage>().Show(tempres.Result);
                                stopindicator();

                            }
                            else
                            {
                                // The stored credential is removed before parsing, so if parsing
                                // fails no credential remains saved.
                                Preferences.Remove("LoginCredential");
                                try
                                {
                                    clsUserDetails userdet =
                                        JsonConvert.DeserializeObject<clsUserDetails>(tempres.Result);
                                    App.userdet = userdet;
                                    clsGen.Token = userdet.Token;
                                    clsGen.userid = userdet.Userid;
                                    clsGen.sessionid = userdet.sessionid;
                                    clsAPIbirthdatamethods.createUserBirthDataFolder(userdet.Userid);
                                    string jsonstr = JsonConvert.SerializeObject(userdet);
                                    // The parsed details are re-serialized and saved under the
                                    // same "LoginCredential" key.
                                    Preferences.Set("LoginCredential", jsonstr);

                                    clsGen.isUserLogin = true;
                                    if (!blnpopup)
                                    {
                                        ((App)Application.Current).MainPage = new NavigationPage(new HomeCarouselPage());
                                    }
                                    else
                                    {
                                        // Used when the page was opened with popup set; the pop is
                                        // not awaited.
                                        Navigation.PopAsync();
                                    }
                                }
                                catch (JsonReaderException)
                                {
                                    // Reached when Result is not valid user JSON; the overlay is
                                    // hidden and a generic failure toast shown.
                                    stopindicator();
                                    DependencyService.Get<IToastMessage>().Show("Login Failed");
                                }
                                catch (TaskCanceledException ticex)
                                {
                                    await DisplayAlert("", "Error Catch", "OK");
                                    clsApi.ChangeLoginSession(ticex.Message);
                                }
                                catch (Exception excep)
                                {
                                    await DisplayAlert("", "Error\n" + excep.Message, "OK");
                                    // Any other failure after parsing shows its message, then
                                    // passes that message to ChangeLoginSession.
                                    clsApi.ChangeLoginSession(excep.Message);
                                }
                            }

                        }
                    });
                });
            }
            catch (Exception)
            {
                // Catches failures that escape the inner block, such as an unparsable reply.
                // finally then calls stopindicator a second time.
                stopindicator();
                DependencyService.Get<IToastMessage>().Show("Login Failed");
            }
            finally
            {
                stopindicator();
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // If any popup is open, back closes all of them and the event is consumed, so the page
            // itself stays.
            if (PopupNavigation.PopupStack.Count > 0)
            {

                PopupNavigation.Instance.PopAllAsync(true);
                return true;

            }
            else
            {
                return base.OnBackButtonPressed();
            }
        }

        async void btnregister_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new registeruser());
        }



        private void eyeshowhide_Tapped(object sender, EventArgs e)
        {
            // Each tap flips masking; the eyehide icon is shown while the text is masked.
            if (!entPassword.IsPassword)
            {
                eyeicon.Source = "eyehide.png";
                entPassword.IsPassword = true;
            }
            else
            {
                eyeicon.Source = "eyeshow.png";
                entPassword.IsPassword = false;
            }
            if (entPassword.Text != null)
            {
                // Keeps the caret at the end of the text after the masking change.
                entPassword.CursorPosition = entPassword.Text.Length;
            }
        }

        async void forgetPass_Tapped(object sender, EventArgs e)
        {
            if (Preferences.ContainsKey("OtpTime"))
            {
                // OtpTime is stored as a string and parsed back into a DateTime here.
                DateTime OtpTime = Convert.ToDateTime(Preferences.Get("OtpTime", ""));
                var Diff = DateTime.Now - OtpTime;
                // Convert.ToInt32 rounds rather than truncates, so 29.6 minutes becomes 30 and the
                // saved otp is discarded.
                if (Convert.ToInt32(Diff.TotalMinutes) < 30)
                {

                    clsSMTP.otp = Convert.ToInt32(Preferences.Get("otp", ""));

                }
                else
                {
                    Preferences.Remove("OtpTime");
                    Preferences.Remove("otp");
                }
            }
            // The popup opens whether or not a saved otp was restored.
            var page = new ForgetPassword();
            await PopupNavigation.Instance.PushAsync(page, true);
        }
    }
}
