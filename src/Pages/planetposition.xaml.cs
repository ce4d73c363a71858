/*
 * Code-behind for a page whose constructor only loads its compiled XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class planetposition 
    {
        
        public planetposition()
        {         

            InitializeComponent(); 
        }
    }
}
