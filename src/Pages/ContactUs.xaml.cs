/*
 * Contact page whose tap handlers open label texts through device URI schemes: WhatsApp for the
 * phone, mailto for email, and the website address as is. Only the phone handler catches
 * exceptions.
 */
using birthData.Interfaces;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactUs : ContentPage
    {
        public ContactUs()
        {
            InitializeComponent();
        }
        private void tapPhone_Tapped(object sender, EventArgs e)
        {
            try
            {
                Device.OpenUri(new Uri("whatsapp://send?phone=" + lblPhone.Text));
            }
            catch (Exception)
            {
                // Reached when the URI cannot be built or opened; the platform's toast service
                // reports it.
                DependencyService.Get<IToastMessage>().Show("Whatsapp Not Found", false);
            }

        }
        private void tapMail_Tapped(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri("mailto:" + lblEmail.Text));
        }
        private void tapWebsite_Tapped(object sender, EventArgs e)
        {
            // The label text must be an absolute URI, or the Uri constructor throws.
            Device.OpenUri(new Uri(lblWebsite.Text));
        }
    }
}
