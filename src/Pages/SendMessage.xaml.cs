/*
 * Xamarin.Forms page that collects a name, email, phone number and message text and posts them as
 * JSON to a message endpoint. On first appearance the contact fields are filled from App.userdet.
 * The send button checks, in order, network state, the terms checkbox and CheckFields before
 * serializing the bound model. The server's reply is read as a boolean, which decides between
 * closing the page with a success toast and showing a failure toast.
 */
using birthData.Gen_Classes;
using birthData.Interfaces;
using birthData.Models;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace birthData.Pages
{
    public partial class SendMessage : ContentPage
    {
        /// <summary>
        /// Serves both as the page's binding context and as the payload serialized on send, so its
        /// fields must match what the endpoint expects.
        /// </summary>
        clssendMessage mesage = new clssendMessage();
        clsUserDetails user;
        /// <summary>
        /// Ensures the prefill runs once; otherwise returning from a pushed page such as the terms
        /// view would overwrite the user's edits with stored details.
        /// </summary>
        bool appear;
        public SendMessage(string text = "")
        {
            InitializeComponent();
            this.BindingContext = mesage;
            clsGen.CurrentPage = "SendMessage";
        }
        protected override void OnAppearing()
        {
            if (!appear)
            {
                 user = App.userdet;
                // The values go into both the model and the entry controls.
                mesage.name = user.Name;
                mesage.email = user.Email;
                mesage.phone = user.Phone;
                entname.Text = user.Name;
                entmobile.Text = user.Phone;
                entemail.Text = user.Email;
                appear = true;
            }
        }
        /// <summary>
        /// Unlike the other constructor, this one leaves clsGen.CurrentPage unchanged.
        /// </summary>
        public SendMessage()
        {
            InitializeComponent();
            this.BindingContext = mesage;
        }
       
        void termsAndCondition_Tapped(object sender, EventArgs e)
        {

            Navigation.PushAsync(new DisplayWebView("https://site.example/terms","Terms And Condition"));
        }
        void Button_Clicked(object sender, EventArgs e)
        {
            if(clsGen.NetConnected)
            {
                if(chktandc.IsChecked)
                {
                    if (CheckFields())
                    {
                        // The user id is attached only at send time, from clsGen.userid.
                        mesage.uid = clsGen.userid;
                        var raw = JsonConvert.SerializeObject(mesage);
                        var result = clsApi.PostApijson(@"message/send", raw, "https://api.site.example/");
                        bool s = false;
                        try
                        {
                            // A reply of "true" succeeds, while "false" or an unparseable reply
                            // such as "ok" leaves s false and counts as a failure.
                            s = Convert.ToBoolean(result);
                        }
                        catch (Exception)
                        {

                        }
                        if (s)
                        {
                            // Pops through the application's main page navigation rather than this
                            // page's Navigation property.
                            Xamarin.Forms.Application.Current.MainPage.Navigation.PopAsync();
                            Xamarin.Forms.DependencyService.Get<IToastMessage>().Show("Message Send Successfully", true);
                        }
                        else
                        {
                            Xamarin.Forms.DependencyService.Get<IToastMessage>().Show("Unable to Send Message", false);
                        }
                    }
                }
                else
                {
                    Xamarin.Forms.DependencyService.Get<IToastMessage>().Show("Please Check Terms and Condition", true);
                }
            }
            else { Xamarin.Forms.DependencyService.Get<IToastMessage>().Show("Internet Required", true); }
        }
        /// <summary>
        /// The checks stop at the first failure, show a toast and focus the matching field; for
        /// example "a@b" fails the email check for lacking a dot, and a nine-character phone fails
        /// the length check.
        /// </summary>
        bool CheckFields()
        {
            if (string.IsNullOrEmpty(mesage.name))
            {
                Xamarin.Forms.DependencyService.Get<IToastMessage>().Show("Enter a Valid Name", true);
                entname.Focus();
               
                return false;
            }
            else
            if (string.IsNullOrEmpty(mesage.email) || (!mesage.email.Contains("@") || !mesage.email.Contains(".")))
            {
                Xamarin.Forms.DependencyService.Get<IToastMessage>().Show("Enter a Valid Email Id", true);
                entemail.Focus();
                return false;
            }
            else
               if (string.IsNullOrEmpty(mesage.phone)  || mesage.phone.Length<10)
            {
                Xamarin.Forms.DependencyService.Get<IToastMessage>().Show("Enter a Valid Mobile No.", true);
                entmobile.Focus();
                return false;
            }
            else
               if (string.IsNullOrEmpty(mesage.msg) )
            {
                Xamarin.Forms.DependencyService.Get<IToastMessage>().Show("Write Your Message Before Send", true);
                edtmsg.Focus();
                return false;
            }
            return true;
        }
        private async Task startindicator()
        {
            activity.IsRunning = true;
            activity.IsEnabled = true;
            activity.IsVisible = true;
            // The 200 ms await returns control to the UI before the caller continues.
            await Task.Delay(200);
        }
        private void stopindicator()
        {
            activity.IsEnabled = false;
            activity.IsVisible = false;
            activity.IsRunning = false;
        }

        private void imgHome_Tapped(object sender, EventArgs e)
        {
            // The home icon only pops this page and goes back one level.
            this.Navigation.PopAsync();
        }
    }
}
