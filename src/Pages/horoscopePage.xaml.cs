/*
 * A carousel of horoscope sub-pages, with a picker that is kept in step with the page being shown.
 * It also shows a birth-data popup and can share the horoscope as formatted text. The picker's
 * labels are added once on first appearance. Picker changes move the carousel, and swipes move the
 * picker back. Later appearances check how the shared PopupBD instance closed and may show it
 * again. The toolbar can render the current child's content through its RenderStack. Sharing makes
 * three web calls in sequence (panchang, hora, avakhada) and adds planet positions computed
 * locally. It stops silently at the first failed or unparsable response.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using birthData.AstroClasses;
using birthData.Gen_Classes;
using birthData.Models;
using birthData.Popups;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class horoscopePage : CarouselPage
    {
        /// <summary>
        /// Kept across openings. It is created in btnEditBirthData_Clicked and its PopupClosedTask
        /// is read in OnAppearing, so a later appearance can react to the last result.
        /// </summary>
        PopupBD popupBd;
        /// <summary>
        /// False until the first OnAppearing fills the picker. Because later appearances take the
        /// popup branch instead, the picker labels are never added twice.
        /// </summary>
        bool appear = false;
        /// <summary>
        /// Set true only when the popup closes with "Ok", and reset to false each time the edit
        /// button is pressed. While it is true, OnAppearing never shows the popup again.
        /// </summary>
        bool blnOpen = false;



        /// <summary>
        /// Applied to the picker on first appearance, so a caller can set it before the page is
        /// shown to open a given child. It is also updated on every picker change.
        /// </summary>
        public int selectedpage;
        clsLanguage lang = new clsLanguage();
        /// <summary>
        /// Records this page's name in the shared clsGen.CurrentPage string after the XAML is
        /// loaded.
        /// </summary>
        public horoscopePage()
        {
            InitializeComponent();
            clsGen.CurrentPage = "horoscopePage";
        }

        void toolShareText_Clicked(System.Object sender, System.EventArgs e)
        {
            shareText();
        }

        void imgHome_Tapped(System.Object sender, System.EventArgs e)
        {
            Navigation.PopAsync();
        }

        /// <summary>
        /// Picker index and Children index are used interchangeably. The order of labels added in
        /// OnAppearing must therefore match the order of child pages declared in XAML. An index of
        /// -1 (nothing selected) is ignored.
        /// </summary>
        void Picker_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            if (pkrPage.SelectedIndex >= 0)
            {
                CurrentPage = Children[pkrPage.SelectedIndex];
                selectedpage = pkrPage.SelectedIndex;
            }
        }

        /// <summary>
        /// The reverse direction of Picker_SelectedIndexChanged. Setting SelectedIndex here fires
        /// that handler, which assigns the same page to CurrentPage again, so the two stay
        /// consistent without looping further.
        /// </summary>
        void carosulepage_CurrentPageChanged(System.Object sender, System.EventArgs e)
        {
            var index = carosulepage.Children.IndexOf(carosulepage.CurrentPage);
            pkrPage.SelectedIndex = index;
        }

        protected override void OnAppearing()
        {
            // On the first appearance, fill the picker and then select selectedpage. That
            // selection fires Picker_SelectedIndexChanged, which shows the matching child.
            if (!appear)
            {
                // The "&" joining the two labels also goes through translation, so each part is
                // localised separately.
                pkrPage.Items.Add(clsLanguage.getLanguageString("Lagna Chart") + " " + clsLanguage.getLanguageString("&")
                                  + " " + clsLanguage.getLanguageString("Planet Positions"));

                pkrPage.Items.Add(clsLanguage.getLanguageString("Panchang"));
                pkrPage.Items.Add(clsLanguage.getLanguageString("Avakhada & Ghat Chakra"));
                pkrPage.Items.Add(clsLanguage.getLanguageString("Drishay Grah"));
                pkrPage.Items.Add(clsLanguage.getLanguageString("Aspects") + "-" + clsLanguage.getLanguageString("Western"));
                pkrPage.Items.Add(clsLanguage.getLanguageString("Maitri"));
                pkrPage.Items.Add(clsLanguage.getLanguageString("Dasha") + " " + clsLanguage.getLanguageString("Study"));
                pkrPage.Items.Add(clsLanguage.getLanguageString("Vimshottari") + " " + clsLanguage.getLanguageString("Antar") + " " + clsLanguage.getLanguageString("Dasha"));
                pkrPage.Items.Add(clsLanguage.getLanguageString("Sudarshan Chakra"));
                // This must come after the Items are added. Before that, any index other than -1
                // has no item to select.
                pkrPage.SelectedIndex = selectedpage;
                appear = true;
            }
            else
            {
                // On later appearances, and only while no "Ok" result has been seen, a popup that
                // closed with "Open", "Save" or "Place" is shown again through chkPopResult. Any
                // other result does nothing.
                if (!blnOpen)
                {
                    
                    // IsCompleted is checked before Result in each branch, so reading Result never
                    // waits on a popup that is still open.
                    if (popupBd != null && popupBd.PopupClosedTask != null)
                    {
                        if (popupBd.PopupClosedTask.IsCompleted && popupBd.PopupClosedTask.Result == "Open")
                        {
                            chkPopResult();
                        }
                        else if (popupBd.PopupClosedTask.IsCompleted && popupBd.PopupClosedTask.Result == "Save")
                        {
                            chkPopResult();
                        }
                        else if (popupBd.PopupClosedTask.IsCompleted && popupBd.PopupClosedTask.Result == "Place")
                        {
                            chkPopResult();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears the appear flag on seven child pages first. It then calls setData on the child
        /// that is currently shown, and only that one.
        /// </summary>
        public void setPage()
        {
            pageLagnaDetails.appear = false;
            pagePanchang.appear = false;
            pagAspects.appear = false;
            pageMaitri.appear = false;
            pageDasha.appear = false;
            pageAntar.appear = false;
            pageDrishayGrah.appear = false;
            if (CurrentPage is kund)
            {
                pageLagnaDetails.setData();
            }
            else if (CurrentPage is PanchangDetails)
            {
                pagePanchang.setData();
            }
            else if (CurrentPage is pgAvkahda)
            {
                pageAvkahda.setData();
            }
            else if (CurrentPage is Aspects)
            {
                pagAspects.setData();
            }
            else if (CurrentPage is Maitri)
            {
                pageMaitri.setData();
            }
            else if (CurrentPage is pgDasha)
            {
                pageDasha.setData();
            }
            else if (CurrentPage is Pages.DashaPages.pgAntarDasha)
            {
                pageAntar.setData();
            }
            else if (CurrentPage is pgSudarshanChakra)
            {
                pgSudarshan.setData();
            }
            else if (CurrentPage is pgDrashayGrah)
            {
                pageDrishayGrah.setData();
            }
        }

        void carosulepage_Disappearing(System.Object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Each branch casts the content of a known child layout to reach its RenderStack: a Grid
        /// whose first child is either the stack itself or a ScrollView holding it. Any cast or
        /// layout exception is swallowed by the catch. Pages outside these four types do nothing.
        /// </summary>
        async void ToolbarItem_Clicked(System.Object sender, System.EventArgs e)
        {
            try
            {
                if (CurrentPage is pgBasicDetails)
                {
                    var grid = (Render.RenderStack)((Grid)CurrentPage.Content).Children[0];
                    Draw(grid);


                }
                else if (CurrentPage is Aspects)
                {
                    var grid = (Render.RenderStack)(((ScrollView)((Grid)CurrentPage.Content).Children[0]).Content);
                    Draw(grid);
                }
                else if (CurrentPage is Maitri)
                {
                    // For Maitri, the stack is widened by 200 and scrolling is switched off on its
                    // inner ScrollViews before drawing. This gives the capture more width and a
                    // scroll-free layout. Afterwards the width and horizontal scrolling are
                    // restored.
                    var scroll = (ScrollView)((Grid)CurrentPage.Content).Children[0];
                    var grid = (Render.RenderStack)scroll.Content;
                    grid.WidthRequest = grid.Width + 200;
                    var vews = grid.Children.ToList();
                    vews.ForEach(x =>
                    {
                        if (x is ScrollView scrollView)
                        {
                            scrollView.Orientation = ScrollOrientation.Neither;
                        }
                    });
                    // Removing and re-adding the same views makes the stack lay them out again
                    // with the new orientation. The same step is repeated after drawing to restore
                    // them.
                    grid.Children.Clear();
                    vews.ForEach(x => { grid.Children.Add(x); });
                    // Gives the re-layout half a second to settle before the stack is drawn.
                    await Task.Delay(500);
                    Draw(grid);
                    grid.WidthRequest = grid.WidthRequest - 200;
                    vews.ForEach(x =>
                    {
                        if (x is ScrollView scrollView)
                        {
                            scrollView.Orientation = ScrollOrientation.Horizontal;
                        }
                    });
                    grid.Children.Clear();
                    vews.ForEach(x => { grid.Children.Add(x); });
                }
                else if (CurrentPage is kund)
                {
                    var grid = (Render.RenderStack)(((ScrollView)((Grid)CurrentPage.Content).Children[0]).Content);
                    Draw(grid);

                }
            }
            catch { }
        }

        /// <summary>
        /// Calls the stack's OnDrawing callback, if one is set, with a handler that receives a byte
        /// array and wraps it in a MemoryStream. With no callback set, nothing happens.
        /// </summary>
        void Draw(Render.RenderStack stack)
        {
            stack.OnDrawing?.Invoke(_ =>
            {
                var file = new MemoryStream(_);
            });
        }

        /// <summary>
        /// A new popup is created only when none exists or the old one is no longer on the popup
        /// stack. Otherwise the existing instance is reused and only its horoscopeIndex is updated.
        /// </summary>
        async void btnEditBirthData_Clicked(System.Object sender, System.EventArgs e)
        {
            int selected = pkrPage.SelectedIndex;
            blnOpen = false;
            if (popupBd == null || !PopupNavigation.Instance.PopupStack.Any(x => x == popupBd))
            {

                popupBd = new PopupBD(0);
                chkPopResult();
            }
            // chkPopResult is async void and returns at its first await. This assignment therefore
            // runs while the popup is being pushed, not after it closes.
            popupBd.horoscopeIndex = selected;
        }

        /// <summary>
        /// Pushes popupBd and waits on its PopupClosedTask. Only an "Ok" result is acted on here.
        /// Other results are left for OnAppearing to inspect when the page appears again.
        /// </summary>
        async void chkPopResult()
        {
            await PopupNavigation.Instance.PushAsync(popupBd);
            var result = await popupBd.PopupClosedTask;
            if (popupBd.PopupClosedTask.Result == "Ok")
            {
                blnOpen = true;

            }
        }

        /// <summary>
        /// Stops at index 0. The carousel follows through Picker_SelectedIndexChanged.
        /// </summary>
        void previous_Clicked(System.Object sender, System.EventArgs e)
        {
            if (pkrPage.SelectedIndex > 0)
            {
                pkrPage.SelectedIndex = pkrPage.SelectedIndex - 1;
            }
        }

        /// <summary>
        /// Advances the picker by one, and the carousel follows through
        /// Picker_SelectedIndexChanged.
        /// </summary>
        void next_Clicked(System.Object sender, System.EventArgs e)
        {
            if (pkrPage.Items.Count == pkrPage.SelectedIndex - 1)
                return;
            pkrPage.SelectedIndex = pkrPage.SelectedIndex + 1;
        }

        protected override bool OnBackButtonPressed()
        {
            if (PopupNavigation.PopupStack.Count > 0)
            {
                // Close most top popup page
                PopupNavigation.Instance.PopAsync();

                // Overriding the onBackButtonPressed so that app don't fall back.
                return true;
            }

            // If we get to the default page we don't want to stop the back button.
            return base.OnBackButtonPressed();
        }
        void toolbarShareText_Clicked(System.Object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Builds one plain-text report and hands it to the share helper. Without a connection it
        /// shows an alert and stops. Each PostApijson call returns the response body as a string,
        /// and any error status or JSON parse failure ends the method with nothing shared and no
        /// message.
        /// </summary>
        public async void shareText()
    {
        if(!clsGen.NetConnected)
           {
                await DisplayAlert( clsGen.appname,"Internet Required", "OK");
              }
           else
           {
               string Header = "";
                string Footer = "";
                // The HeaderFooter preference is a JSON dictionary. The "header" and "footer" keys
                // hold boolean text, and the three line keys for each part are concatenated with
                // no separator. The header ends with a newline and the footer begins with one.
                // Each key read here must be present.
                if (Preferences.ContainsKey("HeaderFooter"))
                {
                    Dictionary<string, string> hfdata =
                        JsonConvert.DeserializeObject<Dictionary<string, string>>(
                            Preferences.Get("HeaderFooter", ""));
                    // Convert.ToBoolean accepts "True" or "False" in any letter case. Other text
                    // throws a FormatException.
                    if (Convert.ToBoolean(hfdata["header"]))
                    {
                        Header += hfdata["hLine1"];
                        Header += hfdata["hLine2"];
                        Header += hfdata["hLine3"] + "\n";
                    }

                    if (Convert.ToBoolean(hfdata["footer"]))
                    {
                        Footer += "\n" + hfdata["fLine1"];
                        Footer += hfdata["fLine2"];
                        Footer += hfdata["fLine3"];
                    }
                }

                string result = "";
           // The birth data comes from the static clsAstroCalc.currentBirthdta. It is serialized
           // once and the same JSON is posted to both the panchang and hora endpoints. The
           // language code is the integer value of the default language enum.
           var birthdata = clsAstroCalc.currentBirthdta;
           string birthdateString = clsLanguage.getDateofBirthString(birthdata.Date, birthdata.Month, birthdata.Year, birthdata.Hour, birthdata.Minutes, birthdata.Seconds,false);
           string json = JsonConvert.SerializeObject(birthdata);
           string b = clsApi.PostApijson($"panchang/getPanchangDetails?lang={(int)clsAppSettings.DefaultLanguage}",
               json, "https://astro.horoscope-service.example/");
           var strErr = clsApi.chkErrstatus(b);
           // A first element of "0" from chkErrstatus is treated as failure, and the method
           // returns without sharing.
           if (strErr[0] == "0")
           {
                return;
           }

           string[] names = clsAstroCalc.getPlanetNames(true);
            JContainer jsonObj;
            JObject c;
           try
           {
               // The response is parsed generically, then re-parsed as a JObject so that each
               // field can be read by name with SelectToken.
               jsonObj = (JContainer)JsonConvert.DeserializeObject(b);
           }
           catch (JsonReaderException)
           {
               return;
           }
           c = JObject.Parse(jsonObj.ToString());


           // The report begins with the optional header. The space runs after each label pad the
           // text so the values roughly line up in a monospaced view.
           result = Header;
           result += "🌞🌞🌞🌞🌞🌞🌞🌞\n";
           result += birthdateString + "\n" + birthdata.City + ", " + birthdata.Place+", "+ birthdata.Country + "\n";
           result += "------------ *" + clsLanguage.getLanguageString("Panchang") + "* -----------\n";
           result += clsLanguage.getLanguageString("Vikram Samvat") + ":        " + clsLanguage.getLanguageString((string)c.SelectToken("Vikram_Samvat")) + "\n";
           result += clsLanguage.getLanguageString("Saka Samvat") + ":       " + clsLanguage.getLanguageString((string)c.SelectToken("Saka_Samvat")) + "\n";
           result += clsLanguage.getLanguageString("Month") + ":                 " + clsLanguage.getLanguageString((string)c.SelectToken("Month")) + "\n";
           result += clsLanguage.getLanguageString("Paksha") + ":                 " + clsLanguage.getLanguageString((string)c.SelectToken("Paksha")) + "\n";
           result += "\n🌺 At " + birthdateString + " \n";
           result += clsLanguage.getLanguageString("Sun") + ":                  " + clsLanguage.getLanguageString((string)c.SelectToken("Sun_At_Birth")) + "\n";
           result += clsLanguage.getLanguageString("Moon") + ":                 " + clsLanguage.getLanguageString((string)c.SelectToken("Moon_At_Birth")) + "\n";
           result += clsLanguage.getLanguageString("Tithi") + ":                " + clsLanguage.getLanguageString((string)c.SelectToken("Tithi_At_Birth")) + "\n";
           result += clsLanguage.getLanguageString("Nakshatra") + ":               " + clsLanguage.getLanguageString((string)c.SelectToken("Nak_At_Birth")) + "\n";
           result += clsLanguage.getLanguageString("Yoga") + ":                 " + clsLanguage.getLanguageString((string)c.SelectToken("Yoga_At_Birth")) + "\n";
           result += clsLanguage.getLanguageString("Karan") + ":               " + clsLanguage.getLanguageString((string)c.SelectToken("Karan_At_Birth")) + "\n";
           result += "\n🌞 At Sunrise " + (string)c.SelectToken("Sunrise_Time") + "\n";
           result += clsLanguage.getLanguageString("Sun") + ":                   " + clsLanguage.getLanguageString((string)c.SelectToken("Sun_At_Sunrise")) + "\n";
           result += clsLanguage.getLanguageString("Moon") + ":                  " + clsLanguage.getLanguageString((string)c.SelectToken("Moon_At_Sunrise")) + "\n";
           result += clsLanguage.getLanguageString("Tithi") + ":                 " + clsLanguage.getLanguageString((string)c.SelectToken("Tithi_At_Sunrise")) + "\n";
           result += clsLanguage.getLanguageString("Nakshatra") + ":               " + clsLanguage.getLanguageString((string)c.SelectToken("Nak_At_Sunrise")) + "\n";
           result += clsLanguage.getLanguageString("Yoga") + ":                  " + clsLanguage.getLanguageString((string)c.SelectToken("Yoga_At_Sunrise")) + "\n";
           result += clsLanguage.getLanguageString("Karan") + ":                " + clsLanguage.getLanguageString((string)c.SelectToken("Karan_At_Sunrise")) + "\n";
           result += "\n⏱ " + clsLanguage.getLanguageString("Ending Time") + "  \n";
           result += clsLanguage.getLanguageString("Tithi") + ":                " + clsLanguage.getLanguageString((string)c.SelectToken("Titi_Endign_Time")) + "\n";
           result += clsLanguage.getLanguageString("Nakshatra") + ":               " + clsLanguage.getLanguageString((string)c.SelectToken("Nak_Ending_Time")) + "\n";
           result += clsLanguage.getLanguageString("Yoga") + ":                 " + clsLanguage.getLanguageString((string)c.SelectToken("Yoga_Ending_Time")) + "\n";
           result += clsLanguage.getLanguageString("Karan") + ":                " + clsLanguage.getLanguageString((string)c.SelectToken("Karan_Ending_Time")) + "\n";
            result += "\n\n";

            // The hora response is a two-dimensional string array. Rows 1 to 12 are the day hora
            // and rows 13 to 24 the night hora; row 0 is not read. Column 0 holds a planet index
            // into names and column 1 the text shown beside it. For example, a row whose column 0
            // is "3" prints the translated names[3].
            b = clsApi.PostApijson($"panchang/hora?lang={(int)clsAppSettings.DefaultLanguage}",
                    json, "https://astro.horoscope-service.example/");
            if (clsApi.chkErrstatus(b)[0] == "0")
            {
                return;
            }
            string[,] hourdata;
            try
            {
                // Deserializing straight into string[,] requires a rectangular array. A ragged or
                // non-array body throws a JsonException and ends the method.
                hourdata = JsonConvert.DeserializeObject<string[,]>(b);
            }
            catch (JsonException)
            {
                return;
            }
            result += "🌄 *" + clsLanguage.getLanguageString("Day Hora") + "* 🌄\n";
            for (int j = 1; j <= 12; j++)
            {
                result += clsLanguage.getLanguageString(names[Convert.ToInt32(hourdata[j, 0])]) +
                          "             " + hourdata[j, 1] + "\n";
            }

            result += "\n\n";

            result += "🌙 *" + clsLanguage.getLanguageString("Night Hora") + "* 🌙\n";
            for (int j = 13; j <= 24; j++)
            {
                result += clsLanguage.getLanguageString(names[Convert.ToInt32(hourdata[j, 0])]) +
                          "             " + hourdata[j, 1] + "\n";
            }


            // Planet positions are computed on the device from the static clsAstroCalc.pp, not
            // fetched. Each entry is a dictionary of strings in which Planet, Rashi, Nakshatra,
            // NakshatraLord and SubLord are indices into the name arrays.
            clsAstroCalc objAstrocalc = new clsAstroCalc();
            var pp = objAstrocalc.getpp(clsAstroCalc.pp, true);
            var nakname = clsAstroCalc.getNakNamesR();
            var rnames = clsAstroCalc.getRashiNames(true);
            result += "\n\n";
            result += "🌎 *" + clsLanguage.getLanguageString("Planet Positions") + "* 🌎\n";
            for (int i = 0; i < pp.Count; i++)
            {
                    var ob = pp[i];
                    // The last three characters of Degree are dropped. For example, a
                    // ten-character value keeps its first seven, so every Degree string must be at
                    // least three characters long.
                    result += clsLanguage.getLanguageString(names[Convert.ToInt16(ob["Planet"])]) + ":    " + ob["Degree"].Substring(0, ob["Degree"].Length-3) +"    "+ clsLanguage.getLanguageString(rnames[Convert.ToInt32(ob["Rashi"])]);
                    result += "    " + clsLanguage.getLanguageString(nakname[Convert.ToInt32(ob["Nakshatra"])]) + 
                              "    " + clsLanguage.getLanguageString(names[Convert.ToInt32(ob["NakshatraLord"])]) + 
                              "    " + clsLanguage.getLanguageString(names[Convert.ToInt32(ob["SubLord"])])+"\n";
            }


            // The same birthdata is serialized again for the avakhada request. This response is
            // not passed through chkErrstatus, so only a JSON parse failure stops the method here.
            json = JsonConvert.SerializeObject(birthdata);
            b = clsApi.PostApijson($"AvakhdaChakra/getAvakhda?lang={(int)clsAppSettings.DefaultLanguage}",
                json, "https://astro.horoscope-service.example/");
            try
            {
                jsonObj = (JContainer)JsonConvert.DeserializeObject(b);
            }
            catch (JsonReaderException)
            {
                return;
            }
            // Each avakhada field is read by name and translated like the panchang fields.
            // Janam_Nak_Charan is shown under the "Janam Nakshatra" label.
            c = JObject.Parse(jsonObj.ToString());
            result += "\n\n";
            result += "🌻 *" + clsLanguage.getLanguageString("Avkahda") + "* 🌻\n";
            result += clsLanguage.getLanguageString("Varna") + ":                       " + clsLanguage.getLanguageString((string)c.SelectToken("Varna")) + "\n";
            result += clsLanguage.getLanguageString("Vashya") + ":                     " + clsLanguage.getLanguageString((string)c.SelectToken("Vashya")) + "\n";
            result += clsLanguage.getLanguageString("Tara") + ":                        " + clsLanguage.getLanguageString((string)c.SelectToken("Tara")) + "\n";
            result += clsLanguage.getLanguageString("Yoni") + ":                       " + clsLanguage.getLanguageString((string)c.SelectToken("Yoni")) + "\n";
            result += clsLanguage.getLanguageString("Graha Maitri") + ":            " + clsLanguage.getLanguageString((string)c.SelectToken("Graha_Maitri")) + "\n";
            result += clsLanguage.getLanguageString("Graha Gana") + ":             " + clsLanguage.getLanguageString((string)c.SelectToken("Graha_Gana")) + "\n";
            result += clsLanguage.getLanguageString("Bhakoot") + ":                " + clsLanguage.getLanguageString((string)c.SelectToken("Bhakoot")) + "\n";
            result += clsLanguage.getLanguageString("Nadi") + ":                      " + clsLanguage.getLanguageString((string)c.SelectToken("Nadi")) + "\n";
            result += clsLanguage.getLanguageString("Yunja") + ":                     " + clsLanguage.getLanguageString((string)c.SelectToken("Yunja")) + "\n";
            result += clsLanguage.getLanguageString("Hansak") + ":                    " + clsLanguage.getLanguageString((string)c.SelectToken("Hansak")) + "\n";
            result += clsLanguage.getLanguageString("Janam Alphabet") + ":      " + clsLanguage.getLanguageString((string)c.SelectToken("Janam_Alphabet")) + "\n";
            result += clsLanguage.getLanguageString("Namakshar Varga") + ":    " + clsLanguage.getLanguageString((string)c.SelectToken("Namakshar_Varga")) + "\n";
            result += clsLanguage.getLanguageString("Janam Rashi paya") + ":    " + clsLanguage.getLanguageString((string)c.SelectToken("Janam_Rashi_paya")) + "\n";
            result += clsLanguage.getLanguageString("Janam Nak Paya") + ":      " + clsLanguage.getLanguageString((string)c.SelectToken("Janam_Nak_Paya")) + "\n";
            result += clsLanguage.getLanguageString("Janam Rashi Lord") + ":   " + clsLanguage.getLanguageString((string)c.SelectToken("Janam_Rashi_Lord")) + "\n";
            result += clsLanguage.getLanguageString("Janam Nakshatra") + ":    " + clsLanguage.getLanguageString((string)c.SelectToken("Janam_Nak_Charan")) + "\n";
            result += clsLanguage.getLanguageString("Janam Nak Lord") + ":       " + clsLanguage.getLanguageString((string)c.SelectToken("Janam_Nak_Lord")) + "\n";
            // The footer is appended last, after all three sections, so it closes the shared text.
            result += Footer;

            // The finished text, with header, panchang, hora, planet positions, avakhada and
            // footer, is handed to ShareTest.ShareText in a single call.
            ShareTest wp = new ShareTest();
            wp.ShareText(result);
            }
        }


    }
}
