/*
 * Shows one remedy: the category becomes the page title, the topic and remedy text fill two
 * labels, and "ViewRemedy" is stored in the shared clsGen.CurrentPage.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using birthData.Gen_Classes;

namespace birthData.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ViewRemedy : ContentPage
    {
        public ViewRemedy(string Topic,string Remedy,string Category)
        {
            // Must run first so the labels exist before their Text is set.
            InitializeComponent();
            Title = Category;
            lbltopic.Text = Topic;
            lblRemedi.Text = Remedy;
            clsGen.CurrentPage = "ViewRemedy";
        }
    }
}
