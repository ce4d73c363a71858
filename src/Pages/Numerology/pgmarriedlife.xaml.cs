/*
 * Shows the married-life numerology reading. On first appearance, and only when online, it reads
 * the cached prediction JSON from application properties, generating it if absent. It keeps only
 * entries whose id mentions husband or wife, chosen by the stored gender, and writes them into the
 * label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using birthData.Gen_Classes;
using birthData.Models;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages.Numerology {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgmarriedlife : ContentPage {
        /// <summary>
        /// Set only after the connectivity check passes, so an offline visit leaves it false and
        /// the next appearance tries again.
        /// </summary>
        private bool appear;

        public pgmarriedlife() {
            InitializeComponent();
        }

        public string[] text => new[] { lbltext.Text + "." };

        protected override void OnAppearing() {
            if (!appear) {
                if (!clsGen.NetConnected) {
                    DisplayAlert(clsGen.appname, "Internet Required to Continue", "Ok");
                    return;
                }

                appear = true;
                appearPage();
            }
        }

        public void appearPage() {
            var predJson = "";
            try {
                predJson = Application.Current.Properties["Prediction"].ToString();
            } catch (Exception) {
                clsNumerology.getnumPRedictionres();
                predJson = Application.Current.Properties["Prediction"].ToString();
            }

            try {
                lblh.Text = clsLanguage.getLanguageString("Married Life");
                var numerologyInput = (bdshort) Application.Current.Properties["NumerologyInput"];
                var list = JsonConvert.DeserializeObject<List<clsnumprediction>>(predJson);
                List<clsnumprediction> predictions;

                // Gender "0" keeps ids containing "husband"; any other value keeps "wife".
                if (numerologyInput.gender == "0")
                    predictions = list.Where(x => x.id.Contains("husband")).ToList();
                else
                    predictions = list.Where(x => x.id.Contains("wife")).ToList();
                // Each prediction is appended with a trailing newline.
                lbltext.Text = "";
                predictions.ForEach(x => { lbltext.Text += x.prediction + "\n"; });
            } catch (Exception) {
                // Resetting lets the next appearance retry the load.
                appear = false;
                DisplayAlert(clsGen.appname, "Unable to load prediction", "Ok");
            }
        }
    }
}
