/*
 * Shows today's and tomorrow's numerology predictions, taken from a JSON string array stored in
 * the app properties under "DailyPrediction". On its first successful appearance the page checks
 * connectivity, parses the array, turns each entry's sentences into lines and fills four labels,
 * which the text property then exposes.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using birthData.Gen_Classes;
using Newtonsoft.Json;

namespace birthData.Pages.Numerology
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgDailyPred : ContentPage
    {
        /// <summary>
        /// Set only after the labels are filled, so an offline or failed load is retried on the
        /// next appearance.
        /// </summary>
        bool appear = false;
        public string[] text
        {
            // Order: today heading, today text, tomorrow heading, tomorrow text; built fresh on
            // each read.
            get { return new string[] { lbltoday.Text, lbltodayres.Text, lblnextday.Text, lblnextdayres.Text }; }
        }
        public pgDailyPred()
        {
            InitializeComponent();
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
                appearPage();
            }
        }
        public void appearPage()
        {
            DateTime today = DateTime.Now;
            string daily = "";
            try
            {
                // A missing key leaves daily empty, so parsing below ends in its catch.
                daily = App.Current.Properties["DailyPrediction"].ToString();
            }
            catch (Exception e) { }
            try
            {
                // Index 0 holds today's text and index 3 tomorrow's; fewer than four entries
                // throws into the catch.
                var data = JsonConvert.DeserializeObject<string[]>(daily);
                // Splitting on '.' and joining with newlines turns "A. B" into "A" and " B" on
                // separate lines.
                string[] todayres = data[0].Split('.');
                string[] nextdayres = data[3].Split('.');
                string[] yesterdayres = data[1].Split('.');

                lbltoday.Text = clsLanguage.getLanguageString("Today ") + today.ToString("dd-MM-yyyy") + clsLanguage.getLanguageString(" for You");
                lbltodayres.Text = string.Join("\n", todayres);
                lblnextday.Text = clsLanguage.getLanguageString("Tomorrow ") + today.AddDays(1).ToString("dd-MM-yyyy") + clsLanguage.getLanguageString(" for You");
                lblnextdayres.Text = string.Join("\n", nextdayres);



                appear = true;
            }
            catch (Exception e)
            {
                // The appear flag stays false here.
                DisplayAlert(clsGen.appname, "Unable to load the prediction", "Ok");
            }
            
        }
        
    }

}
