/*
 * Records its name in clsGen.CurrentPage when constructed, and its OnAppearing override is empty,
 * so the page loads and shows no dasha data itself.
 */
using birthData.AstroClasses;
using birthData.ContentViews;
using birthData.Gen_Classes;
using birthData.Interfaces;
using birthData.Models;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages.DashaPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgpratyantrdasha : ContentPage
    {

        public pgpratyantrdasha()
        {
            InitializeComponent();
            clsGen.CurrentPage = "pgpratyantrdasha";
        }
        protected override void OnAppearing()
        {
        }

    }
}
