/*
 * Code-behind for a content view whose XAML is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.DateTimePicker
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Minutes : ContentView
    {
        public Minutes()
        {
            // Builds the child elements from markup; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
