/*
 * Shows a yearly prediction page that loads at most once per page instance. On appearing, it stops
 * with an alert when no connection is flagged. Otherwise it reads a JSON string array cached in
 * the application properties under "DailyPrediction", calling the prediction helper first when
 * that read throws. It then shows the array's third element under a heading built with the current
 * year.
 */
using birthData.Gen_Classes;
using Newtonsoft.Json;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages.Numerology
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgYearlyPred : ContentPage
    {
        bool appear;
        /// <summary>
        /// Builds a new array of the heading and result label texts on each read.
        /// </summary>
        public string[] text { get { return new string[] { lblHeading.Text, lblRes.Text }; } }

        public pgYearlyPred()
        {
            InitializeComponent();         
        }
        protected override void OnAppearing()
        {
            // The flag is set only after a successful load, so each later appearance retries until
            // then.
            if (appear == false)
            {
                if (clsGen.NetConnected == false)
                {
                    DisplayAlert(clsGen.appname, "Internet Required to Continue", "Ok");
                    return;
                }
                else
                {
                    appearPage();
                }
            }
        }
        public void appearPage()
        {
            try
            {
                // This read throws when the key is absent, which triggers the helper call.
                string pred = Xamarin.Forms.Application.Current.Properties["DailyPrediction"].ToString();
            }
            catch (Exception)
            {
                AstroClasses.clsPredictions.getDailyPredictionres();
            }
            try
            {
                string[] preds = JsonConvert.DeserializeObject<string[]>(Xamarin.Forms.Application.Current.Properties["DailyPrediction"].ToString());
                DateTime date = DateTime.Now;

                lblHeading.Text = clsLanguage.getLanguageString("The Year ") + date.Year.ToString() + clsLanguage.getLanguageString(" for You");
                // An array with fewer than three elements throws here, and the catch below shows
                // an alert instead.
                lblRes.Text = preds[2];
                appear = true;
            }
            catch (Exception)
            {
                DisplayAlert(clsGen.appname, "Unable to load the prediction", "Ok");
            }
        }
    }
}
