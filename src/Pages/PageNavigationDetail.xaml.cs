/*
 * Builds the detail page from its XAML, then records its name in the shared current-page field.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PageNavigationDetail : ContentPage
    {
        public PageNavigationDetail()
        {
            InitializeComponent();
            birthData.Gen_Classes.clsGen.CurrentPage = "PageNavigationDetail";
        }
    }
}
