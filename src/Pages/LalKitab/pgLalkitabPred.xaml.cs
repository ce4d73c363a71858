/*
 * Shows Lal Kitab planet predictions and remedies for the current birth data, each planet in its
 * own card. The first appearance calls appearPage, which fetches the prediction JSON from the
 * prediction API, or reuses a copy cached in Application.Current.Properties. It then builds three
 * cards through addPlanetPredictions. While it builds them it collects the displayed text in
 * predictiontext, which is exposed through the text property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using birthData.AstroClasses;
using birthData.Models;
using birthData.Gen_Classes;
using Newtonsoft.Json;

namespace birthData.Pages.LalKitab
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgLalkitabPred : ContentPage
    {
        /// <summary>
        /// Returns a fresh array copy. It is empty-safe only after appearPage has created
        /// predictiontext; before the page first appears, the list is null.
        /// </summary>
        public string[] text { get { return predictiontext.ToArray(); } }
        List<string> predictiontext;
        public pgLalkitabPred()
		{
			InitializeComponent ();
            bd = clsAstroCalc.currentBirthdta;
            // Indexed by the numeric prediction keys, so key "2" shows arrplanets[2] as a card
            // heading.
            arrplanets = clsAstroCalc.getPlanetNamesFull();
            clsGen.CurrentPage = "pgLalkitabPred";
		}
        string[] arrplanets;
        birthdata bd;
        public bool appear = false;
        protected override void OnAppearing()
        {
            // Keeps the page from being rebuilt each time it is shown again. Without this guard
            // the cards would be duplicated in stkmain.
            if (appear == false)
            {
                appearPage();
                appear = true;
            }
        }
        public void appearPage()
        {
            predictiontext = new List<string>();
            string allPrediction = "";
            // Once "allPrediction" is cached, later pages reuse the stored string and skip the API
            // post.
            if (clsGen.CheckPropertiesContains("allPrediction") == false)
            {
                // Posts the birth data as JSON, tagged with the numeric value of the default
                // language. The reply must have both "allPrediction" and "combinationPrediction"
                // keys, or the indexer throws.
                var data = JsonConvert.DeserializeObject<Dictionary<string, string>>(clsApi.PostApijson("Pred/getLalkitabPred?lang=" + ((int)clsAppSettings.DefaultLanguage).ToString(), JsonConvert.SerializeObject(bd), "http://predictions.example/"));
                allPrediction = data["allPrediction"];
                string combinationPrediction = data["combinationPrediction"];
                Application.Current.Properties["combinationPrediction"] = combinationPrediction;
                Application.Current.Properties["allPrediction"] = allPrediction;
            }
            else
            {
                allPrediction = Application.Current.Properties["allPrediction"].ToString();
            }
            // allPrediction is itself a JSON object. Its values are JSON string arrays.
            var dataPred = JsonConvert.DeserializeObject<Dictionary<string, string>>(allPrediction);
            for (int i = 1; i <= 3; i++)
            {
                // First throws if any of keys "1" to "3" or "upaay1" to "upaay3" is missing.
                var pred = dataPred.First(x => x.Key == i.ToString());
                var upaay = dataPred.First(x => x.Key == "upaay" + i.ToString());
                addPlanetPredictions(pred, upaay);
            }
        }

        private void addPlanetPredictions(KeyValuePair<string, string> kvp, KeyValuePair<string, string> kvpUpaay)
        {
            Frame frmRemedies = new Frame
            {
                BorderColor = Color.LightGray,
                HasShadow = true,
                CornerRadius = 10,
            };
            StackLayout stkremedieslal = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
            };
            Label heading = new Label()
            {
                Text = arrplanets[Convert.ToInt32(kvp.Key)],
                TextColor = clsGen.headingColor,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontSize = 16,
                TextDecorations = TextDecorations.Underline,
            };
            predictiontext.Add(arrplanets[Convert.ToInt32(kvp.Key)]);
            stkremedieslal.Children.Add(heading);
            Label lblkaal = new Label();
            // Turns a JSON array such as ["a","b"] into "•a\n•b", one bullet per line.
            lblkaal.Text = "•" + string.Join("\n•", JsonConvert.DeserializeObject<string[]>(kvp.Value));
            predictiontext.Add(lblkaal.Text);
            stkremedieslal.Children.Add(lblkaal);


            Label headingUpaay = new Label()
            {
                Text = "\n\n" + birthData.Gen_Classes.clsLanguage.getLanguageString("Lal Kitab Remedy"),
                TextColor = clsGen.headingColor,
                FontSize = 16,
                TextDecorations = TextDecorations.Underline,
            };
            heading = headingUpaay;
            stkremedieslal.Children.Add(heading);
            Label lblUpaay = new Label();
            lblUpaay.Text = "•" + string.Join("\n•", JsonConvert.DeserializeObject<string[]>(kvpUpaay.Value));
            // predictiontext gets three entries per card (planet name, prediction, remedy) and
            // skips the remedy heading.
            predictiontext.Add(lblUpaay.Text);
            stkremedieslal.Children.Add(lblUpaay);


            frmRemedies.Content = stkremedieslal;
            stkmain.Children.Add(frmRemedies);
        }
    }
}
