/*
 * Builds a plain-text astrology report and passes it to the platform share sheet from a popup,
 * with two entry points: a report for the current (or default) birth data and a panchang report
 * for today at 5:30 at the default place. Each handler first adds the header and footer lines
 * saved under the "HeaderFooter" preference, then calls the get* helpers in a fixed order. Each
 * helper POSTs the birth data as JSON to a server endpoint and appends a formatted section to a
 * string passed by ref. A helper that gets an error status or unparsable JSON returns early, so
 * its section is simply left out. After sharing, the popup completes PopupClosedTask with true and
 * pops itself off the popup stack.
 */
using birthData;
using birthData.AstroClasses;
using birthData.ContentViews;
using birthData.Gen_Classes;
using birthData.Interfaces;
using birthData.Models;
using birthData.Popups;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData_Lordenex.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PopupShare 
    {
        /// <summary>
        /// Created once in the constructor and completed with true by whichever share path
        /// finishes; TrySetResult is used so a second completion is ignored instead of throwing.
        /// </summary>
        TaskCompletionSource<bool> taskCompletionSource;
        /// <summary>
        /// Callers can await this to learn when the popup has finished sharing and closed itself.
        /// </summary>
        public Task<bool> PopupClosedTask => taskCompletionSource.Task;
        public PopupShare()
        {
            InitializeComponent();
            taskCompletionSource = new TaskCompletionSource<bool>();
        }

        /// <summary>
        /// Shares the full birth-data report, checking permission first and then network, so a
        /// denied permission ends the handler silently while a missing connection shows an alert.
        /// </summary>
        async void btnSharfenvoZa_Clicked(object sender, EventArgs e)
        {
            if (await clsGen.checkPermission() == false)
            {
                return;
            }

            if (clsGen.NetConnected == false)
            {
                await DisplayAlert(clsGen.appname, "Internet Required", "OK");
                return;
            }

            string textT = "";
            string text = "";

            // The saved dictionary must contain the keys header, footer, hLine1-3 and fLine1-3
            // with boolean-text flags, or the lookups and Convert.ToBoolean throw; without the
            // preference both strings stay empty.
            if (Preferences.ContainsKey("HeaderFooter"))
            {
                Dictionary<string, string> Dict = JsonConvert.DeserializeObject<Dictionary<string, string>>(Preferences.Get("HeaderFooter", ""));
                // Header lines go into textT so they lead the report, while footer lines collect
                // in text and are appended only after every section.
                if (Convert.ToBoolean(Dict["header"]))
                {
                    textT += Dict["hLine1"];
                    textT += Dict["hLine2"];
                    textT += Dict["hLine3"];
                    textT += "\n";
                }
                if (Convert.ToBoolean(Dict["footer"]))
                {
                    text += "\n";
                    text += Dict["fLine1"];
                    text += Dict["fLine2"];
                    text += Dict["fLine3"];
                }
            }

            // Falls back to the app's default birth data when no chart is currently loaded.
            var bd = clsAstroCalc.currentBirthdta;
            if (bd == null)
            {
                bd = clsGen.getdefaultBd();
            }

            // Serialized once here and reused by the helpers that take JSON; getPlanetPosition and
            // getPAnchang serialize bd themselves.
            string jsonbd = JsonConvert.SerializeObject(bd);
            string[] planetNames = clsAstroCalc.getPlanetNames(true);

            textT += "🌞🌞🌞🌞🌞🌞🌞🌞" + "\n";
            textT += bd.Name + "\n";
            // The same formatted birth date and time is passed again to getPAnchang as the label
            // for its "At" block.
            textT += clsLanguage.getDateofBirthString(bd.Date, bd.Month, bd.Year, bd.Hour, bd.Minutes, bd.Seconds) + "\n ";
            textT += bd.City + ", " + bd.Place + ", " + bd.Country  + "\n";

            // Section order in this report: planet positions, panchang, avakhada, ghat chakra,
            // then the footer.
            getPlanetPosition(ref textT, bd, planetNames);
            getPAnchang(ref textT, bd, clsLanguage.getDateofBirthString(bd.Date, bd.Month, bd.Year, bd.Hour, bd.Minutes, bd.Seconds));
            getAvakhada(ref textT, jsonbd);
            getGhat(ref textT, jsonbd);
            textT += text;

            // Sharing and closing the popup happen inside kundliShare, which this handler does not
            // await.
            kundliShare(textT, jsonbd);
        }


        /// <summary>
        /// Shares today's panchang without the permission check used by the birth-data report; only
        /// network availability is required.
        /// </summary>
        async void btnSharePanchang_Clicked(object sender, EventArgs e)
        {
            if (clsGen.NetConnected == false)
            {
                await DisplayAlert(clsGen.appname, "Internet Required", "OK");
                return;
            }
            string header = "";
            string footer = "";
            if (Preferences.ContainsKey("HeaderFooter"))
            {
                Dictionary<string, string> Dict = JsonConvert.DeserializeObject<Dictionary<string, string>>(Preferences.Get("HeaderFooter", ""));
                if (Convert.ToBoolean(Dict["header"]))
                {
                    header += Dict["hLine1"];
                    header += Dict["hLine2"];
                    header += Dict["hLine3"];
                    header += "\n";
                }
                if (Convert.ToBoolean(Dict["footer"]))
                {
                    footer += "\n";
                    footer += Dict["fLine1"];
                    footer += Dict["fLine2"];
                    footer += Dict["fLine3"];
                }
            }

            // Only the day, month and year of now are used; the time is fixed at 5:30:00 at the
            // default place, with ayanamsa NC Lahari and zero war-time offset.
            DateTime dt = DateTime.Now;

            var str = Preferences.Get("DefaultPlace", "");
            placeList pl = clsGen.GetDefaultPlace();

            //Sun/Moon Position at 5.30AM
            var bd = new birthdata()
            {
                Date = dt.Day.ToString(),
                Month = dt.Month.ToString(),
                Year = dt.Year.ToString(),
                Hour = "5",
                Minutes = "30",
                Seconds = "0",
                ayanmasa = Ayanamsa.ayanNCLahari,
                Lattitude = pl.latitude + pl.latsign,
                Longitude = pl.longitude + pl.longsign,
                TimeZone = pl.Timezone,
                WarTimeHour = "0",
                WarTimeMin = "0",
                WartimeSign = "+",
                Place = pl.placename,
                Country = pl.country,
                City = pl.cityname
            };

            if (bd == null)
            {
                var bd2 = new PopupBD(2);
                await PopupNavigation.Instance.PushAsync(bd2, true);
                var result = await bd2.PopupClosedTask;
                if (result == "Ok")
                {
                    bd = bd2.bd;
                }
                else
                {
                    return;
                }
            }

            // All JSON-based helpers below receive this same serialized birthdata for 5:30 today.
            string jsonbd = JsonConvert.SerializeObject(bd);

            // Section order here: panchang, hora, planet positions, avakhada, ghat chakra, then
            // the footer.
            string textT = header;
            string[] planetNames = clsAstroCalc.getPlanetNames(true);
            textT += "🌞🌞🌞🌞🌞🌞🌞🌞" + "\n";
            textT += clsLanguage.getDateofBirthString(bd.Date, bd.Month, bd.Year, bd.Hour, bd.Minutes, bd.Seconds) + "\n ";
            textT += bd.City + ", " + bd.Place + ", " + bd.Country + "\n";
            getPAnchang(ref textT, bd, clsLanguage.getDateofBirthString(bd.Date, bd.Month, bd.Year, bd.Hour, bd.Minutes, bd.Seconds));
            getHora(ref textT, jsonbd,planetNames);
            getPlanetPosition(ref textT, bd, planetNames);
            getAvakhada(ref textT, jsonbd);
            getGhat(ref textT, jsonbd);
            textT += footer;

            // This path shares the text through ShareTest, while the birth-data path uses the
            // IShare dependency service.
            var shh = new ShareTest();
            shh.ShareText(textT);

            // The popup signals completion before popping, then the loading indicator is hidden
            // last.
            taskCompletionSource.TrySetResult(true);
            await PopupNavigation.Instance.PopAsync(true);
            DependencyService.Get<IActivityIndicator>().HideLoadingPage();
        }

        /// <summary>
        /// Takes the finished report text and the birth data JSON, renders the lagna chart in the
        /// chosen style, shares the text, and always completes and pops the popup whether or not a
        /// chart was obtained.
        /// </summary>
        async void kundliShare(string text, string str)
        {
            // Prefers the chart already cached in clsAstroCalc; only when that is null does it
            // fetch one from the getchart endpoint.
            var lagnachart = clsAstroCalc.lagnachart;
            if (clsAstroCalc.lagnachart == null)
            {
                var lagna = clsApi.PostApijson($"horo/getchart?lang={((int)clsAppSettings.DefaultLanguage).ToString()}&blnretnum={true}", str);
                // The fetched chart is kept only when the first element of the status check is
                // "1"; otherwise lagnachart stays null and the text is not shared.
                if (clsApi.chkErrstatus(lagna)[0] == "1")
                {
                    lagnachart = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(lagna);
                }
            }

            // Fixed 330 x 330 size passed only to the North chart view.
            double width = 330, height = 330;
            if (lagnachart != null)
            {
                switch (clsAppSettings.ChartStyle)
                {
                    case chartstyle.North:
                        // The North chart takes the first entry's Rashi plus one, so a Rashi of
                        // "0" gives 1.
                        var view = new NorthChart1(lagnachart, Convert.ToInt32(lagnachart[0]["Rashi"]) + 1, clsLanguage.getLanguageString("Lagna Chart"), false, height, width, clsGen.Tooltype.LagnaChartDetailed);
                        view.VerticalOptions = LayoutOptions.End;
                        view.HorizontalOptions = LayoutOptions.Center;
                        view.BackgroundColor = Color.White;
                        grid.Children.Add(view);
                        // Each chart view is added to the grid hidden, given 100 ms to lay out,
                        // asked to draw through OnDrawing, and then removed and released; the same
                        // steps repeat for the South and Bangla styles.
                        view.IsVisible = false;
                        await Task.Delay(100);
                        view.OnDrawing?.Invoke((bytes) =>
                        {
                            var stream = new System.IO.MemoryStream(bytes);
                        });
                        grid.Children.Remove(view);
                        view = null;
                        break;
                    case chartstyle.South:
                        var view1 = new SouthChart(lagnachart, clsLanguage.getLanguageString("Lagna Chart"), clsGen.Tooltype.lagnachart);
                        view1.VerticalOptions = LayoutOptions.End;
                        view1.HorizontalOptions = LayoutOptions.Center;
                        view1.BackgroundColor = Color.White;
                        grid.Children.Add(view1);
                        view1.IsVisible = false;
                        await Task.Delay(100);
                        view1.OnDrawing?.Invoke((bytes) =>
                        {
                            var stream = new System.IO.MemoryStream(bytes);
                        });
                        grid.Children.Remove(view1);
                        view1 = null;
                        break;
                    case chartstyle.Bangla:
                        var view2 = new BanglaChart(lagnachart, clsLanguage.getLanguageString("Lagna Chart"), clsGen.Tooltype.lagnachart);
                        view2.VerticalOptions = LayoutOptions.End;
                        view2.HorizontalOptions = LayoutOptions.Center;
                        view2.BackgroundColor = Color.White;
                        grid.Children.Add(view2);
                        view2.IsVisible = false;
                        await Task.Delay(100);
                        view2.OnDrawing?.Invoke((bytes) =>
                        {
                            var stream = new System.IO.MemoryStream(bytes);
                        });
                        grid.Children.Remove(view2);
                        view2 = null;
                        break;
                }
                // Only the report text is handed to IShare, and only when a chart was available.
                DependencyService.Get<IShare>().Share(text);
            }

            // Reached on both the chart and no-chart paths, so awaiting callers of PopupClosedTask
            // are always released here.
            taskCompletionSource.TrySetResult(true);
            await PopupNavigation.Instance.PopAsync(true);
        }

        /// <summary>
        /// Appends the panchang section for bd, labelling its first block with the given datetime
        /// text.
        /// </summary>
        void getPAnchang(ref string text, birthdata bd, string datetime)
        {
            string jsonbd = JsonConvert.SerializeObject(bd);
            // When a transit place is saved, the location fields, time zone and war-time offset
            // are replaced with that place's values before the request.
            if (Preferences.ContainsKey("TransitPlace"))
            {
                // The JSON round trip yields a fresh birthdata, so the caller's object keeps its
                // own place after the overrides.
                bd = JsonConvert.DeserializeObject<birthdata>(jsonbd);
                var lst = JsonConvert.DeserializeObject<placeList>(Preferences.Get("TransitPlace", ""));
                bd.Lattitude = lst.latitude + lst.latsign;
                bd.Longitude = lst.longitude + lst.longsign;
                bd.Place = lst.placename;
                bd.Country = lst.country;
                bd.TimeZone = lst.Timezone;
                bd.City = lst.cityname;
                bd.WartimeSign = lst.wtSign;
                bd.WarTimeHour = lst.wtHour;
                bd.WarTimeMin = lst.wtMinute;
                jsonbd = JsonConvert.SerializeObject(bd);
            }

            string result = clsApi.PostApijson($"panchang/getPanchangDetails?lang={((int)clsAppSettings.DefaultLanguage).ToString()}", jsonbd);

            // A first status element of "0" means the server reported an error, and the section is
            // omitted entirely.
            if (clsApi.chkErrstatus(result)[0] == "0")
            {
                return;
            }
            JContainer json;
            try
            {
                json = (JContainer)JsonConvert.DeserializeObject(result);
            }
            catch (JsonReaderException)
            {
                return;
            }
            // Values are read by key name with SelectToken; a key missing from the reply becomes
            // null and is passed as null to getLanguageString.
            JObject jp = JObject.Parse(json.ToString());

            text += "\n------------ *" + clsLanguage.getLanguageString("Panchang") + "* -----------\n";
            text += clsLanguage.getLanguageString("Vikram Samvat") + ":        " + clsLanguage.getLanguageString((string)jp.SelectToken("Vikram_Samvat")) + "\n";
            text += clsLanguage.getLanguageString("Saka Samvat") + ":       " + clsLanguage.getLanguageString((string)jp.SelectToken("Saka_Samvat")) + "\n";
            text += clsLanguage.getLanguageString("Month") + ":                 " + clsLanguage.getLanguageString((string)jp.SelectToken("Month")) + "\n";
            text += clsLanguage.getLanguageString("Paksha") + ":                 " + clsLanguage.getLanguageString((string)jp.SelectToken("Paksha")) + "\n";

            // Values at the birth or panchang time; the next block reads the same fields at
            // sunrise, and the last block reads their ending times.
            text += "\n🌺 At " + datetime + " \n";
            text += clsLanguage.getLanguageString("Sun") + ":                  " + clsLanguage.getLanguageString((string)jp.SelectToken("Sun_At_Birth")) + "\n";
            text += clsLanguage.getLanguageString("Moon") + ":                 " + clsLanguage.getLanguageString((string)jp.SelectToken("Moon_At_Birth")) + "\n";
            text += clsLanguage.getLanguageString("Tithi") + ":                " + clsLanguage.getLanguageString((string)jp.SelectToken("Tithi_At_Birth")) + "\n";
            text += clsLanguage.getLanguageString("Nakshatra") + ":               " + clsLanguage.getLanguageString((string)jp.SelectToken("Nak_At_Birth")) + "\n";
            text += clsLanguage.getLanguageString("Yoga") + ":                 " + clsLanguage.getLanguageString((string)jp.SelectToken("Yoga_At_Birth")) + "\n";
            text += clsLanguage.getLanguageString("Karan") + ":               " + clsLanguage.getLanguageString((string)jp.SelectToken("Karan_At_Birth")) + "\n";

            // The sunrise time is inserted as returned, without language lookup.
            text += "\n🌞 At Sunrise " + (string)jp.SelectToken("Sunrise_Time") + "\n";
            text += clsLanguage.getLanguageString("Sun") + ":                   " + clsLanguage.getLanguageString((string)jp.SelectToken("Sun_At_Sunrise")) + "\n";
            text += clsLanguage.getLanguageString("Moon") + ":                  " + clsLanguage.getLanguageString((string)jp.SelectToken("Moon_At_Sunrise")) + "\n";
            text += clsLanguage.getLanguageString("Tithi") + ":                 " + clsLanguage.getLanguageString((string)jp.SelectToken("Tithi_At_Sunrise")) + "\n";
            text += clsLanguage.getLanguageString("Nakshatra") + ":               " + clsLanguage.getLanguageString((string)jp.SelectToken("Nak_At_Sunrise")) + "\n";
            text += clsLanguage.getLanguageString("Yoga") + ":                  " + clsLanguage.getLanguageString((string)jp.SelectToken("Yoga_At_Sunrise")) + "\n";
            text += clsLanguage.getLanguageString("Karan") + ":                " + clsLanguage.getLanguageString((string)jp.SelectToken("Karan_At_Sunrise")) + "\n";

            text += "\n⏱ " + clsLanguage.getLanguageString("Ending Time") + "  \n";
            text += clsLanguage.getLanguageString("Tithi") + ":                " + clsLanguage.getLanguageString((string)jp.SelectToken("Titi_Endign_Time")) + "\n";
            text += clsLanguage.getLanguageString("Nakshatra") + ":               " + clsLanguage.getLanguageString((string)jp.SelectToken("Nak_Ending_Time")) + "\n";
            text += clsLanguage.getLanguageString("Yoga") + ":                 " + clsLanguage.getLanguageString((string)jp.SelectToken("Yoga_Ending_Time")) + "\n";
            text += clsLanguage.getLanguageString("Karan") + ":                " + clsLanguage.getLanguageString((string)jp.SelectToken("Karan_Ending_Time")) + "\n";
        }

        /// <summary>
        /// Appends the day and night hora tables from a two-dimensional string array returned by
        /// the hora endpoint.
        /// </summary>
        void getHora(ref string text, string jsonbd, string[] planets)
        {
            text += "\n\n";
            string result = clsApi.PostApijson($"panchang/hora?lang={((int)clsAppSettings.DefaultLanguage).ToString()}", jsonbd);
            if (clsApi.chkErrstatus(result)[0] == "0")
            {
                return;
            }
            // Row 0 is never read; rows 1-12 are the day horas and rows 13-24 the night horas, so
            // the array needs at least 25 rows.
            string[,] hors2 = JsonConvert.DeserializeObject<string[,]>(result);

            text += "🌄 *" + clsLanguage.getLanguageString("Day Hora") + "* 🌄" + "\n";
            for (int i = 1; i <= 12; i++)
            {
                // Column 0 holds a planet index into planets and column 1 the text shown beside
                // it; for example, a row with "0" and "06:12" prints planets[0] followed by
                // "06:12".
                text += clsLanguage.getLanguageString(planets[Convert.ToInt32(hors2[i, 0])]) + "             " + hors2[i, 1] + "\n";
            }

            text += "\n\n";
            text += "🌙 *" + clsLanguage.getLanguageString("Night Hora") + "* 🌙" + "\n";

            for (int i = 13; i <= 24; i++)
            {
                text += clsLanguage.getLanguageString(planets[Convert.ToInt32(hors2[i, 0])]) + "             " + hors2[i, 1] + "\n";
            }
        }
        /// <summary>
        /// Appends every key/value pair of the ghat chakra reply, with both sides passed through
        /// the language lookup.
        /// </summary>
        void getGhat(ref string text, string jsonbd)
        {
            text += "\n\n";
            string result = clsApi.PostApijson($"GhatChakra/getGhat?lang={((int)clsAppSettings.DefaultLanguage).ToString()}", jsonbd);
            if (clsApi.chkErrstatus(result)[0] == "0")
            {
                return;
            }
            var ghats = JsonConvert.DeserializeObject<Dictionary<string, string>>(result);
            text += "❄️ *Ghat Chakra* ❄️" + "\n";
            // Rows appear in the dictionary's enumeration order; ElementAt walks from the start on
            // each pass.
            for (int i = 0; i < ghats.Count; i++)
            {
                text += clsLanguage.getLanguageString(ghats.ElementAt(i).Key) + ":          " + clsLanguage.getLanguageString(ghats.ElementAt(i).Value) + "\n";
            }
        }

        /// <summary>
        /// Appends one line per planet: name, degree, rashi, nakshatra, nakshatra lord and
        /// sub-lord.
        /// </summary>
        void getPlanetPosition(ref string text, birthdata bd, string[] planets)
        {
            clsAstroCalc astroCalc = new clsAstroCalc();

            var jsonbd = JsonConvert.SerializeObject(bd);
            // This endpoint gets no language parameter; it returns planet longitudes that getpp
            // turns into per-planet dictionaries.
            var result = clsApi.PostApijson("Horo/plntseq", jsonbd);
            if (clsApi.chkErrstatus(result)[0] == "0")
            {
                return;
            }

            double[] plntseq;
            plntseq = JsonConvert.DeserializeObject<double[]>(result);

            // Each dictionary supplies numeric indices as text: Planet, NakshatraLord and SubLord
            // index planets, Rashi indexes rashis, and Nakshatra indexes naks.
            List<Dictionary<string, string>> ppp = astroCalc.getpp(plntseq, true);
            var naks = clsAstroCalc.getNakNamesR();
            var rashis = clsAstroCalc.getRashiNames(true);

            text += "\n\n";
            text += "🌎 *" + clsLanguage.getLanguageString("Planet Positions") + "* 🌎" + "\n";
            for (int i = 0; i < ppp.Count; i++)
            {
                var items = ppp[i];
                // The last three characters of the degree text are dropped, so a Degree shorter
                // than three characters would make Substring throw.
                text += clsLanguage.getLanguageString(planets[(int)Convert.ToInt16(items["Planet"])]) + ":    " + items["Degree"].Substring(0, items["Degree"].Length - 3)
                    + "    " + clsLanguage.getLanguageString(rashis[Convert.ToInt32(items["Rashi"])]);
                var str = "    " + clsLanguage.getLanguageString(naks[Convert.ToInt32(items["Nakshatra"])]) + "    " + clsLanguage.getLanguageString(planets[Convert.ToInt32(items["NakshatraLord"])]) + "    " + clsLanguage.getLanguageString(planets[Convert.ToInt32(items["SubLord"])]);
                text += str;
                text += "\n";
            }
        }

        /// <summary>
        /// Appends the avakhada section; it has no status check, so an error reply is handled only
        /// if it fails to parse as JSON.
        /// </summary>
        void getAvakhada(ref string text, string jsonbd)
        {
            string result = clsApi.PostApijson($"AvakhdaChakra/getAvakhda?lang={((int)clsAppSettings.DefaultLanguage).ToString()}", jsonbd);
            JContainer json;
            try
            {
                json = (JContainer)JsonConvert.DeserializeObject(result);
            }
            catch (JsonReaderException)
            {
                return;
            }
            // As in getPAnchang, each field is read by name and passed through the language
            // lookup.
            JObject jp = JObject.Parse(json.ToString());

            text += "\n\n";
            text += "🌻 *" + clsLanguage.getLanguageString("Avkahda") + "* 🌻" + "\n";
            text += clsLanguage.getLanguageString("Varna") + ":                       " + clsLanguage.getLanguageString((string)jp.SelectToken("Varna")) + "\n";
            text += clsLanguage.getLanguageString("Vashya") + ":                     " + clsLanguage.getLanguageString((string)jp.SelectToken("Vashya")) + "\n";
            text += clsLanguage.getLanguageString("Tara") + ":                        " + clsLanguage.getLanguageString((string)jp.SelectToken("Tara")) + "\n";
            text += clsLanguage.getLanguageString("Yoni") + ":                       " + clsLanguage.getLanguageString((string)jp.SelectToken("Yoni")) + "\n";
            text += clsLanguage.getLanguageString("Graha Maitri") + ":            " + clsLanguage.getLanguageString((string)jp.SelectToken("Graha_Maitri")) + "\n";
            text += clsLanguage.getLanguageString("Graha Gana") + ":             " + clsLanguage.getLanguageString((string)jp.SelectToken("Graha_Gana")) + "\n";
            text += clsLanguage.getLanguageString("Bhakoot") + ":                " + clsLanguage.getLanguageString((string)jp.SelectToken("Bhakoot")) + "\n";
            text += clsLanguage.getLanguageString("Nadi") + ":                      " + clsLanguage.getLanguageString((string)jp.SelectToken("Nadi")) + "\n";
            text += clsLanguage.getLanguageString("Yunja") + ":                     " + clsLanguage.getLanguageString((string)jp.SelectToken("Yunja")) + "\n";
            text += clsLanguage.getLanguageString("Hansak") + ":                    " + clsLanguage.getLanguageString((string)jp.SelectToken("Hansak")) + "\n";

            // The remaining rows come from Janam_-prefixed keys and use shorter padding than the
            // rows above.
            text += clsLanguage.getLanguageString("Alphabet") + ":      " + clsLanguage.getLanguageString((string)jp.SelectToken("Janam_Alphabet")) + "\n";
            text += clsLanguage.getLanguageString("Namakshar Varga") + ":    " + clsLanguage.getLanguageString((string)jp.SelectToken("Namakshar_Varga")) + "\n";
            text += clsLanguage.getLanguageString("Rashi paya") + ":    " + clsLanguage.getLanguageString((string)jp.SelectToken("Janam_Rashi_paya")) + "\n";
            text += clsLanguage.getLanguageString("Nak Paya") + ":      " + clsLanguage.getLanguageString((string)jp.SelectToken("Janam_Nak_Paya")) + "\n";
            text += clsLanguage.getLanguageString("Rashi Lord") + ":   " + clsLanguage.getLanguageString((string)jp.SelectToken("Janam_Rashi_Lord")) + "\n";
            text += clsLanguage.getLanguageString("Nakshatra Charan") + ":    " + clsLanguage.getLanguageString((string)jp.SelectToken("Janam_Nak_Charan")) + "\n";
            text += clsLanguage.getLanguageString("Nak Lord") + ":       " + clsLanguage.getLanguageString((string)jp.SelectToken("Janam_Nak_Lord")) + "\n";
        }

        /// <summary>
        /// Shares a fixed store link for the app through ShareTest, with no network or permission
        /// check.
        /// </summary>
        void btnShareApp_Clicked(object sender, EventArgs e)
        {
            var shh = new ShareTest();
            shh.ShareUri("https://play.google.com/store/apps/details?id=com.example.kundlichakra");
        }
    }
}
