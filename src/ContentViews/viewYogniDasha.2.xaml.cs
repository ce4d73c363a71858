using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.ContentViews
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class viewYogniDasha : ContentView
	{
	}
}
