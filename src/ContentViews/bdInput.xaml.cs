/*
 * Content view whose layout comes entirely from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class bdInput : ContentView
	{

		public bdInput ()
		{
			// Builds the XAML-defined child elements.
			InitializeComponent ();
		}
	}
}
