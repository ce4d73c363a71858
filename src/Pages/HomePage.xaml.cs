/*
 * Serves as the app's home menu. OnAppearing resets back-press counting, shows the quick panel
 * only when a chart exists in clsAstroCalc.pp, warns when offline and fills the user header. On
 * the first appearance only, it runs a background task that prepares the birth-data folder and
 * loads the asset and language data. Most tap handlers push another page, but the horoscope and
 * SPS taps open a PopupBD birth-data popup through chkPopResult, which records in blnOpen whether
 * it closed with "Ok". The fields backcount, popup, appear and blnOpen carry state between
 * OnAppearing, the tap handlers, the logout buttons and back-button handling.
 */
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using birthData.AstroClasses;
using birthData.Gen_Classes;
using birthData.Models;
using birthData.Pages.Numerology;
using birthData.Service;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePage : ContentPage
    {
        /// <summary>
        /// Back presses since the page last appeared; OnAppearing sets it to 0, and
        /// OnBackButtonPressed lets the press through only when it is already 1.
        /// </summary>
        private int backcount;
        /// <summary>
        /// Most recent birth-data popup, kept so OnAppearing can act on its closed result and so
        /// taps can tell whether it is still on the popup stack.
        /// </summary>
        private birthData.Popups.PopupBD popup;
        /// <summary>
        /// Becomes true at the end of the background setup in OnAppearing so later appearances skip
        /// it; btnLogout_Clicked_1 sets it back to false.
        /// </summary>
        bool appear = false;
        /// <summary>
        /// True once a popup closed with "Ok"; tap handlers clear it before opening a new popup,
        /// and OnAppearing reopens the popup only while it is false.
        /// </summary>
        bool blnOpen = false;

        /// <summary>
        /// Instance used only for loadLangaugeAsync; text lookups go through the static
        /// getLanguageString.
        /// </summary>
        birthData.Gen_Classes.clsLanguage lang = new birthData.Gen_Classes.clsLanguage();

        public HomePage()
        {
            InitializeComponent();
            // Moves outperpanel to the top of innergrid's child order so it is drawn over its
            // siblings.
            innergrid.RaiseChild(outperpanel);
            clsGen.CurrentPage = "HomePage";
        }

        /// <summary>
        /// Relabels the page from clsLanguage lookups and is called after the picker changes
        /// language; labels such as lblvastuplot join two looked-up words with a space, e.g.
        /// "Vastu" + " " + "Plot".
        /// </summary>
        private void LoadPgLanguage()
        {
            lblhoro.Text = clsLanguage.getLanguageString("Horoscope");
            lblmatch.Text = clsLanguage.getLanguageString("Match");
            lbltransitlagna.Text = clsLanguage.getLanguageString("Transit on Lagna");
            lblremedies.Text = clsLanguage.getLanguageString("Remedies");
            lblvastuplot.Text = clsLanguage.getLanguageString("Vastu") + " " + clsLanguage.getLanguageString("Plot");
            lblLoshu.Text = clsLanguage.getLanguageString("Lo-Shu");
            lblpred.Text = clsLanguage.getLanguageString("Predictions");
            // lblhoroPred and lblLalkitab share the same "Predictions" key as lblpred.
            lblhoroPred.Text = clsLanguage.getLanguageString("Predictions");
            lblaskQues.Text = clsLanguage.getLanguageString("Ask Question");
            lblSendMess.Text = clsLanguage.getLanguageString("Send Message");
            lbldmpred.Text = clsLanguage.getLanguageString("Daily & Monthly");
            lblpartner.Text = clsLanguage.getLanguageString("Partner/Love");
            lblveh.Text = clsLanguage.getLanguageString("Vehicle");
            lblhouse.Text = clsLanguage.getLanguageString("House");
            lblphone.Text = clsLanguage.getLanguageString("Phone");
            lblchkcompatibility.Text = clsLanguage.getLanguageString("Check Compatibility");
            lblvastucomp.Text = clsLanguage.getLanguageString("Vastu") + " " + clsLanguage.getLanguageString("Compass");
            lblLoshumaching.Text = clsLanguage.getLanguageString("Lo-Shu") + " " + clsLanguage.getLanguageString("Matching");
            lblcontact.Text = clsLanguage.getLanguageString("Contact Us");
            lblabout.Text = clsLanguage.getLanguageString("About Us");
            lbldasha.Text = clsLanguage.getLanguageString("Dasha Phal");
            lbllang.Text = clsLanguage.getLanguageString("Language");
            lblnumero.Text = clsLanguage.getLanguageString("Numerology");
            btnLogout.Text = clsLanguage.getLanguageString("Logout");
            lblHora.Text = clsLanguage.getLanguageString("Hora");
            lblShare.Text = clsLanguage.getLanguageString("Share");
            lblMuhurta.Text = clsLanguage.getLanguageString("Muhurta");
            lblsarvarthsiddhi.Text = clsLanguage.getLanguageString("Sarvartha Siddhi");
            lblamratsiddhi.Text = clsLanguage.getLanguageString("Amrit Siddhi");
            lblHinduParv.Text = clsLanguage.getLanguageString("Hindu Parv");
            lblLalkitab.Text = clsLanguage.getLanguageString("Predictions");
            lbllalkitab.Text = clsLanguage.getLanguageString("Lal Kitab");
            lblvastu.Text = clsLanguage.getLanguageString("Vastu");
            lblgrahpribhasha.Text = clsLanguage.getLanguageString("Grah Paribhasha");
            lblNamkaranvedic.Text = clsLanguage.getLanguageString("Naamkaran");
            lblNameSearch.Text = clsLanguage.getLanguageString("Name Search");
        }

        /// <summary>
        /// Shows the loading overlay through the platform IActivityIndicator service, then waits
        /// 200 ms.
        /// </summary>
        private async System.Threading.Tasks.Task startindicator()
        {
            DependencyService.Get<birthData.Interfaces.IActivityIndicator>().ShowLoadingPage("Loading...");
            await System.Threading.Tasks.Task.Delay(200);
        }

        private void stopindicator()
        {
            // OnAppearing calls this from its finally block, so the overlay is hidden whether or
            // not setup ran or threw.
            DependencyService.Get<birthData.Interfaces.IActivityIndicator>().HideLoadingPage();
        }

        protected override async void OnAppearing()
        {
            try
            {
                // Restarts the press-twice-to-exit count each time the page is shown.
                backcount = 0;
                Quickshow.IsVisible = AstroClasses.clsAstroCalc.pp != null;
                LoadApplicationSettings();
                if (!clsGen.NetConnected)
                {
                    // Choosing "Exit" returns false, which ends the process at once; "Continue"
                    // goes on with limited features.
                    bool answer = await Application.Current.MainPage.DisplayAlert("Kundli Chakra Lite", "You are currently in offline mode, some features may not be available", "Continue", "Exit");
                    if (!answer)
                    {
                        System.Diagnostics.Process.GetCurrentProcess().Kill();
                    }
                }

                var user = App.userdet;
                // Without a logged-in user the name line shows clsGen.daysRemaining and the email
                // is blanked; the panel is visible in both cases.
                if (user != null)
                {
                    usrname.Text = user.Name;
                    email.Text = user.Email;
                    userdetailsPanel.IsVisible = true;
                }
                else
                {
                    usrname.Text = clsGen.daysRemaining;
                    email.Text = "";
                    userdetailsPanel.IsVisible = true;
                }

                try
                {
                    // Runs once per page instance, and again after btnLogout_Clicked_1 resets
                    // appear.
                    if (!appear)
                    {
                        startindicator();
                        // File and data work runs on a worker thread and is awaited, so the
                        // finally block below runs only after it ends.
                        await Task.Run(async () =>
                        {
                            if (user != null)
                            {
                                clsAPIbirthdatamethods.createUserBirthDataFolder(user.Userid);
                                if (!String.IsNullOrEmpty(user.Userid))
                                {
                                    // The first-run download happens only for a user with an id
                                    // whose birthdatafile is not yet on disk, so it is skipped
                                    // once the file exists.
                                    if (!File.Exists(clsAPIbirthdatamethods.birthdatafile))
                                    {
                                        clsAPIbirthdatamethods.loadDataInFirstRun(user);
                                    }
                                }
                            }
                            else
                                clsAPIbirthdatamethods.createUserBirthDataFolder("AllUsr");

                            // Reads the wt.txt asset through the platform IAppFiles service and
                            // hands its content to loadWt.
                            var wt = DependencyService.Get<birthData.Interfaces.IAppFiles>().readassets("wt.txt");
                            loadWt(wt);
                            lang.loadLangaugeAsync();
                            getOnLoad();
                            // Set last, so if any earlier step throws, the catch below leaves
                            // appear false and the next appearance retries the whole setup.
                            appear = true;
                        });
                    }
                }
                catch (Exception ex)
                {
                    // if not crash proceed without doing anything
                }
                finally
                {
                    // Runs whether or not setup ran, so the button always matches the current
                    // login state.
                    btnLogout.Text = clsGen.isUserLogin ? "Logout" : "Login";
                    // If the last popup has finished with "Open", "Save" or "Place" and no "Ok"
                    // has been recorded, the same popup is shown again through chkPopResult; any
                    // other result leaves it closed.
                    if (!blnOpen && popup != null)
                    {
                        if (popup.PopupClosedTask.IsCompleted)
                        {
                            if (popup.PopupClosedTask.Result == "Open")
                            {
                                chkPopResult();
                            }
                            else if (popup.PopupClosedTask.Result == "Save")
                            {
                                chkPopResult();
                            }
                            else if (popup.PopupClosedTask.Result == "Place")
                            {
                                chkPopResult();
                            }
                        }
                    }
                    stopindicator();
                }
            }
            catch (Exception ex)
            {
                // Errors anywhere else in OnAppearing are passed as a message to
                // clsApi.ChangeLoginSession.
                clsApi.ChangeLoginSession(ex.Message);
            }
        }

        /// <summary>
        /// Compares the store version with the installed one as System.Version values, so "1.2.10"
        /// counts as newer than "1.2.9"; a newer store version brings up the update prompt, and any
        /// exception, such as a version string that cannot be parsed, is swallowed.
        /// </summary>
        private async void checkUpdate()
        {
            try
            {
                DependencyService.Get<birthData.Interfaces.IActivityIndicator>().UpdateText("Checking Updates...");
                var results = clsApi.GetAndroidStoreAppVersion();
                var version = VersionTracking.CurrentVersion;
                var upversion = new Version(results);
                var curVersion = new Version(version);
                // Here true means no newer version was found; it turns false only when the store
                // version is greater.
                bool update = true;
                if (upversion > curVersion)
                {
                    update = false;
                }
                if (!update)
                {
                    bool options = await Application.Current.MainPage.DisplayAlert("Update Available", "Do you want to update??", "Update Now", "Exit");
                    if (options)
                    {
                        Device.OpenUri(new Uri("https://play.google.com/store/apps/details?id=com.example.kundlichakralite"));
                    }
                    else
                        Environment.Exit(0);
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Shows the current popup, waits for it to close and returns blnOpen; it only ever sets
        /// blnOpen to true, so callers must clear it first.
        /// </summary>
        private async Task<bool> chkPopResult()
        {
            await PopupNavigation.Instance.PushAsync(popup);
            await popup.PopupClosedTask;
            if (popup.PopupClosedTask.Result == "Ok")
            {
                blnOpen = true;
            }
            return blnOpen;
        }

        private void Trasnit_Tapped(object sender, EventArgs e)
        {
            // blnopenDirect is set on the transit page before it is pushed.
            Navigation.PushAsync(new TransitPage() { Title = "Transit on Lagna" , blnopenDirect = true});
        }

        private async void SPS_Tapped(object sender, EventArgs e)
        {
            // With no chart loaded, a birth-data popup in mode 1 is shown instead of the SPS page.
            if (birthData.AstroClasses.clsAstroCalc.pp == null)
            {
                blnOpen = false;
                // A new popup is built only when none exists or the previous one is no longer on
                // the popup stack, so a second copy is never stacked on one that is showing.
                if (popup == null || !PopupNavigation.Instance.PopupStack.Any(x => x == popup))
                {
                    popup = new birthData.Popups.PopupBD(1);
                    await chkPopResult();
                }
            }

            else
            {
                Navigation.PushAsync(new kund() { Title = "SPS" });
            }
        }

        private async void horoscope_Tapped(object sender, EventArgs e)
        {
            // Waits 50 ms before clearing blnOpen and opening the mode-0 popup.
            await Task.Delay(50);
            blnOpen = false;
            if (popup == null || !PopupNavigation.Instance.PopupStack.Any(x => x == popup))
            {
                popup = new birthData.Popups.PopupBD(0);
                // Not awaited, so the handler returns while the popup is still open.
                chkPopResult();
            }
        }

        private void Compass_Tapped(object sender, EventArgs e)
        {
            Navigation.PushAsync(new Compass());
        }

        private void Comingsoon_Tapped(object sender, EventArgs e)
        {
            DisplayAlert(clsGen.appname, "Coming Soon", "Ok");
        }

        private void matchmaking_Tapped(object sender, EventArgs e)
        {
            Navigation.PushAsync(new matchMakingBD());
        }

        private void personaldetails_Tapped(object sender, EventArgs e)
        {
            Navigation.PushAsync(new personaldet());
        }

        private void settings_Tapped(object sender, EventArgs e)
        {
            Navigation.PushAsync(new settings());
        }

        private void aboutUs_Tapped(object sender, EventArgs e)
        {
            Navigation.PushAsync(new AboutUs());
        }

        private void contactUs_Tapped(object sender, EventArgs e)
        {
            Navigation.PushAsync(new ContactUs());
        }

        public void Remeies_Tapped(object sender, EventArgs e)
        {
            Navigation.PushAsync(new RemediesCategory());
        }

        public void VastuComp_Tapped(object sender, EventArgs e)
        {
            Navigation.PushAsync(new CompassPlot());
        }

        private void rbtn0_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
        }

        /// <summary>
        /// When a stored DBupdateDate exists, posts a serialized clsValidateUser to
        /// "gen/getupdateinfo" and compares UpdateLanguagetime; a newer server time reloads
        /// languages in the background, otherwise the cached LanguageData preference is used, or
        /// languages are reloaded if that cache is absent.
        /// </summary>
        private void CheckDBUpdate()
        {
            if (Preferences.ContainsKey("DBupdateDate"))
            {
                var results = clsApi.PostApijson("gen/getupdateinfo", JsonConvert.SerializeObject(new clsValidateUser()), "http://api.astro-data.example/");
                try
                {
                    var resultObj = JsonConvert.DeserializeObject<UpdateInfo>(results);
                    // The preference holds an UpdateInfo object serialized as JSON.
                    var oldobj = JsonConvert.DeserializeObject<UpdateInfo>(Preferences.Get("DBupdateDate", ""));
                    if (resultObj.UpdateLanguagetime > oldobj.UpdateLanguagetime)
                    {
                        Task.Run(() =>
                        {
                            lang.loadLangaugeAsync();
                        });
                    }
                    else
                    {
                        if (clsGen.CheckPropertiesContains("LanguageData"))
                        {
                            var odlLang = Preferences.Get("LanguageData", "");
                            // The cached JSON replaces the shared static language list directly.
                            clsLanguage.languagelst = JsonConvert.DeserializeObject<List<Language>>(odlLang);
                        }
                        else
                        {
                            lang.loadLangaugeAsync();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // if not crash fall back to loading the language list
                    Task.Run(() =>
                    {
                        lang.loadLangaugeAsync();
                    });
                }
            }
            else
            {
                // With no stored update info, nothing is compared and the language list is always
                // reloaded in the background.
                Task.Run(() =>
                {
                    lang.loadLangaugeAsync();
                });
            }
        }

        private async void getOnLoad()
        {
            var ct = DateTime.Now;
            List<birthData.Models.clsbanner> data = new List<birthData.Models.clsbanner>();
            try
            {
                // IsBusy is set to true, then put back to false by the finally block.
                IsBusy = true;
            }
            catch (Exception ex)
            {
            }
            finally
            {
                IsBusy = false;
            }
        }

        private void imgbannerClick(object sender, EventArgs e)
        {
            // Each banner ImageButton carries its target URL in ClassId, which is opened in
            // DisplayWebView on the main page's navigation stack.
            var url = ((ImageButton)sender).ClassId.ToString();
            Xamarin.Forms.Application.Current.MainPage.Navigation.PushAsync(new DisplayWebView(url, "Web"));
        }

        private async void loadCountries()
        {
            // Fetches the country list only once; while the "countries" key exists, later calls do
            // nothing.
            if (!Preferences.ContainsKey("countries"))
            {
                var getcountry = await ApiService.getCountryList();
                var setcountry = JsonConvert.SerializeObject(getcountry);
                Preferences.Set("countries", setcountry);
            }
        }

        private void rbtn1_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
        }

        private void btnLogout_Clicked(object sender, EventArgs e)
        {
            if (clsGen.isUserLogin)
            {
                // Clears every stored preference, including cached language data and update info,
                // and blanks the static folder paths.
                Preferences.Clear();

                clsAPIbirthdatamethods.userdataFolder = "";
                clsAPIbirthdatamethods.offlineDataFolder = "";
                clsAPIbirthdatamethods.birthdatafoldersfile = "";

                // Calls OnAppearing directly; appear, App.userdet and isUserLogin are not reset
                // here, unlike btnLogout_Clicked_1.
                OnAppearing();
            }
            else
            {
                // With nobody logged in, the login page replaces the main page without a
                // NavigationPage around it.
                Xamarin.Forms.Application.Current.MainPage = new loginuser(false);
            }
        }

        private void btnLogin_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new loginuser(false));
        }

        private void btnRegister_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new registeruser());
        }

        private async Task<bool> exitconfirmatin()
        {
            // Returns true only when "Yes" is chosen.
            return await DisplayAlert(clsGen.appname, "Are you sure you want to Exit?", "Yes", "No");
        }

        protected override bool OnBackButtonPressed()
        {
            // An open popup takes the back press: all popups are closed and the press is consumed.
            if (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                PopupNavigation.Instance.PopAllAsync(true);
                return true;
            }
            else
            {
                // First press shows a toast and counts; the second press is passed to the base
                // handler. Because OnAppearing resets the count, leaving and returning to the page
                // brings back the toast.
                if (backcount == 1)
                {
                    return base.OnBackButtonPressed();
                }
                else
                {
                    DependencyService.Get<birthData.Interfaces.IToastMessage>().Show("Press Again to Exit");
                    backcount++;
                    return true;
                }
            }
        }

        private void btnLogout_Clicked_1(object sender, EventArgs e)
        {
            if (clsGen.isUserLogin)
            {
                // Clearing appear makes the next OnAppearing redo folder and language setup for
                // whoever logs in next.
                appear = false;
                Preferences.Clear();
                App.userdet = null;
                clsAPIbirthdatamethods.userdataFolder = "";
                clsAPIbirthdatamethods.offlineDataFolder = "";
                clsAPIbirthdatamethods.birthdatafoldersfile = "";
                clsGen.isUserLogin = false;
                // Replaces the whole main page with a fresh navigation stack rooted at the login
                // page, dropping this page.
                Application.Current.MainPage = new NavigationPage(new loginuser(false));
            }
            else
            {
                Navigation.PushAsync(new loginuser(false));
            }
        }

        private void loshugrid_CLick(object sender, EventArgs e)
        {
            Navigation.PushAsync(new pgLoshuGrid() { directlyopen = true });
        }

        void hosephone_Tapped(object sender, System.EventArgs e)
        {
            Navigation.PushAsync(new birthData.Pages.Numerology.pgMatchPartnerByVehHouseno());
        }
        void partnerLove_TApped(object sender, System.EventArgs e)
        {
            Navigation.PushAsync(new birthData.Pages.Numerology.pgMatchPartnerBynameDate());
        }
        private async void predictions_Tapped(object sender, System.EventArgs e)
        {
            // Current numerology data from clsGen prefills the short birth-data popup, and the
            // edited values are copied back only when it closes with "save".
            var numero = clsGen.getNumeroData();
            var bdnumronumro = new birthData.Popups.bdShortInput
            {
                dd = numero.Date,
                mm = numero.Month,
                yy = numero.Year,
                name = numero.Name,
                gender = numero.gender,
            };
            await PopupNavigation.Instance.PushAsync(bdnumronumro);
            var result = await bdnumronumro.PopupClosedTask;
            if (result == "save")
            {
                // The stored "Prediction" entry is removed before the new input is stored under
                // "NumerologyInput" for NumerologyTabPage.
                Application.Current.Properties.Remove("Prediction");
                numero.Name = bdnumronumro.name;
                numero.Date = bdnumronumro.dd; numero.Month = bdnumronumro.mm; numero.Year = bdnumronumro.yy;
                // Time of birth is set to midnight because the short input asks only for a date.
                numero.Hour = "0";
                numero.Minutes = "0";
                numero.Seconds = "0";
                // "Male" or "0" becomes "0"; any other value, including "Female", empty or null,
                // becomes "1".
                if (bdnumronumro.gender == "Male" || bdnumronumro.gender == "0")
                {
                    numero.gender = "0";
                }
                else
                {
                    numero.gender = "1";
                }
                numero.MyAPIKey = clsApi.MyAPIKey;
                // Chaldean numbering is on and blnYasVowel is off for every prediction started
                // from here.
                numero.blnUseChaldean = true;
                numero.blnYasVowel = false;
                Application.Current.Properties["NumerologyInput"] = numero;
                Navigation.PushAsync(new NumerologyTabPage());
            }


        }

        private void lang_SelectionChange(object sender, EventArgs e)
        {
            // The picker's index is passed to clsGen.changeLang, and the page's labels are then
            // refreshed.
            clsGen.changeLang(pkrLang.SelectedIndex);
            LoadPgLanguage();
        }
    }
}
