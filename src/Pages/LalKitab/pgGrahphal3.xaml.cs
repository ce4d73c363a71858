/*
 * Shows the second set of prediction cards, built the same way as pgGrahphal2 but for keys "7" to
 * "9". On first appearance appearPage reuses the cached allPrediction string from
 * Application.Current.Properties, or fetches it with combinationPrediction and caches both. It
 * then pairs each numeric key with its "upaay" key and calls addPlanetPredictions, which adds a
 * card to stkmain and records the card's three texts in predictiontext for the text property.
 */
using birthData.AstroClasses;
using birthData.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages.LalKitab
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgGrahphal3 : ContentPage
    {
        /// <summary>
        /// Filled in the same order as the cards, with three strings appended per key, so nine
        /// strings after a full run.
        /// </summary>
        List<string> predictiontext;

        string[] arrplanets;
        birthdata bd;
        /// <summary>
        /// Guards OnAppearing so the fetch and card creation happen only once per page instance.
        /// </summary>
        public bool appear = false;
        public string[] text
        {
            get
            {
                // Only valid after appearPage has created the list; before that the getter throws
                // NullReferenceException.
                return predictiontext.ToArray();
            }
        }
        public pgGrahphal3()
        {
            InitializeComponent();
            bd = clsAstroCalc.currentBirthdta;
            // Keys up to "9" index this array, so it must have at least ten entries.
            arrplanets = clsAstroCalc.getPlanetNamesFull();
            Gen_Classes.clsGen.CurrentPage = "pgGrahphal3";
        }
        protected override void OnAppearing()
        {
            if (!appear)
            {
                appearPage();
                appear = true;
            }
        }
        public void appearPage()
        {
            predictiontext = new List<string>();

            string allpred = "";
            Dictionary<string, string> kvp;
            // If pgGrahphal2 already ran, the cached string is used and no request is sent.
            if (Gen_Classes.clsGen.CheckPropertiesContains("allPrediction") == false)
            {
                var result = clsApi.PostApijson("Pred/getLalkitabPred?lang=" + Convert.ToInt32(clsAppSettings.DefaultLanguage).ToString(), Newtonsoft.Json.JsonConvert.SerializeObject(bd), rooturl: "http://predictions.example/");
                Dictionary<string, string> dicallpredict = JsonConvert.DeserializeObject<Dictionary<string, string>>(result);
                allpred = dicallpredict["allPrediction"];
                // This value is not used on this page and is only cached for other readers of
                // Application.Current.Properties.
                string combinationPrediction = dicallpredict["combinationPrediction"];
                Application.Current.Properties["combinationPrediction"] = combinationPrediction;
                Application.Current.Properties["allPrediction"] = allpred;
            }
            else
            {
                allpred = Application.Current.Properties["allPrediction"].ToString();
            }
            // The cached value is a JSON object serialized as a string, so it needs its own
            // deserialization.
            kvp = JsonConvert.DeserializeObject<Dictionary<string, string>>(allpred);
            // For i = 8 the lookups are "8" and "upaay8"; a missing key makes First throw, and the
            // loop stops with the earlier cards already added.
            for (int i = 7; i <= 9; i++)
            {
                KeyValuePair<string, string> kvppray = kvp.Where(x => x.Key == i.ToString()).First();
                KeyValuePair<string, string> kvpupaay = kvp.Where(x => x.Key == "upaay" + i.ToString()).First();
                addPlanetPredictions(kvppray, kvpupaay);
            }
        }
        private void addPlanetPredictions(KeyValuePair<string, string> kvp, KeyValuePair<string, string> kvpUpaay)
        {
            Frame frame = new Frame()
            {
                BorderColor = Color.LightGray,
                HasShadow = true,
                CornerRadius = 10
            };
            var stk = new StackLayout() { HorizontalOptions = LayoutOptions.CenterAndExpand };
            // The key text is parsed to an int; a key that is not numeric makes Convert.ToInt32
            // throw FormatException.
            var lblGrh = new Label { Text = arrplanets[Convert.ToInt32(kvp.Key)], TextColor = Gen_Classes.clsGen.headingColor, HorizontalOptions = LayoutOptions.CenterAndExpand, FontSize = 16, TextDecorations = TextDecorations.Underline };
            predictiontext.Add(arrplanets[Convert.ToInt32(kvp.Key)]);
            
            stk.Children.Add(lblGrh);
            var lblPre = new Label();
            
            // Each array item becomes one bullet line, joined with a newline plus a bullet.
            lblPre.Text = "•" + String.Join("\n•", JsonConvert.DeserializeObject<string[]>(kvp.Value));
            predictiontext.Add(lblPre.Text);
            stk.Children.Add(lblPre);

            // The localized remedy heading is pushed down two lines from the predictions above it.
            lblGrh = new Label { Text = "\n\n"+Gen_Classes.clsLanguage.getLanguageString("Lal Kitab Remedy"), TextColor = Gen_Classes.clsGen.headingColor, FontSize = 16, TextDecorations = TextDecorations.Underline };
            stk.Children.Add(lblGrh);
            lblPre = new Label();
            // Remedy items use the same bullet format as the predictions.
            lblPre.Text = "•" + String.Join("\n•", JsonConvert.DeserializeObject<string[]>(kvpUpaay.Value));
            predictiontext.Add(lblPre.Text);
            stk.Children.Add(lblPre);
            frame.Content = stk;
            stkmain.Children.Add(frame);
        }
    }
}
