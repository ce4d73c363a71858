/*
 * Exercises the dasha, prediction, Lal Kitab, matchmaking and muhurta screens through app.Do
 * commands. It then checks the dasha and Lal Kitab varsh calculations directly on
 * AstroClass.Dasavimyogini and clsAstroCalc. Carousel pages are switched with Swipe, which sets
 * the title-view picker on the UI loop and raises the page events by hand. A date search through
 * the search popup goes through SearchMarch2010. The calculation tests share one birth with the
 * Moon at 47 degrees on 1 January 2000, and they compare dates to within a day of expectations
 * built from 365.25-day years.
 */
using System;
using System.IO;
using System.Linq;
using Xamarin.Forms;
using Xunit;

namespace birthData.Tests
{
    /// <summary>The dasha, prediction, Lal Kitab and muhurta jobs, and the dasha and varsh rules they rest on.</summary>
    public class DashaPredictionTests
    {
        /// <summary>Picks a page in the title bar's page picker of a carousel (horoscope, predictions), as a user does:
        /// the host shows no title view yet, so the picker is reached here; the new page appears as the platform shows it.</summary>
        static string Swipe(AppSession app, string item)
        {
            // The picker is changed on the app's UI loop, the same way a user's pick would run.
            app.Phone.Loop.Invoke(() =>
            {
                var carousel = (CarouselPage)app.Phone.TopPage();
                // The first picker found in the carousel's title view is used. First fails the
                // test if the title view holds none.
                var picker = Pickers(NavigationPage.GetTitleView(carousel)).First();
                var old = carousel.CurrentPage;
                // The first item that starts with the given text, ignoring case, is selected. For
                // example, "Dasha Study" picks the item that begins that way. If nothing matches,
                // FindIndex gives -1, which clears the selection.
                picker.SelectedIndex = picker.Items.ToList().FindIndex(i => i.StartsWith(item, StringComparison.OrdinalIgnoreCase));
                // When the page actually changes, the old page gets Disappearing and the new one
                // Appearing, so work done in those handlers runs. If the pick leaves the page
                // unchanged, neither event is raised.
                if (carousel.CurrentPage != old) { old.SendDisappearing(); carousel.CurrentPage.SendAppearing(); }
            });
            // An empty command changes nothing and returns the current screen.
            return app.Do("");
        }

        static System.Collections.Generic.IEnumerable<Picker> Pickers(Element e)
        {
            if (e is Picker p) yield return p;
            // Only Layout children are searched. A picker nested in a view that is not a Layout is
            // not found.
            if (e is Layout l) foreach (var c in l.Children) foreach (var q in Pickers(c)) yield return q;
        }

        [Fact]
        public void VimshottariDashaWalksItsLevelsAndFindsAPlanetCombination()
        {
            var app = AppSession.WithChart();
            // Dasha Study opens on the pratyantar level that holds the current date.
            var screen = Swipe(app, "Dasha Study");
            Assert.Contains("tb: Vimshottari Pratyantar Dasha", screen);   // opens on today's period
            Assert.Contains("lblMD1: Ju", screen);
            // Tapping the second maha row moves up to the antar dasha level.
            screen = app.Do("tap lblMD2");
            Assert.Contains("tb: Vimshottari Antar Dasha", screen);
            screen = app.Do("tap lblAD3");
            Assert.Contains("lblAD1: Me", screen);
            // From a pratyantar row, btnPrevious steps back one period at the sooksham level.
            screen = app.Do("tap lblPD1", "tap btnPrevious");
            Assert.Contains("tb: Vimshottari Sooksham Dasha", screen);
            Assert.Contains("lblAD1: Sa", screen);
            // A search by maha and antar lords jumps to Saturn-Mercury and returns to
            // horoscopePage.
            screen = app.Do("tap Search", "tap rbtnDasha", "pick pkrDs1 Saturn", "pick pkrDs2 Mercury", "tap Search");
            Assert.Equal("horoscopePage", app.Page);
            Assert.Contains("lblMD1: Sa", screen);
            Assert.Contains("lblAD2: Me", screen);
        }

        [Fact]
        public void YoginiDashaOpensAntarAndPratyantarFromItsRows()
        {
            var app = AppSession.WithChart();
            // nothing in the app pushes pgYoginiDasha: it is opened here as its page would be
            app.Phone.Loop.Invoke(() => app.Phone.App.MainPage.Navigation.PushAsync(new birthData.Pages.DashaPages.pgYoginiDasha()));
            var screen = app.Do("");
            Assert.Contains("lblMD1: Sidha", screen);      // Moon in Rohini: (4 + 3) mod 8 = 7, Siddha
            Assert.Contains("lblStart1: 15-08-1990", screen);
            // Each row tap goes one level down: maha to antar, then antar to pratyantar.
            screen = app.Do("tap lblMD3");
            Assert.Contains("lblplotteddasha: Yogini Antar Dasha", screen);
            Assert.Contains("lblAD1: Mangla", screen);
            screen = app.Do("tap lblAD2");
            Assert.Contains("lblplotteddasha: Yogini Pratyantar Dasha", screen);
            Assert.Contains("lblPD1: Pingla", screen);
            // Tapping the level heading returns straight to the maha dasha list.
            Assert.Contains("lblplotteddasha: Yogini Maha Dasha", app.Do("tap lblplotteddasha"));
            // the first antar and pratyantar dashas start with the birth
            Assert.Contains("lblStart1: 15-08-1990", app.Do("tap lblMD1"));
            Assert.Contains("lblStart1: 15-08-1990", app.Do("tap lblAD1"));
        }

        [Fact]
        public void AntarDashaPageAndDashaPhalShowTheBirthsPeriods()
        {
            var app = AppSession.WithChart();
            var screen = Swipe(app, "Vimshottari Antar");
            Assert.Contains("Mo", screen);
            // The antar dasha phal page must name the Jupiter-Venus period and address the birth
            // by name.
            screen = app.Do("back", "tap lbldasha");
            Assert.Equal("pgAntarDashaPhal", app.Page);
            Assert.Contains("Jupiter-Venus (", screen);
            Assert.Contains("Asha: Venus antar dasha in the Jupiter maha dasha", screen);

            // A second birth must not carry over the first person's name into its phal text.
            var other = AppSession.WithChart("Bina", "3 2 1975", "6 15");
            Assert.DoesNotContain("Asha:", other.Do("back", "tap lbldasha"));
        }

        [Fact]
        public void PredictionCarouselShowsEachPageForTheBirth()
        {
            var app = AppSession.WithChart();
            // Opening predictions shows the birth nakshatra first.
            Assert.Contains("Born in Rohini", app.Do("back", "tap lblhoroPred"));
            var screen = Swipe(app, "Rashi");
            Assert.Contains("lblpl2: Moon (Taurus)", screen);
            // The Rashi Phal text up to its first period or line break is kept so the spoken
            // output can be matched against it.
            var rashiPhal = System.Text.RegularExpressions.Regex.Match(screen, @"lbl1Rasph1: ([^.\n]+)").Groups[1].Value;
            app.Do("tap playText");   // Rashi Phal is read aloud
            // Speech is checked through the "[speak" lines the app prints, and Wait allows for it
            // arriving late.
            Assert.True(app.Phone.Wait(() => app.Printed.Any(p => p.StartsWith("[speak") && p.Contains(rashiPhal))), rashiPhal);
            Assert.Contains("Mars in house 8, in Aries", Swipe(app, "Grah"));
            Assert.Contains("Sign of First House is Virgo", Swipe(app, "Gem"));
            Assert.Contains("Manglik Dosh is present", Swipe(app, "Manglik Dosha"));
            Assert.Contains("Mars is in its own sign Aries", Swipe(app, "Manglik Dosha Parihar"));
            Assert.Contains("Kaalsarp Dosha is not found", Swipe(app, "Kaalsarp"));
            // Each Swipe returns the screen of the page it picked, and the test expects that
            // screen to contain the prediction text.
            Assert.Contains("Saturn enters Aries, the 12th sign from the Moon sign Taurus, on 10-Jun-2027", Swipe(app, "Sadesati"));
            Assert.Contains("POST https://astro.example/Pred/getSadesati", app.Requests);   // the birth goes over TLS
        }

        [Fact]
        public void LalKitabChartAndVarshphalForAChosenYear()
        {
            var app = AppSession.WithChart();
            var screen = app.Do("back", "tap lbllalkitab");
            Assert.Equal("lalKitabtabbed", app.Page);
            Assert.Contains("Lal Kitab Lagna Chart", screen);
            // The year picker sets the varsh year, and the chart heading must follow it.
            screen = app.Do("back", "tap lblLalkitab", "pick pkrstart 2000");
            Assert.Contains("Varsh Kundli 2000", screen);
            app.Do("back", "tap lblgrahpribhasha");
            Assert.Equal("pgGrahParibhasha", app.Page);
        }

        /// <summary>Searches 10 March 2010 through the search popup's date, month and year pickers.</summary>
        static string SearchMarch2010(AppSession app, string searchButton)
        {
            // btnDate opens the pickers. The day button for 10 is then found by its screen number.
            var screen = app.Do("tap " + searchButton, "tap btnDate");
            // The regex needs the button text to end at "10" and a line break, so buttons like 100
            // or 10x do not match.
            screen = app.Do("tap " + System.Text.RegularExpressions.Regex.Match(screen, @"\[(\d+)\] button: 10\n").Groups[1].Value, "tap MAR");
            // The year button is matched by its btn name rather than a number, then Search runs
            // with 10 March 2010.
            return app.Do("tap " + System.Text.RegularExpressions.Regex.Match(screen, @"button (btn\d+): 2010\n").Groups[1].Value, "tap Search");
        }

        [Fact]
        public void DashaStudyShowsLordsAsSpsOrKpAndFindsADate()
        {
            var app = AppSession.WithChart();
            Swipe(app, "Dasha Study");
            // Jupiter at 5 Cancer: in Pushya (Saturn's nakshatra), in Mercury's sub; its sign lord is the Moon
            Assert.Contains("lblMD1: Ju\n  label: NL: Sat\n  label: SL: Mer", app.Do("tap chkboxSPS"));
            // The KP radio button replaces the sub lord with an NL-RL line followed by the sign
            // lord.
            Assert.Contains("lblMD1: Ju\n  label: NL: Sat\n  label: NL-RL : \n  label: Moo", app.Do("tap rbtnKP"));
            // With the sign checkbox ticked, a signed number shows under the lord.
            Assert.Matches(@"lblMD1: Ju\n  label: \+\d+", app.Do("tap chkboxsign"));
            // Cancelling the search leaves the dasha page on the same level.
            var screen = app.Do("tap Search", "tap Cancel");
            Assert.Equal("horoscopePage", app.Page);
            Assert.Contains("tb: Vimshottari Pratyantar Dasha", screen);
            // The search is started from the antar level after the first maha row is tapped.
            app.Do("tap lblMD1");
            screen = SearchMarch2010(app, "Search");                 // 2010 falls in the Rahu maha dasha (2001-2019)
            Assert.Contains("lblMD1: Ra", screen);
            Assert.Contains("lblAD1: Ra", screen);
            Assert.Contains("lblAD2: Ju", screen);
            // 31 February is refused with the date check's alert, and the popup stays for another date
            screen = app.Do("tap Search", "tap btnDate");
            // The 31 button comes from the fresh screen, then FEB builds 31 February.
            app.Do("tap " + System.Text.RegularExpressions.Regex.Match(screen, @"\[(\d+)\] button: 31\n").Groups[1].Value, "tap FEB");
            Assert.True(app.Phone.Wait(() => app.Screen.Contains("Invalid Date")), app.Screen);
            // Dismissing the alert and searching again must show the alert again, and the popup
            // must stay open.
            screen = app.Do("tap Ok", "tap Search");
            Assert.True(app.Phone.Wait(() => app.Screen.Contains("Invalid Date")), app.Screen);
            Assert.Equal("popupDashaSearch", app.Page);
        }

        [Fact]
        public void ShortDashaOfTheTodayProfileWalksAndSearches()
        {
            var app = AppSession.LoggedIn();
            // Picking Today on the home carousel and filling the place form draws a short dasha
            // view on the home page.
            var screen = app.Do("pick 0 Today", "tap imgEditPlace", "type entName Asha", "type entDate 15", "type entMonth 8", "type entYear 1990",
                "type entHour 10", "type entminutes 30", "tap spShowKundli");
            Assert.Contains("tb: Vimshottari Pratyantar Dasha", screen);
            Assert.Contains("lblAD1: Ve", screen);                   // Jupiter-Venus: Nov 2026 to Jul 2029
            // Next moves to the following antar period. Two Previous taps then step back past the
            // starting one to Ketu.
            Assert.Contains("lblAD1: Su", app.Do("tap btnNext"));
            screen = app.Do("tap btnPrevious", "tap btnPrevious");
            Assert.Contains("lblAD1: Ke", screen);
            Assert.Contains("lblPD2: Ve", screen);
            screen = app.Do("tap lblMD1");
            Assert.Contains("tb: Vimshottari Antar Dasha", screen);
            screen = SearchMarch2010(app, "btnSearch");
            // The short view stays on HomeCarouselPage after a date search instead of moving to
            // horoscopePage.
            Assert.Equal("HomeCarouselPage", app.Page);
            Assert.Contains("lblMD1: Ra", screen);
            Assert.Contains("lblAD2: Ju", screen);
            screen = app.Do("tap btnSearch", "tap rbtnDasha", "pick pkrDs1 Saturn", "pick pkrDs2 Mercury", "tap Search");
            Assert.Contains("lblMD1: Sa", screen);
            Assert.Contains("lblAD2: Me", screen);
            // Moon-Moon ended before the birth, in the Moon maha dasha: its start shows "-", and tapping it finds nothing
            app.Do("tap btnSearch", "tap rbtnCombinationsearch", "pick pkrcs1 Moon", "pick pkrcs2 Moon", "tap Search");
            Assert.True(app.Phone.Wait(() => app.Screen.Contains("Mo-Mo | - |")), app.Screen);
            // The Moon-Moon row is tapped by its screen number. Cancelling afterwards must leave
            // the Saturn-Mercury view unchanged and print no app error.
            screen = app.Do("tap " + System.Text.RegularExpressions.Regex.Match(app.Screen, @"\[(\d+)\] Mo-Mo \| - ").Groups[1].Value, "tap Cancel");
            Assert.Contains("lblAD2: Me\n", screen);
            Assert.DoesNotContain(app.Printed, p => p.StartsWith("[app error]"));
            // the combinations that open the Saturn maha dasha start with it, at every level
            app.Do("tap btnSearch", "tap rbtnCombinationsearch", "pick pkrcs1 Saturn", "pick pkrcs2 Saturn", "pick pkrcs3 Saturn", "pick pkrcs4 Saturn", "tap Search");
            Assert.True(app.Phone.Wait(() => app.Screen.Contains("Sa-Sa-Sa-Sa |")), app.Screen);   // the list fills once it is laid out
            screen = app.Screen;
            // The Saturn maha's own start date is read from the Sa-Sa row.
            var saturnStart = System.Text.RegularExpressions.Regex.Match(screen, @"Sa-Sa \| (\d\d-\d\d-\d{4}) ").Groups[1].Value;
            // Deeper Saturn combinations must begin on that same date.
            Assert.Contains("Sa-Sa-Sa | " + saturnStart + " |", screen);
            Assert.Contains("Sa-Sa-Sa-Sa | " + saturnStart + " |", screen);
            // Tapping the Sa-Sa-Sa row and cancelling moves the view to the start of the Saturn
            // maha dasha.
            screen = app.Do("tap " + System.Text.RegularExpressions.Regex.Match(screen, @"\[(\d+)\] Sa-Sa-Sa \| ").Groups[1].Value, "tap Cancel");
            Assert.Contains("lblMD1: Sa\n", screen);
            Assert.Contains("lblAD1: Sa\n", screen);
            Assert.Contains("lblPD2: Me\n", screen);
        }

        [Fact]
        public void ManglikResultOfAMatchTellsEachPersonsMars()
        {
            var app = AppSession.LoggedIn();
            // The first person is added through the form. The returned screen is kept to find the
            // second person's slot.
            var screen = app.Do("tap lblmatch", "tap btAddNew", "type entName Ravi", "type entDate 10", "type entMonth 5", "type entYear 1992",
                "type entHour 8", "type entminutes 15", "tap spOK");
            // The tap number is taken from the first numbered line under cvSecondPerson, and
            // "/New" is added to it to start a new entry for the second person.
            app.Do("tap " + System.Text.RegularExpressions.Regex.Match(screen, @"cvSecondPerson:\n +\[(\d+)\]").Groups[1].Value + "/New",
                "type entName Sita", "tap rbtnFemale", "type entDate 3", "type entMonth 9", "type entYear 1994", "type entHour 6", "type entminutes 0",
                "tap spOK", "tap btnSubmit");
            // The match carousel may appear after a delay, so the test waits for it.
            Assert.True(app.Phone.Wait(() => app.Page == "MatchMakingcarousel"), app.Screen);
            screen = app.Do("pick pkrPage Manglik Result");
            // The first person's Mars house from the lagna may be any house, so only the line's
            // shape is checked.
            Assert.Matches(@"maleLagnaManglik: Lagna Chart\nMars in house \d+ \(\w+\) from the Lagna\n", screen);
            Assert.Contains("femaleMoonManglik: Moon Chart\nMars in house 12 (Gemini) from the Moon\nManglik Dosh is present", screen);
            Assert.Contains("Sita is manglik", screen);
        }

        [Fact]
        public void LalKitabPagesOfTheTabsAndGrahParibhashaTellOfTheBirth()
        {
            var app = AppSession.WithChart("Dev", "21 12 2020", "10 30");  // Jupiter and Saturn together in the first house
            var screen = app.Do("back", "tap lbllalkitab");
            Assert.Contains("lblheading: Lal Kitab Planet Positions", screen);
            // The regex allows any number of "Yes" labels between the house-lord column and
            // "Exal".
            Assert.Matches(@"label: Second\n  label: 4\n(  label: Yes\n)*  label: Exal\n  label: Lucky\n", screen);   // the Moon, lord of house 4, exalted and lucky in house 2
            Assert.Contains("label: 3,6\n", screen);   // Mercury's houses
            // Picking a planet group on the tabbed page shows that group's Lal Kitab readings.
            Assert.Contains("Moon in house 2 of the Lal Kitab chart", app.Do("pick 0 Sun-Moon-Mars"));
            Assert.Contains("Jupiter in house 1 of the Lal Kitab chart", app.Do("pick 0 Mercury-Jupiter-Venus"));
            // playText reads the Saturn text aloud, which shows up as a "[speak en]" print.
            Assert.Contains("For Saturn (house 1)", app.Do("pick 0 Saturn-Rahu-Ketu", "tap playText"));
            Assert.Contains("[speak en] Saturn", app.Printed);
            screen = app.Do("back", "tap lblgrahpribhasha");
            Assert.Contains("label: Dharmi Grah Ju\n  label: Jupiter and Saturn together in house 1", screen);
        }

        [Fact]
        public void MuhurtaPagesListTheChosenMonth()
        {
            var app = AppSession.LoggedIn();
            // All three muhurta pages are driven with the same date pick of 1 December 2026 and a
            // generate tap.
            Assert.Contains("December 2026", app.Do("tap lblsarvarthsiddhi", "pick datePick 01/12/2026", "tap btnGenerate"));
            Assert.Contains("Vish Yog", app.Do("back", "tap lblamratsiddhi", "pick datePick 01/12/2026", "tap btnGenerate"));
            var screen = app.Do("back", "tap lblHinduParv", "pick datePick 01/12/2026", "tap btngenerate");
            Assert.Contains("01-Dec-2026", screen);
            // a festival whose end the server gives before its start is listed as given
            Assert.Contains("Kalashtami", screen);
            // Next moves the month on, so 1 December must no longer appear after generating again.
            Assert.DoesNotContain("01-Dec-2026", app.Do("tap btnNext", "tap btngenerate"));
            // an end on another day names its month
            Assert.Matches(@"label: \d\d,Mar \d\d:\d\d:\d\d [AP]M\n", app.Do("pick datePick 01/03/2027", "tap btngenerate"));
        }

        // ---- the rules: Moon at 47 deg = Rohini (4th nakshatra, 40..53.33 deg, lord Moon), 0.525 of it passed at birth ----

        static AstroClass.Dasavimyogini Birth() =>
            new AstroClass.Dasavimyogini(new double[12], new double[12], new int[16, 13], "1", "1", "2000", 47.0);

        /// <summary>
        /// A difference of up to one day either way passes, because the expected dates are built
        /// from fractional 365.25-day years.
        /// </summary>
        static void Near(DateTime expected, DateTime actual) => Assert.InRange((actual - expected).TotalDays, -1, 1);

        /// <summary>
        /// Dates are read as yyyy-MM-dd with the invariant culture, so the machine's locale cannot
        /// change the parse.
        /// </summary>
        static DateTime D(string s) => DateTime.ParseExact(s, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);

        [Fact]
        public void VimshottariStartsWithTheMoonsLordForTheBalanceAndRuns120Years()
        {
            // Each test builds a new Birth(), so the results of one calculation never carry into
            // another test.
            var d = Birth();
            // Each maha row holds a lord code in column 0 and an end date in column 1.
            d.KD_Vimshottari(false, false);
            var birth = new DateTime(2000, 1, 1);
            Assert.Equal("3", d.kd_Maha[0, 0]);                                  // Moon
            // 0.525 of Rohini has passed, so 0.475 of the Moon's 10 years is left: 4.75 years
            // after birth.
            Near(birth.AddDays(0.475 * 10 * 365.25), D(d.kd_Maha[0, 1]));   // 4.75 years left of 10
            Assert.Equal("4", d.kd_Maha[1, 0]);                                  // then Mars
            Assert.Equal("3", d.kd_Maha[9, 0]);                                  // the tenth is the Moon again
            // From the end of the first maha to the end of the tenth, the nine dashas between them
            // take 120 years.
            Near(D(d.kd_Maha[0, 1]).AddDays(120 * 365.25), D(d.kd_Maha[9, 1]));
            Assert.Equal(d.kd_Maha[1, 1], d.kd_ANTAR[1, 8, 1]);                  // antars fill their maha
            Assert.Equal("4", d.kd_ANTAR[1, 0, 0]);
            Assert.Equal(d.kd_ANTAR[1, 0, 1], d.kd_Pratya[1, 0, 8, 1]);
            // Mars antar in Mars maha lasts 7 × 7 / 120 years, about 0.408 years or 149 days,
            // after the previous maha ends.
            Near(D(d.kd_Maha[0, 1]).AddDays(7 * 365.25 * 7 / 120), D(d.kd_ANTAR[1, 0, 1]));

            // With the second flag set, the first maha keeps its end date, and its antars are now
            // laid out inside it, so the last antar ends with it.
            d.KD_Vimshottari(false, true);                                      // sub-periods counted from birth
            Near(birth.AddDays(4.75 * 365.25), D(d.kd_Maha[0, 1]));
            Assert.Equal(d.kd_Maha[0, 1], d.kd_ANTAR[0, 8, 1]);
        }

        [Fact]
        public void YoginiStartsAtSiddhaForRohiniAndRuns36Years()
        {
            var d = Birth();
            // Yogini rows hold a lord code in column 0 and a start date in column 1, unlike
            // Vimshottari's end dates.
            d.KD_YoginiDasa(0);
            var birth = new DateTime(2000, 1, 1);
            Assert.Equal("6", d.KD_yMaha[0, 0]);                                  // (4 + 3) mod 8 = 7: Siddha, 7 years
            Assert.Equal(birth, D(d.KD_yMaha[0, 1]));                             // rows hold start dates
            // 0.475 of Siddha's 7 years is 3.325 years, so the second row starts that long after
            // birth.
            Near(birth.AddDays(0.475 * 7 * 365.25), D(d.KD_yMaha[1, 1])); // 3.325 years left
            Assert.Equal("7", d.KD_yMaha[1, 0]);
            Assert.Equal("0", d.KD_yMaha[2, 0]);                                  // Sankata then Mangala
            // The test expects 36 years from the second row's start to the tenth row's start.
            Near(D(d.KD_yMaha[1, 1]).AddDays(36 * 365.25), D(d.KD_yMaha[9, 1]));
            Assert.Equal(d.KD_yMaha[2, 1], d.KD_yANTAR[1, 7, 1]);                 // Sankata's antars end where Mangala starts
            // The first antar of Mangala and its last pratyantar share the same date.
            Assert.Equal(d.KD_yANTAR[2, 0, 1], d.KD_yPAnatar[2, 0, 7, 1]);
        }

        [Fact]
        public void LalKitabVarshTablePlacesEveryHouseOnceEachYear()
        {
            // Age 1 and age 120 have fixed house orders.
            Assert.Equal(new[] { 1, 9, 10, 3, 5, 2, 11, 7, 6, 12, 4, 8 }, birthData.AstroClasses.clsAstroCalc.getLalVarsh(1));
            Assert.Equal(new[] { 6, 8, 7, 12, 2, 3, 5, 4, 11, 1, 9, 10 }, birthData.AstroClasses.clsAstroCalc.getLalVarsh(120));
            // Every age from 1 to 120 must give a permutation of houses 1 to 12, with no house
            // missing or repeated.
            for (var age = 1; age <= 120; age++)
                Assert.Equal(Enumerable.Range(1, 12), birthData.AstroClasses.clsAstroCalc.getLalVarsh(age).OrderBy(h => h));
        }
    }
}
