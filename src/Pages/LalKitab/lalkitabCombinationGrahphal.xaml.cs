/*
 * Shows a page of planet-combination predictions built from the current birth data. On first
 * appearance, appearPage reads a JSON map of combinations, either from the app properties or from
 * an API call that posts the serialized birth data. It orders the entries by key length and
 * renders each as a framed card through addPlanetPredictions. An empty result or any failure
 * instead adds a single message card through addDefaultFrame. Each card's bullet text is also
 * collected in predictiontext and exposed through text.
 */
using birthData.AstroClasses;
using birthData.Gen_Classes;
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
    public partial class lalkitabCombinationGrahphal : ContentPage
    {
        /// <summary>
        /// Filled by addPlanetPredictions in the same order the cards are added, and null until
        /// appearPage runs, so reading text before the first appearance throws.
        /// </summary>
        List<string> predictiontext;

        public string[] text => predictiontext.ToArray();
        String[] arrplanets;
        birthdata bd;
        /// <summary>
        /// Set after the first OnAppearing so that returning to the page does not add the cards to
        /// stkmain a second time.
        /// </summary>
        public bool appear = false;
        public lalkitabCombinationGrahphal()
        {
            InitializeComponent();
            // Birth data and full planet names are read once here and used later by appearPage and
            // addPlanetPredictions.
            bd = clsAstroCalc.currentBirthdta;
            arrplanets = clsAstroCalc.getPlanetNamesFull();
            clsGen.CurrentPage = "lalkitabCombinationGrahphal";
            Quickshow.islalkitab = true;

        }

        protected override void OnAppearing()
        {
            if (appear == false)
            {
                appearPage();
                appear = true;
            }


        }
        public void appearPage()
        {
            // Reset so that text reflects only the cards from this load.
            predictiontext = new List<string>();

            string predresult = "";
            try
            {
                Dictionary<string, string> predictions;
                // When the property is absent, the full response is fetched. Its allPrediction
                // part is saved into application properties, and its combinationPrediction part is
                // used directly.
                if (!clsGen.CheckPropertiesContains("combinationPrediction"))
                {
                    var result = clsApi.PostApijson("Pred/getLalkitabPred?lang=" + ((int)clsAppSettings.DefaultLanguage).ToString(), Newtonsoft.Json.JsonConvert.SerializeObject(bd), "http://astro-api.example/");
                    Dictionary<string, string> fetchResult = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(result);
                    var predictiontoStore = fetchResult["allPrediction"];
                    ((IDictionary<String, Object>)Xamarin.Forms.Application.Current.Properties)["allPrediction"] = predictiontoStore;

                    predresult = fetchResult["combinationPrediction"];
                }
                else
                {
                    predresult = ((IDictionary<String, Object>)Xamarin.Forms.Application.Current.Properties)["combinationPrediction"].ToString();
                }
                // predresult is itself a JSON object mapping comma-separated planet indexes to
                // JSON string arrays. Ordering by key length puts "0,1" before "0,1,2", so
                // two-planet combinations come before three-planet ones.
                var dict = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(predresult);
                predictions = dict
                                  .OrderBy(x => x.Key.Length)
                                  .ToDictionary(x => x.Key, x => x.Value);

                if (predictions.Count() > 0)
                {
                    foreach (KeyValuePair<string, string> kvp in predictions)
                    {
                        addPlanetPredictions(kvp);
                    }
                }
                else
                {
                    addDefaultFrame(clsAppSettings.DefaultLanguage == language.Hindi ? "इस कुंडली में ऐसा कोई योग नहीं है" :
                               "There is no such combination in this kundli");
                }
            }
            catch (Exception)
            {
                addDefaultFrame(clsAppSettings.DefaultLanguage == language.Hindi ? "भविष्यवाणी लोड नहीं हो सकी, कृपया बाद में पुनः प्रयास करें" :
                               "Could not load predictions, please try again later");
            }

        }
        /// <summary>
        /// Adds one centered message card in the app's default language, used for the empty and
        /// failure cases.
        /// </summary>
        void addDefaultFrame(string text)
        {
            Frame fm = new Frame()
            {
                BorderColor = Color.LightGray,
                HasShadow = true,
                CornerRadius = 10
            };
            Label lbl = new Label()
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
               
                TextColor = clsGen.headingColor,
                FontSize = 18
            };
            lbl.Text = text;

            fm.Content = lbl;
            stkmain.Children.Add(fm);

        }
        void addPlanetPredictions(KeyValuePair<string, string> kvp)
        {
            Frame fm = new Frame()
            {
                BorderColor = Color.LightGray,
                HasShadow = true,
                CornerRadius = 10
            };
            StackLayout stk = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,

            };
            Label lblplanets = new Label()
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                TextColor = clsGen.headingColor,
                FontSize = 16,
                TextDecorations = TextDecorations.Underline
            };
            // A key such as "0,3" becomes arrplanets[0] + " - " + arrplanets[3]. A non-numeric
            // part or an index outside arrplanets throws to the catch in appearPage.
            var plarr = kvp.Key.Split(',');
            var planetheading = "";
            for (var i = 0; i < plarr.Count(); i++)
            {
                planetheading += arrplanets[Convert.ToInt16(plarr[i])];
                if (i < plarr.Count() - 1)
                {
                    planetheading += " - ";
                }
            }
            lblplanets.Text = planetheading;
            stk.Children.Add(lblplanets);
            // The value is a JSON string array, so ["x","y"] becomes "•x\n\n•y".
            Label lblcombinationpred = new Label()
            {
                Text = "•" + String.Join("\n\n" + "•", JsonConvert.DeserializeObject<string[]>(kvp.Value))
            };
            stk.Children.Add(lblcombinationpred);
            // The same bullet text shown on the card is kept for the text property.
            predictiontext.Add(lblcombinationpred.Text);
            fm.Content = stk;
            stkmain.Children.Add(fm);
        }
    }

}
