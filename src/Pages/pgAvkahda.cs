using Xamarin.Forms;

namespace birthData.Pages
{
    public partial class pgAvkahda : ContentPage
    {
    }
}
