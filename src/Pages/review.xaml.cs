/*
 * Code-behind for a XAML page: it loads the compiled layout, then records "review" as the current
 * page.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class review : ContentPage
    {
        public review()
        {
            InitializeComponent();
            // Set after InitializeComponent, so the shared value changes only if the layout loads
            // without throwing.
            Gen_Classes.clsGen.CurrentPage = "review";
        }
    }
}
