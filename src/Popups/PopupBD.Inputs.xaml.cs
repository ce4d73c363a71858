/*
 * Event handlers for the birth data popup keep the field bd, the entry boxes and the buttons in
 * step. They open date, time and place pickers, fill coordinates from the device position, and
 * store app settings and the easy-input flag in Preferences. Typed date and time parts are checked
 * in TextChanged, copied to their buttons once complete, and move focus through date, month, year,
 * hour, minutes and seconds to the transit place button. Several handlers that leave the popup
 * give taskCompletionSource a result of "Open", "Place" or "Close". SaveData and ReadData write
 * and read single text files under birthdatafolder.
 */
using Plugin.Geolocator;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using birthData.Gen_Classes;
using birthData.DateTimePicker;
using System.Threading.Tasks;
using birthData.Models;
using System.Collections.Generic;
using Xamarin.Forms.Maps;
using birthData.Interfaces;
using Newtonsoft.Json;
using System.IO;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System;
using System.Linq;
using birthData.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using birthData.Render;

namespace birthData.Popups
{
    public partial class PopupBD : PopupPage, INotifyPropertyChanged
    {
        /// <summary>
        /// A failed write is thrown on to the caller, as match.SaveData does.
        /// </summary>
        public async Task SaveData(string Data, string filename)
        {
            try
            {
                string path = Path.Combine(birthdatafolder, filename);

                // File.CreateText creates the file or truncates an existing one, so afterwards it
                // holds only Data and a line terminator. The using block closes the writer before
                // the method returns. SaveData takes filename exactly as given, while ReadData
                // appends ".txt" itself.
                using (StreamWriter writer = File.CreateText(path))
                {
                    await writer.WriteLineAsync(Data);
                }
            }
            catch (Exception ex)
            {
                throw;
            }

        }
     
        /// <summary>
        /// Starts a fresh record: bd is replaced, then transit data and place defaults are written
        /// into that new object, so setTransitData must run after the assignment. All date and time
        /// controls are then set to the current moment.
        /// </summary>
        private void newbd_Tapped(object sender, EventArgs e)
        {
            bd = new birthdata();
            setTransitData();
            setplaceDefaultValues();
            var dt = DateTime.Now;
            entName.Text = "";
            // The hour, minute and second buttons are filled directly because a value such as 9
            // has one digit, and its entry would not copy it.
            btnHour.Text = dt.Hour.ToString();
            btnMinutes.Text = dt.Minute.ToString();
            btnSeconds.Text = dt.Second.ToString();
            // the entries copy a day or month to its button only at two digits, so the buttons take them here
            btnDate.Text = dt.Day.ToString();
            btnMonth.Text = dt.Month.ToString();

            // Setting an entry's Text fires its TextChanged handler. A two-digit value is copied
            // to its button again and moves focus on, and the four-digit year written to entYear
            // is what fills btnyear.
            entDate.Text = dt.Day.ToString();
            entMonth.Text = dt.Month.ToString();
            entYear.Text = dt.Year.ToString();

            entHour.Text = dt.Hour.ToString();
            entminutes.Text = dt.Minute.ToString();
            entsSeconds.Text = dt.Second.ToString();
        }

        /// <summary>
        /// Stamps the transit date and time on bd from the current clock as unpadded strings, so 9
        /// minutes is stored as "9". Latitude, longitude and zone are fixed text values.
        /// </summary>
        private void setTransitData()
        {
            var tr = DateTime.Now;
            bd.TransitDate = tr.Day.ToString();
            bd.TransitMonth= tr.Month.ToString();
            bd.TransitYear= tr.Year.ToString();

            bd.TransitHour= tr.Hour.ToString();
            bd.TransitMinutes = tr.Minute.ToString();
            bd.TransitSeconds = tr.Second.ToString();

            bd.TransitLattitude = "28.40N";
            bd.TransitLongitude = "77.13E";
            bd.TransitTimeZone = "5.30";
        }

        /// <summary>
        /// Opening saved records requires a stored "LoginCredential" preference and a passing
        /// clsGen.checkPermission. Without a credential, the login page is pushed and the popup is
        /// popped, and no result is set.
        /// </summary>
        private async void openButton_Tapped(object sender, EventArgs e)
        {
            if (Preferences.ContainsKey("LoginCredential"))
            {
                if (await clsGen.checkPermission())
                {
                    // The openBirthdata page is pushed before the popup is popped. Only after both
                    // steps does the waiting caller receive "Open".
                    openBirthdata clsOpenbirthdata = new openBirthdata("");
                    await this.Navigation.PushAsync(clsOpenbirthdata);

                    await PopupNavigation.Instance.PopAsync(true);
                    taskCompletionSource.TrySetResult("Open");
                }
                else
                {
                    await this.DisplayAlert(clsGen.appname, "Internet Required to continue with birthdata", "Ok");
                }

            }
            else
            {
                this.Navigation.PushAsync(new loginuser(true));
                PopupNavigation.Instance.PopAsync(true);
            }
        }

        /// <summary>
        /// Returns the last line of filename plus ".txt" in birthdatafolder, so a file holding the
        /// lines "a" and "b" yields "b". It returns null when the file does not exist or when
        /// reading throws.
        /// </summary>
        private string ReadData(string filename)
        {
            try
            {
                string path = Path.Combine(birthdatafolder, filename + ".txt");
                if (path == null)
                {
                    return null;
                }

                if (!File.Exists(path))
                {
                    return null;

                }

                // If the file exists but has no lines, the loop never runs and the empty string is
                // returned, not null.
                string flatLine = string.Empty;
                using (StreamReader reader = new StreamReader(path, true))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        flatLine = line;
                    }
                }
                return flatLine;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Picking a recent record loads it into the controls and moves it to the front of
        /// lstRecent. ItemsSource is cleared and then reassigned so the list redraws in the new
        /// order.
        /// </summary>
        private void lstviewRecent_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (lstviewRecent.SelectedItem != null)
            {
                var bd = lstviewRecent.SelectedItem as birthdata;
                // The local bd shadows the field, so the selection is assigned to this.bd
                // explicitly.
                this.bd = bd;
                setEntryValues(this.bd);
                lstRecent.Remove(bd);
                lstRecent.Insert(0, bd);
                lstviewRecent.ItemsSource = null;
                lstviewRecent.ItemsSource = lstRecent;
            }
            // Clearing the selection lets the same row be picked again. The event this fires
            // carries a null selection, which the check above ignores.
            lstviewRecent.SelectedItem = null;
           
           
        }

        private async void btnDate_Clicked(object sender, EventArgs e)
        {
            openDatePicker();
        }

        private void btnMonth_Clicked(object sender, EventArgs e)
        {
            openDatePicker(1);
        }

        private void btnyear_Clicked(object sender, EventArgs e)
        {
            openDatePicker(2);
        }

        /// <summary>
        /// popup is passed to DatePkr together with the current button texts; the date, month and
        /// year buttons pass 0, 1 and 2. After the picker closes, all three buttons take its
        /// values, but the entries keep their old text.
        /// </summary>
        private async void openDatePicker(int popup=0)
        {
            DatePkr popdp = new DatePkr(btnDate.Text, btnMonth.Text, btnyear.Text, popup);
            await PopupNavigation.Instance.PushAsync(popdp, true);
            // Awaiting PopupClosedTask holds the method until the picker closes, so date, month
            // and year are read only after the user has finished.
            await popdp.PopupClosedTask;

            btnDate.Text = popdp.date;
            btnMonth.Text = popdp.month;
            btnyear.Text = popdp.year;
        }

        /// <summary>
        /// Works like openDatePicker for the hour, minute and second buttons, which pass 0, 1 and
        /// 2.
        /// </summary>
        private async void openTimePicker(int popup = 0)
        {
            TimePkr popdp = new TimePkr(btnHour.Text, btnMinutes.Text, btnSeconds.Text, popup);
            await PopupNavigation.Instance.PushAsync(popdp, true);
            await popdp.PopupClosedTask;

            btnHour.Text = popdp.hour;
            btnMinutes.Text = popdp.minutes;
            btnSeconds.Text = popdp.seconds;
        }

        private void btnSeconds_Clicked(object sender, EventArgs e)
        {
            openTimePicker(2);

        }

        private void btnMinutes_Clicked(object sender, EventArgs e)
        {
            openTimePicker(1);
        }

        private void btnHour_Clicked(object sender, EventArgs e)
        {
            openTimePicker();
        }

        /// <summary>
        /// setBdValues(true) runs before the search page is pushed, so bd holds what is on screen
        /// while the place is chosen. The popup result is "Place", and PopAllAsync then removes
        /// every open popup.
        /// </summary>
        private async void btnSearchPlace_Clicked(object sender, EventArgs e)
        {
            await clsGen.startindicator();
            searchplace searchpage = new searchplace();
            searchpage.blnPopup = true;
            searchpage.SavingType = 0;
            setBdValues(true);
            await this.Navigation.PushAsync(searchpage);
            taskCompletionSource.TrySetResult("Place");

            await PopupNavigation.Instance.PopAllAsync(true);
            clsGen.stopindicator();
        }

        private async void btnCurrentLocation_Clicked(object sender, EventArgs e)
        {
            var locator = CrossGeolocator.Current;
            // DesiredAccuracy is set before GetPositionAsync so that the request uses it.
            locator.DesiredAccuracy = 50;

            try
            {
                var position = await locator.GetPositionAsync(null,null);
               
                var lattitude = position.Latitude;
                var longitude = position.Longitude;

                // The sign pickers and the degrees/minutes entries that Show reads are set before
                // geocoding, so an exception later in this block leaves them changed while bd keeps
                // its old coordinates.
                pkrLattSign.SelectedItem =  lattitude < 0 ? "S" : "N";
                pkrLongSign.SelectedItem = longitude < 0 ? "W" : "E";
                entLatt1.Text = ((int)Math.Abs(lattitude)).ToString();
                // The fractional degrees become whole minutes. For a latitude of -33.8688, the
                // picker gets "S", entLatt1 gets "33", and 0.8688 × 60 = 52.128 gives entLatt2
                // "52".
                entLatt2.Text = ((int)(Math.Abs(lattitude) % 1 * 60)).ToString("00");
                entLongt1.Text = ((int)Math.Abs(longitude)).ToString();
                entLong2.Text = ((int)(Math.Abs(longitude) % 1 * 60)).ToString("00");

                Geocoder geoCoder = new Geocoder();
                Position po = new Position(position.Latitude, position.Longitude);
                IEnumerable<string> addresses = await geoCoder.GetAddressesForPositionAsync(po);


                if (addresses.FirstOrDefault() != null)
                {
                    // The first geocoded address is split on commas, with the first piece taken as
                    // Place and the last as Country. "Street, City, Country" gives Place "Street"
                    // and Country " Country"; the leading space is kept because Split does not
                    // trim.
                    var address = addresses.FirstOrDefault().Split(',');
                    bd.Country = address[address.Length - 1];
                    bd.Place = address[0];
                    btnSearchPlace.Text = bd.Place + ", " + bd.Country;
                }

                // For -33.8688 this stores "-33.87", with the sign kept in the text. Any exception
                // from the position request or from geocoding ends the handler without a message.
                bd.Lattitude=lattitude.ToString("0.00");
                bd.Longitude=longitude.ToString("0.00");


            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Works like btnSearchPlace_Clicked, but uses SavingType 2 and leaves blnPopup unset.
        /// </summary>
        private async void btnTransitPlace_Clicked(object sender,EventArgs e)
        {
            await clsGen.startindicator();
            searchplace searchpage = new searchplace();
            searchpage.SavingType = 2;
            setBdValues(true);
            await this.Navigation.PushAsync(searchpage);
            taskCompletionSource.TrySetResult("Place");

            await PopupNavigation.Instance.PopAllAsync(true);
            clsGen.stopindicator();
        }

        /// <summary>
        /// Switching language reloads every label text before the settings are saved.
        /// </summary>
        private void PkrLang_SelectedIndexChanged(object sender, EventArgs e)
        {
            clsGen.changeLang(PkrLang.SelectedIndex);
            loadLabels();
            saveSettings();
        }

        private void PkrChart_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The picker index is cast straight to chartstyle, so the picker's item order must
            // match the enum's order.
            clsAppSettings.ChartStyle= (chartstyle)PkrChart.SelectedIndex;
            saveSettings();
        }

        private void pkrAyan_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Indexes 0 to 7 map to the listed Ayanamsa values. Any other index, such as -1 when
            // nothing is selected, keeps the current setting, although the settings are still
            // saved.
            var index= pkrAyan.SelectedIndex;
            if(index == 0)
            {
                clsAppSettings.Ayanamsha = Ayanamsa.ayanNCLahari;

            }else if(index ==1)
            {
                clsAppSettings.Ayanamsha = Ayanamsa.ayanSriSanatan;
            }
            else if (index == 2)
            {
                clsAppSettings.Ayanamsha = Ayanamsa.ayanKP;
            }
            else if (index == 3)
            {
                clsAppSettings.Ayanamsha = Ayanamsa.ayanKP2;
            }
            else if (index == 4)
            {
                clsAppSettings.Ayanamsha = Ayanamsa.ayanBVRaman;
            }
            else if (index == 5)
            {
                clsAppSettings.Ayanamsha = Ayanamsa.ayanManu;
            }
            else if (index == 6)
            {
                clsAppSettings.Ayanamsha = Ayanamsa.ayanSayan;
            }
            else if (index == 7)
            {
                clsAppSettings.Ayanamsha = Ayanamsa.ayanSPS;
            }
            saveSettings();
        }

        void saveSettings()
        {
            // The JSON replaces any earlier value stored under "KCAppSettings".
            string json = JsonConvert.SerializeObject(new clsAppSettings());
            Preferences.Set("KCAppSettings", json);

        }
        /// <summary>
        /// Each label's text is looked up by its English key through clsLanguage, so these calls
        /// must run again after every language change.
        /// </summary>
        void loadLabels()
        {
            lblMale.Text = clsLanguage.getLanguageString("Male");
            lblFemale.Text = clsLanguage.getLanguageString("Female");
            lblHour.Text = clsLanguage.getLanguageString("Hour");
            lblMinutes.Text = clsLanguage.getLanguageString("Min");
            lblSeconds.Text = clsLanguage.getLanguageString("Sec");
            lblLatt.Text = clsLanguage.getLanguageString("Latitude");
            lblLong.Text = clsLanguage.getLanguageString("Longitude");
            lblLang.Text = clsLanguage.getLanguageString("Language");
           
            lblDate.Text = clsLanguage.getLanguageString("Date");
            lblMonth.Text = clsLanguage.getLanguageString("Month");
            lblYear.Text = clsLanguage.getLanguageString("Year");
           
            lblHour.Text = clsLanguage.getLanguageString("Hour");
            lblMinutes.Text = clsLanguage.getLanguageString("Minutes");
            lblSeconds.Text = clsLanguage.getLanguageString("Seconds");

            lblNew.Text= clsLanguage.getLanguageString("New");
            lblOpen.Text = clsLanguage.getLanguageString("Open");
            lblSave.Text = clsLanguage.getLanguageString("Save");
            lblShow.Text = clsLanguage.getLanguageString("Show");

            lblRecentBirthdata.Text = clsLanguage.getLanguageString("Recent Birthdata:");
            lblDstWar.Text = clsLanguage.getLanguageString("DST/War");
            lblZone.Text = clsLanguage.getLanguageString("Zone");
            lblchartstyle.Text= clsLanguage.getLanguageString("Chart Style");
            btnCurrentLocation.Text= clsLanguage.getLanguageString("Current Location");
            btnTransitPlace.Text = clsLanguage.getLanguageString("Transit Place");


        }
     

      /// <summary>
      /// Keeps entZone1 limited to the characters HasSpecialCharacter allows. oldtext holds the
      /// last accepted text, and a rejected edit is put back to it.
      /// </summary>
      private void entZone1_TextChanged(object sender,TextChangedEventArgs e)
        {
            if(entZone1.Text.Contains(" ")==true)
            {
                // Assigning Text fires this handler again with the spaces already removed.
                entZone1.Text= entZone1.Text.Replace(" ", "");
            }

            var status=HasSpecialCharacter(entZone1.Text);
            if (status == false)
            {
                oldtext = entZone1.Text;
            }
            else
            {
              
                // When the field is empty, it is left empty instead of being restored.
                if (!string.IsNullOrEmpty(entZone1.Text))
                {
                    entZone1.Text = oldtext;
                }
            }
        }

        /// <summary>
        /// Returns true when s has a character to reject. Digits, '.', '-', and E or W in either
        /// case are allowed, so "5.30E" returns false and "5:30" returns true at the ':'. An empty
        /// string returns false.
        /// </summary>
        private bool HasSpecialCharacter(string s)
        {
            bool status = false;
           
            foreach (var c in s)
            {
                if (!char.IsLetterOrDigit(c))
                {
                    if (c == '.' || c=='-')
                    {
                    status = false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else if (char.IsLetter(c))
                {
                    if (c.ToString().ToUpper() == "E" || c.ToString().ToUpper() == "W")
                    {
                        status = false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    status = false;
                }
            }
            return status;
        }

        private void cbeasyinput_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            // The stored flag is the inverse of the checkbox, so a checked box saves "False".
            this.blnIsEasyInput = cbeasyinput.IsChecked ? false : true;
            Preferences.Set("EasyInput", blnIsEasyInput.ToString());
        }

        /// <summary>
        /// A single digit is kept in the entry only. Two digits are copied to the button and move
        /// focus on. A value over 31 shows a toast and reverts only when it has more than two
        /// characters. Non-numeric or overflowing text makes Convert throw, and the entry and the
        /// button go back to the earlier text.
        /// </summary>
        private void entDate_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.NewTextValue))
            {
                return;
            }
            
            try
            {
                // "32" has two characters, so it shows the toast but stays in the entry and is not
                // copied. "311" is put back to the old text.
                if (Convert.ToInt32(e.NewTextValue) > 31)
                {
                    DependencyService.Get<IToastMessage>().Show("Enter Valid Date");
                    if (e.NewTextValue.Length > 2)
                    {
                        entDate.Text = e.OldTextValue;
                    }
                    return;
                }
                if (e.NewTextValue.Length == 2)
                {
                    btnDate.Text = e.NewTextValue;
                    this.entMonth.Focus();
                }

            }
            catch (Exception ex)
            {
                entDate.Text = e.OldTextValue;
                btnDate.Text = e.OldTextValue;
            }
        }

        /// <summary>
        /// A month over 12 shows a toast, but the text stays in the entry and the button is left
        /// unchanged. A two-digit month such as "07" is copied to btnMonth, and focus moves to
        /// entYear.
        /// </summary>
        private void entMonth_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.NewTextValue))
            {
                return;
            }
            try
            {
                if (Convert.ToInt32(e.NewTextValue) > 12)
                {
                    DependencyService.Get<IToastMessage>().Show("Enter Valid Month");
                    return;
                }

                if (e.NewTextValue.Length == 2)
                {
                    btnMonth.Text = e.NewTextValue;
                    this.entYear.Focus();
                }
            }
            catch (Exception ex)
            {
                // Writing OldTextValue back fires this handler again with the earlier text.
                entMonth.Text = e.OldTextValue;
                btnMonth.Text = e.OldTextValue;
            }
        }

        private void entYear_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.NewTextValue))
            {
                return;
            }
            try
            {
                if (e.NewTextValue.Length > 12)
                {
                    DependencyService.Get<IToastMessage>().Show("Enter Valid Month");
                    return;
                }
                // The year has no numeric check here. Only a four-character value is copied to
                // btnyear, and focus then moves to entHour.
                if (e.NewTextValue.Length == 4)
                {
                    btnyear.Text = e.NewTextValue;
                    this.entHour.Focus();
                }
            }
            catch (Exception ex)
            {
                entYear.Text = e.OldTextValue;
                btnyear.Text = e.OldTextValue;
            }
        }

        /// <summary>
        /// An hour over 23 shows a toast and is left in the entry. Two digits are copied to
        /// btnHour, and focus moves to entminutes.
        /// </summary>
        private void entHour_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.NewTextValue))
            {
                return;
            }
            try
            {
                if (Convert.ToInt32(e.NewTextValue) > 23)
                {
                    DependencyService.Get<IToastMessage>().Show("Enter Valid Hour");
                    return;
                }
                if (e.NewTextValue.Length == 2)
                {

                    btnHour.Text = e.NewTextValue;
                    this.entminutes.Focus();

                }
            }
            catch (Exception Ex)
            {
                entHour.Text = e.OldTextValue;
                btnHour.Text = e.OldTextValue;
            }
        }

        /// <summary>
        /// Minutes over 59 show a toast. Two digits are copied to btnMinutes, and focus moves to
        /// entsSeconds.
        /// </summary>
        private void entminutes_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.NewTextValue))
            {
                return;
            }

            try
            {
                if (Convert.ToInt32(e.NewTextValue) > 59)
                {
                    DependencyService.Get<IToastMessage>().Show("Enter Valid Minutes");
                    return;
                }
                if (e.NewTextValue.Length == 2)
                {
                    btnMinutes.Text = e.NewTextValue;
                    this.entsSeconds.Focus();

                }
            }
            catch (Exception ex)
            {
                entminutes.Text = e.OldTextValue;
                btnMinutes.Text = e.OldTextValue;
            }
        }

        /// <summary>
        /// Seconds is the last part of the chain. Two digits are copied to btnSeconds, the keyboard
        /// is hidden through IKeyboardHelper, and focus moves to btnTransitPlace.
        /// </summary>
        private void entsSeconds_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.NewTextValue))
            {
                return;
            }
            try
            {
                if (Convert.ToInt32(e.NewTextValue) > 59)
                {
                    DependencyService.Get<IToastMessage>().Show("Enter Valid Seconds");
                    return;
                }
                if (e.NewTextValue.Length == 2)
                {
                    btnSeconds.Text = e.NewTextValue;
                    DependencyService.Get<IKeyboardHelper>().HideKeyboard();
                    this.btnTransitPlace.Focus();
                }
            }
            catch (Exception ex)
            {
                entsSeconds.Text = e.OldTextValue;
                btnSeconds.Text = e.OldTextValue;
            }
        }

        private void entFocused(object sender, FocusEventArgs e)
        {
            // The cast means these handlers may only be attached to RenderEntry controls; any
            // other sender throws InvalidCastException.
            RenderEntry ent = (RenderEntry)sender;
            focused(ent);
        }
        private void entUnfocused(object sender, FocusEventArgs e)
        {
            RenderEntry ent = (RenderEntry)sender;
            unfocused(ent);
        }
        void focused(RenderEntry ent)
        {
            // Selecting all the text is queued on the main thread instead of being done inline, so
            // it runs after the current focus event has returned. A null Text gives a selection
            // length of 0.
            this.Dispatcher.BeginInvokeOnMainThread(() => {
                ent.CursorPosition = 0;
                ent.SelectionLength = ent.Text == null ? 0 : ent.Text.Length;
            });
        }
        void unfocused(RenderEntry ent)
        {
            this.Dispatcher.BeginInvokeOnMainThread(() =>
            {
                ent.SelectionLength = 0;
            });
        }

        /// <summary>
        /// Runs only when the zone entry is left with text in it. bd is created if it is missing,
        /// so the zone can be stored before any record exists.
        /// </summary>
        private void entZone1_Unfocused(object sender, FocusEventArgs e)
        {
            var value = entZone1.Text;
            if (!string.IsNullOrEmpty(value))
            {
                if(bd ==null)
                {
                    bd = new birthdata();
                }
                if (value.ToUpper().Contains('E') || value.ToUpper().Contains('W'))
                {
                    value = clsGen.zonetoUTC(value);                     
                    bd.TimeZone = value;
                }
               value= clsGen.zonetoUTC(value);
               bd.Zone = value;
               // Writing the converted value back fires entZone1_TextChanged, which checks it with
               // HasSpecialCharacter like typed text.
               entZone1.Text = value;
            }
        }

        private void Closepopup_Click(object sender,EventArgs e)
        {
            // A TaskCompletionSource takes only the first result; TrySetResult ignores a later one, so
            // a second tap cannot change the answer.
            taskCompletionSource.TrySetResult("Close");
            PopupNavigation.Instance.PopAsync(true);
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills propertyname with the calling member's name when no name is
        /// passed.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyname = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyname));
        }

        /// <summary>
        /// Same steps as lstviewRecent_ItemSelected, run from the SelectionChanged event instead.
        /// </summary>
        private void lstviewRecent_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (lstviewRecent.SelectedItem != null)
            {
                var bd = lstviewRecent.SelectedItem as birthdata;
                this.bd = bd;
                setEntryValues(this.bd);
                lstRecent.Remove(bd);
                lstRecent.Insert(0, bd);
                lstviewRecent.ItemsSource = null;
                lstviewRecent.ItemsSource = lstRecent;
            }
            lstviewRecent.SelectedItem = null;
        }
    }
}
