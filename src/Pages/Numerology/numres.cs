/*
 * Fills the numerology summary tab from two application properties: the JSON prediction list under
 * "Prediction" and the bdshort input under "NumerologyInput". appearPage reads the predictions,
 * and if the first read throws it asks clsNumerology.getnumPRedictionres to produce them. It then
 * writes the name, the date, the three numbers and every prediction whose id contains "summary".
 * The appear flag is set only after a full success, so a failed load is retried on the next
 * appearance.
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
    /// <summary>
    /// The summary tab of NumerologyTabPage: the person's birth, life path and name numbers and the
    /// summary predictions.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class numres : ContentPage
    {
        bool appear = false;

        public numres()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            if (appear == false)
            {
                appearPage();
            }
        }

        public void appearPage()
        {
            string result = "";
            try
            {
                // A missing key throws here. The retry below relies on getnumPRedictionres having
                // stored the key, and a second failure is not caught in this method.
                result = Application.Current.Properties["Prediction"].ToString();
            }
            catch (Exception ex)
            {
                clsNumerology.getnumPRedictionres();
                result = Application.Current.Properties["Prediction"].ToString();
            }

            try
            {
                bdshort item = (bdshort)Application.Current.Properties["NumerologyInput"];
                lblh.Text = clsLanguage.getLanguageString("Summary");
                lblName.Text = item.Name;
                lblDOB.Text = item.Date + "/" + item.Month + "/" + item.Year;
                lblBirthNo.Text = clsLanguage.getLanguageString("Birth Number") + ": " + clsNumerology.calNumberTotal(item.Date);
                lblLifepathNo.Text = clsLanguage.getLanguageString("Life Path Number") + ": " + clsNumerology.calNumberTotal(item.Date + item.Month + item.Year);
                lblNameNo.Text = clsLanguage.getLanguageString("Name Number") + ": " + clsNumerology.getNameNum(item.Name, item.blnUseChaldean, item.blnYasVowel);
                // Matching is by substring, so ids such as "summary1" and "summary2" both qualify
                // and keep their list order in the joined text.
                var predictions = JsonConvert.DeserializeObject<List<clsnumprediction>>(result).Where(x => x.id.Contains("summary")).ToList();
                lbltext.Text = string.Join("\n", predictions.Select(x => x.prediction));
            }
            catch (Exception ex)
            {
                // Any failure lands here, including a wrong property type in the bdshort cast, and
                // appear stays false.
                DisplayAlert(clsGen.appname, "Unable to load prediction", "Ok");
                return;
            }
            appear = true;
        }
    }
}
