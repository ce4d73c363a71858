/*
 * Emails a newly generated one-time password for a password reset and, once sending succeeds,
 * saves that code and the send time in app preferences. forgetPassword puts the code in the shared
 * static field, builds the message around it, then hands off to sendMail.
 */
using System;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace birthData
{
    class clsSMTP
    {
        /// <summary>
        /// Shared by all instances and overwritten by each reset request, so the emailed and stored
        /// value is always the latest.
        /// </summary>
        public static int otp;
       
        public async Task<bool> forgetPassword(string email)
        {
            // Must run first, because the body built below reads otp.
            generateOtp();
            string subject = "One Time Password (OTP) to change Password of your  "+ Gen_Classes.clsGen.appname +" Account";

            string text;

            text = "OTP Requested\n\n" +
                $" Hi \n\nYour One Time Password for reseting your password is " + otp +"\n\n Thank you \n Elsato";
           var a = await sendMail(subject, email, text);
            return a;
        }
        private void generateOtp()
        {
            int rangeMin = 0;
            int rangeMax = 9999;

            using (var rng = RandomNumberGenerator.Create())
            {
                var bytes = new byte[4];
                rng.GetBytes(bytes);
                // A random 32-bit value reduced modulo 9999 gives 0 to 9998; for example, 20000 %
                // 9999 = 2.
                otp = (int)(BitConverter.ToUInt32(bytes, 0) % (uint)(rangeMax - rangeMin)) + rangeMin;
            }

        }
        private async Task<bool> sendMail(string subject, string email, string text)
        {
            try
            {
                //MailMessage : represents the mail msgs you have to send and all props regarding it
                var message= new MailMessage();
                message.From = new System.Net.Mail.MailAddress("sender@mailer.example");
                message.Subject = subject;
                message.Body = text;
                message.To.Add(email);

                var smtp = new System.Net.Mail.SmtpClient();
                smtp.Host = "smtp.gmail.com";
                smtp.Port = 587;
                smtp.UseDefaultCredentials = false;
                smtp.EnableSsl = true;
                smtp.Credentials = new System.Net.NetworkCredential("sender@mailer.example", "YOUR_SMTP_PASSWORD");
               // Sending blocks, so it runs on a worker thread while the caller awaits.
               await Task.Run(() => { smtp.Send(message); });
               
                // Reached only after a successful send; any exception skips storing and returns
                // false.
                Preferences.Set("OtpTime", System.DateTime.Now.ToString());
                Preferences.Set("otp", otp.ToString());
                
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }  
}
