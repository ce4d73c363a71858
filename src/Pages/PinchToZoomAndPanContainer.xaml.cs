using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages
{ 
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PinchToZoomAndPanContainer : ContentPage
    {
        public PinchToZoomAndPanContainer()
        {
            // Loads the compiled XAML, whose only content is one centred welcome label.
            InitializeComponent();
        }
    }
}
