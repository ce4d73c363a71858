/*
 * Fetches the Avakhda and Ghat Chakra tables for the current birth data from a web API and shows
 * each as two-column name/value rows. OnAppearing runs setData only while appear is false, and
 * setData sets it once both requests have been made, so later appearances keep the rows already
 * shown. Quickshow_ChangeData reloads the tables whenever it is raised. Both requests send the
 * same serialized birth record and the app's language number.
 */
using System;
using System.Collections.Generic;
using birthData.AstroClasses;
using birthData.Gen_Classes;
using birthData.Models;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgAvkahda : ContentPage
    {
        /// <summary>
        /// Stays false when setData returns early for lack of a connection, so the next appearance
        /// tries again.
        /// </summary>
        public bool appear = false;
        // The avakhda fields in the order the app's text report (horoscopePage.shareText) lists them.
        static readonly string[] avakhdaKeys = { "Varna", "Vashya", "Tara", "Yoni", "Graha_Maitri", "Graha_Gana", "Bhakoot", "Nadi", "Yunja", "Hansak",
            "Janam_Alphabet", "Namakshar_Varga", "Janam_Rashi_paya", "Janam_Nak_Paya", "Janam_Rashi_Lord", "Janam_Nak_Charan", "Janam_Nak_Lord" };

        public pgAvkahda()
        {
            InitializeComponent();
            lblAvakhda.Text = clsLanguage.getLanguageString("Avkahda");
            lblGhat.Text = clsLanguage.getLanguageString("Ghat Chakra");
            clsGen.CurrentPage = "pgAvkahda";
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (!appear)
            {
                setData();
            }
        }

        public void setData()
        {
            if (!clsGen.NetConnected)
            {
                DisplayAlert(clsGen.appname, "Internet Required", "Ok");
                return;
            }
            string json = JsonConvert.SerializeObject(clsAstroCalc.currentBirthdta);
            string lang = ((int)clsAppSettings.DefaultLanguage).ToString();
            // The stacks are cleared here, after the connection check, so an offline reload leaves
            // the old rows in place.
            stkAvakhda.Children.Clear();
            stkGhat.Children.Clear();

            string result = clsApi.PostApijson($"AvakhdaChakra/getAvakhda?lang={lang}", json, "https://astro.horoscope-service.example/");
            if (clsApi.chkErrstatus(result)[0] != "0")
            {
                var avakhda = JsonConvert.DeserializeObject<Dictionary<string, string>>(result);
                // The fixed key list sets the row order and skips keys missing from the response.
                // "Graha_Maitri" becomes "Graha Maitri" before the language lookup.
                foreach (var key in avakhdaKeys)
                {
                    if (avakhda.ContainsKey(key))
                    {
                        addRow(stkAvakhda, key.Replace("_", " "), avakhda[key]);
                    }
                }
            }

            result = clsApi.PostApijson($"GhatChakra/getGhat?lang={lang}", json);
            if (clsApi.chkErrstatus(result)[0] != "0")
            {
                var ghats = JsonConvert.DeserializeObject<Dictionary<string, string>>(result);
                // Ghat rows follow the order the dictionary yields, with keys shown unchanged.
                foreach (var kvp in ghats)
                {
                    addRow(stkGhat, kvp.Key, kvp.Value);
                }
            }
            // Set even when either response fails the status check, so a failed table is not
            // fetched again on appearing.
            appear = true;
        }

        void addRow(StackLayout stk, string name, string value)
        {
            var row = new Grid();
            row.ColumnDefinitions.Add(new ColumnDefinition());
            row.ColumnDefinitions.Add(new ColumnDefinition());
            // Both the name and the value go through the language lookup.
            row.Children.Add(new Label { Text = clsLanguage.getLanguageString(name), FontSize = 16 }, 0, 0);
            row.Children.Add(new Label { Text = clsLanguage.getLanguageString(value), FontSize = 16, TextColor = Color.Black }, 1, 0);
            stk.Children.Add(row);
        }

        private void Quickshow_ChangeData(object sender, EventArgs e)
        {
            setData();
        }
    }
}
