/*
 * Shows five numerology result texts for the stored birth data, fetched from a web API.
 * OnAppearing checks the connection, sets the five localized section headings and calls setData
 * while appear is false. setData shows the activity indicator, then reads and reposts the birth
 * data on a background task. getResult posts it, parses a string array and fills the labels on the
 * main thread. A successful fetch sets appear, so later appearances skip reloading.
 */
using System;
using birthData.Gen_Classes;
using birthData.Models;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.Xaml;

namespace birthData.Pages.Numerology
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgNakPhal : ContentPage
    {
        /// <summary>
        /// Set only after a fetch returns at least five strings; while it is false, each appearance
        /// reloads the headings and the data.
        /// </summary>
        public bool appear;
        public string[] getText
        {
            // Builds a new array of the five result labels' texts in display order.
            get { return new string[] { lbl1.Text, lbl2.Text, lbl3.Text, lbl4.Text, lbl5.Text }; }
        }

        public pgNakPhal()
        {
            InitializeComponent();
        }

        private async System.Threading.Tasks.Task startindicator()
        {
            activity.IsRunning = true;
            activity.IsEnabled = true;
            activity.IsVisible = true;
            await System.Threading.Tasks.Task.Delay(200);
        }

        private void stopindicator()
        {
            activity.IsEnabled = false;
            activity.IsVisible = false;
            activity.IsRunning = false;
        }


        protected override void OnAppearing()
        {
            // With no connection the page only alerts and returns, leaving appear false so a later
            // appearance tries again.
            if (!clsGen.NetConnected)
            {
                DisplayAlert(clsGen.appname ,"Internet Required", "Ok");
                return;
            }
            if (!appear)
            {
                lblpf.Text = clsLanguage.getLanguageString("Physical Features");
                lblcharacter.Text = clsLanguage.getLanguageString("Character & Events");
                lbleducation.Text = clsLanguage.getLanguageString("Education & Professsion");
                lblfamily.Text = clsLanguage.getLanguageString("Family Life");
                lblhealth.Text = clsLanguage.getLanguageString("Health");
                setData();
            }
        }

        public async void setData()
        {
            startindicator();
            await System.Threading.Tasks.Task.Run(() =>
            {
                string bd = Application.Current.Properties["bd"].ToString();
                // If the stored birth data is empty, defaults are stored first and then read
                // again.
                if (string.IsNullOrEmpty(bd)) { clsGen.setDefaultBirthdata(); bd = Application.Current.Properties["bd"].ToString(); }
                birthdata _bd = JsonConvert.DeserializeObject<birthdata>(bd);
                // The deserialized model is serialized again, so the posted JSON has the birthdata
                // model's shape.
                getResult(JsonConvert.SerializeObject(_bd));
                return;
            });
            stopindicator();
        }

        private void getResult(string postdta)
        {
            // Any exception from the request or parsing is caught and ignored, so the labels stay
            // unchanged and appear stays false.
            try
            {
                string result = clsApi.PostApijson($"numero/getNakphal?lang={(int)clsAppSettings.DefaultLanguage}", postdta, "http://astro.example/");
                string[] rslt = JsonConvert.DeserializeObject<string[]>(result);
                // A null or short reply, for example four strings, returns early with the labels
                // unchanged and appear still false.
                if (rslt == null || rslt.Length < 5) return;
                // getResult runs inside Task.Run, so the label updates are posted to the main
                // thread.
                Device.BeginInvokeOnMainThread(() =>
                {
                    lbl1.Text = rslt[0];
                    lbl2.Text = rslt[1];
                    lbl3.Text = rslt[2];
                    lbl4.Text = rslt[3];
                    lbl5.Text = rslt[4];
                });
                appear = true;
            }
            catch (Exception) { }
        }
    }
}
