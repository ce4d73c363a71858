using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.DateTimePicker
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Seconds : ContentView
    {
    }
}
