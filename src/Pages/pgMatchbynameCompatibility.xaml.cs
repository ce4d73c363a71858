/*
 * Displays a compatibility result under a localized heading, and records its own type name as the
 * current page when constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgMatchbynameCompatibility : ContentPage
    {
        public pgMatchbynameCompatibility()
        {
            InitializeComponent();
            Gen_Classes.clsGen.CurrentPage = this.GetType().Name;
          
            }

        /// <summary>
        /// The heading text is looked up again on every call, while res is shown unchanged.
        /// </summary>
        public void appear(string res)
        {
            lblh.Text = Gen_Classes.clsLanguage.getLanguageString("Compatibility");
            lbltext.Text = res;
            



        }

    }
}
