/*
 * Code-behind for a page that collects birth details (name, date, time, gender, latitude,
 * longitude, zone and war-time correction), fills them from stored app properties or fixed
 * defaults, and sends them to a chart service before opening the horoscope page. On each
 * appearance it overlays any birth record, selected place and transit place held in
 * Application.Current.Properties onto the form, and lists recent records from Preferences. The
 * shared field bd is the working record: setBdValues copies the form into it, chkWartime may add a
 * war-time correction, and getStartupVals posts it and stores the returned chart data in static
 * fields of clsAstroCalc. Latitude, longitude and zone travel as text of the form whole.fraction
 * plus a one-letter sign, which setLattLongValue splits and setBdValues rebuilds.
 */
using birthData.DateTimePicker;
using birthData.Gen_Classes;
using birthData.Interfaces;
using birthData.Models;
using birthData.Service;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Threading.Tasks;
using Supremes;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RestSharp;

namespace birthData.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class bdnew : ContentPage
    {
        List<countryList> fillcountry = new List<countryList>();
        public ObservableCollection<category> CatgCollection;
        /// <summary>
        /// Working birth record shared by the appearing handler, setBdValues, chkWartime and
        /// showKundli_Tapped; it is replaced outright whenever a stored record is deserialized.
        /// </summary>
        public birthdata bd = new birthdata();
        string Gender = "Male";
        /// <summary>
        /// Recent records deserialized from the Recentopen preference and bound to lstviewRecent.
        /// </summary>
        List<birthdata> lststr;
        clsLanguage lang = new clsLanguage();
        /// <summary>
        /// Path taken from clsAPIbirthdatamethods on first appearance; save_cloud lists the files
        /// in it.
        /// </summary>
        string birthdatafolder;
        /// <summary>
        /// Set after the first Appearing pass so picker items and defaults are added once; without
        /// it every return to the page would append another 24 hours and 60 minutes to the pickers.
        /// </summary>
        bool appear = false;

        public bdnew()
        {

            InitializeComponent();
        }



        /// <summary>
        /// Has no await, so it runs synchronously and the returned task is already complete when
        /// callers await it.
        /// </summary>
        async Task startindicator()
        {

            activity.IsRunning = true;
            activity.IsEnabled = true;
            activity.IsVisible = true;
        }
        /// <summary>
        /// Reverse of startindicator, called after navigation and from finally or catch blocks so
        /// the spinner hides on success and failure alike.
        /// </summary>
        void stopindicator()
        {
            activity.IsEnabled = false;
            activity.IsVisible = false;
            activity.IsRunning = false;

        }

        /// <summary>
        /// Replaces the text of each Label in the list with its clsLanguage translation; elements
        /// of other types are left alone.
        /// </summary>
        void getLanguageConvert(List<Element> elements)
        {
            elements.Where(x => x is Label).Cast<Label>().ToList().ForEach(y =>
            { y.Text = clsLanguage.getLanguageString(y.Text); });
        }
        /// <summary>
        /// Task.Run only hops to a worker that immediately marshals the whole body back to the main
        /// thread, since every step touches UI controls. Any exception inside is swallowed, and the
        /// indicator is still stopped in finally.
        /// </summary>
        private async void ContentPage_Appearing(object sender, EventArgs e)
        {
            await startindicator();
            try
            {
                await Task.Run(() =>
                {
                    return Device.InvokeOnMainThreadAsync(() =>
                    {
                        // Order matters: pickers get items before anything selects from them, and
                        // setplaceDefaultValues runs last so its fixed coordinates show until a
                        // stored record or place below overrides them.
                        if (!appear)
                        {
                            addItemsToPIcker(0, 24, pkrWtHours);
                            addItemsToPIcker(0, 60, pkrWtMin);
                            pkrWarSign.SelectedIndex = 0;
                            LoadAllSettings();
                            birthdatafolder = clsAPIbirthdatamethods.birthdatafile;
                            setTransitData();
                            SetDefaultPlace();
                            setplaceDefaultValues();
                            appear = true;
                        }

                       
                        // A stored record replaces bd entirely, including the transit values
                        // setTransitData just wrote, and then fills the form through
                        // setEntryValues.
                        if (Application.Current.Properties.ContainsKey("SelectedBirthData"))
                        {
                            var serializedString = Application.Current.Properties["SelectedBirthData"].ToString();
                            bd = JsonConvert.DeserializeObject<birthdata>(serializedString);
                            setEntryValues(bd);
                        }
                        else
                        {
                            // With no stored record the name entry gets a fixed sample name.
                            entName.Text = "Arjun Mehta";
                        }


                        // A chosen place overrides the record's coordinates. The zone is passed
                        // without its sign when empty so setLattLongValue leaves the zone fields
                        // alone; for example latitude 28.40 with sign N is passed as 28.40N.
                        if (Application.Current.Properties.ContainsKey("selectedPlace"))
                        {
                            placeList pl = (placeList)Application.Current.Properties["selectedPlace"];
                            setLattLongValue(pl.latitude + pl.latsign, pl.longitude + pl.longsign, string.IsNullOrEmpty(pl.zone) ? pl.zone : pl.zone + pl.zonesign);
                            bd.Place = pl.placename;
                            bd.Country = pl.country;
                            bd.TimeZone = pl.Timezone;

                            btnSearchPlace.Text = pl.placename + "," + pl.cityname + "," + pl.country;
                        }

                        // A stored transit place replaces the default transit coordinates and time
                        // zone; setBdValues keeps them because its defaults apply only when the
                        // transit longitude is blank.
                        if (Application.Current.Properties.ContainsKey("CurrentTransitPlace"))
                        {
                            placeList pl = (placeList)Application.Current.Properties["CurrentTransitPlace"];
                            bd.TransitLattitude = pl.latitude + pl.latsign;
                            bd.TransitLongitude = pl.longitude + pl.longsign;
                            bd.TransitPlace = pl.placename;
                            bd.TransitTimeZone = pl.Timezone;
                        }


                        // ItemsSource is cleared before the new list is assigned so the list view
                        // rebinds.
                        if (Xamarin.Essentials.Preferences.ContainsKey("Recentopen"))
                        {
                            lststr = new List<birthdata>();
                            lststr = JsonConvert.DeserializeObject<List<birthdata>>(Xamarin.Essentials.Preferences.Get("Recentopen", ""));
                            lstviewRecent.ItemsSource = null;
                            lstviewRecent.ItemsSource = lststr;

                        }

                    });
                });
            }
            catch (Exception)
            {
            }
            finally
            {
                stopindicator();
            }


        }
        /// <summary>
        /// Each value is split at the dot: the first part is the whole degrees, the second holds
        /// the fraction followed by one sign letter, so 28.40N gives entLatt1 28, entLatt2 40 and
        /// sign N. Every value needs a dot with at least one character after it, or indexing or
        /// Substring throws; the zone is split the same way only when non-empty.
        /// </summary>
        void setLattLongValue(string latitude, string longitude, string Zone)
        {

            var lat = latitude.Split('.');
            var longt = longitude.Split('.');
            if (!string.IsNullOrEmpty(Zone))
            {
                var zones = Zone.Split('.');
                entZone1.Text = zones[0];
                entZone2.Text = zones[1].Substring(0, zones[1].Length - 1);
                pkrzonesign.SelectedItem = zones[1].Substring(zones[1].Length - 1, 1);
            }
            entLatt1.Text = lat[0];
            entLongt1.Text = longt[0];
            pkrLattSign.SelectedItem = lat[1].Substring(lat[1].Length - 1, 1);
            pkrLongSign.SelectedItem = longt[1].Substring(longt[1].Length - 1, 1);
            entLong2.Text = longt[1].Substring(0, longt[1].Length - 1);
            entLatt2.Text = lat[1].Substring(0, lat[1].Length - 1);


        }

        /// <summary>
        /// Adds start through end minus one as text and selects the first, so (0, 24) yields 0 to
        /// 23 and (0, 60) yields 0 to 59. Index equals value, which showKundli_Tapped relies on
        /// when it treats index 0 as zero war time.
        /// </summary>
        void addItemsToPIcker(int start, int end, Picker pick)
        {
            for (int i = start; i < end; i++)
            {
                pick.Items.Add(i.ToString());
            };

            pick.SelectedIndex = 0;

        }
        /// <summary>
        /// Stamps bd's transit date and time with the current local time and sets fixed transit
        /// coordinates and time zone, which a stored CurrentTransitPlace can later replace.
        /// </summary>
        void setTransitData()
        {
            DateTime dt = DateTime.Now;

            bd.TransitDate = dt.Day.ToString();
            bd.TransitMonth = dt.Month.ToString();
            bd.TransitYear = dt.Year.ToString();
            bd.TransitHour = dt.Hour.ToString();
            bd.TransitMinutes = dt.Minute.ToString();
            bd.TransitSeconds = dt.Second.ToString();
            bd.TransitLattitude = "28.40N";
            bd.TransitLongitude = "77.13E";
            bd.TransitTimeZone = "5.30";
        }
        /// <summary>
        /// Puts fixed default coordinates and zone text into the place fields and matching place,
        /// country and time zone into bd; these are what show when nothing is stored.
        /// </summary>
        void setplaceDefaultValues()
        {


            entLatt1.Text = "28";
            entLongt1.Text = "77";
            entLatt2.Text = "40";
            entLong2.Text = "13";

            entZone1.Text = "82";
            entZone2.Text = "30";

            pkrLattSign.SelectedItem = "N";
            pkrLongSign.SelectedItem = "E";
            pkrzonesign.SelectedItem = "E";
            bd.Place = "Delhi";
            bd.Country = "India";
            bd.TimeZone = "5.30";
        }
        /// <summary>
        /// Posts the escaped country name, or an empty one for null, to the atlas endpoint and
        /// caches the raw response under PlaceList in Preferences.
        /// </summary>
        void loadPlaces(string country)
        {
            string res = ApiService.PostApi("atlas/getall", "country=" + Uri.EscapeDataString(country ?? ""));
            Xamarin.Essentials.Preferences.Set("PlaceList", res);
        }

        /// <summary>
        /// Reloads bd from the JSON under the bd property and restores the name and the sign
        /// letters of latitude and longitude; the property must exist or the indexer throws.
        /// </summary>
        void loadFilRledValues()
        {
            bd = JsonConvert.DeserializeObject<birthdata>(Application.Current.Properties["bd"].ToString());
            entName.Text = bd.Name;
            string lat = bd.Lattitude;
            var valArry = latLongt(lat);
            pkrLattSign.SelectedItem = valArry[1];
            string longt = bd.Longitude;
            var valArry1 = latLongt(longt);
            pkrLongSign.SelectedItem = valArry1[1];

        }

        /// <summary>
        /// Splits a coordinate such as 77.13E into 77.13 and E. When the last character is not E,
        /// W, N or S both slots stay null, and an empty string throws because Substring gets index
        /// -1.
        /// </summary>
        string[] latLongt(string res)
        {
            string[] arr = new string[2];
            int l = res.Length;
            string val = res.Substring(l - 1, 1);
            string latt1 = res.Substring(0, l - 1);
            if (val == "E" || val == "W" || val == "N" || val == "S")
            {
                arr[0] = latt1;
                arr[1] = val;
            }
            return arr;
        }

        /// <summary>
        /// Shows the current local date and time on the date and time buttons.
        /// </summary>
        void loadPkrValues()
        {
            DateTime dt = DateTime.Now;
            btnDate.Text = dt.Day.ToString();
            btnMonth.Text = dt.Month.ToString();
            btnyear.Text = dt.Year.ToString();
            btnHour.Text = dt.Hour.ToString();
            btnMinutes.Text = dt.Minute.ToString();
            btnSeconds.Text = dt.Second.ToString();
        }

        /// <summary>
        /// Unlike addItemsToPIcker the end bound is inclusive, and the selection is made by item
        /// text rather than by index.
        /// </summary>
        void pickerloop(Picker pkr, int start, int ending, string selecteditem)
        {
            for (int i = start; i <= ending; i++)
            {
                pkr.Items.Add(i.ToString());
            };
            pkr.SelectedItem = selecteditem;
        }

        /// <summary>
        /// Copies the form into bd and stores its JSON under the bd property. Coordinates are
        /// rebuilt as whole, dot, fraction, sign, so 28, 40 and N give 28.40N, the shape
        /// setLattLongValue parses. The latitude, longitude and war-time pickers need a selection,
        /// since ToString is called on it.
        /// </summary>
        void setBdValues()
        {

            DateTime dt = DateTime.Now;
            bd.Name = entName.Text;
            bd.Date = btnDate.Text;
            bd.Month = btnMonth.Text;
            bd.Year = btnyear.Text;
            bd.Hour = btnHour.Text;
            bd.Minutes = btnMinutes.Text;
            bd.Seconds = btnSeconds.Text;
            bd.gender = Gender;
            bd.Lattitude = entLatt1.Text + "." + entLatt2.Text + pkrLattSign.SelectedItem.ToString();

            bd.Longitude = entLongt1.Text + "." + entLong2.Text + pkrLongSign.SelectedItem.ToString();
            bd.Zone = entZone1.Text + "." + entZone2.Text + pkrzonesign.SelectedItem;
            bd.WarTimeHour = pkrWtHours.SelectedItem.ToString();
            bd.WarTimeMin = pkrWtMin.SelectedItem.ToString();
            bd.WartimeSign = pkrWarSign.SelectedItem.ToString();
            bd.ayanmasa = clsAppSettings.Ayanamsha;

            // Transit date and time are always reset to the moment of the call.
            bd.TransitDate = dt.Day.ToString();
            bd.TransitMonth = dt.Month.ToString();
            bd.TransitYear = dt.Year.ToString();
            bd.TransitHour = dt.Hour.ToString();
            bd.TransitMinutes = dt.Minute.ToString();
            bd.TransitSeconds = dt.Second.ToString();
            // Default transit coordinates apply only when no transit longitude is set yet, so a
            // stored transit place survives.
            if (string.IsNullOrWhiteSpace(bd.TransitLongitude))
            {
                bd.TransitLattitude = "28.40N";
                bd.TransitLongitude = "77.13E";
                bd.TransitTimeZone = "5.30";
            }

            Application.Current.Properties["bd"] = JsonConvert.SerializeObject(bd);

        }
        /// <summary>
        /// Any gender other than Male checks the female button. War-time pickers are selected by
        /// text, so stored values must match existing items such as 0 to 23.
        /// </summary>
        void setEntryValues(birthdata bd)
        {
            var enUSCulture = new CultureInfo("en-US");
            entName.Text = bd.Name;
            btnyear.Text = bd.Year;
            btnMonth.Text = bd.Month;
            btnDate.Text = bd.Date;
            btnHour.Text = bd.Hour;
            btnMinutes.Text = bd.Minutes;
            btnSeconds.Text = bd.Seconds;
            if (bd.gender == "Male")
            {
                rbtnMale.IsChecked = true;
            }
            else
            {
                rbtnFemale.IsChecked = true;
            }
            setLattLongValue(bd.Lattitude, bd.Longitude, bd.Zone);

            pkrWarSign.SelectedItem = bd.WartimeSign;
            pkrWtHours.SelectedItem = bd.WarTimeHour;
            pkrWtMin.SelectedItem = bd.WarTimeMin;


        }

        /// <summary>
        /// Reads the named file from the app data directory and returns its text, or an empty
        /// string when the file is absent; the text is also parsed as a birthdata record, so
        /// content that is not valid JSON throws.
        /// </summary>
        public static async Task<string> GetTextAsync(string fileName)
        {
            string bdstr = "";
            var documentsPath = Path.Combine(FileSystem.AppDataDirectory, fileName);

            if (documentsPath != null && File.Exists(documentsPath))
            {
                using (var reader = new StreamReader(documentsPath))
                {
                    bdstr = await reader.ReadToEndAsync();
                    birthdata reslt = JsonConvert.DeserializeObject<birthdata>(bdstr);

                    var result2 = reslt.Cast;
                }
            }
            return bdstr;
        }
        /// <summary>
        /// Creates or overwrites the named file in the app data directory. Being async void,
        /// callers cannot await it or catch its exceptions.
        /// </summary>
        public static async void SaveTextAsync(string content, string fileName)
        {
            var documentsPath = Path.Combine(FileSystem.AppDataDirectory, fileName);
            using (var writer = File.CreateText(documentsPath))
            {
                await writer.WriteAsync(content);
            }
        }

        /// <summary>
        /// Posts the existing record list from clsGen to bd/savelstbd, then forms the symmetric
        /// difference of the sent and returned lists; Except compares records with birthdata's own
        /// equality.
        /// </summary>
        async void save_cloud()
        {
            var bdfiles = Directory.GetFiles(birthdatafolder).ToList();
            var arr = clsGen.getExistingbdList();
            var xresp = clsApi.serializeData_bd("bd/savelstbd", arr);
            var lstbd = JsonConvert.DeserializeObject<List<birthdata>>(xresp);
            var xx1 = arr.Except(lstbd).Concat(lstbd.Except(arr)).ToList();

        }
        async void btnPlace_Clicked(object sender, EventArgs e)
        {

        }

        void lstviewPlaceSuggest_ItemTapped(object sender, ItemTappedEventArgs e)
        {

        }

        void tappersonaldetails(System.Object sender, System.EventArgs e)
        {

        }

        void tapsettinsgs(System.Object sender, System.EventArgs e)
        {

        }

        void entityPlace_TextChanged(System.Object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
        }

        void pickCountry_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
        }

        void entryPLace_Unfocused(System.Object sender, Xamarin.Forms.FocusEventArgs e)
        {

        }
        /// <summary>
        /// On first run only, stores a fixed default place as JSON under DefaultPlace and caches
        /// that country's place list through loadPlaces; later runs skip both.
        /// </summary>
        void SetDefaultPlace()
        {
            if (!Preferences.ContainsKey("DefaultPlace"))
            {
                placeList pl = new placeList() { placename = "Delhi", cityname = "Delhi", country = "India", latitude = "28.40", longitude = "77.13", latsign = "N", longsign = "E", statename = "Delhi", Timezone = "5.30", zone = "82.30", zonesign = "E" };
                Preferences.Set("DefaultPlace", JsonConvert.SerializeObject(pl));
                loadPlaces("India");

            }
        }

        /// <summary>
        /// Snapshots bd before setBdValues overwrites it, then compares coordinates, zones and
        /// birth date-time to decide whether to query war time. The query runs only when something
        /// changed and both war-time pickers sit at index 0, meaning 0 hours 0 minutes, so a
        /// correction already entered is not queried again.
        /// </summary>
        async void showKundli_Tapped(System.Object sender, System.EventArgs e)
        {

            DependencyService.Get<IActivityIndicator>().ShowLoadingPage("Loading...");
            await Task.Delay(50);
            var prvBD = bd.ShallowCopy();
            setBdValues();
            DateTime prevBdDate;
            // A record with no year gives MinValue, so any entered date counts as a change.
            if (prvBD.Year != null)
            {
                prevBdDate = new DateTime(Convert.ToInt32(prvBD.Year), Convert.ToInt32(prvBD.Month), Convert.ToInt32(prvBD.Date), Convert.ToInt32(prvBD.Hour), Convert.ToInt32(prvBD.Minutes), Convert.ToInt32(prvBD.Seconds));

            }
            else
            {
                prevBdDate = DateTime.MinValue;

            }
            // Non-numeric text makes Convert.ToInt32 throw FormatException, and a null field
            // converts to 0, which the DateTime constructor rejects.
            DateTime currentbdDate = new DateTime(Convert.ToInt32(bd.Year), Convert.ToInt32(bd.Month), Convert.ToInt32(bd.Date), Convert.ToInt32(bd.Hour), Convert.ToInt32(bd.Minutes), Convert.ToInt32(bd.Seconds));

            if (prvBD.Lattitude != bd.Lattitude || prvBD.Longitude != bd.Longitude || prvBD.TimeZone != bd.TimeZone || prvBD.Zone != bd.Zone || prevBdDate != currentbdDate)
            {
                if (pkrWtHours.SelectedIndex == 0 && pkrWtMin.SelectedIndex == 0)
                {
                    await chkWartime();
                }
            }

            
            // On failure of the chart request the indicators are hidden, an alert is shown and
            // navigation is skipped.
            try
            {
                getStartupVals(bd);
            }
            catch (Exception)
            {
                stopindicator();
                DependencyService.Get<IActivityIndicator>().HideLoadingPage();
                await DisplayAlert(clsGen.appname, "Error Getting Chart Values", "Ok");
                return;
            }
            // PushAsync is not awaited, so the loading page is hidden while the horoscope page is
            // still being pushed.
            Navigation.PushAsync(new horoscopePage());
            stopindicator();
            DependencyService.Get<IActivityIndicator>().HideLoadingPage();
        }


        /// <summary>
        /// Posts the record as JSON and reads back a string dictionary whose entries are themselves
        /// JSON for the arrays and the list of dictionaries; each is parsed into a static
        /// clsAstroCalc field. A missing key throws KeyNotFoundException to the caller.
        /// </summary>
        void getStartupVals(birthdata bd)
        {
            string res = clsApi.PostApijson("Horo/getbasicval", JsonConvert.SerializeObject(bd), "https://astro.chartservice.example/");
            var dict = JsonConvert.DeserializeObject<Dictionary<string, string>>(res);
            birthData.AstroClasses.clsAstroCalc.pp = JsonConvert.DeserializeObject<double[]>(dict["ppraw"]);
            birthData.AstroClasses.clsAstroCalc.ppF2 = JsonConvert.DeserializeObject<double[]>(dict["ppF2"]);
            birthData.AstroClasses.clsAstroCalc.varga = JsonConvert.DeserializeObject<int[,]>(dict["varga"]);
            birthData.AstroClasses.clsAstroCalc.lagnachart = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(dict["lagnachartdetailed"]);
            birthData.AstroClasses.clsAstroCalc.currentBirthdta = bd;
            birthData.AstroClasses.clsAstroCalc.Tithi = Convert.ToInt32(dict["Tithi"]);
        }
        /// <summary>
        /// Sends birth date, time, country and place as query parameters. When the returned hour or
        /// minute is not 0 the user is asked, and on Apply the pickers, bd and the stored bd JSON
        /// all get the correction. Missing keys inside the try are ignored, and the result is true
        /// whenever the response parses.
        /// </summary>
        async Task<bool> chkWartime()
        {
            string rest = clsApi.PostApijson("wt/chkwt?dd=" + bd.Date + "&mm=" + bd.Month + "&yy=" + bd.Year + "&hh=" + bd.Hour + "&min=" + bd.Minutes + "&ss=" + bd.Seconds + "&Countryname=" + Uri.EscapeDataString(bd.Country ?? "") + "&place=" + Uri.EscapeDataString(bd.Place ?? ""), "", "https://api.chartservice.example/");
            var dict = JsonConvert.DeserializeObject<Dictionary<string, string>>(rest);
            try
            {
                if (dict["War_Minute"] != "0" || dict["War_Hour"] != "0")
                {
                    var res = await DisplayAlert(clsGen.appname, "War/Summer Time Correction found.\nDo you want to to apply", "Apply", "No");

                    if (res == true)
                    {
                        pkrWarSign.SelectedItem = dict["war_Sign"];
                        pkrWtHours.SelectedItem = dict["War_Hour"];
                        pkrWtMin.SelectedItem = dict["War_Minute"];
                        bd.WarTimeHour = dict["War_Hour"];
                        bd.WarTimeMin = dict["War_Minute"];
                        bd.WartimeSign = dict["war_Sign"];
                        Application.Current.Properties["bd"] = JsonConvert.SerializeObject(bd);

                    }
                }
            }
            catch (Exception)
            {

            }
            return true;
        }


        /// <summary>
        /// Opens the place search with SavingType 0 and stops the indicator once the push
        /// completes.
        /// </summary>
        async void btnSearchPlace_Clicked(object sender, EventArgs e)
        {
            await startindicator();

            searchplace sp = new searchplace();
            sp.SavingType = 0;
            await Navigation.PushAsync(sp);
            stopindicator();

        }

        /// <summary>
        /// With saved login credentials the record library opens only if clsGen.checkPermission
        /// allows it; without them the login page opens.
        /// </summary>
        async void openButton_Tapped(object sender, EventArgs e)
        {
            if (Preferences.ContainsKey("LoginCredential"))
            {
                var permission = await clsGen.checkPermission();
                if (permission)
                {
                    var lib = new openBirthdata("");
                    await Navigation.PushAsync(lib);
                }

            }
            else
            {
                Navigation.PushAsync(new loginuser(true));
            }

        }

        void openSelectedBd(string filename)
        {
            string dc = System.IO.Path.GetFileNameWithoutExtension(birthdatafolder+"/" + filename + ".txt");

        }

    }
}
