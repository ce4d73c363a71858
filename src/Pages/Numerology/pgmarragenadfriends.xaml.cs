/*
 * Shows the marriage-and-friends numerology predictions once a network connection is available.
 * appearPage reads the cached prediction JSON from application properties, rebuilding it through
 * clsNumerology if reading fails. It then joins the matching entries into lbltext.
 */
using birthData.Gen_Classes;
using birthData.Models;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages.Numerology
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgmarragenadfriends : ContentPage
    {
        /// <summary>
        /// Cleared again when loading fails, so a later appearance retries.
        /// </summary>
        private bool appear;
        public pgmarragenadfriends()
        {
            InitializeComponent();
        }
        public string[] text
        {
            get
            {
                // Returns the label text plus a period as a one-element array.
                return new string[] { lbltext.Text + "."};
            }
        }
        protected override void OnAppearing()
        {
            if (!appear)
            {
                // The flag stays false here, so the check repeats on each appearance.
                if (!clsGen.NetConnected) {
                    DisplayAlert(clsGen.appname,"Internet Required to Continue", "Ok");
                    return;
                     }
                appear = true;
                appearPage();}

        }
        public void appearPage()
        {
            string predictstring = "";
            try
            {
                predictstring = Application.Current.Properties["Prediction"].ToString();
            }
            catch (Exception ex)
            {
                // Rebuilds the cached predictions after any read failure; a second failure here is
                // not caught.
                clsNumerology.getnumPRedictionres();
                predictstring = Application.Current.Properties["Prediction"].ToString();
            }
            try
            {
                lblh.Text = clsLanguage.getLanguageString("Marriage & Friends");
                var bd = (bdshort)Application.Current.Properties["NumerologyInput"];
                // Matches by substring, keeping list order.
                var predictionsdaily = JsonConvert.DeserializeObject<List<clsnumprediction>>(predictstring).Where(x => x.id.Contains("marriageandfriends"));
                lbltext.Text = "";
                // Each prediction gets its own line, so the text ends with a newline.
                predictionsdaily.ToList().ForEach((item) => { lbltext.Text += item.prediction + "\n"; });
            }
            catch (Exception ex)
            {
                appear = false;
                DisplayAlert(clsGen.appname, "Unable to load predictions", "Ok");
            }
        }
    }
}
