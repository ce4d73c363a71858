/*
 * Code-behind for a red-backed page: a tap gesture shows an alert, and the image button pushes a
 * new bdnew page onto the navigation stack.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class catg : ContentPage
    {
        public catg()
        {
            InitializeComponent();
            // Set after InitializeComponent, so it overrides any background colour the XAML
            // assigns.
            BackgroundColor = Color.Red;
        }

        void OnTapGestureRecognizerTapped(object sender, EventArgs args)
        {
            var image = (Image)sender;
            DisplayAlert("Alert", "Tap to Check !","Close");
        }

        private void ImageButton_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new bdnew());
        }
    }
}
