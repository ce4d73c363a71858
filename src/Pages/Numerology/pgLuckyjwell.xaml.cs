/*
 * On its first successful appearance, the page parses the JSON prediction list stored under
 * "Prediction" in the application properties and appends, as lines of a label, the text of each
 * entry whose id contains "luckyjewelsandstones".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using birthData.Gen_Classes;
using birthData.Models;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages.Numerology
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgLuckyjwell : ContentPage
    {
        /// <summary>
        /// Set only after a successful load, so being offline or failing lets a later appearance
        /// retry, while success stops the text being appended twice.
        /// </summary>
        bool appear = false;

        public pgLuckyjwell()
        {
            InitializeComponent();

        }

        protected override void OnAppearing()
        {
            if (!appear)
            {

                if (!clsGen.NetConnected)
                {
                    this.DisplayAlert(clsGen.appname, "Internet Required to Continue", "Ok");
                    return;
                }

                try
                {
                    var response = Application.Current.Properties["Prediction"].ToString();
                    lblh.Text = clsLanguage.getLanguageString("Lucky Jewellery");
                    var loBdIn = (bdshort)Application.Current.Properties["NumerologyInput"];

                    // Each match adds its prediction plus a newline, so matches "a" and "b" give
                    // "a\nb\n".
                    JsonConvert.DeserializeObject<List<clsnumprediction>>(response).Where(x => x.id.Contains("luckyjewelsandstones")).ToList().ForEach(x => { lbltext.Text += (x.prediction) + "\n"; });
                }
                catch (Exception er)
                {
                    DisplayAlert(clsGen.appname, "Unable to load prediction", "Ok");
                    return;
                }

                appear = true;
            }


        }

    }
}
