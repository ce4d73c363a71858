/*
 * Drives the app as a user would, through AppSession command strings such as "tap X", "type X
 * text" and "back". The tests check the screen's text dump, the top page's name, toasts, the
 * static birth state in clsAstroCalc and the server's request log. Helpers build the typed birth
 * fields, tap a label by walking up to a view with a tap recognizer, and read a list row's number
 * from the dump by regular expression so that row can be tapped. The sync test runs two sessions
 * on one account, each with its own BIRTHDATA_HOME folder, and restarts each on that folder to
 * switch phones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using birthData.AstroClasses;
using birthData.Gen_Classes;
using Xamarin.Forms;
using Xunit;

namespace birthData.Tests
{
    /// <summary>The birth-data jobs: enter, search a place, war time, save into groups, open, sync and delete.</summary>
    public class BirthDataTests
    {
        /// <summary>A fresh app for a new user: no chart loaded yet and no groups read, as after a start.</summary>
        private static AppSession Start(string name = "Asha") => AppSession.LoggedIn(name);

        /// <summary>
        /// Each field goes in as typed text, one command each, so invalid values reach the form's
        /// own checks.
        /// </summary>
        private static string[] Birth(string name, string d, string m, string y, string h, string min) =>
            new[] { "type entName " + name, "type entDate " + d, "type entMonth " + m, "type entYear " + y, "type entHour " + h, "type entminutes " + min };

        /// <summary>Taps the words a user sees on a tappable group (a label inside a layout that takes the tap).</summary>
        private static void TapText(AppSession app, string text)
        {
            // Runs on the phone's loop because it reads the live view tree and raises a tap. First
            // throws if no visible label has exactly this text; if no view up the parent chain has
            // a tap recognizer, nothing is tapped.
            app.Phone.Loop.Invoke(() =>
            {
                var label = All(app.Phone.TopPage()).OfType<Label>().First(l => l.Text == text && l.IsVisible);
                for (View v = label; v != null; v = v.Parent as View)
                {
                    var tap = v.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
                    if (tap != null) { tap.SendTapped(v); return; }
                }
            });
            // Goes through Do with an empty command, which reads the screen before and after it,
            // as every command does.
            app.Do("");
        }

        /// <summary>
        /// Walks the logical tree in pre-order; the children are copied first, so a change to them
        /// while the walk yields does not break the enumeration.
        /// </summary>
        private static IEnumerable<Element> All(Element root)
        {
            yield return root;
            foreach (var child in ((IElementController)root).LogicalChildren.ToList())
                foreach (var e in All(child)) yield return e;
        }

        /// <summary>The number the screen gives the list row (or button) that reads text.</summary>
        private static string Item(string screen, string text) =>
            Regex.Match(screen, @"\[(\d+)\] (button(: | \w+: ))?" + Regex.Escape(text) + @"( \|[^\n]*)?\r?\n").Groups[1].Value;

        /// <summary>Taps the list row that reads text.</summary>
        private static string TapRow(AppSession app, string text) => app.Do("tap " + Item(app.Screen, text));

        /// <summary>
        /// Joins every trimmed screen line whose label reads a whole number and a degree sign; two
        /// charts differ when these strings differ.
        /// </summary>
        private static string Degrees(string screen) =>
            string.Join(",", screen.Split('\n').Where(l => Regex.IsMatch(l, @"label: \d+°")).Select(l => l.Trim()));

        [Fact]
        public void ShowEntersABirthAndTwoBirthsGiveTwoCharts()
        {
            var app = Start();
            var screen = app.Do(new[] { "tap lblhoro" }.Concat(Birth("Asha", "15", "8", "1990", "10", "30")).Concat(new[] { "tap spShowKundli" }).ToArray());
            Assert.Equal("horoscopePage", app.Page);
            Assert.Contains("15 August 1990", screen);
            // Showing the chart leaves the birth and its computed tables in static fields of
            // clsAstroCalc, which the next asserts read.
            Assert.Equal("Asha", clsAstroCalc.currentBirthdta.Name);
            Assert.NotNull(clsAstroCalc.ppF2);
            Assert.NotNull(clsAstroCalc.varga);
            Assert.NotEmpty(clsAstroCalc.lagnachart);
            var first = Degrees(screen);

            // Back leaves the chart page, so the tile opens the form again for a second birth.
            app.Do("back");
            screen = app.Do(new[] { "tap lblhoro" }.Concat(Birth("Ravi", "2", "1", "1975", "22", "05")).Concat(new[] { "tap spShowKundli" }).ToArray());
            Assert.Equal("horoscopePage", app.Page);
            Assert.Contains("2 January 1975", screen);
            Assert.NotEqual(first, Degrees(screen));
        }

        [Fact]
        public void AnImpossibleDateIsRefusedWithItsToast()
        {
            var app = Start();
            // February has no 31st, so Show only toasts and the form stays up.
            app.Do(new[] { "tap lblhoro" }.Concat(Birth("Asha", "31", "2", "1990", "10", "30")).Concat(new[] { "tap spShowKundli" }).ToArray());
            Assert.True(app.Toasted("Enter Valid Datetime"));
            Assert.Equal("PopupBD", app.Page);

            // A month of 13 and an hour of 24 are refused as they are typed, before any Show.
            app.Do("type entMonth 13", "type entHour 24");
            Assert.True(app.Toasted("Enter Valid Month"));
            Assert.True(app.Toasted("Enter Valid Hour"));
            // text that is no number goes back to the last date, in the entry and in the picker's button
            Assert.Contains("btnDate: 3\n", app.Do("type entDate 3", "type entDate 3x", "tap cbeasyinput"));
        }

        /// <summary>
        /// The quoted reply loses its quotes and its final "!" and comes back after a status of
        /// "1".
        /// </summary>
        [Fact]
        public void AServersPlainReplyIsReadWithoutItsQuotesAndSymbols() =>
            Assert.Equal(new[] { "1", "Birth data saved" }, clsApi.chkErrstatus("\"Birth data saved!\""));

        [Fact]
        public void DateAndTimePickersGiveTheBirth()
        {
            var app = Start();
            // The cbeasyinput tap switches the form to its picker buttons, and btnDate opens the
            // DatePkr page, whose day list is tapped by its row number.
            var screen = app.Do("tap lblhoro", "type entName Mira", "tap cbeasyinput", "tap btnDate");
            Assert.Equal("DatePkr", app.Page);
            app.Do("tap " + Item(app.Screen, "5"));
            // The month and year lists come up after the tap, so the test waits for each title
            // before tapping.
            Assert.True(app.Phone.Wait(() => app.Screen.Contains("Select Month")));
            app.Do("tap MAR");
            Assert.True(app.Phone.Wait(() => app.Screen.Contains("Select Year")));
            app.Do("tap " + Item(app.Screen, "2020"));
            Assert.True(app.Phone.Wait(() => app.Page == "PopupBD"));
            screen = app.Screen;
            Assert.Contains("btnDate: 5", screen);
            Assert.Contains("btnMonth: 3", screen);
            Assert.Contains("btnyear: 2020", screen);

            app.Do("tap btnHour");
            app.Do("tap " + Item(app.Screen, "7"));
            Assert.True(app.Phone.Wait(() => app.Screen.Contains("Select Minutes")), app.Screen);
            app.Do("tap " + Item(app.Screen, "20"));
            Assert.True(app.Phone.Wait(() => app.Screen.Contains("Select Seconds")), app.Screen);
            // Ok takes the seconds as they stand.
            app.Do("tap Ok");
            Assert.True(app.Phone.Wait(() => app.Page == "PopupBD"));
            screen = app.Screen;
            Assert.Contains("btnHour: 7", screen);
            Assert.Contains("btnMinutes: 20", screen);
        }

        [Theory]
        [InlineData("lblSPS", "kund")]
        [InlineData("lblhoroPred", "PredictionCarosl")]
        [InlineData("lbllalkitab", "lalKitabtabbed")]
        [InlineData("lblLalkitab", "pgLalkitabVarshphal")]
        [InlineData("lblgrahpribhasha", "pgGrahParibhasha")]
        public void EachTileOpensItsPageAfterTheBirth(string tile, string page)
        {
            var app = Start();
            app.Do("tap " + tile);
            Assert.Equal("PopupBD", app.Page);
            app.Do(Birth("Asha", "15", "8", "1990", "10", "30").Concat(new[] { "tap spShowKundli" }).ToArray());
            // The page may come up after the tap, so the test waits, and a failure shows which
            // page was up instead.
            Assert.True(app.Phone.Wait(() => app.Page == page), app.Page);
        }

        [Fact]
        public void ABirthInTheWarPeriodIsOfferedItsCorrectionAndOneOutsideIsNot()
        {
            var app = Start();
            var screen = app.Do(new[] { "tap lblhoro" }.Concat(Birth("Asha", "15", "8", "1990", "10", "30")).Concat(new[] { "tap spShowKundli" }).ToArray());
            // A birth in 1990 gets no war time offer, and the chart opens at once.
            Assert.DoesNotContain("War/Summer Time Correction", screen);
            Assert.Equal("horoscopePage", app.Page);

            app.Do("back");
            screen = app.Do(new[] { "tap lblhoro" }.Concat(Birth("Old", "10", "3", "1943", "06", "15")).Concat(new[] { "tap spShowKundli" }).ToArray());
            Assert.Contains("War/Summer Time Correction found", screen);
            app.Do("tap Apply");
            Assert.Equal("horoscopePage", app.Page);
            // Apply stores a one-hour correction with a minus sign on the current birth.
            Assert.Equal("1", clsAstroCalc.currentBirthdta.WarTimeHour);
            Assert.Equal("-", clsAstroCalc.currentBirthdta.WartimeSign);

            app.Do("back");
            screen = app.Do("tap lblhoro");
            // Opening the form again shows the stored correction in its two pickers.
            Assert.Contains("pkrWtHours:  = 1 of", screen);
            Assert.Contains("pkrWarSign:  = - of", screen);
        }

        [Fact]
        public void WarTimeRuleCorrectsOnlyInsideItsPeriod()
        {
            var app = Start();
            var wt = new clsWartime();
            // CheckWT takes day, month, year, hour, minutes, seconds, country and state. 2
            // September 1942 and 14 October 1945 fall inside the period, while 31 August 1942 and
            // 16 October 1945 fall outside. The country matches in any letter case, even with no
            // state, and an unknown country gets no correction.
            Assert.Equal("1", wt.CheckWT("2", "9", "1942", "10", "0", "0", "India", "Delhi")["War_Hour"]);
            Assert.Equal("-", wt.CheckWT("14", "10", "1945", "10", "0", "0", "INDIA", "")["war_Sign"]);
            Assert.Equal("0", wt.CheckWT("31", "8", "1942", "10", "0", "0", "India", "Delhi")["War_Hour"]);
            Assert.Equal("0", wt.CheckWT("16", "10", "1945", "10", "0", "0", "India", "Delhi")["War_Hour"]);
            Assert.Equal("0", wt.CheckWT("15", "6", "1943", "10", "0", "0", "Nowhere", "")["War_Hour"]);
        }

        [Fact]
        public void SearchPlaceFindsPlacesOfTheChosenCountry()
        {
            var app = Start();
            app.Do("tap lblhoro", "tap btnSearchPlace");
            Assert.Equal("searchplace", app.Page);
            var screen = app.Do("type searchbar Mu");
            Assert.DoesNotContain("Mumbai", screen);
            screen = app.Do("type searchbar Mum");
            Assert.Contains("Mumbai", screen);

            screen = app.Do("type searchbarCountry UNI");
            Assert.Contains("UNITED KINGDOM", screen);
            // Choosing the country first makes the place search look in the United Kingdom, where
            // London is found.
            TapRow(app, "UNITED KINGDOM");
            screen = app.Do("type searchbar Lon");
            Assert.Contains("London", screen);
            TapRow(app, "London");
            screen = app.Do("tap OK");
            Assert.Equal("PopupBD", app.Page);
            Assert.Contains("London", screen);
            Assert.Contains("UNITED KINGDOM", screen);
            // The chosen place reaches the current birth once Show runs.
            app.Do("tap spShowKundli");
            Assert.Equal("London", clsAstroCalc.currentBirthdta.City);
        }

        [Fact]
        public void SaveIntoGroupsThatAreAddedRenamedAndDeleted()
        {
            var app = Start();
            app.Do(Birth("Asha", "15", "8", "1990", "10", "30").Prepend("tap lblhoro").ToArray());
            // A new user's save popup already lists the groups BirthData and Other.
            var screen = app.Do("tap lblSave");
            Assert.Equal("PopupSaveFolder", app.Page);
            Assert.Contains("BirthData", screen);
            Assert.Contains("Other", screen);

            TapText(app, "Add Group");
            app.Do("type entFolderName Family", "tap btnok");
            // An empty command rereads the screen after the name dialog has closed.
            screen = app.Do("");
            Assert.Contains("Family", screen);
            // Tapping a row selects the group that Rename and Delete Group then act on.
            TapRow(app, "Family");
            TapText(app, "Rename");
            app.Do("type entFolderName Kin", "tap btnok");
            screen = app.Do("");
            Assert.Contains("Kin", screen);
            Assert.DoesNotContain("Family", screen);
            TapRow(app, "Other");
            TapText(app, "Delete Group");
            app.Do("tap Delete");
            Assert.True(app.Toasted("Delete Successfully"));
            screen = app.Do("");
            Assert.DoesNotContain("Other", screen);
            // the login details go over TLS with each change of the groups, and to the category list
            Assert.Contains("POST https://api.birthdata.example/bd/addcat", app.Requests);
            Assert.Contains("POST https://api.horoscope-service.example/bd/getCat", app.Requests);

            // The birth is saved into the renamed group and is found there from the Open page.
            TapRow(app, "Kin");
            app.Do("tap Save");
            Assert.Contains("Birthdata Saved", app.Screen);
            app.Do("tap Ok", "tap lblOpen");
            Assert.Equal("openBirthdata", app.Page);
            TapRow(app, "Kin");
            Assert.Contains("Asha", app.Screen);
        }

        [Fact]
        public void OpenLoadsASavedBirthAndSavingItAgainAsksToReplace()
        {
            var app = Start();
            app.Do(Birth("Meena", "3", "4", "1985", "07", "45").Prepend("tap lblhoro").ToArray());
            app.Do("tap lblSave");
            TapRow(app, "BirthData");
            app.Do("tap Save", "tap Ok");
            // New clears the form, so the name entry reads empty.
            app.Do("tap lblNew");
            Assert.Contains("entName: \"\"", app.Screen);

            app.Do("tap lblOpen");
            Assert.Equal("openBirthdata", app.Page);
            TapRow(app, "BirthData");
            TapRow(app, "Meena");
            Assert.True(app.Phone.Wait(() => app.Page == "PopupBD"));
            var screen = app.Screen;
            Assert.Contains("entName: \"Meena\"", screen);
            Assert.Contains("entYear: \"1985\"", screen);
            // The part of the dump from lstviewRecent on is the recent list, which now holds
            // Meena.
            Assert.Contains("Meena", screen.Substring(screen.IndexOf("lstviewRecent")));

            app.Do("tap lblSave");
            TapRow(app, "BirthData");
            app.Do("tap Save");
            // Saving the same birth into the same group asks before replacing it.
            Assert.Contains("Do you want to Replace this Birthdata?", app.Screen);
            app.Do("tap Yes");
            Assert.Contains("Birthdata Saved", app.Screen);
        }
    
        /// <summary>A phone of the user with email, logged in; home: that phone started again on its own folder.</summary>
        private static AppSession PhoneOf(string email, string home = null)
        {
            // A null home gives the session a new folder, that is, a new phone; the login uses the
            // password "secret", which these tests register with.
            var app = new AppSession(home);
            app.Do("type entEmail " + email, "type entPassword secret", "tap btnlogin");
            return app;
        }

        /// <summary>Opens the saved births from the horoscope tile; the sync's popup, if any, is up.</summary>
        private static string OpenSaved(AppSession app)
        {
            app.Do("tap lblhoro", "tap lblOpen");
            // Waits until either the sync's deleteConfirmation popup is up or the list shows an
            // Other row. The result of Wait is not checked, so the screen is returned either way.
            app.Phone.Wait(() => app.Page == "deleteConfirmation" || Item(app.Screen, "Other") != "");
            return app.Screen;
        }

        [Fact]
        public void ADeletionOnOnePhoneIsConfirmedOrRestoredOnTheOther()
        {
            var email = AppSession.NewEmail("Asha");
            var b = new AppSession();
            // The constructor has just set BIRTHDATA_HOME, so reading it here gives phone B's
            // folder for starting B again later.
            var homeB = Environment.GetEnvironmentVariable("BIRTHDATA_HOME");
            AppSession.Register(b, "Asha", email, "secret");
            b.Do("type entEmail " + email, "type entPassword secret", "tap btnlogin", "tap lblhoro");
            foreach (var name in new[] { "Meena", "Ravi" })
            {
                b.Do(Birth(name, "3", "4", "1985", "07", "45").Append("tap lblSave").ToArray());
                TapRow(b, "BirthData");
                b.Do("tap Save", "tap Ok", "tap lblNew");
            }

            // Phone A has a fresh folder on the same account, yet it lists the births saved on B.
            var a = PhoneOf(email);
            var homeA = Environment.GetEnvironmentVariable("BIRTHDATA_HOME");
            OpenSaved(a);
            var screen = TapRow(a, "BirthData");
            Assert.Contains("Meena", screen);
            // A row number followed by /delicon taps that row's delete icon.
            a.Do("tap " + Item(screen, "Meena") + "/delicon");
            screen = a.Do("tap Delete");
            Assert.DoesNotContain("Meena", screen);
            Assert.Contains("Ravi", screen);

            b = PhoneOf(email, homeB);
            screen = OpenSaved(b);
            // B, started again on its own folder, is told of A's deletion and still shows Meena
            // until it answers.
            Assert.Contains("Received Delete Request of 1 birthdata", screen);
            Assert.Contains("Meena", screen);
            // Restore keeps the birth, so A shows Meena again after its next start.
            b.Do("tap Restore");
            Assert.Equal("openBirthdata", b.Page);

            a = PhoneOf(email, homeA);
            OpenSaved(a);
            screen = TapRow(a, "BirthData");
            Assert.Contains("Meena", screen);
            a.Do("tap " + Item(screen, "Ravi") + "/delicon", "tap Delete");

            b = PhoneOf(email, homeB);
            screen = OpenSaved(b);
            Assert.Contains("Received Delete Request of 1 birthdata", screen);
            // Confirm removes Ravi on B as well, while the restored Meena stays.
            b.Do("tap Confirm");
            Assert.Equal("openBirthdata", b.Page);
            screen = TapRow(b, "BirthData");
            Assert.DoesNotContain("Ravi", screen);
            Assert.Contains("Meena", screen);
        }

        [Fact]
        public void TheFullFormSavesStartsNewOpensAndRecallsARecentBirth()
        {
            var app = Start();
            // The full form, bdnew, is reached through Personal Details once phone and email are
            // submitted and the alert is closed with OK.
            app.Do(new[] { "tap lblhoro" }.Concat(Birth("Asha", "15", "8", "1990", "10", "30")).Concat(new[] { "tap spShowKundli", "back",
                "tap Personal Details", "type entPhone 9876543210", "type entEmail asha@mail.example", "tap Submit", "tap OK" }).ToArray());
            Assert.True(app.Phone.Wait(() => app.Page == "bdnew"));
            app.Do("type entName Kavya", "tap rbtnFemale");
            // Save, New and Open on the full form are labels inside tappable layouts, so they are
            // tapped with TapText.
            TapText(app, "Save");
            TapRow(app, "BirthData");
            Assert.Contains("Birthdata Saved", app.Do("tap Save"));
            app.Do("tap Ok");

            TapText(app, "New");
            var screen = app.Do("tap rbtnMale");
            Assert.Contains("entName: \"\"", screen);
            Assert.DoesNotContain("Kavya", screen);
            TapText(app, "Open");
            TapRow(app, "BirthData");
            TapRow(app, "Kavya");
            Assert.True(app.Phone.Wait(() => app.Page == "bdnew"));
            screen = app.Screen;
            Assert.Contains("entName: \"Kavya\"", screen);
            // "(o)" marks the selected radio button.
            Assert.Contains("rbtnFemale: (o)", screen);
            Assert.Contains("Kavya", screen.Substring(screen.IndexOf("lstviewRecent")));

            // After New, tapping Kavya in the recent list fills the form again without going
            // through Open.
            TapText(app, "New");
            screen = TapRow(app, "Kavya");
            Assert.Contains("entName: \"Kavya\"", screen);
        }

        [Fact]
        public void CurrentLocationNamesThePlaceOfThisDevice()
        {
            var app = Start();
            app.Do("tap lblhoro", "tap btnCurrentLocation");
            // The geocoder names New Delhi for the device's position, and the place button shows
            // it.
            Assert.True(app.Phone.Wait(() => app.Screen.Contains("btnSearchPlace: New Delhi,")));
            app.Do("tap spShowKundli");   // the device is at 28.61N 77.21E
            // The fraction of a degree becomes minutes with the remainder dropped: 0.61° is 36.6',
            // giving 28.36N, and 0.21° is 12.6', giving 77.12E.
            Assert.Equal("28.36N", clsAstroCalc.currentBirthdta.Lattitude);
            Assert.Equal("77.12E", clsAstroCalc.currentBirthdta.Longitude);
        }

        [Fact]
        public void PersonalDetailsNeedPhoneAndEmailThenOpenTheFullForm()
        {
            var app = Start();
            app.Do(new[] { "tap lblhoro" }.Concat(Birth("Asha", "15", "8", "1990", "10", "30")).Concat(new[] { "tap spShowKundli", "back" }).ToArray());
            app.Do("tap Personal Details");
            Assert.Equal("personaldet", app.Page);
            // Submit checks the phone first and then the email, each time with an alert that is
            // closed by OK.
            Assert.Contains("Phone Required", app.Do("tap Submit"));
            app.Do("tap OK", "type entPhone 9876543210");
            Assert.Contains("Email Required", app.Do("tap Submit"));
            app.Do("tap OK", "type entEmail asha@mail.example");
            Assert.Contains("Values Stored", app.Do("tap Submit"));
            app.Do("tap OK");
            Assert.True(app.Phone.Wait(() => app.Page == "bdnew"));

            app.Do("type entName Kavya");
            // Show on the full form opens the chart for the name typed there.
            TapText(app, "Show");
            Assert.True(app.Phone.Wait(() => app.Page == "horoscopePage"), app.Screen);
            Assert.Equal("Kavya", clsAstroCalc.currentBirthdta.Name);
            Assert.Contains("POST https://astro.chartservice.example/Horo/getbasicval", app.Requests);   // the birth goes over TLS
        }
    }
}
