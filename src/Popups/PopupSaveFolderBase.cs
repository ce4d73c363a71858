/*
 * Declares an empty class with only a parameterless constructor, marked for compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public class PopupSaveFolderBase 
    {
        public PopupSaveFolderBase()
        {
        }
    }
}
