/*
 * Fills the character page once by reading a JSON prediction list from application properties,
 * keeping entries whose id is "character" plus the input date, and joining them into the label.
 * The text property exposes that label text as a one-item array.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using birthData.Gen_Classes;

namespace birthData.Pages.Numerology
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Character : ContentPage
    {
        /// <summary>
        /// Set after the first fill so that returning to this page does not rebuild the label.
        /// </summary>
        bool appear = false;
        public string[] text
        {
            get
            {

                var itms = new[]
                {
                lbltext.Text + "."
                };
                return itms;
            }
        }

        public Character()
        {
            InitializeComponent();
        }

        // Shows Numerology Character result page
        protected override void OnAppearing()
        {
            if(appear==false)
            {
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
            catch(Exception ex)
            {
                // If the Prediction property cannot be read, this call runs before the property is
                // read again.
                clsNumerology.getnumPRedictionres();
                result = Application.Current.Properties["Prediction"].ToString();
            }

            Models.bdshort item = (Models.bdshort)Application.Current.Properties["NumerologyInput"];
            lblh.Text = clsLanguage.getLanguageString("Character");
            // With a leading zero, every "0" is removed, so "07" becomes "7" and matches the id
            // "character7".
            if (item.Date[0].ToString() == "0")
                item.Date = item.Date.Replace("0", "");
            var predictions = JsonConvert.DeserializeObject<System.Collections.Generic.List<Models.clsnumprediction>>(result).Where(x => x.id == "character" + item.Date).ToList();
            lbltext.Text = "";
            // Each match adds its prediction followed by a newline.
            predictions.ForEach(x =>
            {
                lbltext.Text = lbltext.Text + x.prediction + "\n";
            });
            appear = true;
        }
    }
}
