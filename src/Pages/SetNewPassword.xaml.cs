/*
 * Lets a user set a new password for an email passed in before the page shows. On submit it checks
 * that the two password entries match. It then posts the email and new password as JSON to a
 * change-password endpoint. A reply containing "Successfull" shows a toast and opens the login
 * page modally.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using birthData.Gen_Classes;
using Newtonsoft.Json;
using birthData.Models;
using System.Threading.Tasks;

namespace birthData.Pages
{
    public class clssendMessage
    {
        public string id { get; set; }
        public DateTime dt { get; set; }
        public string name { get; set; }
        public string email { get; set; }
        public string phone { get; set; }
        public string uid { get; set; }
        public string msg { get; set; }
        public string appname { get; set; }
    }

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SetNewPassword : ContentPage
    {
        /// <summary>
        /// Set by the caller before the page appears; OnAppearing copies it into the email entry.
        /// </summary>
        public string emailid;

        public SetNewPassword()
        {
            InitializeComponent();
            clsGen.CurrentPage = "SetNewPassword";
        }

        protected override void OnAppearing()
        {
            this.entEmailId.Text = this.emailid;
        }

        private async void btnSubmit_Clicked(object sender, EventArgs e)
        {

            // string.Equals compares exactly and case-sensitively, so two null entries count as
            // equal.
            if (!string.Equals(this.NewPassword.Text, this.ConfirmPassword.Text))
            {
                await this.DisplayAlert(clsGen.appname, "New Password and Confirm Password Should be Same", "Ok");
                return;
            }
            activity.IsRunning = true;
            // The short delay lets the spinner render before the post call runs.
            await Task.Delay(100);
            clsUserDetails newUser = new clsUserDetails();
            newUser.Email = this.entEmailId.Text;
            newUser.password = this.NewPassword.Text;
            var resPass = clsApi.webResponsePost(JsonConvert.SerializeObject(newUser), "https://api.birthchart.example/loginregister/changepass");

            activity.IsRunning = false;
            // Any reply without "Successfull" leaves the page unchanged and shows no message.
            if (resPass.Contains("Successfull"))
            {
                DependencyService.Get<Interfaces.IToastMessage>().Show("Password Changed Successfully");
                this.Navigation.PushModalAsync(new loginuser(false));
                
            }
        }


    }
}
