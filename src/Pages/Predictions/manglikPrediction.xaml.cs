/*
 * Fills a page from a string array in its constructor, setting localized section headings through
 * clsLanguage and putting the array entries into labels.
 */
using System.Linq;
using birthData.Gen_Classes;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages.Predictions
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class manglikPrediction : ContentPage
    {
        public manglikPrediction(string[] res)
        {
            InitializeComponent();
            clsGen.CurrentPage = "manglikPrediction";
            lblremedies.Text = clsLanguage.getLanguageString("Remedies");
            lblGt.Text = clsLanguage.getLanguageString("General Theory");
            lblos.Text = clsLanguage.getLanguageString("Our Study");
            // res needs at least two entries, or indexing throws.
            lbldes.Text = res[0];
            lblobs.Text = res[1];
            // A third entry shows the remedies frame only when non-empty, so a two-element array
            // or an empty third string leaves it untouched.
            if (res.Count() > 2 && !string.IsNullOrEmpty(res[2]))
            {
                framerem.IsVisible = true;
                lblrem.Text = res[2];
            }
        }
    }
}
