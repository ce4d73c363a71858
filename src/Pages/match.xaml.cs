/*
 * Code-behind for a page that collects birth details for two people, a first ("Male") slot and a
 * second ("Female") slot. It fills the two slots from JSON and place data left in
 * Application.Current.Properties by other pages, and it lets the user pick day, month and year
 * through three overlay views per slot. On submit, both dates are checked and the combined details
 * are serialized into the "bdMM" property. Each slot can also be cleared, opened from saved birth
 * data or saved as a JSON text file. Opening and saving both need a stored login and a granted
 * permission.
 */
using birthData.Gen_Classes;
using birthData.Models;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using birthData.Popups;
namespace birthData.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class match : ContentPage
    {
        /// <summary>
        /// Shared language helper; the constructor uses it to apply the current language to the
        /// title stack and the main grid.
        /// </summary>
        clsLanguage lang = new clsLanguage();
        public match()

        {

            InitializeComponent();
            lang.LoadLanguage(stkTitle);
            lang.LoadLanguage(mainGrid);

            // Both slots start on today's date. OnAppearing then either overwrites them with
            // stored birth data or sets only the time pickers to the current time.
            loadButtonValues();
            
            // Records which page is active in shared static state.
            clsGen.CurrentPage = "match";

        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The male-specific key wins over the generic key. It is removed after use, so it
            // fills the first slot only once. "SelectedBirthData" is left in place, so it refills
            // the first slot every time the page appears until something else removes it.
            if (Application.Current.Properties.ContainsKey("SelectedBirthDataMale"))
            {
                birthdata bd = JsonConvert.DeserializeObject<birthdata>(Application.Current.Properties["SelectedBirthDataMale"].ToString());
                setEntryValuesFirstPerson(bd);
                Application.Current.Properties.Remove("SelectedBirthDataMale");
            }
            else if (Application.Current.Properties.ContainsKey("SelectedBirthData"))
            {
                birthdata bd = JsonConvert.DeserializeObject<birthdata>(Application.Current.Properties["SelectedBirthData"].ToString());
                setEntryValuesFirstPerson(bd);
            }
            else
            {
                // With no stored data, only the time is reset. The date buttons keep whatever they
                // already show.
                Mtime.Time = new TimeSpan(DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            }
            // The second slot is checked independently of the first, so both slots can be filled
            // in one appearance. Its key is also removed once used.
            if (Application.Current.Properties.ContainsKey("SelectedBirthDataFemale"))
            {
                birthdata bd = JsonConvert.DeserializeObject<birthdata>(Application.Current.Properties["SelectedBirthDataFemale"].ToString());
                setEntryValuesSecondPerson(bd);
                Application.Current.Properties.Remove("SelectedBirthDataFemale");
            }
            else
            {
                Ftime.Time = new TimeSpan(DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            }
        }
        /// <summary>
        /// Copies a stored record into the first-slot controls. The gender radio is set from an
        /// exact "Female" comparison. Hour, minutes and seconds are parsed with Convert.ToInt32, so
        /// non-numeric text throws a FormatException here.
        /// </summary>
        void setEntryValuesFirstPerson(birthdata bd)
        {
            CultureInfo provider = new CultureInfo("en-US");
            EntMName.Text = bd.Name;
            rbtnFemale1.IsChecked = bd.gender == "Female";
            btnyearMale.Text = bd.Year;
            btnMonthMale.Text = bd.Month;
            btnDateMale.Text = bd.Date;
            // TimeSpan accepts out-of-range parts and normalises them, e.g. hour "25" becomes 1
            // day 1 hour.
            Mtime.Time = new TimeSpan(Convert.ToInt32(bd.Hour), Convert.ToInt32(bd.Minutes), Convert.ToInt32(bd.Seconds));
            setLattLongValueFirstPerson(bd.Lattitude,bd.Longitude,bd.Zone);
        }
        void setLattLongValueFirstPerson(string latitude,string longitude,string Zone)
        {
            
            entTimezoneMale.Text = Zone;
            entLattMale.Text = latitude;
            entLongMale.Text = longitude;
            
        }
        /// <summary>
        /// Mirror of setEntryValuesFirstPerson for the second-slot controls.
        /// </summary>
        void setEntryValuesSecondPerson(birthdata bd)
        {
            CultureInfo provider = new CultureInfo("en-US");
            EntFName.Text =bd.Name;
            rbtnFemale2.IsChecked = bd.gender == "Female";
            btnyearFemale.Text = bd.Year;
            btnMonthFemale.Text = bd.Month;
            btnDateFemale.Text = bd.Date;
            Ftime.Time = new TimeSpan(Convert.ToInt32(bd.Hour), Convert.ToInt32(bd.Minutes), Convert.ToInt32(bd.Seconds));
            setLattLongValueSecondPerson(bd.Lattitude, bd.Longitude, bd.Zone);

        }
        void setLattLongValueSecondPerson(string latitude, string longitude, string Zone)
        {
            
            entTimezoneFemale.Text = Zone;
            entLattFemale.Text = latitude;
            entLongFemale.Text = longitude;
            

        }
        /// <summary>
        /// Fills the "bdMM" property only when both dates are real calendar dates.
        /// </summary>
        void btnSubmit_Click(System.Object sender, System.EventArgs e)
        {
        
            // The outcome comes from the synchronous isValidDate calls. The two validatedate calls
            // that follow are async void and are not awaited. They only show the alert and reopen
            // the day picker for a slot whose date is invalid.
            bool datesValid = isValidDate(btnyearFemale.Text, btnMonthFemale.Text, btnDateFemale.Text) && isValidDate(btnyearMale.Text, btnMonthMale.Text, btnDateMale.Text);
            validatedateFeMale();
            validatedateMale();
            if (!datesValid)
            {
                return;
            }
            // The combined record is stored as a JSON string under "bdMM". On an invalid date the
            // handler returns before this, so any earlier value under that key is left unchanged.
            Application.Current.Properties["bdMM"] = JsonConvert.SerializeObject(getbdMM());
        }
        /// <summary>
        /// Returns false for any input the DateTime constructor or Convert rejects. For example,
        /// 2023/2/30 throws ArgumentOutOfRangeException, and "abc" throws FormatException. Null
        /// text converts to 0, so a null month gives month 0, which also fails.
        /// </summary>
        private bool isValidDate(string year, string month, string day)
        {
            try
            {
                DateTime checkdate = new DateTime(Convert.ToInt32(year), Convert.ToInt32(month), Convert.ToInt32(day));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Builds the two-person record from the current control values. Times are written as plain
        /// integers, e.g. 09:05:00 gives "9", "5", "0".
        /// </summary>
        private clsBirthdataMM getbdMM()
        {
            // transitTime is rebuilt from its parts, which drops sub-second precision from the
            // current local time.
            DateTime dt = DateTime.Now;
            clsBirthdataMM bdMM = new clsBirthdataMM()
            {
                MName = EntMName.Text,
                MDate = btnDateMale.Text,
                MMonth = btnMonthMale.Text,
                MYear = btnyearMale.Text,
                MHour = Mtime.Time.Hours.ToString(),
                MMinutes = Mtime.Time.Minutes.ToString(),
                MSeconds = Mtime.Time.Seconds.ToString(),
                MTimeZone = entTimezoneMale.Text,
                MLattitude =entLattMale.Text,
                MLongitude = entLongMale.Text,
                MPlace = EntMPlace.Text,
                FName = EntFName.Text,
                FDate = btnDateFemale.Text,
                FMonth = btnMonthFemale.Text,
                FYear = btnyearFemale.Text,
                FHour = Ftime.Time.Hours.ToString(),
                FMinutes = Ftime.Time.Minutes.ToString(),
                FSeconds = Ftime.Time.Seconds.ToString(),
                FTimeZone = entTimezoneFemale.Text,
                FLattitude = entLattFemale.Text,
                FLongitude = entLongFemale.Text,
                FPlace =EntFPlace.Text,
                MyAPIKey = clsApi.MyAPIKey,
                transitTime = new DateTime(dt.Year, dt.Month, dt.Day,dt.Hour,dt.Minute,dt.Second)
            };
            return bdMM;
        }
        /// <summary>
        /// Sets both slots' day, month and year buttons to today's values, without leading zeros,
        /// e.g. "3" rather than "03".
        /// </summary>
        void loadButtonValues()
        {
            DateTime currentDate = DateTime.Now;
            btnyearFemale.Text = currentDate.Year.ToString();
            btnyearMale.Text = currentDate.Year.ToString();
            btnMonthFemale.Text = currentDate.Month.ToString();
            btnDateFemale.Text = currentDate.Day.ToString();
            btnMonthMale.Text = currentDate.Month.ToString();
            btnDateMale.Text = currentDate.Day.ToString();
        }
        /// <summary>
        /// Packs single-person values into a bdshort, taking the API key from clsSetting rather
        /// than clsApi as getbdMM does.
        /// </summary>
        bdshort setbdShortVal(string name, string date, string month, string year, string hour, string minutes, string seconds, string timezone, string latt, string longi, string place)
        {
            bdshort obj = new bdshort()
            {
                Name = name,
                Date = date,
                Month = month,
                Year = year,
                Hour = hour,
                Minutes = minutes,
                Seconds = seconds,
                TimeZone = timezone,
                Place = place,
                Lattitude = latt,
                Longitude = longi,
                MyAPIKey = clsSetting.MyAPIKey
            };
            return obj;
        }
        void imgHome_Tapped(System.Object sender, System.EventArgs e)
        {
            // Replaces the whole navigation stack with a fresh home page rather than pushing onto
            // it.
            Application.Current.MainPage = new NavigationPage(new HomePage());
        }
        void btnSearchPlaceFemale_Clicked(System.Object sender, System.EventArgs e)
        {
            // Gender tags which slot the place search is for: 1 for the second slot and 0 for the
            // first (see btnSearchPlaceMale_Clicked).
            searchplace sp = new searchplace();
            sp.Gender = 1;
            Navigation.PushAsync(sp);
        }
       
        void btnSearchPlaceMale_Clicked(System.Object sender, System.EventArgs e)
        {
            searchplace sp = new searchplace();
            sp.Gender = 0;
            Navigation.PushAsync(sp);
        }
        /// <summary>
        /// Applies stored place selections to the matching slot. The "spMale" and "spFemale" keys
        /// are not removed, so the same place is reapplied on every appearance. It overwrites any
        /// coordinates set from birth data in OnAppearing.
        /// </summary>
        void ContentPage_Appearing(System.Object sender, System.EventArgs e)
        {
            placeList plist = new placeList();

            if (Application.Current.Properties.ContainsKey("spMale"))
            {
                plist = (placeList)Application.Current.Properties["spMale"];
                // Latitude and its sign are joined as text, e.g. "28.6" + "N" gives "28.6N". The
                // longitude on the next line is built the same way.
                entLattMale.Text = plist.latitude + plist.latsign;
                entLongMale.Text = plist.longitude + plist.longsign;
                entTimezoneMale.Text = plist.Timezone;
                EntMPlace.Text = plist.placename + ", " + plist.country;
            }
            if (Application.Current.Properties.ContainsKey("spFemale"))
            {
                plist = (placeList)Application.Current.Properties["spFemale"];
                entLattFemale.Text = plist.latitude + plist.latsign;
                entLongFemale.Text = plist.longitude + plist.longsign;
                entTimezoneFemale.Text = plist.Timezone;
                EntFPlace.Text = plist.placename + ", " + plist.country;
            }
        }

       

      
             /// <summary>
             /// The three date-part buttons for the first slot each open their overlay. Opening
             /// month or year also runs validatedateMale, which can swap straight back to the day
             /// view if the current date is invalid.
             /// </summary>
             void btnDate_ClickedMale(object sender, EventArgs e)
        {
            dateviewMale.IsVisible = true;
        }
        void btnMonth_ClickedMale(object sender, EventArgs e)
        {
            MonthviewMale.IsVisible = true;
            validatedateMale();
        }
        void btnyear_ClickedMale(object sender, EventArgs e)
        {
            yearviewMale.IsVisible = true;
            validatedateMale();
        }
        void dateview_btnNextChangeMale(object sender, EventArgs e)
        {
            dateviewMale.IsVisible = false;
            MonthviewMale.IsVisible = true;
        }
        /// <summary>
        /// The month number is taken from the button's ClassId, not its caption. The 500 ms wait
        /// leaves the month view on screen briefly before the year view replaces it. This gives the
        /// day, month, year order used by the other handlers.
        /// </summary>
        async void Monthview_btnMonthChangeMale(object sender, EventArgs e)
        {
            Button b = (Button)sender;
            btnMonthMale.Text = b.ClassId;
            await Task.Delay(500);
            MonthviewMale.IsVisible = false;
            yearviewMale.IsVisible = true;
        }
        /// <summary>
        /// Reports an invalid first-slot date with an alert, then hides the month and year views
        /// and shows the day view. Being async void, its callers continue before the alert is
        /// dismissed.
        /// </summary>
        async void validatedateMale()
        {
            try
            {
                // The parsed date is discarded. Construction is used only as the validity test.
                DateTime checkdate = new DateTime(Convert.ToInt32(btnyearMale.Text), Convert.ToInt32(btnMonthMale.Text), Convert.ToInt32(btnDateMale.Text));
            }
            catch (Exception ex)
            {
                await DisplayAlert("Kundli Chakra 2020 Lite", "Invalid Date", "Ok");
                yearviewMale.IsVisible = false;
                MonthviewMale.IsVisible = false;
                dateviewMale.IsVisible = true;
            }
        }
        /// <summary>
        /// Same check as validatedateMale, applied to the second slot's controls and views.
        /// </summary>
        async void validatedateFeMale()
        {
            try
            {
                DateTime checkdate = new DateTime(Convert.ToInt32(btnyearFemale.Text), Convert.ToInt32(btnMonthFemale.Text), Convert.ToInt32(btnDateFemale.Text));
            }
            catch (Exception ex)
            {
                await DisplayAlert("Kundli Chakra 2020 Lite", "Invalid Date", "Ok");
                yearviewFemale.IsVisible = false;
                MonthviewFemale.IsVisible = false;
                dateviewFemale.IsVisible = true;
            }
        }
        /// <summary>
        /// Stores the tapped day from the button text. After a 500 ms pause it advances from the
        /// day view to the month view.
        /// </summary>
        async void dateview_btnDateChangeMale(object sender, EventArgs e)
        {
            Button b = (Button)sender;
            btnDateMale.Text = b.Text;
            await Task.Delay(500);
            dateviewMale.IsVisible = false;
            MonthviewMale.IsVisible = true;
        }
        void Monthview_btnPreviousChangeMale(object sender, EventArgs e)
        {
            MonthviewMale.IsVisible = false;
            dateviewMale.IsVisible = true;
        }
        void Monthview_btnNextChangeMale(object sender, EventArgs e)
        {
            MonthviewMale.IsVisible = false;
            yearviewMale.IsVisible = true;
        }
        void yearview_btnNextChangeMale(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Choosing a year ends the picker sequence by hiding the year view. No validation runs at
        /// this step.
        /// </summary>
        void yearview_btnYearChangeMale(object sender, EventArgs e)
        {
            Button b = (Button)sender;
            btnyearMale.Text = b.Text;
            yearviewMale.IsVisible = false;
        }
        /// <summary>
        /// Back button on the year view returns to the month view. The month view's back button
        /// returns to the day view.
        /// </summary>
        void yearview_btnPreviousChangeMale(object sender, EventArgs e)
        {
            yearviewMale.IsVisible = false;
            MonthviewMale.IsVisible = true;
        }


        /// <summary>
        /// Second-slot picker handlers follow the same day, month, year flow as the first slot's,
        /// using the Female-named controls.
        /// </summary>
        void btnDate_ClickedFemale(object sender, EventArgs e)
        {
            dateviewFemale.IsVisible = true;
        }
        void btnMonth_ClickedFemale(object sender, EventArgs e)
        {
            MonthviewFemale.IsVisible = true;
            validatedateFeMale();
        }
        void btnyear_ClickedFemale(object sender, EventArgs e)
        {
            yearviewFemale.IsVisible = true;
            validatedateFeMale();
        }
        void dateview_btnNextChangeFemale(object sender, EventArgs e)
        {
            dateviewFemale.IsVisible = false;
            MonthviewFemale.IsVisible = true;
        }
        async void Monthview_btnMonthChangeFemale(object sender, EventArgs e)
        {
            Button b = (Button)sender;
            btnMonthFemale.Text = b.ClassId;
            await Task.Delay(500);
            MonthviewFemale.IsVisible = false;
            yearviewFemale.IsVisible = true;
        }
     
        async void dateview_btnDateChangeFemale(object sender, EventArgs e)
        {
            Button b = (Button)sender;
            btnDateFemale.Text = b.Text;
            await Task.Delay(500);
            dateviewFemale.IsVisible = false;
            MonthviewFemale.IsVisible = true;
        }
        void Monthview_btnPreviousChangeFemale(object sender, EventArgs e)
        {
            MonthviewFemale.IsVisible = false;
            dateviewFemale.IsVisible = true;
        }
        void Monthview_btnNextChangeFemale(object sender, EventArgs e)
        {
            MonthviewFemale.IsVisible = false;
            yearviewFemale.IsVisible = true;
        }
        void yearview_btnNextChangeFemale(object sender, EventArgs e)
        {

        }
        void yearview_btnYearChangeFemale(object sender, EventArgs e)
        {
            Button b = (Button)sender;
            btnyearFemale.Text = b.Text;
            yearviewFemale.IsVisible = false;
        }
        void yearview_btnPreviousChangeFemale(object sender, EventArgs e)
        {
            yearviewFemale.IsVisible = false;
            MonthviewFemale.IsVisible = true;
        }
        void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {

        }

     
            /// <summary>
            /// Resets the first slot to an empty name, male gender and the current date and time.
            /// It clears the timezone and coordinates but leaves the place entry as it is.
            /// </summary>
            void tapNew_Tapped(object sender, EventArgs e)
        {
            DateTime dt = DateTime.Now;
            EntMName.Text = "";
            rbtnMale1.IsChecked = true;
            btnyearMale.Text = dt.Year.ToString();
            btnMonthMale.Text = dt.Month.ToString();
            btnDateMale.Text = dt.Day.ToString();
            Mtime.Time = new TimeSpan(dt.Hour, dt.Minute, dt.Second);
            entTimezoneMale.Text = "";
            entLattMale.Text = "";
            entLongMale.Text = "";
        }
        /// <summary>
        /// The "Male" and "Female" tags passed to open and save select which slot the operation
        /// uses.
        /// </summary>
        void tapOpen1_Tapped(object sender, EventArgs e)
        {
            open("Male");
        }
        void tapSave1_Tapped(object sender, EventArgs e)
        {
            save("Male");
        }

        /// <summary>
        /// Same reset as tapNew_Tapped, applied to the second slot.
        /// </summary>
        void tapNew2_Tapped(object sender, EventArgs e)
        {
            DateTime dt = DateTime.Now;
            EntFName.Text = "";
            rbtnMale2.IsChecked = true;
            btnyearFemale.Text = dt.Year.ToString();
            btnMonthFemale.Text = dt.Month.ToString();
            btnDateFemale.Text = dt.Day.ToString();
            Ftime.Time = new TimeSpan(dt.Hour, dt.Minute, dt.Second);
            entTimezoneFemale.Text = "";
            entLattFemale.Text = "";
            entLongFemale.Text = "";
        }
        void tapOpen2_Tapped(object sender, EventArgs e)
        {
            open("Female");
        }
        void tapSave2_Tapped(object sender, EventArgs e)
        {
            save("Female");
        }
        /// <summary>
        /// A stored "LoginCredential" preference gates access. Without it the login page is pushed
        /// instead. With it, the openBirthdata page opens only if clsGen.checkPermission returns
        /// true, and it is given the slot tag.
        /// </summary>
        async void open(string person = "")
        {
            if (Preferences.ContainsKey("LoginCredential"))
            {
                if (await clsGen.checkPermission())
                {
                    openBirthdata openpopup = new openBirthdata(person);
                    await Navigation.PushAsync(openpopup);
                }
            }                
            else
            {
                Navigation.PushAsync(new loginuser(true));

            }
            
        }
        /// <summary>
        /// Asks for a folder and file name in a popup, then writes the chosen slot as JSON to
        /// "&lt;filename&gt;.txt" under a folder inside clsAPIbirthdatamethods.birthdatafile.
        /// </summary>
        async void save(string person)
        {
            if (Preferences.ContainsKey("LoginCredential"))
            {
                if (await clsGen.checkPermission())
                {
                    DateTime dt = DateTime.Now;
                    string birthdatafolder = clsAPIbirthdatamethods.birthdatafile;
                    // The Contains test is case-sensitive. "Female" contains "male" but not
                    // "Male", so only the "Male" tag selects the first slot. This holds here and
                    // in the branch further down.
                    string matchName = person.Contains("Male") ? EntMName.Text : EntFName.Text;
                    PopupSaveFolder popUp = new PopupSaveFolder(matchName);
                    await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(popUp);
                    // Waits until the popup closes. Its result is the folder name, and popUp.save
                    // tells whether the user confirmed.
                    string folder = await popUp.PopupClosedTask;
                    string filename = popUp.Filename;
                    if (popUp.save)
                    {
                        string folderPath = Path.Combine(birthdatafolder, folder);
                        if (!Directory.Exists(folderPath))
                        {
                            DirectoryInfo di = Directory.CreateDirectory(folderPath);
                        }
                        string backingFile = Path.Combine(folderPath, filename + ".txt");
                        // A new file is created empty first. An existing file is replaced only
                        // after the user agrees; declining ends the save with nothing written.
                        if (!File.Exists(backingFile))
                        {
                            File.Create(backingFile).Close();
                        }
                        else if (!await DisplayAlert("Kundli Chakra", "File Already Exists.\nDo You Want to Replace?", "Replace", "No"))
                        {
                            return;
                        }
                        birthdata bd = new birthdata();
                        if (person.Contains("Male"))
                        {
                            setBDValuesFirstPerson(bd);
                        }
                        else
                        {
                            setBDValuesSecondPerson(bd);
                        }
                        bd.fileName = filename;
                        bd.Token = clsGen.Token;
                        // Ids are "Bd" plus a number from 0 to 9999998, e.g. "Bd4821". They are
                        // not checked against existing ids.
                        bd.birthdataId = CreateRandomId();
                        // The category comes from the item selected in the popup.
                        bd.catid = popUp.selecteditem.Key;
                        string jsonBD = JsonConvert.SerializeObject(bd);
                        // A failure in SaveData shows a "not saved" alert and skips the success
                        // message.
                        try
                        {
                            await SaveData(jsonBD, backingFile, birthdatafolder);
                        }
                        catch (Exception)
                        {
                            await DisplayAlert("Kundli Chakra", "Birthdata Not Saved", "Ok");
                            return;
                        }
                        await DisplayAlert("Saved", "Birthdata Saved", "Ok");
                    }                    
                }
            }
            else
            {
                Navigation.PushAsync(new loginuser(true));

            }

        }
        /// <summary>
        /// Writes Data plus a line terminator to the combined path. File.CreateText truncates any
        /// existing content. Exceptions are rethrown unchanged so the caller can report them.
        /// </summary>
        public async Task SaveData(string Data, string filename, string folder)
        {
            try
            {
                // Path.Combine returns filename as it is when filename is already rooted, so
                // folder only matters for relative names.
                string filepath = Path.Combine(folder, filename);
                using (StreamWriter writer = File.CreateText(filepath))
                {
                    await writer.WriteLineAsync(Data);

                }
            }
            catch (Exception E)
            {
                throw;
            }
        }
        /// <summary>
        /// Builds the "Bd" id from a freshly seeded Random.
        /// </summary>
        string CreateRandomId()
        {
            Random rand = new Random();
            string Code = "Bd" + rand.Next(0, 9999999).ToString();
            return Code;
        }
        /// <summary>
        /// Copies the first slot's controls into a birthdata record. Gender is "Male" only when
        /// rbtnMale1 is checked, otherwise "Female". The current ayanamsha setting is recorded with
        /// the data.
        /// </summary>
        void setBDValuesFirstPerson(birthdata bd)
        {
            bd.Name = EntMName.Text;
            bd.Date = btnDateMale.Text;
            bd.Month = btnMonthMale.Text;
            bd.Year = btnyearMale.Text;
            bd.Hour = Mtime.Time.Hours.ToString();
            bd.Minutes = Mtime.Time.Minutes.ToString();
            bd.Seconds = Mtime.Time.Seconds.ToString();
            bd.gender = rbtnMale1.IsChecked ? "Male" : "Female";
            bd.Zone = entTimezoneMale.Text;
            bd.Lattitude = entLattMale.Text;
            bd.Longitude = entLongMale.Text;
            bd.ayanmasa = clsAppSettings.Ayanamsha;
        }
        /// <summary>
        /// Mirror of setBDValuesFirstPerson, reading the second slot's controls and rbtnMale2.
        /// </summary>
        void setBDValuesSecondPerson(birthdata bd)
        {
            bd.Name = EntFName.Text;
            bd.Date = btnDateFemale.Text;
            bd.Month = btnMonthFemale.Text;
            bd.Year = btnyearFemale.Text;
            bd.Hour = Ftime.Time.Hours.ToString();
            bd.Minutes = Ftime.Time.Minutes.ToString();
            bd.Seconds = Ftime.Time.Seconds.ToString();
            bd.gender = rbtnMale2.IsChecked ? "Male" : "Female";
            bd.Zone = entTimezoneFemale.Text;
            bd.Lattitude = entLattFemale.Text;
            bd.Longitude = entLongFemale.Text;
            bd.ayanmasa = clsAppSettings.Ayanamsha;
        }

    }



}
