/*
 * Drives the app through its first screens by sending typed and tapped commands to an AppSession,
 * then checks the page name, screen text and toasts. Each test opens its own session and gets a
 * fresh address from NewEmail, so registrations in one test cannot clash with another. The reset
 * test also reads the mail kept by the server to pull out the one-time code.
 */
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
            var raviEmail = AppSession.NewEmail("ravi");
            AppSession.Register(app, "Ravi", raviEmail, "pass1");
            Assert.True(app.Toasted("Registered Succesfully"));
            Assert.Equal("loginuser", app.Page);

            // The same address must be refused the second time, even with an identical name and
            // password.
            AppSession.Register(app, "Ravi", raviEmail, "pass1");
            Assert.True(app.Toasted("User Already Exists"));
        }

        [Fact]
        public void LoginRefusesAWrongPasswordAndOpensHomeWithTheRightOne()
        {
            var app = new AppSession();
            var meeraEmail = AppSession.NewEmail("meera");
            AppSession.Register(app, "Meera", meeraEmail, "right");
            app.Do("type entEmail " + meeraEmail, "type entPassword wrong", "tap btnlogin");
            Assert.True(app.Toasted("Invalid Email or Password"));
            Assert.Equal("loginuser", app.Page);

            // Only the password is retyped, so the email typed in the failed attempt must still be
            // in its field.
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
            var kiranEmail = AppSession.NewEmail("kiran");
            AppSession.Register(app, "Kiran", kiranEmail, "old1");
            app.Do("tap Forgot Password?", "type entEmail " + kiranEmail, "tap sendotp");
            string mail = null;
            // Polls until a mail naming this user arrives. The lambda stores the match in mail and
            // reads the shared list under its lock.
            Assert.True(app.Phone.Wait(() => { lock (Server.Mails) return (mail = Server.Mails.LastOrDefault(m => m.Contains(kiranEmail))) != null; }));
            var otp = Regex.Match(mail, @"password is (\d+)").Groups[1].Value;

            // Types a code that cannot match: a code of 4821 gets 1, and only a code of exactly 1
            // gets 2.
            app.Do("type entryOtp " + (otp == "1" ? "2" : "1"), "tap btnVerifyCode");
            Assert.Contains("Invaid OTP", app.Screen);
            // OK closes the error alert before the right code is entered.
            app.Do("tap OK", "type entryOtp " + otp, "tap btnVerifyCode");
            Assert.Equal("SetNewPassword", app.Page);

            app.Do("type NewPassword new1", "type ConfirmPassword new1", "tap btnSubmit");
            Assert.True(app.Toasted("Password Changed Successfully"));
            app.Do("type entEmail " + kiranEmail, "type entPassword new1", "tap btnlogin");
            Assert.Equal("HomeCarouselPage", app.Page);
        }
    }
}
