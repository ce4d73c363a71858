/*
 * Shows and edits the family and contact part of a birth record stored as a JSON string under the
 * "bd" key of Application.Current.Properties. The constructor translates the page when the default
 * language is not English, prefills the entries when a record exists, and sets clsGen.CurrentPage.
 * The button handler requires phone and email, merges the entries into the stored record, writes
 * it back, then opens bdnew.
 */
using birthData.Gen_Classes;
using birthData.Models;
using Newtonsoft.Json;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class personaldet : ContentPage
    {
        clsLanguage lang = new clsLanguage();
        
        public personaldet()
        {
            InitializeComponent();
            // Only non-English settings are translated, so English shows the XAML text unchanged.
            if (clsAppSettings.DefaultLanguage != language.English)
            {
                lang.LoadLanguage(mainGrid);
                Title = clsLanguage.getLanguageString(Title);
            }
            if (Application.Current.Properties.ContainsKey("bd"))
            {
                loadFilledValues();
            }

            clsGen.CurrentPage = "personaldet";
        }

        private void loadFilledValues()
        {
            birthdata bd = new birthdata();
            bd = JsonConvert.DeserializeObject<birthdata>(Application.Current.Properties["bd"].ToString());
            entgfather.Text = bd.GrandFather;
            entgMonther.Text = bd.GrandMother;
            entMother.Text = bd.MotherName;
            entFather.Text = bd.FatherName;
            entGotra.Text = bd.Gotra;
            entCaste.Text = bd.Cast;
            entPhone.Text = bd.Phone;
            entEmail.Text = bd.Email;
        }

        async void Button_Clicked(object sender, EventArgs e)
        {
            // IsNullOrEmpty lets whitespace-only input pass, so "  " counts as a phone.
            if (string.IsNullOrEmpty(entPhone.Text))
            {
                await DisplayAlert("OOPS...", "Phone Required", "OK");
                return;
            }

            if (string.IsNullOrEmpty(entEmail.Text))
            {
                await DisplayAlert("OOPS...", "Email Required", "OK");
                return;
            }

            // Reads the stored record again, so fields set elsewhere are kept and only these eight
            // are replaced.
            birthdata bd = JsonConvert.DeserializeObject<birthdata>(Application.Current.Properties["bd"].ToString());
            bd.GrandFather = entgfather.Text;
            bd.GrandMother = entgMonther.Text;
            bd.FatherName = entFather.Text;
            bd.MotherName = entMother.Text;
            bd.Email = entEmail.Text;
            bd.Phone = entPhone.Text;
            bd.Cast = entCaste.Text;
            bd.Gotra = entGotra.Text;
            // Stored back as a JSON string, the same form the constructor and this handler
            // deserialize.
            Application.Current.Properties["bd"] = JsonConvert.SerializeObject(bd);

            await DisplayAlert("Success", "Values Stored", "OK");
            await Navigation.PushAsync(new bdnew());
        }
    }
}
