/*
 * Shows the finance predictions on the first appearance of a page by reading a JSON prediction
 * list from the application properties, keeping entries whose id contains "finance", and writing
 * their text into a label, one per line.
 */
using birthData.Gen_Classes;
using birthData.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.Xaml;

namespace birthData.Pages.Numerology
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgfinance : ContentPage
    {
        /// <summary>
        /// Set only after a successful load, so an offline or failed attempt is retried the next
        /// time the page appears.
        /// </summary>
        bool appear = false;
        public pgfinance()
		{
			InitializeComponent ();
        }
        protected override void OnAppearing()
        {
            if (!appear)
            {
                if (!clsGen.NetConnected)
                {
                    DisplayAlert(clsGen.appname, "Internet Required to Continue", "Ok");
                    return;
                }
                try
                {
                    string Prediction = Application.Current.Properties["Prediction"].ToString();
                    bdshort numinput = (bdshort)Application.Current.Properties["NumerologyInput"];
                    lblh.Text = clsLanguage.getLanguageString("Finance");

                    // The substring match is case-sensitive, so an id such as "Finance" would not
                    // be kept.
                    List<clsnumprediction> rlst = JsonConvert.DeserializeObject<List<clsnumprediction>>(Prediction).Where(x => x.id.Contains("finance")).ToList();

                    // The label is cleared before the text is rebuilt, and every prediction,
                    // including the last, ends with a newline.
                    lbltext.Text = "";
                    foreach (clsnumprediction clsp in rlst)
                    {
                        lbltext.Text += clsp.prediction + "\n";
                    }
                }
                catch (Exception ex)
                {
                    // A missing property key or bad JSON leaves the flag false, so the load is
                    // attempted again on the next appearance.
                    return;
                }
                appear = true;
            }
        }
    }
}
