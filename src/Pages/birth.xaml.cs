/*
 * Page whose button click pushes a new bdnew page onto the navigation stack, so the back action
 * returns here.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http;


using Newtonsoft.Json.Linq;
using RestSharp;
using birthData.Pages;

namespace birthData.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class birth : ContentPage
    {
        public birth()
        {
            // Loads the compiled XAML layout, which wires up Button_Clicked.
            InitializeComponent();

        }
        
       
        
        void Button_Clicked(System.Object sender, System.EventArgs e)
        {
            // PushAsync is not awaited, so the handler returns before navigation finishes.
            Navigation.PushAsync(new bdnew());
        }
    }
}
