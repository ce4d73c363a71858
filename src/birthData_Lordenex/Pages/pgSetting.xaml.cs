/*
 * Records itself as the current page when constructed, and pushes a new pgHeaderFooterStng page
 * onto the navigation stack when its text cell is tapped.
 */
using birthData.Gen_Classes;
using Rg.Plugins.Popup.Extensions;
using Supremes;
using Supremes.Nodes;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace birthData_Lordenex.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgSetting : ContentPage
    {
        public pgSetting()
        {
            InitializeComponent();
            clsGen.CurrentPage = "pgSetting";
        }

        private void TextCell_Tapped(object sender, EventArgs e)
        {
            Navigation.PushAsync(new pgHeaderFooterStng());
        }
    }
}
