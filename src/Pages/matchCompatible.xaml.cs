/*
 * Shows a compatibility result for the pair stored under "bdMM" each time the page appears. It
 * posts the record to the match/getCompatible service with the default language code, and it reads
 * the "result" string from the JSON reply.
 */
using birthData.Gen_Classes;
using birthData.Models;
using Newtonsoft.Json;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class matchCompatible : ContentPage
    {
        public clsBirthdataMM bdMM;
        public matchCompatible()
        {
            InitializeComponent();
            // Records this page in clsGen.CurrentPage when it is constructed.
            clsGen.CurrentPage = "matchCompatible";
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            setData();
        }
        public void setData()
        { 
            // The "bdMM" entry must exist. match writes it from either btnNext_Clicked or
            // btnSave_Tapped.
            bdMM = JsonConvert.DeserializeObject<clsBirthdataMM>(Application.Current.Properties["bdMM"].ToString());           
            string postdata = JsonConvert.SerializeObject(bdMM);
            // The reply must be a flat JSON object of strings that holds a "result" key, or the
            // lookup below throws.
            Dictionary<string, string> DictionaryCompatibility = JsonConvert.DeserializeObject<Dictionary<string, string>>(clsApi.PostApijson("match/getCompatible?lang=" + (int)clsAppSettings.DefaultLanguage, postdata, "http://api.example/"));
            lblCompatibilityResult.Text = DictionaryCompatibility["result"];            
        }

    }
}
