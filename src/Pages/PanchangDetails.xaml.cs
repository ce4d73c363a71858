/*
 * Shows Panchang details for the current birth data. setData copies the name, date, place and
 * coordinates from clsAstroCalc.currentBirthdta into labels. It then posts the same record as JSON
 * to the panchang service, with the language index in the query, and maps named fields of the JSON
 * reply through clsLanguage into twenty labels. The appear flag becomes true only when every step
 * succeeds. A missing connection, an error status or an unparsable reply leaves it false, so the
 * next appearance tries again. Quickshow_ChangeData reloads regardless of the flag.
 */
using System;
using birthData.AstroClasses;
using birthData.Gen_Classes;
using birthData.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PanchangDetails : ContentPage
    {
        public bool appear = false;

        public PanchangDetails()
        {
            InitializeComponent();
            clsGen.CurrentPage = "PanchangDetails";
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (!appear)
            {
                setData();
            }
        }

        public void setData()
        {
            // The connection is checked before any label is filled, so without a connection the
            // page keeps its previous values.
            if (!clsGen.NetConnected)
            {
                DisplayAlert(clsGen.appname, "Internet Required", "Ok");
                return;
            }
            var bd = clsAstroCalc.currentBirthdta;
            lblname.Text = bd.Name;
            lblBirthDate.Text = clsLanguage.getDateofBirthString(bd.Date, bd.Month, bd.Year, bd.Hour, bd.Minutes, bd.Seconds, false);
            lblBirthPlace.Text = bd.Place + ", " + bd.Country;
            lblLatitude.Text = bd.Lattitude;
            lblLongitude.Text = bd.Longitude;
            lblTimezone.Text = bd.TimeZone;

            string result = clsApi.PostApijson($"panchang/getPanchangDetails?lang={(int)clsAppSettings.DefaultLanguage}",
                JsonConvert.SerializeObject(bd), "https://astro.horoscope-service.example/");
            // A first status element of "0" ends the load without a message. The birth labels are
            // already filled at that point, and the Panchang labels keep their old text.
            if (clsApi.chkErrstatus(result)[0] == "0")
            {
                return;
            }
            JObject c;
            try
            {
                c = JObject.Parse(result);
            }
            catch (JsonReaderException)
            {
                return;
            }
            lblVikram.Text = value(c, "Vikram_Samvat");
            lblSaka.Text = value(c, "Saka_Samvat");
            lblMonth.Text = value(c, "Month");
            lblPaksha.Text = value(c, "Paksha");
            lblSunsunrise.Text = value(c, "Sun_At_Sunrise");
            lblMoonsunrise.Text = value(c, "Moon_At_Sunrise");
            lblSunbirth.Text = value(c, "Sun_At_Birth");
            lblMoonbirth.Text = value(c, "Moon_At_Birth");
            lblTithisunrise.Text = value(c, "Tithi_At_Sunrise");
            lblTithiending.Text = value(c, "Titi_Endign_Time");
            lblTithibirth.Text = value(c, "Tithi_At_Birth");
            lblNaksunrise.Text = value(c, "Nak_At_Sunrise");
            lblNakending.Text = value(c, "Nak_Ending_Time");
            lblNakbirth.Text = value(c, "Nak_At_Birth");
            lblYogasunrise.Text = value(c, "Yoga_At_Sunrise");
            lblYogaending.Text = value(c, "Yoga_Ending_Time");
            lblYogabirth.Text = value(c, "Yoga_At_Birth");
            lblKaransunrise.Text = value(c, "Karan_At_Sunrise");
            lblKaranending.Text = value(c, "Karan_Ending_Time");
            lblKaranabirth.Text = value(c, "Karan_At_Birth");
            appear = true;
        }

        static string value(JObject c, string key)
        {
            // SelectToken returns null for an absent key, so the cast yields null and
            // getLanguageString receives that null. A token that is an object or an array throws
            // on the string cast instead.
            return clsLanguage.getLanguageString((string)c.SelectToken(key));
        }

        private void Quickshow_ChangeData(object sender, EventArgs e)
        {
            setData();
        }
    }
}
