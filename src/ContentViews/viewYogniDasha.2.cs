using birthData.AstroClasses;
using Plugin.Media;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;

namespace birthData.ContentViews
{
    public partial class viewYogniDasha : ContentView
    {
    }
}
