/*
 * Drives the app through a session that already shows a birth chart (AppSession.WithChart) or the
 * logged-in home, typing commands with app.Do and reading back app.Screen, app.Printed and
 * app.Requests. It then checks the horoscope, chart, hora, transit, daily lagna, quick kundli,
 * western chart, compass and plot jobs. Helpers walk the element tree (All), gather visible label
 * text (Text) and pull a line's tap number off the screen (Num) so that a later command can tap
 * that line. Tests that change shared state (the static chart style, a server route, an
 * environment variable) put it back in a finally block. The last two tests call clsAstroCalc
 * directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using birthData.AstroClasses;
using birthData.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Shapes;
using Xunit;

namespace birthData.Tests
{
    /// <summary>The horoscope and chart jobs, typed at the stand-in phone after a birth is shown.</summary>
    public class ChartTests
    {
        // ---- what the user sees inside one part of the page ----

        static IEnumerable<Element> All(Element e)
        {
            // Yields in pre-order: the element itself first, then each child's whole subtree.
            yield return e;
            // Logical children alone can miss a layout's view children, so Layout.Children is
            // merged in and Distinct drops any child found both ways.
            var children = ((IElementController)e).LogicalChildren.AsEnumerable();
            if (e is Layout<View> layout) children = children.Concat(layout.Children).Distinct();
            // The children are copied to a list before recursing, so a page that adds or removes
            // views while the caller is still enumerating does not break the walk.
            foreach (var c in children.ToList())
                foreach (var d in All(c))
                    yield return d;
        }

        /// <summary>
        /// Only a label's own IsVisible is checked, not its parents'. Blank labels are skipped, and
        /// the rest are joined with "|" in tree order, so the result changes when any shown text
        /// changes.
        /// </summary>
        static string Text(Element e) =>
            string.Join("|", All(e).OfType<Label>().Where(l => l.IsVisible && !string.IsNullOrWhiteSpace(l.Text)).Select(l => l.Text));

        /// <summary>The number the screen gives the line that contains <paramref name="text"/>.</summary>
        static string Num(string screen, string text) =>
            Regex.Match(screen, @"\[(\d+)\] [^\n]*" + Regex.Escape(text)).Groups[1].Value;

        /// <summary>
        /// Any message the app prints that starts with "[app error]" fails the test, even if the
        /// screen looks right.
        /// </summary>
        static void NoErrors(AppSession app) => Assert.DoesNotContain(app.Printed, p => p.StartsWith("[app error]"));

        /// <summary>
        /// On a carousel the test cares about the visible child page, not the carousel itself. If
        /// the carousel has no current page, the top page is used.
        /// </summary>
        static Page Current(AppSession app) => (app.Phone.TopPage() as CarouselPage)?.CurrentPage ?? app.Phone.TopPage();

        [Fact]
        public void HoroscopePickerOpensEachPageEditReopensTheFormAndTheDailyReportIsShared()
        {
            // The session starts on horoscopePage with one birth already computed.
            var app = AppSession.WithChart();
            Assert.Equal("horoscopePage", app.Page);
            // Each picker item is paired with the page type it must show. The last one, Lagna,
            // brings back the kund chart page.
            var pages = new[] { ("Panchang", typeof(PanchangDetails)), ("Avakhada", typeof(pgAvkahda)), ("Drishay", typeof(pgDrashayGrah)),
                ("Aspects", typeof(Aspects)), ("Maitri", typeof(Maitri)), ("Dasha", typeof(pgDasha)),
                ("Vimshottari", typeof(Pages.DashaPages.pgAntarDasha)), ("Sudarshan", typeof(pgSudarshanChakra)), ("Lagna", typeof(kund)) };
            // Every item is picked in turn from the same carousel, so each switch also leaves the
            // page picked before it.
            foreach (var (item, type) in pages)
            {
                app.Do("pick pkrPage " + item);
                Assert.IsType(type, Current(app));
            }

            app.Do("tap Daily Panchang & Chart");
            // The latest share wins, so any earlier share in the session does not satisfy these
            // checks.
            var report = app.Printed.LastOrDefault(p => p.StartsWith("[share]"));
            Assert.NotNull(report);
            Assert.Contains("15 August 1990", report);
            // The spacing inside this string has to match the shared report exactly.
            Assert.Contains("Vikram Samvat:        2047", report);
            Assert.Contains("*Day Hora*", report);
            Assert.Contains("*Avkahda*", report);
            NoErrors(app);

            // The edit icon is tapped by its screen number, because the command names it only
            // through Num.
            app.Do("tap " + Num(app.Screen, "editiconWhite"));
            // Editing goes back to the birth form, which is still filled with the same birth.
            Assert.Equal("PopupBD", app.Page);
            Assert.Contains("Asha", app.Screen);
        }

        [Fact]
        public void KundRotatesChartAndTablesOnAHouseTapAndDrawsDrishtiOfATappedPlanet()
        {
            var app = AppSession.WithChart();
            // Goes back from the horoscope to the menu and opens the chart page through lblSPS.
            app.Do("back", "tap lblSPS");
            Assert.Equal("kund", app.Page);
            var kund = (kund)app.Phone.TopPage();
            // Single fails the test if the page holds no NorthChart1 or more than one.
            var chart = All(kund).OfType<ContentViews.NorthChart1>().Single();
            // The tables are read only after this checkbox is ticked, and the test expects them to
            // contain "Owns".
            app.Do("tap chkboxSign");
            // Both tables are captured as one string so that the later comparison catches a change
            // in either of them.
            var tables = Text((Element)kund.FindByName("stkPP")) + Text((Element)kund.FindByName("gridpphouse"));
            Assert.Contains("Owns", tables);
            // The text of house 5 is kept so it can be compared after the chart turns.
            var fifth = ((Label)chart.FindByName("lblhouse5")).Text;

            // Tapping house 5 makes it the first house: its text moves to lblhouse1 and the planet
            // tables are recalculated.
            app.Do("tap lblhouse5");
            Assert.Equal(fifth, ((Label)chart.FindByName("lblhouse1")).Text);
            Assert.NotEqual(tables, Text((Element)kund.FindByName("stkPP")) + Text((Element)kund.FindByName("gridpphouse")));

            // No drishti lines are drawn until a planet is tapped.
            Assert.Empty(All(chart).OfType<Line>());
            // Tapping Mars adds Line shapes inside the chart view.
            app.Do("tap Ma");
            Assert.NotEmpty(All(chart).OfType<Line>());
            NoErrors(app);
        }

        [Fact]
        public void ChartStyleSettingDrawsSouthAndBanglaCharts()
        {
            var app = AppSession.WithChart();
            try
            {
                // One pass per style. Each pass returns to the menu, sets the chart picker, and
                // redraws the chart from the form.
                foreach (var (style, type) in new[] { ("South", typeof(ContentViews.SouthChart)), ("Bangla", typeof(ContentViews.BanglaChart)) })
                {
                    app.Do("back", "tap lblhoro", "pick PkrChart " + style, "tap spShowKundli");
                    Assert.Equal("horoscopePage", app.Page);
                    var grid = (Grid)((kund)Current(app)).FindByName("gridLagnaChart");
                    // The lagna grid must hold exactly one child, and it must be the chart type
                    // for the chosen style.
                    Assert.IsType(type, grid.Children.Single());
                }
                NoErrors(app);
            }
            finally { clsAppSettings_North(); }
        }

        /// <summary>
        /// ChartStyle is static, so a style left behind here would carry into later tests. The
        /// finally block above resets it to North.
        /// </summary>
        static void clsAppSettings_North() => Models.clsAppSettings.ChartStyle = Models.chartstyle.North;

        [Fact]
        public void HouseButtonShowsThatHousesSignifications()
        {
            var app = AppSession.WithChart();
            // "7th" is the text on the house button, which opens the popup for house 7.
            app.Do("tap 7th");
            Assert.Equal("popupHouseSignification", app.Page);
            Assert.Contains("House 7", app.Screen);
            NoErrors(app);
        }

        [Fact]
        public void PanchangAvakhdaAndHoraShowTheServersValuesAndTwoBirthsDiffer()
        {
            // A local helper that switches the horoscope carousel to Panchang and returns its
            // visible label text, so two sessions can be compared.
            string Panchang(AppSession a)
            {
                a.Do("pick pkrPage Panchang");
                return Text(Current(a));
            }
            var app = AppSession.WithChart();
            var first = Panchang(app);
            Assert.Contains("2047", first);
            app.Do("pick pkrPage Avakhada");
            Assert.Matches("Varna", Text(Current(app)));
            NoErrors(app);

            // A second session with a different date and time must give a Panchang that differs
            // from the first.
            var other = AppSession.WithChart("Ravi", "3 2 1975", "22 10");
            Assert.NotEqual(first, Panchang(other));

            app.Do("back", "tap lblHora", "tap btnShow");
            Assert.Equal("pageHora", app.Page);
            Assert.Contains("Day Hora", app.Screen);
            // The hora page must list exactly 24 "hh:mm - hh:mm" ranges.
            Assert.Equal(24, Regex.Matches(app.Screen, @"label: \d\d:\d\d - \d\d:\d\d").Count);
            NoErrors(app);
        }

        [Fact]
        public void DrishtiAspectMaitriAndSudarshanPagesFillTheirGrids()
        {
            var app = AppSession.WithChart();
            app.Do("pick pkrPage Drishay");
            var table = All(Current(app)).OfType<ContentViews.viewDrishayGrah>().Single();
            // The cell is found by its grid position, row 2 and column 4, not by name.
            var sunYuti = All(table).OfType<StackLayout>().Single(st => Grid.GetRow(st) == 2 && Grid.GetColumn(st) == 4);
            Assert.Equal("Ju|Ve|Ke", Text(sunYuti)); // Sun, Jupiter, Venus and Ketu share Cancer in this birth
            app.Do("pick pkrPage Aspects");
            Assert.Matches(@"(CONJ|SSQR|SEXT|QUIN|SQUR|TRIN|SESQ|QUQU|OPPO)\n\d+", Text(Current(app)));
            app.Do("pick pkrPage Maitri");
            foreach (var grid in new[] { "grid1", "grid2", "grid3" })
                Assert.True(All((Element)Current(app).FindByName(grid)).OfType<Label>().Count() >= 81);
            app.Do("pick pkrPage Sudarshan");
            // the Sun's ring starts at Cancer (4), the Moon's at Taurus (2)
            Assert.Equal("4", ((Label)Current(app).FindByName("lblSR1")).Text);
            Assert.Equal("2", ((Label)Current(app).FindByName("lblMR1")).Text);
            NoErrors(app);
        }

        [Fact]
        public void TransitShowsBothCharts()
        {
            var app = AppSession.WithChart();
            app.Do("back", "tap lbltransitlagna");
            Assert.Equal("TransitPage", app.Page);
            var page = app.Phone.TopPage();
            Assert.NotEmpty(((Grid)page.FindByName("gridTransitonLagna")).Children);
            Assert.NotEmpty(((Grid)page.FindByName("gridTransit")).Children);
            NoErrors(app);

            string sent = null;
            // The route handler is kept so the wrapper can pass each request on and the finally
            // block can restore it.
            var route = ApiServer.Routes.Table["Horo/getTransitPage"];
            // The wrapper records the body of the request the app sends and still returns the
            // original route's answer, so the page loads as usual.
            ApiServer.Routes.Table["Horo/getTransitPage"] = r => { sent = r.Obj.ToString(); return route(r); };
            try
            {
                // A country search for "UNI" lists the countries whose names match, and Num then
                // finds the line to tap.
                var screen = app.Do("back", "tap lblhoro", "tap btnTransitPlace", "type searchbarCountry UNI");
                screen = app.Do("tap " + Num(screen, "UNITED KINGDOM"), "type searchbar Lon");
                // After London is chosen, the chart is redrawn and the transit page is opened
                // again, so it posts a new request through the wrapper.
                app.Do("tap " + Num(screen, "London"), "tap OK", "tap spShowKundli", "back", "tap lbltransitlagna");
            }
            finally { ApiServer.Routes.Table["Horo/getTransitPage"] = route; }
            // The transit latitude in the request must be the chosen place's, written as "51.30N".
            Assert.Contains("\"TransitLattitude\": \"51.30N\"", sent);
        }

        [Fact]
        public void DailyLagnaListsEachDayOfTheRange()
        {
            var app = AppSession.WithChart();
            // February 2024 is a leap month, so the list must reach 29-02-24 and stop before
            // 01-03-24.
            app.Do("back", "tap lblDailylagna", "pick pktmonth Feb", "pick pktYear 2024", "tap Generate");
            var screen = app.Screen;
            Assert.Contains("label: February", screen);
            Assert.Contains("label: 29-02-24", screen);
            Assert.DoesNotContain("label: 01-03-24", screen);
            NoErrors(app);
        }

        [Fact]
        public void QuickKundliStepsTheDateAndRedrawsTheHostPage()
        {
            var app = AppSession.WithChart();
            app.Do("back", "tap lblSPS");
            var kund = app.Phone.TopPage();
            // The chart page is held on to so that its planet table can still be read after the
            // quick kundli popup opens over it.
            var before = Text((Element)kund.FindByName("stkPP"));
            app.Do("tap imgicon");
            // Wait is used because the popup appears on its own schedule. On failure the message
            // shows the page name.
            Assert.True(app.Phone.Wait(() => app.Page == "popQuickKundli"), app.Page);
            app.Do("tap +");
            // The first "+" on the popup steps the date from 15 to 16 August.
            Assert.True(app.Phone.Wait(() => app.Screen.Contains("Asha 16/8/1990")), app.Screen);
            var hourPlus = Regex.Matches(app.Screen, @"\[(\d+)\] button: \+")[3].Groups[1].Value; // Date, Month, Year, Hour
            app.Do("tap " + hourPlus);
            // The hour "+" takes the time from 10:30 into the 11 o'clock hour on the same day.
            Assert.True(app.Phone.Wait(() => app.Screen.Contains("16/8/1990 11:")), app.Screen);
            // The chart page under the popup must redraw with the stepped birth.
            Assert.True(app.Phone.Wait(() => before != Text((Element)kund.FindByName("stkPP"))));
            // The test requires that the app posted the birth to the getbasicval route.
            Assert.Contains("POST https://api.example/Horo/getbasicval", app.Requests);   // the birth goes over TLS
            NoErrors(app);
        }

        [Fact]
        public void WesternChartPlacesThePlanetsInTheirSigns()
        {
            var app = AppSession.WithChart();
            // The western chart opens on a page named Testpage, which posts to getbasicval on
            // another host.
            app.Do("back", "tap lblwestern");
            Assert.Equal("Testpage", app.Page);
            Assert.Contains("POST https://astro.chartservice.example/Horo/getbasicval", app.Requests);
            Assert.NotEmpty(All(app.Phone.TopPage()).OfType<ContentViews.westernChart>());
            Assert.Contains("label: Ari", app.Screen);
            Assert.Contains("label: Mo", app.Screen);
            NoErrors(app);
        }

        [Fact]
        public void CompassFollowsTheHeadingAndPlotShowsThePickedPhoto()
        {
            // The compass and plot jobs need no birth, so this test starts from the logged-in
            // home.
            var app = AppSession.LoggedIn();
            // "heading 90" sends a compass heading, which the compass must show as East. 180 must
            // show as South.
            app.Do("tap lblvastucomp", "heading 90");
            Assert.True(app.Phone.Wait(() => app.Screen.Contains("label: East")), app.Screen);
            app.Do("heading 180");
            Assert.True(app.Phone.Wait(() => app.Screen.Contains("label: South")), app.Screen);

            // A fresh directory with a GUID name keeps parallel or repeated runs from sharing a
            // photo file.
            var dir = Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "plot-" + Guid.NewGuid().ToString("N")));
            var photo = System.IO.Path.Combine(dir.FullName, "plot.png");
            // The bytes written here are the ones the page's image must later hold.
            File.WriteAllBytes(photo, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg=="));
            // The variable points the photo pick at this file. It is cleared in finally so later
            // tests start without it.
            Environment.SetEnvironmentVariable("MEDIA_PICK_PHOTO", photo);
            try
            {
                app.Do("back", "tap lblvastuplot", "tap pickPhoto");
                var source = ((Image)app.Phone.TopPage().FindByName("imgbg")).Source;
                // The image source must be a StreamImageSource. Its stream task is waited on
                // synchronously, and default is passed as its cancellation token.
                var stream = ((StreamImageSource)source).Stream(default).Result;
                var bytes = new MemoryStream();
                stream.CopyTo(bytes);
                // The page must show exactly the bytes of the picked file.
                Assert.Equal(File.ReadAllBytes(photo), bytes.ToArray());
            }
            finally { Environment.SetEnvironmentVariable("MEDIA_PICK_PHOTO", null); }
            NoErrors(app);
        }

        // ---- rules these jobs rest on ----

        [Fact]
        public void HouseTableGivesTheSameNakshatraLordAsThePlanetTable()
        {
            // Index 0 is left at 0. Each other entry is i times 27.7 degrees, wrapped into 0 to
            // 360. For example, i = 13 gives 360.1, which wraps to 0.1.
            var astro = new clsAstroCalc();
            var longitudes = new double[27];
            // Index 0 stays at 0, so the cusps are spread over every sign without hand-picked
            // values.
            for (int i = 1; i < 27; i++) longitudes[i] = (i * 27.7) % 360;
            var houses = astro.getBhavMiddle(longitudes, true);
            var planets = astro.getpp(longitudes, true);
            // For each of the first 12 rows, the house table and the planet table must name the
            // same nakshatra lord.
            for (int i = 0; i < 12; i++)
                Assert.Equal(planets[i]["NakshatraLord"], houses[i]["NakshatraLord"]);
        }

        [Fact]
        public void AspectGridTakesTheShorterArcBothWays()
        {
            // Grid cell [i, j] compares longitudes[i + 1] and longitudes[j + 1], so 350, 10, 170
            // and 100 fill rows 0 to 3.
            var longitudes = new double[14];
            longitudes[1] = 350; longitudes[2] = 10; longitudes[3] = 170; longitudes[4] = 100;
            var grid = new clsAstroCalc().GetAspect(longitudes);
            // A planet against itself has an empty cell.
            Assert.Equal("", grid[0, 0]);
            // 350 and 10 are 340 degrees apart one way, but the cell must give the shorter arc,
            // 20.
            Assert.EndsWith("\n20", grid[0, 1]);
            Assert.Equal(grid[0, 1], grid[1, 0]);
            // 350 and 170 are exactly opposite, so 180 is expected.
            Assert.EndsWith("\n180", grid[0, 2]);
            // 10 and 100 give 90. The cell is the aspect name, a newline, then the angle.
            Assert.Equal(clsAstroCalc.getaspectname(90) + "\n90", grid[1, 3]);
        }
    }
}
