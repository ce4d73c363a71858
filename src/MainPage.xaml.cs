/*
 * Code-behind for the main page; it only builds its XAML-defined layout.
 */
using System.ComponentModel;
using Xamarin.Forms;

namespace birthData
{
    [DesignTimeVisible(false)]
    public partial class MainPage : ContentPage
    {
        public MainPage()
        {
            InitializeComponent();
        }
    }
}
