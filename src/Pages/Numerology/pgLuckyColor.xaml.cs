/*
 * Fills the label with lucky-colour predictions from the prediction JSON stored in application
 * properties, keeping entries whose id contains "luckycolors"; the load runs when the page
 * appears, and only when online.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Xamarin.Forms.Xaml;
using birthData.Models;
using Xamarin.Forms;
using birthData.Pages;


namespace birthData.Pages.Numerology
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class pgLuckyColor: ContentPage
	{
        /// <summary>
        /// Set only after a successful load, so an offline or failed visit retries on the next
        /// appearance and later visits don't append the text twice.
        /// </summary>
        bool appear = false;
		public pgLuckyColor()
		{
			InitializeComponent();

        }



        protected override void OnAppearing()
        {
            if (appear != true)
            {
                if (Gen_Classes.clsGen.NetConnected == false)
                {
                    DisplayAlert(Gen_Classes.clsGen.appname, "Internet Required to Continue", "Ok");
                    return;
                }
                try
                {
                    string json = Application.Current.Properties["Prediction"].ToString();
                    bdshort obj3 = (bdshort)Application.Current.Properties["NumerologyInput"];

                    // Each match adds one line; a missing property or bad JSON is caught below.
                    foreach (clsnumprediction item2 in JsonConvert.DeserializeObject<System.Collections.Generic.List<clsnumprediction>>(json).Where(x => x.id.Contains("luckycolors")).ToList())
                    {
                        lbltext.Text += item2.prediction + "\n";

                    }
                }
                catch (Exception)
                {
                    DisplayAlert(Gen_Classes.clsGen.appname, "Unable to load prediction", "Ok");
                    return;
                }
                appear = true;
            }

        }

    }
}
