/*
 * Static helpers shared across the app. A static constructor fills app-wide lookup arrays and
 * settings. The methods handle date and number formatting, time-zone conversion, planet colours
 * and names, default birth data, and storage of birth records as one-line JSON text files under
 * per-category folders. syncData, getallbirthdata and SyncAllData reconcile those files with the
 * server: they read folders through getExistingbdList or ReadFile, write through SaveData or
 * File.WriteAllText, and check every target path with IsInsideFolder. The current birth data and
 * numerology input live in Application.Current.Properties under "bd" and "NumerologyInput", while
 * the login and the default place persist in Preferences. Sync changes are shown in an UpdateView
 * popup, and the sync waits until it closes.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using birthData;
using birthData.Models;
using Xamarin.Essentials;
using System.IO;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using birthData.Popups;
using Rg.Plugins.Popup.Services;
using System.Collections;
using System.Linq;
using birthData.AstroClasses;
using birthData.Interfaces;
using FFImageLoading.Forms;
using System.Threading.Tasks;
using System.Globalization;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using static birthData.AstroClasses.clsAstroCalc;
using PermissionStatus = Plugin.Permissions.Abstractions.PermissionStatus;

namespace birthData.Gen_Classes
{
    /// <summary>
    /// Holds only static state and helpers, apart from the single instance method rgbToclor; it
    /// declares no instance fields.
    /// </summary>
    public class clsGen
    {
        /// <summary>
        /// Category map that getbCategoryFolder loads from the server or from the local folders
        /// file; the static constructor starts it as an empty dictionary.
        /// </summary>
        public static Dictionary<string, string> FolderCategory;
        /// <summary>
        /// Runs once before the first use of any static member; field initializers such as
        /// appStoragePath have already run when this body starts.
        /// </summary>
        static clsGen()
        {
            FolderCategory = new Dictionary<string, string>();
            // ColorConverters.FromHex returns a System.Drawing.Color, hence the cast to the
            // Xamarin.Forms Color.
            headingColor = (Color)ColorConverters.FromHex("#0068eb");
            appname = "Kundli Chakra 2021";
            Token = "";
            // Full month names indexed from zero, so January is monthname[0]; arrMonth below is
            // indexed from one instead.
            monthname = new string[12]
                 {
                            "January",
                            "February",
                            "March",
                            "April",
                            "May",
                            "June",
                            "July",
                            "August",
                            "September",
                            "October",
                            "November",
                            "December"
                 };

            // Culture codes paired by position with countryCode, so both arrays must keep the same
            // length and order; each currently holds 14 entries.
            languageCode = new string[]
                 {
                            "en",// For English
                    "hi",//for Hindi

                    "",// for Marathi/Common Between them
                    "gu",// for Gujarati

                   "mr",// for Marathi
                    "bn",

                    "", //common for rest of the language

                    "kn",// Kannad
                    "ml",// for malayalam
                            "ta",

                "te",// teluga
                "fr",// France

                "de",// Deutsch
                "ur",// urudu

                };

            // Region code for the entry at the same index in languageCode, e.g. index 12 pairs
            // "de" with "DE".
            countryCode = new string[]
                {
                            "IN",// For English
                     "IN",//for Hindi

                    "IN",// for Marathi/Common Between them
                    "IN",// for Gujarati

                   "IN",// for Marathi
                    "IN",

                    "IN", //common for rest of the language

                    "IN",// Kannad
                    "IN",// for malayalam
                            "IN",

                "IN",// teluga
                "FR",// France

                "DE",// Deutsch
                "PK",// urudu

                };






            // Short month names with an empty entry at index 0, so a 1-based month number indexes
            // it directly: arrMonth[7] is "July".
            arrMonth = new string[]{ "", "Jan", "Feb", "Mar", "Apr", "May", "Jun", "July", "Aug", "Sep", "Oct",
                         "Nov","Dec"};
        }

        /// <summary>
        /// Marker glyphs for planet states. Being public constants, their values are compiled into
        /// any code that uses them, so a change needs that code rebuilt.
        /// </summary>
        public const string retrograde = "⁃";
        public const string combust = "☀";
        public const string exalted = "＋";
        public const string deb = "✷";
        public static bool isUserLogin;

        public static bool loginMandatory;
        /// <summary>
        /// Read by getbCategoryFolder to choose between the server and the local folders file.
        /// </summary>
        public static bool NetConnected;

        public static string CurrentPage { get; set; }

        public static string daysRemaining { get; set; }


        /// <summary>
        /// Taken from the platform's documents folder when the type is first used, before the
        /// static constructor body runs.
        /// </summary>
        public static string appStoragePath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        public static string appname;
        public static string Token;
        public static string userid;
        public static string sessionid;
        public static string[] monthname;
        public static string[] languageCode;
        public static string[] countryCode;
        public static string[] arrMonth;


        /// <summary>
        /// Width of the current main page in device-independent units; Xamarin.Forms reports -1
        /// until the page has been laid out.
        /// </summary>
        public static double getscreenwidth()
        {
            return Application.Current.MainPage.Width;
        }
        /// <summary>
        /// The DateTime constructor does the validation. A non-numeric part, a month outside 1-12
        /// or a day beyond the month's length throws, and that yields false; e.g. 29/02/2023 gives
        /// false and 29/02/2024 gives true.
        /// </summary>
        public static bool CheckValidDateTime(string dd, string mm, string yy)
        {
            try
            {
                DateTime dt = new DateTime(Convert.ToInt32(yy), Convert.ToInt32(mm), Convert.ToInt32(dd));
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }


        /// <summary>
        /// Turns "07" into "7" and leaves "12" unchanged; null, empty or "00" give "0". Only a
        /// string that starts with '0' and is longer than one character reaches Replace, which
        /// removes every '0' in it.
        /// </summary>
        public static string getSignleDigitDate(string d)
        {
            if (string.IsNullOrEmpty(d) || d == "00")
                return "0";
            if (d[0].ToString() == "0" && d.Length > 1)
                d = d.Replace("0", "");
            return d;
        }

        /// <summary>
        /// Maps a picker index to the app-wide default language. Indexes 0 to 14 are handled, and
        /// any other value leaves the setting unchanged. The mapping is purely positional, so
        /// reordering cases changes which language a given index selects.
        /// </summary>
        public static void changeLang(int pkrindex)
        {
            switch (pkrindex)
            {
                case 0:
                    clsAppSettings.DefaultLanguage = language.English;
                    break;
                case 1:
                    clsAppSettings.DefaultLanguage = language.Hindi;
                    break;
                case 2:
                    clsAppSettings.DefaultLanguage = language.Marathi;
                    break;
                case 3:
                    clsAppSettings.DefaultLanguage = language.Punjabi;
                    break;
                case 4:
                    clsAppSettings.DefaultLanguage = language.Gujarati;
                    break;
                case 5:
                    clsAppSettings.DefaultLanguage = language.Bengali;
                    break;
                case 6:
                    clsAppSettings.DefaultLanguage = language.Oriya;
                    break;
                case 7:
                    clsAppSettings.DefaultLanguage = language.Kannad;
                    break;
                case 8:
                    clsAppSettings.DefaultLanguage = language.Malayalam;
                    break;
                case 9:
                    clsAppSettings.DefaultLanguage = language.Tamil;
                    break;
                case 10:
                    clsAppSettings.DefaultLanguage = language.Telgu;
                    break;

                case 11:
                    clsAppSettings.DefaultLanguage = language.French;
                    break;
                case 12:
                    clsAppSettings.DefaultLanguage = language.German;
                    break;
                case 13:
                    clsAppSettings.DefaultLanguage = language.Dutch;
                    break;
                case 14:
                    clsAppSettings.DefaultLanguage = language.Spanish;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Pads day, month, hour, minute and second to two digits by parsing them as ints, so "7"
        /// and "07" both give "07"; the year passes through as given. Example:
        /// ("5","3","2000","9","4","0") gives "05/03/2000   09:04:00 Hrs". Non-numeric parts throw
        /// FormatException.
        /// </summary>
        public static string getFormatedDate(string dd, string mm, string yy, string hh, string min, string ss)
        {
            dd = Convert.ToInt32(dd).ToString("00");
            mm = Convert.ToInt32(mm).ToString("00");
            hh = Convert.ToInt32(hh).ToString("00");
            min = Convert.ToInt32(min).ToString("00");
            ss = Convert.ToInt32(ss).ToString("00");

            return dd + "/" + mm + "/" + yy + "   " + hh + ":" + min + ":" + ss + " Hrs";
        }

        /// <summary>
        /// Shows the platform loading overlay through the dependency service, then awaits 100 ms so
        /// control returns to the UI loop before the caller continues; stopindicator hides the
        /// overlay again.
        /// </summary>
        public static async Task startindicator()
        {
            DependencyService.Get<IActivityIndicator>().ShowLoadingPage("Loading...");
            await Task.Delay(100);
        }

        public static void stopindicator()
        {
            DependencyService.Get<IActivityIndicator>().HideLoadingPage();

        }


        /// <summary>
        /// Formats with the en-US culture so the AM/PM designator does not depend on the device
        /// culture; e.g. 5,3,2000,14,4,0 gives "05-03-2000 02:04:00 PM". Invalid parts throw
        /// instead of returning a fallback.
        /// </summary>
        public static string getDateTime(string Date, string Month, string Year, string Hour, string Minutes, string Seconds)
        {
            return new DateTime(Convert.ToInt32(Year), Convert.ToInt32(Month), Convert.ToInt32(Date),
                Convert.ToInt32(Hour), Convert.ToInt32(Minutes), Convert.ToInt32(Seconds))
                .ToString("dd-MM-yyyy hh:mm:ss tt",
                new CultureInfo("en-US"));
        }

        /// <summary>
        /// Returns the login deserialized from the LoginCredential preference, or null when the key
        /// is absent; malformed JSON throws from the deserializer.
        /// </summary>
        public static clsUserDetails getLoginCredential()
        {
            if (Preferences.ContainsKey("LoginCredential"))
            {
                return JsonConvert.DeserializeObject<clsUserDetails>(Preferences.Get("LoginCredential", ""));
            }
            return null;

        }




        /// <summary>
        /// Builds a record for the current device time at the default place. Latitude and longitude
        /// are stored as value plus hemisphere letter, e.g. "28.40" + "N" gives "28.40N".
        /// </summary>
        public static birthdata getdefaultBd()
        {
            birthdata bd = new birthdata();

            bd.Name = "Arun Mehta";
            placeList p = GetDefaultPlace();
            bd.Lattitude = p.latitude + p.latsign;
            bd.Longitude = p.longitude + p.longsign;
            bd.Zone = p.zone;
            bd.TimeZone = p.Timezone;
            bd.Place = p.placename;
            bd.Country = p.country;
            bd.City = p.cityname;
            var now = DateTime.Now;
            bd.Date = now.Day.ToString();
            bd.Month = now.Month.ToString();
            bd.Year = now.Year.ToString();
            bd.Hour = now.Hour.ToString();
            bd.Minutes = now.Minute.ToString();
            bd.Seconds = now.Second.ToString();
            bd.ayanmasa = Ayanamsa.ayanNCLahari;
            bd.WarTimeHour = "0";
            bd.WarTimeMin = "0";
            bd.WartimeSign = "+";
            return bd;
        }

        /// <summary>
        /// On first use, or whenever the stored value is empty, the built-in place is written back
        /// to preferences so later calls take the deserialize branch.
        /// </summary>
        public static placeList GetDefaultPlace()
        {
            string ss = Preferences.Get("DefaultPlace", "");
            placeList p;
            if (string.IsNullOrEmpty(ss))
            {
                p = new placeList()
                {
                    placename = "Delhi",
                    cityname = "Delhi",
                    country = "India",
                    latitude = "28.40",
                    longitude = "77.13",
                    latsign = "N",
                    longsign = "E",
                    statename = "Delhi",
                    Timezone = "5.30",
                    zone = "82.30",
                    zonesign = "E",
                };
                Preferences.Set("DefaultPlace", JsonConvert.SerializeObject(p));
            }
            else
                p = JsonConvert.DeserializeObject<placeList>(ss);
            return p;
        }


        /// <summary>
        /// Converts in both directions. A longitude with an E/W letter becomes an hour offset in
        /// h.m form, and a bare hour offset becomes a longitude with a letter. Null or whitespace
        /// gives an empty string.
        /// </summary>
        public static string zonetoUTC(string str)
        {

            if (!string.IsNullOrWhiteSpace(str))
            {
                string retTimeZone = "";


                string tEW = null;
                // Upper-casing lets lower-case e or w suffixes match.
                str = str.ToUpper();
                if (str.Contains("E"))
                    tEW = "E";
                else if (str.Contains("W"))
                    tEW = "W";

                int deg, min;
                double dgms, ms;
                if (tEW != null)
                {

                    if (str.Contains("."))
                    {
                        // In the dotted form the hemisphere letter is taken to be the last
                        // character and is cut off, e.g. "82.30E" becomes "82.30", which splits
                        // into degrees 82 and minutes 30.
                        str = str.Substring(0, str.Length - 1);
                        string[] arr = str.Split('.');
                        deg = int.Parse(arr[0]);
                        min = int.Parse(arr[1]);


                    }
                    else
                    {

                        // Without a dot the letter itself is the separator, so "82E30" splits into
                        // 82 and 30.
                        string[] arr
                         = str.Split(char.Parse(tEW));
                        deg = int.Parse(arr[0]);
                        min = int.Parse(arr[1]);
                    }
                    // One arc minute equals four seconds of time. 82°30' is 4950 arc minutes;
                    // times 4 that is 19800 s, and dividing by 3600 gives 5.5 h, from which ms
                    // becomes 30.
                    dgms = ((deg * 60) + min) * 4.0 / 60 / 60;
                    ms = (dgms - (int)dgms) * 60;

                    // East gives "5.30" for the example above. West adds a leading minus, so
                    // "75.00W" gives "-5.0". Minutes aren't zero-padded, so five minutes appears
                    // as ".5".
                    if (tEW == "E")
                        retTimeZone = (int)dgms + "." + (int)ms;
                    else
                        retTimeZone = "-" + (((int)dgms) + "." + ((int)ms));

                }
                else
                {

                    // A bare number is read as an hour offset in h.mm form, and text that isn't a
                    // number throws FormatException here. Only values from −12 to 13 are
                    // converted; anything outside leaves the result empty.
                    var iii = double.Parse(str);
                    if (!string.IsNullOrEmpty(str))
                    {
                        if (iii >= -12 && iii <= 13)
                        {
                            var strr = "";
                            string zoneValue = str;
                            if (str.Contains("-"))
                            {
                                zoneValue = str.Substring(1, str.Length - 1);
                            }


                            // Digits after the dot are whole minutes, not a decimal fraction, so
                            // "5.3" means 5 h 3 min and "5" means 5 h 0 min.
                            string[] arr = zoneValue.Split('.');
                            deg = int.Parse(arr[0]);
                            if (arr.Count() > 1)
                                min = int.Parse(arr[1]);
                            else
                                min = 0;

                            // Dividing time minutes by 4 gives degrees: "5.30" is 330 minutes,
                            // 330/4 = 82.5, and the fraction 0.5 × 60 gives 30, so the result is
                            // "82.30E". "-5" gives "75.0W".
                            var rd = (deg * 60 + (double)min) / 4;
                            dgms = ((rd) - (int)rd) * 60;
                            strr = ((int)rd) + "." + ((int)dgms);


                            if (str.Contains("-"))
                                retTimeZone = strr + "W";
                            else
                                retTimeZone = strr + "E";



                        }
                    }
                    else
                        retTimeZone = "0";
                }

                return retTimeZone;
            }

            return string.Empty;

        }

        /// <summary>
        /// Converts the number to text and runs the same test chain as the string overload. Numeric
        /// text can only match the Equals checks, so 0-12 select arrColor[0..12] and any other
        /// number gives black.
        /// </summary>
        public static Color getPlanetColor(int plno)
        {
            string planetName = plno.ToString();
            if (string.IsNullOrEmpty(planetName))
                return Color.Black;
            planetName = planetName.ToUpper();

            if (planetName.StartsWith("ASC") || planetName.StartsWith("AS") || planetName.Equals("0"))
            {
                return clsAppSettings.arrColor[0];
            }
            else if (planetName.StartsWith("SUN") || planetName.StartsWith("SU") || planetName.Equals("1"))
            {
                return clsAppSettings.arrColor[1];
            }
            else if (planetName.StartsWith("MOO") || planetName.StartsWith("MO") || planetName.Equals("2"))
            {
                return clsAppSettings.arrColor[2];
            }
            else if (planetName.StartsWith("MAR") || planetName.StartsWith("MA") || planetName.Equals("3"))
            {
                return clsAppSettings.arrColor[3];
            }
            else if (planetName.StartsWith("MER") || planetName.StartsWith("ME") || planetName.Equals("4"))
            {
                return clsAppSettings.arrColor[4];
            }
            else if (planetName.StartsWith("JUP") || planetName.StartsWith("JU") || planetName.Equals("5"))
            {
                return clsAppSettings.arrColor[5];
            }
            else if (planetName.StartsWith("VEN") || planetName.StartsWith("VE") || planetName.Equals("6"))
            {
                return clsAppSettings.arrColor[6];
            }
            else if (planetName.StartsWith("SAT") || planetName.StartsWith("SA") || planetName.Equals("7"))
            {
                return clsAppSettings.arrColor[7];
            }
            else if (planetName.StartsWith("RAH") || planetName.StartsWith("RA") || planetName.Equals("8"))
            {
                return clsAppSettings.arrColor[8];
            }
            else if (planetName.StartsWith("KET") || planetName.StartsWith("KE") || planetName.Equals("9"))
            {
                return clsAppSettings.arrColor[9];
            }
            else if (planetName.StartsWith("URA") || planetName.StartsWith("UR") || planetName.Equals("10"))
            {
                return clsAppSettings.arrColor[10];
            }
            else if (planetName.StartsWith("NEP") || planetName.StartsWith("NE") || planetName.Equals("11"))
            {
                return clsAppSettings.arrColor[11];
            }
            else if (planetName.StartsWith("PLU") || planetName.StartsWith("PL") || planetName.Equals("12"))
            {
                return clsAppSettings.arrColor[12];
            }
            return Color.Black;
        }

        /// <summary>
        /// Matches case-insensitively on a two-letter prefix or on the planet number as text. Tests
        /// run in order and the first match wins. Two letters are enough, so "MARS" and "MAX" both
        /// get the Mars colour, and "MOON" reaches MOO because no earlier prefix matches.
        /// clsAppSettings.arrColor must have indexes 0-12.
        /// </summary>
        public static Color getPlanetColor(string planetName)
        {
            if (string.IsNullOrEmpty(planetName))
                return Color.Black;
            planetName = planetName.ToUpper();

            if (planetName.StartsWith("ASC") || planetName.StartsWith("AS") || planetName.Equals("0"))
            {
                return clsAppSettings.arrColor[0];
            }
            else if (planetName.StartsWith("SUN") || planetName.StartsWith("SU") || planetName.Equals("1"))
            {
                return clsAppSettings.arrColor[1];
            }
            else if (planetName.StartsWith("MOO") || planetName.StartsWith("MO") || planetName.Equals("2"))
            {
                return clsAppSettings.arrColor[2];
            }
            else if (planetName.StartsWith("MAR") || planetName.StartsWith("MA") || planetName.Equals("3"))
            {
                return clsAppSettings.arrColor[3];
            }
            else if (planetName.StartsWith("MER") || planetName.StartsWith("ME") || planetName.Equals("4"))
            {
                return clsAppSettings.arrColor[4];
            }
            else if (planetName.StartsWith("JUP") || planetName.StartsWith("JU") || planetName.Equals("5"))
            {
                return clsAppSettings.arrColor[5];
            }
            else if (planetName.StartsWith("VEN") || planetName.StartsWith("VE") || planetName.Equals("6"))
            {
                return clsAppSettings.arrColor[6];
            }
            else if (planetName.StartsWith("SAT") || planetName.StartsWith("SA") || planetName.Equals("7"))
            {
                return clsAppSettings.arrColor[7];
            }
            else if (planetName.StartsWith("RAH") || planetName.StartsWith("RA") || planetName.Equals("8"))
            {
                return clsAppSettings.arrColor[8];
            }
            else if (planetName.StartsWith("KET") || planetName.StartsWith("KE") || planetName.Equals("9"))
            {
                return clsAppSettings.arrColor[9];
            }
            else if (planetName.StartsWith("URA") || planetName.StartsWith("UR") || planetName.Equals("10"))
            {
                return clsAppSettings.arrColor[10];
            }
            else if (planetName.StartsWith("NEP") || planetName.StartsWith("NE") || planetName.Equals("11"))
            {
                return clsAppSettings.arrColor[11];
            }
            else if (planetName.StartsWith("PLU") || planetName.StartsWith("PL") || planetName.Equals("12"))
            {
                return clsAppSettings.arrColor[12];
            }
            return Color.Black;
        }

        #region helper method

        /// <summary>
        /// The Hindi arrays are used only when the default language is Hindi; every other language
        /// gets the English names. index must be within the chosen clsAstroCalc array.
        /// </summary>
        internal static string getPlnetLangwise(int index, bool retshort = true)
        {
            if (clsAppSettings.DefaultLanguage == language.Hindi)
            {
                if (retshort)
                    return clsAstroCalc.planetShortHin[index];
                else
                    return clsAstroCalc.planetLongHin[index];
            }
            else
            {
                if (retshort)
                    return clsAstroCalc.planetShortEng[index];
                else
                    return clsAstroCalc.planetLongEng[index];
            }
        }

        /// <summary>
        /// Casts Properties to the non-generic IDictionary to test for the key; the "bd" and
        /// "NumerologyInput" readers below call it before reading.
        /// </summary>
        public static bool CheckPropertiesContains(string propertyname)
        {
            if ((Application.Current.Properties as IDictionary).Contains(propertyname))
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Does nothing unless a login credential is stored. Online, it posts the current user to
        /// bd/getCat, but only when a user id is present. Offline, it reads the local folders file.
        /// The resulting map is passed to createGroupfile.
        /// </summary>
        public static void getbCategoryFolder()
        {
            if (Preferences.ContainsKey("LoginCredential"))
            {
                string val = "";
                var login = App.userdet;
                if (clsGen.NetConnected)
                {
                    if (!string.IsNullOrEmpty(login.Userid))
                        val = clsApi.PostApijson("bd/getCat", JsonConvert.SerializeObject(login), clsApi.BaseUrl);
                }
                else
                {
                    // A missing folders file throws here, outside the try below, so the exception
                    // reaches the caller.
                    val = System.IO.File.ReadAllText(clsAPIbirthdatamethods.birthdatafoldersfile);
                }
                try
                {

                    FolderCategory = JsonConvert.DeserializeObject<Dictionary<string, string>>(val);
                }
                catch
                {
                    FolderCategory = new Dictionary<string, string>();
                    // The dictionary created just above is always empty, so a parse failure always
                    // leaves exactly the single "other" entry.
                    if (FolderCategory.Equals(null) || FolderCategory.Count <= 0)
                        FolderCategory.Add("other", "Birthdata");
                }
                clsAPIbirthdatamethods.createGroupfile(FolderCategory);

            }

        }

        /// <summary>
        /// Walks one level of category folders under the user data folder; files directly in that
        /// folder or nested deeper are not read. Only the last line of each file is kept, matching
        /// the single line SaveData writes. Files that fail to parse are skipped without notice.
        /// </summary>
        public static List<birthdata> getExistingbdList()
        {
            List<birthdata> gfglist = new List<birthdata>();
            // GetDirectories throws if the user data folder does not exist.
            foreach (string dir in Directory.GetDirectories(clsAPIbirthdatamethods.userdataFolder))
            {
                foreach (string file in Directory.GetFiles(dir))
                {
                    string allcontent = string.Empty;
                    // Passing true lets StreamReader detect the encoding from a byte order mark.
                    using (StreamReader sr = new StreamReader(file, true))
                    {
                        string line;
                        while ((line = sr.ReadLine()) != null)
                        {
                            allcontent = line;
                        }
                    }
                    try
                    {
                        birthdata gfg = JsonConvert.DeserializeObject<birthdata>(allcontent);
                        gfglist.Add(gfg);
                    }
                    catch (Exception x)
                    {
                    }
                }
            }
            return gfglist;
        }

        /// <summary>
        /// With synconly it downloads all of the user's records from bd/getall. Otherwise it
        /// uploads every local record to bd/syncManually and returns true at once when the reply
        /// contains "Successfull". It returns false when no login exists, and false after the
        /// downloaded list has been processed.
        /// </summary>
        public static async Task<bool> syncData(bool synconly)
        {
            string Folder = clsAPIbirthdatamethods.userdataFolder;

            var lstExistingFiles = getExistingbdList();
            bool stop = false;
            List<displaychanges> changes = new List<displaychanges>();

            var login = App.userdet;
            if (login == null)
                return false;  
            if (lstExistingFiles != null && lstExistingFiles.Count > 0)
            {
                // Only the first record gets the user id, secret and client id, but the whole list
                // is serialized for the upload below.
                lstExistingFiles[0].Userid = clsSetting.userid;
                lstExistingFiles[0].apisecretkey = clsSetting.secretkey_bd;
                lstExistingFiles[0].clientid = clsSetting.clientid_bd;
            }
            string st = "";
            if (synconly)//for messge Popup-- n Sync data from server only
                st = clsApi.webResponsePost(JsonConvert.SerializeObject(new bdUserDetails() { Userid = clsSetting.userid, Token = login.Token }), clsApi.BaseUrl + "bd/getall");
            else//On Demand--
            {
                // Every local record is stamped with a fixed app name before upload.
                lstExistingFiles.ForEach(x => x.appName = "Kundli Chakra Lite");
                st = clsApi.webResponsePost(JsonConvert.SerializeObject(lstExistingFiles),
                clsApi.BaseUrl + "bd/syncManually");
                if (st.Contains("Successfull"))
                    return true;
            }
            List<birthdata> prodlst = JsonConvert.DeserializeObject<List<birthdata>>(st);
            List<birthdata> pktUpdate = new List<birthdata>();
            try
            {
                // Keeps a server record if its id has no local match, if the local match differs
                // in status or is older by lastUpdatedt, or if its status is 1. E.g. an unmatched
                // id 7 is kept, while a matched id 5 with equal status and no newer date is
                // dropped unless its status is 1.
                pktUpdate = (from bd in prodlst.Cast<birthdata>() where !(from x in lstExistingFiles where x.birthdataId == bd.birthdataId select x).Any() || (from x in lstExistingFiles where x.birthdataId == bd.birthdataId && (bd.status != x.status || bd.lastUpdatedt > x.lastUpdatedt) select x).Any() || bd.status == 1 select bd).ToList();



            }
            catch (System.ArgumentNullException ex)
            {
                // LINQ throws ArgumentNullException on a null source, e.g. when the reply
                // deserializes to null. pktUpdate then takes that null, and the check below skips
                // all processing.
                pktUpdate = prodlst;
            }
            if (pktUpdate != null && pktUpdate.Count > 0)
            {
                // Downloaded records carrying the name stamped on uploads are dropped, so they are
                // neither written nor shown.
                pktUpdate = pktUpdate.FindAll(x => x.appName != "Kundli Chakra Lite");
                pktUpdate = pktUpdate.FindAll(x => x.status != 4);//delete==4//deleted by other user
                foreach (birthdata bd in pktUpdate)
                {
                    if (bd.status != 0)//to Ignore deleted
                    {
                        changes.Add(new displaychanges()
                        {
                            Name = bd.Name,
                            Id = bd.birthdataId,
                            Token = bd.Token,
                            Userid = bd.Userid,
                            status = bd.status,
                            lastUpdatedt = bd.lastUpdatedt,
                        });
                    }
                    else
                    {
                        // Target is Folder/catid/fileName.txt. IsInsideFolder skips records whose
                        // catid or fileName resolves outside the user data folder, e.g. through ..
                        // segments.
                        string strPath = Folder + "/" + bd.catid + "/" + bd.fileName + ".txt";
                        if (!IsInsideFolder(Folder, strPath))
                            continue;
                        Directory.CreateDirectory(Path.GetDirectoryName(strPath));
                        if (!File.Exists(strPath))
                        {
                            // File.Create returns an open stream, so it is closed at once to
                            // release the handle before WriteAllText opens the file.
                            File.Create(strPath).Close();
                        }
                        File.WriteAllText(strPath, JsonConvert.SerializeObject(bd));
                    }
                }
                if (changes.Count > 0)
                {
                    // The popup lists the changed records; awaiting PopupClosedTask holds the sync
                    // until the popup is dismissed.
                    var Deletes = new UpdateView(changes);

                    await PopupNavigation.PushAsync(Deletes, true);
                    await Deletes.PopupClosedTask;
                }

            }
            else
                pktUpdate = new List<birthdata>();
            return stop;
        }

        /// <summary>
        /// Reads every record one folder deep through ReadFile, skipping unreadable ones, and posts
        /// them all to bd/Syncupdate in a single request, returning the server reply. With no
        /// readable records it returns a fixed message and makes no call.
        /// </summary>
        public static string SyncAllData()
        {
            string[] dirs = Directory.GetDirectories(clsAPIbirthdatamethods.userdataFolder);
            List<birthdata> lstbds = new List<birthdata>();
            foreach (string dir in dirs)
            {
                foreach (string file in Directory.GetFiles(dir))
                {
                    birthdata bd = ReadFile(file);
                    if (bd != null)
                        lstbds.Add(bd);
                }
            }
            if (lstbds.Count > 0)
                return clsApi.PostApijson("bd/Syncupdate", JsonConvert.SerializeObject(lstbds), clsApi.BaseUrl);
            return "No Data Found to Sync";
        }

        /// <summary>
        /// Mirrors the user's server records into Folder/catid/fileName.txt. New files are written
        /// through SaveData; existing files are never overwritten here and are only compared.
        /// Returns false when there is no login or on any exception, otherwise true after any popup
        /// closes.
        /// </summary>
        public static async Task<bool> getallbirthdata()
        {
            string Folder = clsAPIbirthdatamethods.userdataFolder;
            List<displaychanges> changes = new List<displaychanges>();

            var login = App.userdet;
            if (login == null)
                return false;

            bdUserDetails bd1 = new bdUserDetails();
            bd1.Userid = login.Userid;
            bd1.Token = login.Token;
            string st = clsApi.webResponsePost(JsonConvert.SerializeObject(bd1), clsApi.BaseUrl + "bd/getall");

            try
            {
                List<birthdata> lstbds = JsonConvert.DeserializeObject<List<birthdata>>(st);
                foreach (var item in lstbds)
                {
                    // Path.Combine returns its second part alone when that part is rooted, which
                    // is why both the folder and the file path are checked before use.
                    string Group = Path.Combine(Folder, item.catid);
                    string pathgfg = Path.Combine(Group, item.fileName + ".txt");
                    if (!IsInsideFolder(Folder, Group) || !IsInsideFolder(Folder, pathgfg))
                        continue;

                    if (!Directory.Exists(Group))
                    {
                        Directory.CreateDirectory(Group);
                    }


                    if (!File.Exists(pathgfg))
                    {
                        File.Create(pathgfg).Close();
                        // The empty file is created first, then SaveData rewrites it through
                        // CreateText.
                        await SaveData(JsonConvert.SerializeObject(item), pathgfg);
                    }
                    else//to compare up date and delete the file
                    {
                        // If the existing file can't be read, ReadFile returns null and the
                        // property access throws. The catch then returns false, and the remaining
                        // items are not processed.
                        var existgfg = ReadFile(pathgfg);
                        // Both conditions must hold: a differing status alone, or a newer date
                        // alone, queues nothing.
                        if (item.status != existgfg.status && item.lastUpdatedt > existgfg.lastUpdatedt)
                        {
                            changes.Add(new displaychanges()
                            {
                                Name = item.Name,
                                Id = item.birthdataId,
                                Token = item.Token,
                                Userid = item.Userid,
                                status = item.status,
                                filePath = pathgfg,
                                lastUpdatedt = item.lastUpdatedt,
                            });
                        }
                    }
                }
                if (changes.Count > 0)
                {
                    var Deletes = new UpdateView(changes);

                    await PopupNavigation.PushAsync(Deletes, true);
                    await Deletes.PopupClosedTask;
                }
                return true;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// CreateText creates or truncates the file and writes the JSON as one line plus a newline.
        /// Any exception, such as a missing folder, is swallowed, so callers can't tell whether the
        /// write succeeded.
        /// </summary>
        public static async Task SaveData(string Data, string filename)
        {
            try
            {
                using (StreamWriter writer = File.CreateText(filename))
                {
                    await writer.WriteLineAsync(Data);

                }
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// GetFullPath resolves . and .. segments, and the root gets a trailing separator, so a
        /// sibling such as users2 never passes for root users. Ordinal comparison makes the match
        /// case-sensitive. An empty folder stands for the current directory.
        /// </summary>
        private static bool IsInsideFolder(string folder, string path)
        {
            string root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(root, StringComparison.Ordinal);
        }
        /// <summary>
        /// Uses the same last-line read as getExistingbdList; returns null when the file can't be
        /// opened or its last line is not valid JSON.
        /// </summary>
        private static birthdata ReadFile(string path)
        {
            try
            {
                string content = "";
                using (StreamReader sr = new StreamReader(path, true))
                {
                    string line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        content = line;
                    }
                }
                return JsonConvert.DeserializeObject<birthdata>(content);
            }
            catch (Exception ex)
            {

            }
            return null;
        }
        #endregion
        #region helper function
        public static Color headingColor;

        /// <summary>
        /// An instance method, so it is reachable only through a clsGen object. It relies on the
        /// conversion Xamarin.Forms provides from System.Drawing.Color, and FromArgb throws for
        /// components outside 0-255.
        /// </summary>
        private Color rgbToclor(int r, int g, int b)
        {
            return (Color)System.Drawing.Color.FromArgb(r, g, b);
        }


        /// <summary>
        /// Both ends are inclusive. If Starts is after End, no date qualifies and the result is
        /// false.
        /// </summary>
        public static bool dateFallsBetween(DateTime find, DateTime Starts, DateTime End)
        {
            if (Starts <= find && End >= find)
                return true;
            return false;
        }


        /// <summary>
        /// Parses with hi-IN rules, which put the day first, so "05-03-2000" is 5 March; the
        /// default time gives midnight. Unparseable input returns DateTime.MinValue instead of
        /// throwing, so callers must check for that value.
        /// </summary>
        public static DateTime converttoDatetime(string Date, string Time = "0:0:0")
        {
            try
            {
                CultureInfo hindi = CultureInfo.GetCultureInfo("hi-IN");
                return Convert.ToDateTime(Date + " " + Time, hindi.DateTimeFormat);
            }
            catch (Exception)
            {
                return DateTime.MinValue;
            }
        }


        public static birthdata getCurrnetbirthdata()
        {
            birthdata result = null;
            // "bd" holds a JSON string, which is why it is parsed from ToString().
            if (CheckPropertiesContains("bd"))
                result = JsonConvert.DeserializeObject<birthdata>(Application.Current.Properties["bd"].ToString());
            // With no stored record, a fresh one is built for the current moment, with natal and
            // transit fields set to the same time and fixed coordinates. It is returned but not
            // stored back under "bd".
            if (result == null)
            {
                result = new birthdata();
                var now = DateTime.Now;
                result.Date = now.Day.ToString();
                result.Month = now.Month.ToString();
                result.Year = now.Year.ToString();
                result.Hour = now.Hour.ToString();
                result.Minutes = now.Minute.ToString();
                result.Seconds = now.Second.ToString();
                result.Lattitude = "28.40N";
                result.Longitude = "77.13E";
                result.TimeZone = "5.30";
                result.ayanmasa = clsAppSettings.Ayanamsha;
                result.truerahuketu = clsAppSettings.rahuketu;
                result.WarTimeHour = "0";
                result.WarTimeMin = "0";
                result.WartimeSign = "0";


                result.TransitDate = now.Day.ToString();
                result.TransitMonth = now.Month.ToString();
                result.TransitYear = now.Year.ToString();
                result.TransitHour = now.Hour.ToString();
                result.TransitMinutes = now.Minute.ToString();
                result.TransitSeconds = now.Second.ToString();
                result.TransitLattitude = "28.40N";
                result.TransitLongitude = "77.13E";
                result.TransitTimeZone = "5.30";
            }
            return result;
        }

        /// <summary>
        /// Lists every non-empty subset by counting i from 1 to 2^n − 1 and reading i's binary
        /// digits, left-padded to n, as include flags. E.g. [1,2,3] gives
        /// "3","2","23","1","13","12","123". Items are joined without separators and also echoed to
        /// the console; an empty list gives an empty result.
        /// </summary>
        public static List<string> GetCombination(List<int> list)
        {
            List<string> data = new List<string>();
            double count = Math.Pow(2, list.Count);
            for (int i = 1; i <= count - 1; i++)
            {
                string str = Convert.ToString(i, 2).PadLeft(list.Count, '0');
                var se = "";
                for (int j = 0; j < str.Length; j++)
                {
                    if (str[j] == '1')
                    {
                        se += list[j];
                        Console.Write(list[j]);
                    }
                }
                data.Add(se);
                Console.WriteLine();
            }

            return data;
        }

        /// <summary>
        /// this function is to inter change postion of chart code ot get ather chart gpod and bad result
        /// </summary>
        /// <param name="no">for example a number 1234</param>
        /// <returns>this will return one combination for each digit</returns>
        public static List<string> perumation(string no)
        {
            // Each position i moves its character to the front and keeps the rest in order, so
            // "1234" gives "1234","2134","3124","4123". That is n results rather than all n!
            // orderings; an empty string gives an empty list.
            List<string> lst = new List<string>();
            int length = no.Length;
            for (int i = 0; i < length; i++)
            {
                string sb = no[i].ToString();
                for (int j = 0; j < length; j++)
                {
                    if (i != j)
                    {
                        sb = sb + no[j].ToString();
                    }
                }
                lst.Add(sb);
            }

            return lst;
        }


        /// <summary>
        /// this is for Numerology Page
        /// </summary>
        /// <returns></returns>
        public static bdshort getNumeroData()
        {
            bdshort numero = new bdshort();
            bool found = false;

            try
            {
                // A stored bdshort wins. If the stored object is some other type, the cast throws
                // and the catch fills defaults, but found stays false, so the "bd" fallback below
                // can still overwrite them.
                if (CheckPropertiesContains("NumerologyInput"))
                {
                    numero = (bdshort)Application.Current.Properties["NumerologyInput"];
                    found = true;
                }
            }
            catch (Exception)
            {
                numero.Name = "Arun Mehta";
                numero.Date = "01";
                numero.Month = "01";
                numero.Year = "2000";
                numero.gender = "Male";
            }
            if (!found)
            {
                // check if bd data found
                if (CheckPropertiesContains("bd"))
                {
                    birthdata bd = JsonConvert.DeserializeObject<birthdata>(Application.Current.Properties["bd"].ToString());

                    // set details 
                    numero.Name = bd.Name;
                    numero.Date = bd.Date;
                    numero.Month = bd.Month;
                    numero.Year = bd.Year;
                    numero.gender = bd.gender;
                }
                else//take the dataknow
                {
                    numero.Name = "Arun Mehta";
                    numero.Date = "01";
                    numero.Month = "01";
                    numero.Year = "2000";
                    numero.gender = "Male";
                }

            }
            // The key is stamped and the object written back, so later calls find it under
            // NumerologyInput and skip the fallbacks.
            numero.MyAPIKey = clsApi.MyAPIKey;
            Application.Current.Properties["NumerologyInput"] = numero;
            return numero;
        }


        /// <summary>
        /// stores a default birth data for the current moment in the application properties
        /// </summary>
        public static void setDefaultBirthdata()
        {
            birthdata bd = new birthdata();

            var now = DateTime.Now;
            bd.Date = now.Day.ToString();
            bd.Month = now.Month.ToString();
            bd.Year = now.Year.ToString();
            bd.Hour = now.Hour.ToString();
            bd.Minutes = now.Minute.ToString();
            bd.Seconds = now.Second.ToString();
            bd.Lattitude = "28.40N";
            bd.Longitude = "77.13E";
            bd.WarTimeHour = "0";
            bd.WarTimeMin = "0";
            bd.WartimeSign = "0";

            bd.ayanmasa = Ayanamsa.ayanNCLahari;

            // Stored as a JSON string because getCurrnetbirthdata and getNumeroData parse "bd"
            // from its ToString(); storing the object itself would break that parsing.
            string s = JsonConvert.SerializeObject(bd);
            Application.Current.Properties["bd"] = s;

        }

        /// <summary>
        /// Keeps only ASCII letters, digits and spaces, so accented and non-Latin letters are
        /// removed too; "a-b c!" becomes "ab c". Null input throws.
        /// </summary>
        public static string removeSpecialCharacter(string text)
        {
            return Regex.Replace(text, "[^A-Za-z0-9 ]", "");
        }


        /// <summary>
        /// Asks for storage permission on the very first launch, and afterwards only when it is not
        /// granted. The status after any request decides the result, so a denied request returns
        /// false.
        /// </summary>
        public static async Task<bool> checkPermission()
        {
            PermissionStatus storageStatus = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Storage);

            if (VersionTracking.IsFirstLaunchEver || storageStatus != PermissionStatus.Granted)
            {
                var results = await CrossPermissions.Current.RequestPermissionsAsync(Permission.Storage);
                if (results.ContainsKey(Permission.Storage))
                    storageStatus = results[Permission.Storage];
            }
            if (storageStatus == PermissionStatus.Granted)
            {
                return true;
            }
            else
                return false;
        }


        #endregion
        /// <summary>
        /// Chart and table tool kinds. Members take implicit values from 0 in declaration order, so
        /// inserting one shifts every later value.
        /// </summary>
        public enum Tooltype
        {
            lagnachart,
            lagnachartwithoutRotatio,
            moonchart,
            sunchart,
            houseposition,
            Aspects,
            NaisargikMaitri,
            TatkalikMaitri,
            PanchdaMaitri,
            Dasha,
            jaminiDasha,
            LagnaChartDetailed,
            Sbc,
        }

        /// <summary>
        /// What PopupBD is opened for (the number its callers pass): these pages show the chart,
        /// EnterBirthData only hands the birth data back (OK).
        /// </summary>
        public enum InputBD
        {
            KundliMainPage = 0,
            WesternWheel = 1,
            EnterBirthData = 2,
            Navamsa = 3,
            Transits = 4,
            Prints = 5,
            /// <summary>
            /// Values jump from 5 to 10, so these two do not follow the page values above; callers
            /// passing the number must use these exact values.
            /// </summary>
            MainPage = 10,
            opentblBirthdata = 11,
        }

        /// <summary>
        /// Copies Xamarin.Essentials DeviceInfo into a plain object, storing platform, idiom and
        /// device type as their ToString text.
        /// </summary>
        public static clsDeviceDetails getDeviceDetails()
        {
            clsDeviceDetails c = new clsDeviceDetails()
            {
                Name = DeviceInfo.Name,
                Model = DeviceInfo.Model,
                Manufacturer = DeviceInfo.Manufacturer,
                Version = DeviceInfo.VersionString,
                Platform = DeviceInfo.Platform.ToString(),
                Idiom = DeviceInfo.Idiom.ToString(),
                DeviceType = DeviceInfo.DeviceType.ToString(),
            };
            return c;
        }
    }
}
