using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace birthData.Tests
{
    /// <summary>The start, trial and sign-in jobs, typed at the stand-in phone.</summary>
    public class SignInTests
    {
        [Fact]
        public void StartAsksForALoginBecauseTheTrialCheckRefuses()
        {
            var app = new AppSession();
            Assert.Equal("loginuser", app.Page);
            Assert.Contains("Log In", app.Screen);
        }

        [Fact]
        public void RegisterTellsANewUserFromAnExistingOne()
        {
            var app = new AppSession();
            AppSession.Register(app, "Ravi", "ravi@mail.example", "pass1");
            Assert.True(app.Toasted("Registered Succesfully"));
            Assert.Equal("loginuser", app.Page);

            AppSession.Register(app, "Ravi", "ravi@mail.example", "pass1");
            Assert.True(app.Toasted("User Already Exists"));
        }

        [Fact]
        public void LoginRefusesAWrongPasswordAndOpensHomeWithTheRightOne()
        {
            var app = new AppSession();
            AppSession.Register(app, "Meera", "meera@mail.example", "right");
            app.Do("type entEmail meera@mail.example", "type entPassword wrong", "tap btnlogin");
            Assert.True(app.Toasted("Invalid Email or Password"));
            Assert.Equal("loginuser", app.Page);

            app.Do("type entPassword right", "tap btnlogin");
            Assert.Equal("HomeCarouselPage", app.Page);
            Assert.Contains("usrname: Meera", app.Screen);

            app.Do("tap btnLogout");
            Assert.Equal("loginuser", app.Page);
        }

        [Fact]
        public void ForgottenPasswordIsResetWithTheMailedOtp()
        {
            var app = new AppSession();
            AppSession.Register(app, "Kiran", "kiran@mail.example", "old1");
            app.Do("tap Forgot Password?", "type entEmail kiran@mail.example", "tap sendotp");
            string mail = null;
            Assert.True(app.Phone.Wait(() => { lock (Server.Mails) return (mail = Server.Mails.LastOrDefault(m => m.Contains("kiran@mail.example"))) != null; }));
            var otp = Regex.Match(mail, @"password is (\d+)").Groups[1].Value;

            app.Do("type entryOtp " + (otp == "1" ? "2" : "1"), "tap btnVerifyCode");
            Assert.Contains("Invaid OTP", app.Screen);
            app.Do("tap OK", "type entryOtp " + otp, "tap btnVerifyCode");
            Assert.Equal("SetNewPassword", app.Page);

            app.Do("type NewPassword new1", "type ConfirmPassword new1", "tap btnSubmit");
            Assert.True(app.Toasted("Password Changed Successfully"));
            app.Do("type entEmail kiran@mail.example", "type entPassword new1", "tap btnlogin");
            Assert.Equal("HomeCarouselPage", app.Page);
        }
    }
}
