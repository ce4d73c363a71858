/*
 * Code-behind for a page with no logic beyond loading its compiled XAML layout.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AskQuestions : ContentPage
    {
        public AskQuestions()
        {
            InitializeComponent();
        }
    }
}
