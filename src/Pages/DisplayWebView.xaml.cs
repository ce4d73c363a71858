/*
 * Shows a web page under a caption, with a progress bar that moves while the page loads and is
 * hidden when loading ends; a tap handler leaves for the home page.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DisplayWebView : ContentPage
    {
        ActivityIndicator activity = new ActivityIndicator();
        public DisplayWebView(string Url,string Title)
        {
            activity.IsRunning = true;
            activity.IsEnabled = true;
           Task.Delay(1000);
            // Must run before title and webview are used, since it creates those named elements
            // from the XAML.
            InitializeComponent();
            title.Text = Title;
            BindingContext = this;
            // Assigning Source starts navigation, which raises webview_Navigating and then
            // webview_Navigated.
            webview.Source = Url;
           
        }

        void webview_Navigated(System.Object sender, Xamarin.Forms.WebNavigatedEventArgs e)
        {
            //Used to Stop Loading icon on loading WebView
            activity.IsRunning = false;
            progressbar.IsVisible = false;
        }

        void imgHome_Tapped(System.Object sender, System.EventArgs e)
        {
            //Redirect to HomePage
            Xamarin.Forms.Application.Current.MainPage = new NavigationPage(new HomePage());
        }

        void webview_Navigating(System.Object sender, Xamarin.Forms.WebNavigatingEventArgs e)
        {
            //Used to display Loading Icon on loading WebView
            progressbar.ProgressTo(0.9, 900, Easing.Linear);
        }

    }
}
