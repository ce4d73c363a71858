/*
 * A popup that takes a user through password recovery in two steps. It first checks the entered
 * email with the server and asks clsSMTP to send an OTP. Then it checks the typed OTP against
 * clsSMTP.otp and opens SetNewPassword for that email. The StkSendOtp and stkVerify layouts switch
 * between the two steps. OnAppearing uses the stored "OtpTime" preference to decide which step to
 * show when the popup opens.
 */
using birthData.Gen_Classes;
using birthData.Interfaces;
using birthData.Models;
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
    public partial class ForgetPassword : Rg.Plugins.Popup.Pages.PopupPage
    {
        public int visiblelayout;
        bool res;
        public ForgetPassword()
        {
            InitializeComponent();
        }

        private async void sendotp_Clicked(object sender, EventArgs e)
        {
            // The email check is only a rough shape test: the text must be non-empty and contain
            // "@" and ".".
            if (string.IsNullOrEmpty(entEmail.Text) || !entEmail.Text.Contains("@") || !entEmail.Text.Contains("."))
            {
                await Application.Current.MainPage.DisplayAlert(clsGen.appname, "Enter Valid Email id", "OK");
                return;
            }
            if (ValidateUser(entEmail.Text))
            {
                activity.IsRunning = true;
                await Task.Delay(200);
                // If this returns false, the spinner stops and neither layout changes, so the user
                // stays on the send step with no message.
                res = await new clsSMTP().forgetPassword(entEmail.Text);
                if (res)
                {
                    activity.IsRunning = false;
                    DependencyService.Get<IToastMessage>().Show("OTP Sent Successfully");
                    StkSendOtp.IsVisible = false;
                    stkVerify.IsVisible = true;
                }
                activity.IsRunning = false;
            }
            else
            {
                await Application.Current.MainPage.DisplayAlert(clsGen.appname, "User Not Register", "OK");
            }
        }
        bool ValidateUser(string userid)
        {
            clsUserDetails obj = new clsUserDetails
            {
                Email = userid
            };
            string res = clsApi.webResponsePost(JsonConvert.SerializeObject(obj), "http://api.birthservice.example/loginregister/chkuser");
            // Any response text containing "true" counts as a registered user. The POST runs
            // synchronously before the method returns.
            return res.Contains("true");
        }
        private async void btnVerifyCode_Clicked(object sender, EventArgs e)
        {
            // Uses an ordinal comparison with the static OTP as text. An empty entry (null Text)
            // never matches.
            if (string.Equals(entryOtp.Text, clsSMTP.otp.ToString()))
            {
                Preferences.Remove("OtpTime");
                Preferences.Remove("otp");
                SetNewPassword obj = new SetNewPassword();
                obj.emailid = entEmail.Text;
                Navigation.PushModalAsync(obj);
                // Closing every popup, not just this one, leaves the modal SetNewPassword page
                // visible.
                await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAllAsync(true);
            }
            else
            {
                await Application.Current.MainPage.DisplayAlert(clsGen.appname, "Invaid OTP", "OK");
            }
        }

        protected override void OnAppearing()
        {
            try
            {
                if (Preferences.ContainsKey("OtpTime"))
                {
                    // For example, with OtpTime 10:00 and the time now 10:31, the check is 10:30 <
                    // 10:31, which is true, so the send step is shown again.
                    if (Convert.ToDateTime(Preferences.Get("OtpTime", "")).AddMinutes(30) < DateTime.Now)
                    {
                        StkSendOtp.IsVisible = true;
                    }
                    else
                    {
                        stkVerify.IsVisible = true;
                        StkSendOtp.IsVisible = false;
                    }
                }
            }
            catch (Exception)
            {
                // An OtpTime value that cannot be parsed falls back to the send step.
                StkSendOtp.IsVisible = true;
                
            }
        }

    }
}
