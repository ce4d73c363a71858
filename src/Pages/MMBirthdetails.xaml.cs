/*
 * Shows the two people stored under the "bdMM" application property. Each time the page appears,
 * setData deserializes that JSON into bdMM, and getDetails turns the male and the female fields
 * into one localized multi-line text for each label. Nothing is shown when the key is absent,
 * because setData is only called after CheckPropertiesContains confirms the key exists.
 */
using birthData.Gen_Classes;
using birthData.Models;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MMBirthdetails : ContentPage
    {
        public clsBirthdataMM bdMM;
        public MMBirthdetails()
        {
            InitializeComponent();
            clsGen.CurrentPage = "MMBirthdetails";
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (clsGen.CheckPropertiesContains("bdMM"))
                setData();
        }

        public void setData()
        {
            // The JSON is read again on every appearance, so a change to the stored value shows up
            // when the user returns to the page.
            bdMM = JsonConvert.DeserializeObject<clsBirthdataMM>(Application.Current.Properties["bdMM"].ToString());
            lblMaleDetails.Text = getDetails(bdMM.MName, bdMM.MDate, bdMM.MMonth, bdMM.MYear, bdMM.MHour, bdMM.MMinutes, bdMM.MSeconds,
                bdMM.MPlace + " " + bdMM.MCity + " " + bdMM.MCountry, bdMM.MLattitude, bdMM.MLongitude, bdMM.MTimeZone);
            lblFemaleDetails.Text = getDetails(bdMM.FName, bdMM.FDate, bdMM.FMonth, bdMM.FYear, bdMM.FHour, bdMM.FMinutes, bdMM.FSeconds,
                bdMM.FPlace + " " + bdMM.FCity + " " + bdMM.FCountry, bdMM.FLattitude, bdMM.FLongitude, bdMM.FTimeZone);
        }

        string getDetails(string name, string dd, string mm, string yy, string hh, string min, string ss, string place, string latt, string longi, string zone)
        {
            // Place arrives as three parts joined by spaces, and Trim only drops the outer spaces.
            // For example, "" + " " + "X" + " " + "Y" gives "X Y", while an empty middle part
            // leaves a double space.
            return clsLanguage.getLanguageString("Name") + ": " + name + "\n"
                + clsLanguage.getLanguageString("Date of Birth") + ": " + clsGen.getFormatedDate(dd, mm, yy, hh, min, ss) + "\n"
                + clsLanguage.getLanguageString("Place") + ": " + place.Trim() + "\n"
                + clsLanguage.getLanguageString("Latitude") + ": " + latt + "\n"
                + clsLanguage.getLanguageString("Longitude") + ": " + longi + "\n"
                + clsLanguage.getLanguageString("Time Zone") + ": " + zone;
        }
    }
}
