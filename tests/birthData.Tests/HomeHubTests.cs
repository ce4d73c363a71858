/*
 * Drives the logged-in app through its home hub by typed commands, then checks the returned screen
 * text, the current page name, the printed log of opened links and shares, and toasts. Each test
 * opens its own session with AppSession.LoggedIn or AppSession.WithChart. Several tests also touch
 * static or stored app state: the language file, the loaded chart, saved settings and
 * DefaultLanguage. The language test resets DefaultLanguage in a finally block so later tests
 * start in English. Row pulls the bracketed number of a screen row out of a dump so that the row
 * can be tapped by number.
 */
using System;
using System.IO;
using System.Linq;
using Xamarin.Forms;
using Xunit;

namespace birthData.Tests
{
    /// <summary>The home hub's jobs: tiles, language, today panel, settings, share, remedies, questions, messages.</summary>
    public class HomeHubTests
    {
        /// <summary>The number the screen gives the list row that reads <paramref name="text"/>.</summary>
        private static string Row(string screen, string text) =>
            System.Text.RegularExpressions.Regex.Match(screen, @"\[(\d+)\] " + System.Text.RegularExpressions.Regex.Escape(text)).Groups[1].Value;

        [Fact]
        public void EveryHomeTileOpensItsJobAndBackReturnsHome()
        {
            var app = AppSession.LoggedIn();
            // Each pair maps a home tile to the page name that tapping it must show; several tiles
            // share a page, such as PopupBD or bdShortInput.
            var tiles = new[]
            {
                ("lblhoro", "PopupBD"), ("lblhoroPred", "PopupBD"), ("lbldasha", "PopupBD"), ("lblmatch", "matchMakingBD"),
                ("lblchkcompatibility", "pgMatchbyNak"), ("lbltransitlagna", "TransitPage"), ("lblHora", "pageHora"),
                ("lblSPS", "PopupBD"), ("lblwestern", "Testpage"), ("lblDailylagna", "pgDailyLagnaRashi"),
                ("lblNamkaranvedic", "PopupBD"), ("lblShare", "PopupShare"), ("lbllalkitab", "PopupBD"),
                ("lblLalkitab", "PopupBD"), ("lblgrahpribhasha", "PopupBD"), ("lblpred", "bdShortInput"),
                ("lbldmpred", "bdShortInput"), ("lblLoshu", "pgLoshuGrid"), ("lblLoshumaching", "pgCompatibilityPArtner"),
                ("lblpartner", "pgMatchPartnerBynameDate"), ("lblphone", "pgMatchPartnerByVehHouseno"), ("lblhouse", "pgHouse"),
                ("lblveh", "pgMatchVehicle"), ("lblNameSearch", "pgNameCheck"), ("lblsarvarthsiddhi", "pgSarvarthSiddhiYog"),
                ("lblamratsiddhi", "pgAmratSiddhiYog"), ("lblHinduParv", "PageHinduParv"), ("lblvastucomp", "Compass"),
                ("lblvastuplot", "CompassPlot"), ("lblremedies", "RemediesCategory"), ("lblaskQues", "AskQuestions"),
                ("lblSendMess", "SendMessage"), ("lblsettings", "settings"), ("lblheaderfooter", "pgHeaderFooterStng"),
                ("lblcontact", "ContactUs"), ("lblabout", "AboutUs"),
            };
            // Both checks run for each tile, so the failure message names the tile that opened the
            // wrong page or whose back did not return home, instead of the next tile failing.
            foreach (var (tile, page) in tiles)
            {
                app.Do("tap " + tile);
                Assert.True(page == app.Page, tile + " opened " + app.Page);
                app.Do("back");
                Assert.True(app.Page == "HomeCarouselPage", "back from " + tile + " left " + app.Page);
            }
            // Neither of these navigates; each only prints an [open] line with its link, which the
            // next asserts look for.
            app.Do("tap banner", "tap imgWhatsapp");
            Assert.Contains("[open] https://astro-consult.example/Ask-question", app.Printed);
            // The messaging link is matched only by its scheme prefix and its text parameter, not
            // as a whole.
            Assert.Contains(app.Printed, p => p.StartsWith("[open] whatsapp://send") && p.Contains("text=Hello!"));
            // Checked once at the end, so an error logged by any tile tapped above fails the test.
            Assert.DoesNotContain(app.Printed, p => p.StartsWith("[app error]"));
        }

        [Fact]
        public void LanguagePickerShowsTheTilesFromTheLanguageDataLoadedOnAppearing()
        {
            var langfile = Gen_Classes.clsURLs.langfilepath;
            if (File.Exists(langfile)) File.Delete(langfile);   // only the app's own download (gen/getFirstRunData) writes it
            // Emptying the static list as well makes the home page load the translations again as
            // it appears, rather than reuse ones from an earlier test.
            Gen_Classes.clsLanguage.languagelst = new System.Collections.Generic.List<Gen_Classes.Language>();
            try
            {
                var app = AppSession.LoggedIn();
                // After login both the downloaded file and the "LanguageData" preference must hold
                // the data, recognised by its English "Horoscope" key.
                Assert.Contains("\"Horoscope\"", File.ReadAllText(langfile));
                Assert.Contains("\"Horoscope\"", Xamarin.Essentials.Preferences.Get("LanguageData", ""));
                // Picking Hindi relabels only the tiles that the data covers; lblmatch is the
                // control case.
                var screen = app.Do("pick pkrLang Hindi");
                Assert.Contains("lblhoro: कुंडली", screen);
                Assert.Contains("lblremedies: उपाय", screen);
                Assert.Contains("lblmatch: Match", screen);   // not in the data: stays English

                // Leaving to the remedies page and coming back makes the home page appear again,
                // which must not reset the picker.
                screen = app.Do("tap lblremedies", "back");   // HomePage appears again: the picker keeps the choice
                Assert.Contains("pkrLang: Language = Hindi", screen);
                screen = app.Do("pick pkrLang English");
                Assert.Contains("lblhoro: Horoscope", screen);

                // PkrLang, with a capital P, is the birth form's own picker; choosing there sets
                // the app-wide DefaultLanguage.
                app.Do("tap lblhoro", "pick PkrLang Punjabi");   // the birth form's picker
                Assert.Equal(Models.language.Punjabi, Models.clsAppSettings.DefaultLanguage);
                // Closing and reopening the birth form must show the picker still on Punjabi.
                Assert.Contains("PkrLang:  = Punjabi", app.Do("tap X", "tap lblhoro"));
            }
            finally
            {
                // DefaultLanguage is static, so it is set back to English even when an assert
                // fails, keeping other tests in English.
                Models.clsAppSettings.DefaultLanguage = Models.language.English;
            }
        }

        [Fact]
        public void QuickshowAppearsOnceAChartIsLoaded()
        {
            // Clearing the static chart means no chart is loaded at login, so the quick-show icon
            // is absent and tapping it only logs that nothing has that name.
            AstroClasses.clsAstroCalc.pp = null;
            var app = AppSession.LoggedIn();
            app.Do("tap imgicon");
            Assert.Contains("[phone] nothing named imgicon", app.Printed);
            // WithChart starts a new session with a chart loaded; back returns to the home page,
            // where imgicon now exists.
            app = AppSession.WithChart("Ravi", "2 3 1985", "6 15");
            app.Do("back", "tap imgicon");
            Assert.DoesNotContain("[phone] nothing named imgicon", app.Printed);
        }

        [Fact]
        public void TodayPanelShowsNowAtTheDefaultPlaceAndTheClockTicks()
        {
            var app = AppSession.LoggedIn();
            // Switches the home carousel to its Today panel; the default place must be shown with
            // it.
            var screen = app.Do("pick 0 Today");
            Assert.Contains("lblPlace: Delhi, Delhi, India", screen);
            // Ascendant, Sun and Moon each show a non-space token followed by a number.
            Assert.Matches(@"lblAscR: \S+ \d+", screen);
            Assert.Matches(@"lblSunR: \S+ \d+", screen);
            Assert.Matches(@"lblMooR: \S+ \d+", screen);
            foreach (var label in new[] { "lbltithiR", "lblVarR", "lblNakR", "lblKaranR", "lblYogR", "lblTodayPred", "lblTomPred" })
                Assert.Matches(label + @": \S", screen);
            // Both headings carry dates built from the test's clock in the same dd-MMM-yyyy form
            // the app prints.
            Assert.Contains("lbltoday: Today " + DateTime.Now.ToString("dd-MMM-yyyy") + " for You", screen);
            Assert.Contains("lbltom: Tommorrow " + DateTime.Now.AddDays(1).ToString("dd-MMM-yyyy") + " for You", screen);

            // the clock ticks
            string Clock() => app.Screen.Split('\n').First(l => l.Contains("lbldatetime"));
            // The form is two-digit day, three-letter month, four-digit year, three-letter
            // weekday, hh:mm:ss, then Hrs.
            Assert.Matches(@"lbldatetime: \d\d-\w{3}-\d{4} \w{3} \d\d:\d\d:\d\d Hrs", Clock());
            var first = Clock();
            // Wait polls until the line differs from the first read, for at most 3000 ms, so the
            // clock must tick at least once within three seconds.
            Assert.True(app.Phone.Wait(() => Clock() != first, 3000), "the clock stopped at " + first);

            // another place, from the place button
            screen = app.Do("tap imgPlace", "type searchbar Mum");
            // Row looks up the number of the Mumbai row among the search results; OK confirms the
            // place and returns home.
            screen = app.Do("tap " + Row(screen, "Mumbai"), "tap OK");
            Assert.Equal("HomeCarouselPage", app.Page);
            Assert.Contains("lblPlace: Mumbai, Mumbai, INDIA", screen);
        }

        [Fact]
        public void TodayPanelShowsTheProfileBirthEnteredThere()
        {
            var app = AppSession.LoggedIn();
            var screen = app.Do("pick 0 Today");
            // Before a profile birth is entered, the panel has no user date-time line at all.
            Assert.DoesNotContain("lblUdatetime", screen);
            // imgEditPlace opens the birth entry form; spShowKundli submits it and returns to the
            // home page.
            screen = app.Do("tap imgEditPlace", "type entName Meera", "type entDate 2", "type entMonth 3", "type entYear 1985",
                "type entHour 6", "type entminutes 15", "tap spShowKundli");
            Assert.Equal("HomeCarouselPage", app.Page);
            // The day and month are zero-padded and seconds follow 06:15, so only the prefix up to
            // the minutes is matched.
            Assert.Contains("lblUdatetime: Meera  02-03-1985  06:15:", screen);
            Assert.Matches(@"lblU2R: Aqu  1\d:\d\d:\d\d", screen);   // the Sun of 2 March 1985
            // The birth number comes from the day alone: 02 gives 2.
            Assert.Contains("lblUBnoR: 2", screen);                    // birth number: 2
            Assert.Contains("lblULnoR: 1", screen);                    // life number: 0+2+0+3+1+9+8+5 = 28 -> 1
            Assert.Contains("lblHeading: Lagna Chart", screen);
            Assert.Contains("tb: Vimshottari", screen);
            Assert.Contains("lblName: Planets Position At Birth", screen);
        }

        [Fact]
        public void PlanetColourPickedInSettingsIsTheOneChartsUse()
        {
            var app = AppSession.LoggedIn();
            // imgcolor4 opens the colour popup over settings; Ok closes it back to settings.
            app.Do("tap lblsettings", "tap imgcolor4");
            Assert.Equal("ColorPickerPopup", app.Page);
            app.Do("tap Ok");
            Assert.Equal("settings", app.Page);
            // Settings are saved as JSON under "AppSettings"; arrcolor[3] holds the colour for the
            // fourth button, and the asserts below tie that slot to Mars.
            var saved = Newtonsoft.Json.JsonConvert.DeserializeObject<Models.clsAppSettings>(Xamarin.Essentials.Preferences.Get("AppSettings", ""));
            var picked = Color.FromHex(saved.arrcolor[3]);
            Assert.NotEqual(Color.Red, picked);        // Mars's default
            app.Do("back");
            // Leaving settings, getPlanetColor must return the saved colour for Mars, while Rahu
            // keeps DarkBlue, so only the edited slot changed.
            Assert.Equal(picked, Gen_Classes.clsGen.getPlanetColor("Mars"));
            Assert.Equal(Color.DarkBlue, Gen_Classes.clsGen.getPlanetColor("Rahu"));
        }

        [Fact]
        public void SharedPanchangAndKundliCarryTheHeaderAndFooterSet()
        {
            var app = AppSession.WithChart("Ravi", "2 3 1985", "6 15");
            // Ticking cbHeader and cbFooter enables the first header and footer lines; btnSave
            // stores them and returns home.
            app.Do("back", "tap lblheaderfooter", "tap cbHeader", "type entryHLine1 Om Jyotish", "tap cbFooter",
                "type entryFLine1 Call 5550100", "tap btnSave");
            Assert.Equal("HomeCarouselPage", app.Page);
            // Reopening the form must show the stored header line in quotes.
            Assert.Contains("entryHLine1: \"Om Jyotish\"", app.Do("tap lblheaderfooter"));
            app.Do("back");

            app.Do("tap lblShare", "tap btnSharePanchang");
            // Sharing completes after the tap, so the test waits for a [share] line before reading
            // it.
            app.Phone.Wait(() => app.Printed.Any(p => p.StartsWith("[share]")));
            // Substring(7) drops the seven characters of "[share]" and Trim removes the space
            // after it, leaving only the shared text.
            var panchang = app.Printed.Last(p => p.StartsWith("[share]")).Substring(7).Trim();
            // The header line comes first and the footer last, with the panchang sections between
            // them.
            Assert.StartsWith("Om Jyotish\n", panchang);
            Assert.Contains("Panchang", panchang);
            Assert.Contains("Day Hora", panchang);
            Assert.Contains("Avkahda", panchang);
            Assert.Contains("Ghat Chakra", panchang);
            Assert.EndsWith("Call 5550100", panchang);
            Assert.Equal("HomeCarouselPage", app.Page);

            app.Do("tap lblShare", "tap btnSharfenvoZa");
            // The panchang share is already logged, so the wait is for a second [share] line, and
            // Last takes the newest.
            app.Phone.Wait(() => app.Printed.Count(p => p.StartsWith("[share]")) == 2);
            var kundli = app.Printed.Last(p => p.StartsWith("[share]")).Substring(7).Trim();
            Assert.StartsWith("Om Jyotish\n", kundli);
            // The chart owner's name and birth date, written as 02 March 1985, follow the header
            // line.
            Assert.Contains("\nRavi\n02 March 1985", kundli);
            Assert.Contains("Planet Positions", kundli);
            Assert.EndsWith("Call 5550100", kundli);
            Assert.Equal("HomeCarouselPage", app.Page);
        }

        [Fact]
        public void RemediesListTopicsOfTheChosenCategoryAndShowTheRemedy()
        {
            var app = AppSession.LoggedIn();
            var screen = app.Do("tap lblremedies");
            Assert.Contains("Sun for Health", screen);
            // Choosing Career replaces the topic list: Career topics appear and no Health topic is
            // left.
            screen = app.Do("tap " + Row(screen, "Career"));
            Assert.Contains("Sun for Career", screen);
            Assert.DoesNotContain("for Health", screen);
            // Tapping a topic opens ViewRemedy, titled by its category and showing the topic and a
            // non-empty remedy text.
            screen = app.Do("tap " + Row(screen, "Saturn for Career"));
            Assert.Equal("ViewRemedy", app.Page);
            Assert.Contains("== Career (ViewRemedy) ==", screen);
            Assert.Contains("lbltopic: Saturn for Career", screen);
            Assert.Matches(@"lblRemedi: \S", screen);
        }

        [Fact]
        public void AskQuestionOffersThePriceListsQuestionsChecksFieldsAndIsNotSubmittedUnpaid()
        {
            // Logging in with a name makes the form prefill the mobile and an email starting with
            // the lowercased name.
            var app = AppSession.LoggedIn("Kavya");
            var screen = app.Do("tap lblaskQues");
            Assert.Contains("lblofferdiscount: Special Offer 50% off on", screen);
            Assert.Contains("lbloldAmount: 1100", screen);
            // 550 is half of 1100, in line with the 50% offer.
            Assert.Contains("lblnewAmount:  : 550", screen);
            Assert.Contains("entMob: \"9876543210\"", screen);
            Assert.Contains("rntemail: \"kavya", screen);
            // Until a subject is picked, the question picker holds only its placeholder and no
            // choices.
            Assert.Contains("pkrques: ----Select---- = - of 0", screen);

            screen = app.Do("pick pkrsub Marriage");
            Assert.Contains("pkrques: ----Select---- = - of 2 (When will I get married?, Will my marriage be a love marriage?)", screen);

            // The checks run in order: an empty name is rejected first, then a missing question,
            // and only a complete form reaches payment.
            app.Do("type entname ", "tap btnPay");
            Assert.True(app.Toasted("Invalid Name"));
            app.Do("type entname Kavya", "tap btnPay");
            Assert.True(app.Toasted("Select Question"));
            app.Do("pick pkrques When will I get married?", "type edtQuery Which year?", "tap btnPay");
            // The payment is not completed, so the log shows not paid and the page stays on
            // AskQuestions.
            Assert.Contains("[payment] not paid", app.Printed);
            Assert.Equal("AskQuestions", app.Page);
        }

        [Fact]
        public void SendMessageNeedsTheTermsAndSendsTheMessage()
        {
            var app = AppSession.LoggedIn("Nisha");
            var screen = app.Do("tap lblSendMess");
            // Name and mobile are prefilled from the logged-in user.
            Assert.Contains("entname: \"Nisha\"", screen);
            Assert.Contains("entmobile: \"9876543210\"", screen);

            // The terms link opens a web view page; back returns to the message form.
            app.Do("tap terms and conditions");
            Assert.Equal("DisplayWebView", app.Page);   // its title sits in the navigation bar, which the host doesn't show
            app.Do("back");

            // Send checks the terms box before the message: a message with no tick gives the terms
            // toast, and a tick with an empty message gives the message toast.
            app.Do("type edtmsg Please call me", "tap Send");
            Assert.True(app.Toasted("Please Check Terms and Condition"));
            app.Do("tap chktandc", "type edtmsg ", "tap Send");
            Assert.True(app.Toasted("Write Your Message Before Send"));
            app.Do("type edtmsg Please call me", "tap Send");
            // Only a ticked box with a message sends, and a successful send returns home.
            Assert.True(app.Toasted("Message Send Successfully"));
            Assert.Equal("HomeCarouselPage", app.Page);
        }

        [Fact]
        public void ContactLinksOpenAndAboutUsShows()
        {
            var app = AppSession.LoggedIn();
            // Each contact label opens its own link, logged as an [open] line with a messaging,
            // mailto or web address.
            app.Do("tap lblcontact", "tap lblPhone", "tap lblEmail", "tap lblWebsite");
            Assert.Contains("[open] whatsapp://send/?phone=+1 555 0100", app.Printed);
            Assert.Contains("[open] mailto:mail@contact.example", app.Printed);
            Assert.Contains("[open] https://www.contact.example/", app.Printed);
            var screen = app.Do("back", "tap lblabout");
            Assert.Equal("AboutUs", app.Page);
            // About Us must show non-empty text.
            Assert.Matches(@"lblAboutUS: \S", screen);
        }
    }
}
