using Xamarin.Forms;

namespace birthData.Pages.Numerology
{
    public partial class numres : ContentPage
    {
    }
}
