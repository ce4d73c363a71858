/*
 * Shows a URL in a web view under a title label and stores "webviewshow" in clsGen.CurrentPage.
 * Navigation events drive a progress bar: each navigation start resets and animates it, and
 * navigation end hides it.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using birthData.Gen_Classes;
using Rg.Plugins.Popup.Services;
using Rg.Plugins.Popup.Pages;

namespace birthData.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class webviewshow : ContentPage
    {
		public webviewshow(string Url,string Title)
		{
			InitializeComponent ();
			title.Text = Title;
			BindingContext = this;
			webviewdisplay.Source = Url;
			clsGen.CurrentPage = "webviewshow";
		}

        private void webview_Navigated(object sender, WebNavigatedEventArgs e)
        {
			progressbar.IsVisible = false;
		}

		private void imgHome_Tapped(object sender, EventArgs e)
		{
			// Replaces the whole main page, discarding the current navigation stack rather than
			// popping back.
			Application.Current.MainPage = new NavigationPage(new Pages.HomePage());
		}

        private void webview_Navigating(object sender, WebNavigatingEventArgs e)
        {
			progressbar.Progress = 0;
			progressbar.IsVisible = true;
			// The bar animates linearly to 0.9 over 900 ms and never reaches full; it stays there
			// until Navigated hides it.
			progressbar.ProgressTo(0.9, 900, Easing.Linear);
		}
    }
}
