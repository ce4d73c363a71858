/*
 * Shows a numerology prediction's good qualities and drawbacks, read from a JSON list cached in
 * Application.Current.Properties under "Prediction". On the first appearance with a connection,
 * appearPage fills two labels with the entries whose id contains "qg" or "qd". The text property
 * then pairs each heading with its label's text.
 */
using birthData.Gen_Classes;
using birthData.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace birthData.Pages.Numerology
{
    public partial class pgGoodqualities : ContentPage
    {
        public string[] text
        {
            // Built on each read from the labels' current text, so it reflects whatever appearPage
            // last wrote.
            get => new string[]
            {
                "Good Qualities",lbltext.Text+".",
                "Drawbacks", lbltextdraw.Text
            };
        }

        public pgGoodqualities()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Set true only after the connection check passes, so an offline first visit retries on
        /// the next appearance; a failed load resets it to false.
        /// </summary>
        bool appear = false;

        protected override void OnAppearing()
        {
            if (!appear)
            {
                if (!clsGen.NetConnected)
                {
                    DisplayAlert(clsGen.appname, "Internet Required to Continue", "Ok");
                    return;
                }

                appear = true;

                appearPage();
            }
        }

        public void appearPage()
        {
            string result = "";
            try
            {
                result = Application.Current.Properties["Prediction"].ToString();
            }
            catch (Exception ex) 
            {
                // If the cached prediction is missing, getnumPRedictionres is called and the key
                // is read again; a second failure throws out of appearPage.
                clsNumerology.getnumPRedictionres();
                result = Application.Current.Properties["Prediction"].ToString();
            }

            try
            {
                lblh1.Text = clsLanguage.getLanguageString("Good Qualities");
                lblh2.Text = clsLanguage.getLanguageString("Drawbacks");

                var userdata = (bdshort)Application.Current.Properties["NumerologyInput"];

                var data = JsonConvert.DeserializeObject<List<clsnumprediction>>(result);

                var q1 = data.Where(x => x.id.Contains("qg")).ToList();

                var q2 = data.Where(x => x.id.Contains("qd")).ToList();

                lbltext.Text = "";
                lbltextdraw.Text = "";
                // Each entry is followed by "\n", so two "qg" predictions a and b give "a\nb\n".
                q1.ForEach(x => lbltext.Text = lbltext.Text + x.prediction + "\n");

                q2.ForEach(x => lbltextdraw.Text = lbltextdraw.Text + x.prediction + "\n");
            }
            catch (Exception ex) { appear = false; }
        }
    }
}
