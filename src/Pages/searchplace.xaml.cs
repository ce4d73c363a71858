/*
 * Lets the user pick a country and then a place in it, confirm the place in a dialog, and store it
 * in a slot chosen by SavingType. Country names come from a JSON asset. Choosing a country loads
 * that country's place list from an AES-encrypted asset through decryptText. Place search filters
 * that list by prefix once three letters are typed. On confirmation the record's timezone sign is
 * flipped, wartime correction may be applied through chkWartime, and the record is written to
 * Application properties or Preferences, while the save button separately persists the last picked
 * place.
 */
using birthData.Gen_Classes;
using birthData.Interfaces;
using birthData.Models;
using birthData.Popups;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Pages;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class searchplace : ContentPage
    {
        public int Gender = -1;
        public List<placeList> tempdataa;
        public bool showsavebtn;
        /// <summary>
        /// Place records for the currently chosen country, replaced wholesale by ReadAllPlaces and
        /// filtered by SearchBar_TextChanged.
        /// </summary>
        ObservableCollection<placeList> tempdata = new ObservableCollection<placeList>();

        ObservableCollection<string> lstcountries = new ObservableCollection<string>();
        public string ShowText = string.Empty;
        public int SavingType = -1;
        public string[] arrWartime = new string[3];
        /// <summary>
        /// Last place picked from the list. It is set before the confirmation dialog, so it keeps
        /// the pick and its timezone change even when Cancel is pressed, and
        /// btnSaveAsDefault_Clicked saves it.
        /// </summary>
        placeList item;
        public bool blnPopup = false;
        public bool blnWTApplied = false;

        public searchplace()
        {
            InitializeComponent();
            clsGen.CurrentPage = "searchplace";
        }
        protected async override void OnAppearing()
        {
            await startindicator();
            loadCountries();
            // The suffix is appended to the button's existing text: 0 gives "Default Place", any
            // other value gives "Transit Place", and 2 then replaces the whole text.
            btnSaveAsDefault.Text = btnSaveAsDefault.Text + (SavingType == 0 ? "Default Place" : "Transit Place");
            if (SavingType == 2)
            {
                btnSaveAsDefault.Text = "Current Transit Place";
            }

            stopindicator();
        }

        async Task startindicator()
        {
            activity.IsRunning = true;
            activity.IsEnabled = true;
            activity.IsVisible = true;
            // The 200 ms pause keeps the indicator visible before loadCountries runs;
            // loadCountries has no await inside, so it finishes before stopindicator hides the
            // indicator.
            await Task.Delay(200);
        }

        private void stopindicator()
        {
            activity.IsEnabled = false;
            activity.IsVisible = false;
            activity.IsRunning = false;
        }
        public static string getAppPath()
        {
            string Path = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            // Drops the last nine characters, so a directory ending in "bin/Debug" loses exactly
            // that part.
            if (Path.Contains("bin"))
            {
                Path = Path.Substring(0, Path.Length - 9);
            }
            return Path;
        }
        private async void loadCountries()
        {
            try
            {
                // The asset is read through the platform IAppFiles service. If reading or parsing
                // throws, the exception is swallowed and lstcountries keeps its previous contents.
                string strText =DependencyService.Get<IAppFiles>().readassets("Places/AllCountries.txt");
                
                 lstcountries = Newtonsoft.Json.JsonConvert.DeserializeObject<ObservableCollection<string>>(strText);
                
                listViewCountry.ItemsSource = lstcountries;
                listViewCountry.SelectedItem = "INDIA";
                searchbarCountry.Text = "INDIA";
                // The country list stays hidden until the user types in the country search bar.
                listViewCountry.IsVisible = false;
            }
            catch(Exception ex )
            {
              
            }
        }
        /// <summary>
        /// Decodes the Base64 text and derives a 32-byte key and then a 16-byte IV from consecutive
        /// output of one PBKDF2 (Rfc2898DeriveBytes) stream over the password and a fixed salt. It
        /// decrypts with Aes defaults and reads the plaintext as UTF-16.
        /// </summary>
        public string decryptText(string cipherText,string EncryptionKey)
        {
            byte[] bytesToBeDecrypted = Convert.FromBase64String(cipherText);
            using (Aes encryptor = Aes.Create())
            {
                Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(EncryptionKey, new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 });
                encryptor.Key = pdb.GetBytes(32);
                encryptor.IV = pdb.GetBytes(16);
                using (MemoryStream ms = new MemoryStream())
                {
                    using (CryptoStream cs = new CryptoStream(ms, encryptor.CreateDecryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(bytesToBeDecrypted, 0, bytesToBeDecrypted.Length);
                        // Closing the CryptoStream flushes the final block and strips padding;
                        // reading ms before this would miss the last block.
                        cs.Close();
                    }
                    cipherText = Encoding.Unicode.GetString(ms.ToArray());
                }
            }

            return cipherText;
        }
        private void ReadAllPlaces(string Countryname)
        {
            string EncryptionKey = "ENCRYPTION_KEY_PLACEHOLDER";
            // The asset name is built from the country, e.g. "INDIA" reads "Places/INDIA.city".
            string strText = DependencyService.Get<IAppFiles>().readassets("Places/" + Countryname + ".city");

            strText = decryptText(strText, EncryptionKey);
            tempdata = JsonConvert.DeserializeObject<ObservableCollection<placeList>>(strText);
           
        }

        async void listViewCountry_ItemSelected(object sender, EventArgs e)
        {
            if (listViewCountry.SelectedItem != null)
            {
                var Selected = listViewCountry.SelectedItem.ToString();
                // Old places are cleared first, so if loading the new country throws, searches
                // find nothing rather than the previous country's places.
                tempdata.Clear();

                searchbarCountry.Text = Selected;
                listViewCountry.ItemsSource = null;
                listViewCountry.IsVisible = false;

                this.ReadAllPlaces(Selected);
                searchbar.Focus();

            }
        }

        private void SearchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            var letter = e.NewTextValue.ToUpper();
            // Fewer than three characters hides the list: "PU" shows nothing, while "PUN" lists
            // places whose upper-cased name starts with "PUN".
            if (letter.Length < 3)
            {
                listViewPlace.ItemsSource = null;
                listViewPlace.IsVisible = false;
                return;
            }
            listViewPlace.ItemsSource = tempdata.ToList().Where(x => x.placename.ToUpper().StartsWith(letter)).ToList();
            listViewPlace.IsVisible = true;
        }

        private void SearchBarCountry_TextChanged(object sender, TextChangedEventArgs e)
        {
            var letter = e.NewTextValue.ToUpper();
            // Tests the search bar's own Text rather than e.NewTextValue; any non-empty text
            // filters countries by case-insensitive prefix.
            if (string.IsNullOrEmpty(searchbarCountry.Text))
            {
                listViewCountry.ItemsSource = null;
                listViewCountry.IsVisible = false;
                return;
            }
            listViewCountry.ItemsSource = lstcountries.ToList().Where(x => x.ToUpper().StartsWith(letter)).ToList();
            listViewCountry.IsVisible = true;
        }

        async void listViewPlace_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem == null)
            {
                return;
            }
            // The JSON round trip makes a separate copy, so the edits below leave the entry in
            // tempdata unchanged.
            item = JsonConvert.DeserializeObject<placeList>(JsonConvert.SerializeObject(e.SelectedItem));


            // The country comes from the chosen country (the search bar takes its name), not from
            // the place record.
            item.country = searchbarCountry.Text;

            item.country = searchbarCountry.Text;
            // A whole-number coordinate such as "18" becomes "18.00", so the split below always
            // finds a fractional part.
            if (!item.latitude.Contains("."))
            {
                item.latitude = item.latitude + ".00";
            }
            if (!item.longitude.Contains("."))
            {
                item.longitude = item.longitude + ".00";
            }

            try
            {
                // A fractional part of exactly "401" is cut to "40", e.g. "18.401" becomes
                // "18.40"; the try also covers an index error from the split.
                string[] arrlatt = item.latitude.Split('.');
                if (arrlatt[1].Equals("401"))
                {
                    item.latitude = arrlatt[0] + ".40";
                }
            }
            catch (Exception exe) { }
            // The dialog shows the coordinates before the timezone change below. The result is
            // true for OK.
            var result = await DisplayAlert(item.placename, "State : " + item.statename + "\nLatt : " + item.latitude + "\nLongt: " + item.longitude + "\nCountry : " + item.country, "OK", "Cancel");
            // Inverts the sign: "-4.00" becomes "4.00", "+5.30" becomes "-5.30", and unsigned
            // "5.30" becomes "-5.30".
            if (item.Timezone.Contains("-"))
            {
                item.Timezone = item.Timezone.Replace("-", "");
            }
            else if (item.Timezone.Contains("+"))
            {
                item.Timezone = item.Timezone.Replace("+", "-");
            }
            else
            {
                item.Timezone = "-" + item.Timezone;
            }
            searchbar.Text = item.placename;
            listViewPlace.IsVisible = false;
            if (result == true)
            {
                // Every slot except 0 gets the wartime check before storing, so applied values are
                // part of the stored record.
                if (SavingType != 0)
                {
                    await chkWartime(item);
                }
                if (SavingType == 0)
                {
                    Application.Current.Properties["selectedPlace"] = item;
                }
                else if (SavingType == 2)
                {
                    Application.Current.Properties["CurrentTransitPlace"] = item;
                }
                else if (SavingType == 3)
                {
                    Application.Current.Properties["HoraPlace"] = item;
                }
                else if (SavingType == 4)
                {
                    Application.Current.Properties["OtherPlace"] = item;
                }
                else if (SavingType == 5)
                {
                    Preferences.Set("SwipeDefaultPlace", JsonConvert.SerializeObject(item));
                }
                else
                {
                    Preferences.Set("TransitPlace", JsonConvert.SerializeObject(item));
                }
                // The page closes only when the save button is not offered; otherwise it stays
                // open so the place can also be saved.
                if (showsavebtn == false)
                {
                    _ = Navigation.PopAsync();
                }
                listViewPlace.SelectedItem = null;
            }
        }

        /// <summary>
        /// Passes the current local date and time as strings, plus the place's country and name, to
        /// CheckWT. A popup is shown only when the hour or minute offset is nonzero. On "Apply" the
        /// values go onto the item field rather than p, which is the same object when called from
        /// listViewPlace_ItemSelected. A missing dictionary key throws and is swallowed.
        /// </summary>
        private async Task chkWartime(placeList p)
        {
            var obj = new clsWartime();
            var now = DateTime.Now;
            Dictionary<string, string> dict = obj.CheckWT(now.Day.ToString(), now.Month.ToString(), now.Year.ToString(), now.Hour.ToString(), now.Minute.ToString(), now.Second.ToString(),p.country, p.placename);

            try
            {
                if (dict["War_Minute"] != "0" || dict["War_Hour"] != "0")
                {
                    popupWtcon popupBd = new popupWtcon();
                    await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(popupBd);
                    var Result = await popupBd.PopupClosedTask;
                    if (Result == "Apply")
                    {
                        item.wtSign = dict["war_Sign"];
                        item.wtHour = dict["War_Hour"];
                        item.wtMinute = dict["War_Minute"];
                    }
                }
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Does nothing until a place has been picked. Slot 0 saves to DefaultPlace, slot 2 to
        /// CurrentTransitPlace, and every other value to TransitPlace.
        /// </summary>
        async void btnSaveAsDefault_Clicked(object sender, EventArgs e)
        {
            if (item == null)
            {
                return;
            }
            if (SavingType == 0)
            {
                Preferences.Set("DefaultPlace", JsonConvert.SerializeObject(item));
            }
            else if (SavingType == 2)
            {
                Preferences.Set("CurrentTransitPlace", JsonConvert.SerializeObject(item));
            }
            else
            {
                Preferences.Set("TransitPlace", JsonConvert.SerializeObject(item));
            }
        }
        void searchbar_SearchButtonPressed(object sender, EventArgs e)
        {

        }
    }
}
