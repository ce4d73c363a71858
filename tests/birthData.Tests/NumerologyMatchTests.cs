/*
 * Exercises the numerology, name and match-making pages after login by typed commands, reading the
 * screen dump, page name, printed log and toasts. Most numeric asserts come from the stored person
 * born 01/01/2000, who has birth number 1 and life path 4, and partner, phone, house and vehicle
 * numbers are judged against those two. Tab switches a tabbed page by title, and Btn finds the
 * number of a row whose text ends its line. TapInRow presses a button inside a CollectionView row,
 * and Open pushes a page straight onto the navigation stack.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xunit;

namespace birthData.Tests
{
    /// <summary>Numerology, match-making and name jobs, typed at the stand-in phone after login.</summary>
    public class NumerologyMatchTests
    {
        /// <summary>
        /// Uses the same pick command as the home carousel's panel switch, followed by the tab
        /// title.
        /// </summary>
        static string Tab(AppSession app, string title) => app.Do("pick 0 " + title);
        /// <summary>
        /// The row text is not escaped, so callers can pass patterns such as btn\d+; the trailing
        /// newline keeps a row that merely starts with the text from matching. With no match,
        /// Groups[1].Value is empty, which the year loop below relies on.
        /// </summary>
        static string Btn(AppSession app, string row) => System.Text.RegularExpressions.Regex.Match(app.Screen, @"\[(\d+)\] " + row + "\n").Groups[1].Value;

        // Nor tap a button inside a CollectionView row: this builds the row as the platform does and taps it.
        static string TapInRow(AppSession app, string list, int row, string button)
        {
            // The cell is built and clicked inside the app's loop, where its views are created.
            app.Phone.Loop.Invoke(() =>
            {
                var page = app.Phone.TopPage();
                var view = (CollectionView)page.FindByName(list);
                // A fresh cell from the item template, bound to the row-th item, gives a button
                // whose click handler sees that row's data.
                var cell = (View)view.ItemTemplate.CreateContent();
                cell.BindingContext = view.ItemsSource.Cast<object>().ElementAt(row);
                // Takes the first Button in the cell tree with exactly that text; First throws if
                // there is none.
                var target = Descendants(cell).OfType<Button>().First(b => b.Text == button);
                ((IButtonController)target).SendClicked();
            });
            // The empty command only reads back the screen after the click's effects.
            return app.Do("");
        }

        /// <summary>
        /// Walks depth-first through logical children, yielding each element before its
        /// descendants.
        /// </summary>
        static System.Collections.Generic.IEnumerable<Element> Descendants(Element e) =>
            new[] { e }.Concat(((IElementController)e).LogicalChildren.SelectMany(Descendants));

        [Fact]
        public void NumerologyReportShowsEachTabForTheTypedPersonAndReloadsOnEdit()
        {
            var app = AppSession.LoggedIn();
            app.Do("tap lblpred", "type EntName ", "tap submit");
            Assert.True(app.Toasted("Enter Name"));
            // No date is typed, so the stored 01/01/2000 is used: the day 01 gives birth number 1.
            var screen = app.Do("type EntName Meera Rao", "tap rbtnFeMale", "tap submit");
            Assert.Equal("NumerologyTabPage", app.Page);
            Assert.Contains("lblName: Meera Rao", screen);
            Assert.Contains("Birth Number: 1", screen);              // 01
            Assert.Contains("Life Path Number: 4", screen);          // 0+1+0+1+2+0+0+0
            Assert.Contains("Meera Rao: birth number 1", screen);

            // Each tab switch returns that tab's screen, which must carry non-empty text.
            Assert.Contains("Character", Tab(app, "Character"));
            Assert.Matches("lbltext: .*\\S", Tab(app, "Health"));
            Assert.Matches("lbltext: .*\\S", Tab(app, "Vocation"));
            Assert.Matches("lbltext: .*\\S", Tab(app, "Marriage and Friends"));
            // The female choice above gives the wife's reading.
            Assert.Contains("wife", Tab(app, "Married Life").ToLowerInvariant());
            var fortunate = Tab(app, "Fortunate");
            Assert.Contains("lbltextcolor:", fortunate);
            Assert.Contains("lbltextyears:", fortunate);
            var qualities = Tab(app, "Qualities");
            Assert.Contains("lbltextdraw:", qualities);

            Tab(app, "Married Life");
            app.Do("tap playText");
            // playText speaks the tab's text; the speech is logged later, so the test waits for
            // it.
            Assert.True(app.Phone.Wait(() => app.Printed.Any(p => p.Contains("[speak") && p.Contains("As a wife"))));

            // Finds the row number of the title bar's white edit icon.
            var edit = System.Text.RegularExpressions.Regex.Match(app.Screen, @"\[(\d+)\] button: File: editiconWhite").Groups[1].Value;
            app.Do("tap " + edit);     // the title bar's edit button, on the Married Life tab
            Assert.Equal("bdShortInput", app.Page);
            screen = app.Do("type EntName Kiran Das", "tap rbtnMale", "tap submit");
            // Switching to a male name must swap the husband text in and leave no wife text.
            Assert.Contains("husband", screen.ToLowerInvariant());
            Assert.DoesNotContain("wife", screen.ToLowerInvariant());
            // Going back to Summary, a tab shown before the edit, must show the new name.
            Assert.Contains("lblName: Kiran Das", Tab(app, "Summary"));   // a tab shown before the edit loads again
        }

        // PageNavigation's menu (which nothing starts) opens these forms: pushed here as its menu would.
        static string Open<T>(AppSession app) where T : Page, new()
        {
            // PushAsync is started on the app's loop without being awaited; the empty command then
            // reads the screen.
            app.Phone.Loop.Invoke(() => Application.Current.MainPage.Navigation.PushAsync(new T()));
            return app.Do("");
        }

        [Fact]
        public void NumerologyAndMatchFormsOfTheMenuWork()
        {
            var app = AppSession.LoggedIn();
            // This form submits with show and has its own empty-name toast.
            Open<Pages.numerology>(app);
            app.Do("type EntName ", "tap show");
            Assert.True(app.Toasted("Enter Name First"));
            var screen = app.Do("type EntName Meera Rao", "tap rbtnFeMale", "tap show");
            Assert.Contains("lblName: Meera Rao", screen);
            Assert.Contains("As a wife", Tab(app, "Married Life"));

            Open<Pages.match>(app);
            app.Do("type EntMName Ravi", "type EntFName Sita", "tap btnDateFemale");
            void Pick(string day)    // the day, month and year pickers open one after the other
            {
                // The day button is found by its row text, then FEB is tapped; the year row is
                // matched by its btn-number id.
                app.Do("tap " + Btn(app, "button: " + day), "tap FEB");
                app.Do("tap " + Btn(app, "button btn\\d+: 2006"));
            }
            Pick("31");
            // 2006 is not a leap year, so February has 28 days: 31 is rejected, and so would 29
            // be.
            Assert.Contains("Invalid Date", app.Do("tap Submit"));      // 31/2/2006: the day picker opens again
            // Ok dismisses the message; the day, month and year are then picked again with 28.
            app.Do("tap Ok");
            Pick("28");
            app.Do("tap Submit");
            Assert.DoesNotContain("Invalid Date", app.Screen);
            // Submitting stores the match entry as a JSON string in the app Properties under
            // "bdMM", with the female date split into day, month and year strings and the month
            // unpadded.
            var mm = (string)Application.Current.Properties["bdMM"];
            Assert.Contains("\"MName\":\"Ravi\"", mm);
            Assert.Contains("\"FName\":\"Sita\",\"FDate\":\"28\",\"FMonth\":\"2\",\"FYear\":\"2006\"", mm);
        }

        [Fact]
        public void DailyMonthlyAndYearlyNumerologyComeFromTheServer()
        {
            var app = AppSession.LoggedIn();
            // The form takes only a name; the date is the stored one.
            var screen = app.Do("tap lbldmpred", "type EntName Vikram", "tap submit");
            Assert.Equal("tabPrediction", app.Page);
            // The heading carries today's date in dd-MMM-yyyy form.
            Assert.Contains("for Vikram on " + DateTime.Today.ToString("dd-MMM-yyyy"), screen);
            Assert.Matches("lblnextdayres: .*\\S", screen);
            // The Monthly and Yearly tabs each load their own text naming the person.
            Assert.Contains("Vikram", Tab(app, "Monthly"));
            Assert.Contains("Vikram", Tab(app, "Yearly"));
        }

        [Fact]
        public void LoShuGridPlacesTheBirthDigitsAndListsTheMissingOnes()
        {
            var app = AppSession.LoggedIn();
            // The daily form is opened and submitted first, so a person with the 2000 date is
            // stored before the grid page opens.
            app.Do("tap lbldmpred");
            app.Phone.Wait(() => app.Screen.Contains("2000"));   // the popup takes the stored date once it is laid out
            app.Do("type EntName Vikram", "tap submit", "back");
            app.Do("tap lblLoshu");
            Assert.Equal("pgLoshuGrid", app.Page);
            app.Phone.Wait(() => app.Screen.Contains("Missing Numbers"));   // the grid fills once it is laid out
            var screen = app.Screen;
            // The digits of 01/01/2000 are 0,1,0,1,2,0,0,0; zeros have no cell, 1 appears twice
            // and fills its cell as 11, and 2 appears once.
            Assert.Contains("lbl1: 11", screen);                      // 01/01/2000: 1, 1, 2
            Assert.Contains("lbl2: 2", screen);
            // Only 1 and 2 are present, so every digit from 3 to 9 is missing.
            Assert.Contains("Missing Numbers 3,4,5,6,7,8,9", screen);
            // a new name redraws the grid with it and with the missing numbers
            app.Do("tap " + System.Text.RegularExpressions.Regex.Match(screen, @"\[(\d+)\] button: File: editicon").Groups[1].Value, "type EntName Ravi", "tap submit");
            // The date is unchanged, so the redrawn grid shows the same missing list.
            Assert.True(app.Phone.Wait(() => app.Screen.Contains("Missing Numbers 3,4,5,6,7,8,9")), app.Screen);
            // After the redraw the new name must appear in exactly two name labels.
            Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(app.Screen, "lblName: Ravi").Count);
        }

        [Fact]
        public void LoShuPartnerMatchNamesTheNumbersEachPartnerFulfils()
        {
            var app = AppSession.LoggedIn();
            app.Do("tap lblLoshumaching");
            // Waits until the stored person's year shows before typing over the names.
            app.Phone.Wait(() => app.Screen.Contains("2000"));   // the page fills in the stored person as it appears
            app.Do("type EntName Ravi", "type EntName1 Sita", "tap btnDate1");
            // The day, then the month, then the year are picked in the chained pickers.
            app.Do("tap " + Btn(app, "button: 25"), "tap JUN");          // Sita: 25/06/1987, picked day, month, year
            // Btn returns empty while no row reads 1987, so the previous button is tapped until
            // one does.
            while (Btn(app, "1987") == "")                                  // the year list starts near the current year
                app.Do("tap " + Btn(app, "button: File: previous.png"));
            app.Do("tap " + Btn(app, "1987"));
            // Picking the year closes the pickers back onto the match page.
            app.Phone.Wait(() => app.Page == "pgCompatibilityPArtner");
            app.Do("tap Show Report");
            app.Phone.Wait(() => app.Screen.Contains("Fulfilled by Partner Sita"));   // the grids fill once they are laid out
            var screen = app.Screen;
            Assert.Contains("Missing Numbers for 1st person Ravi: ", screen);
            // Sita's digits 2,5,0,6,1,9,8,7 cover 1,2,5,6,7,8,9 and leave only 3 and 4; the
            // newline shows that nothing follows them.
            Assert.Contains("Missing Numbers for 2nd person Sita: 3,4\n", screen);
            // Sita (25/06/1987) has the digits 5 to 9 that Ravi (01/01/2000) lacks
            Assert.Contains("Number Fulfilled by Partner Sita for Ravi : 5,6,7,8,9", screen);
        }

        [Fact]
        public void PartnerMatchByNameAndByDateMarksEachRowFromTheFriendlyNumbers()
        {
            var app = AppSession.LoggedIn();
            var screen = app.Do("tap lblpartner");
            // The page opens with a default name already scored against the typed-in vibration
            // number.
            Assert.Contains("lblvibrationno: 9", screen);           // Alex Morgan: 14 + 22 = 36 -> 9
            // Each typed name is scored by tapping row 3, and the result row shows the name, its
            // number and a mark against 9.
            screen = app.Do("type EntName Aa", "tap 3");            // A+A = 2: 9 is no friend, no foe of 2
            Assert.Contains("Aa | 2 | N", screen);
            screen = app.Do("type EntName Adam", "tap 3");          // 1+4+1+4 = 10 -> 1: 9 is friendly to 1
            Assert.Contains("Adam | 1 | ✔️", screen);
            screen = app.Do("type EntName Ramu", "tap 3");          // 2+1+4+6 = 13 -> 4: 9 is unfriendly to 4
            Assert.Contains("Ramu | 4 | ❌", screen);
            // Row 11 scores a typed date: its columns are the date, the birth number with its
            // mark, and the life path number with its mark.
            screen = app.Do("type EntDD 05", "type EntMM 01", "type EntYY 2000", "tap 11");
            // birth no 5 is friendly with 1 (birth no of 01); 0+5+0+1+2 = 8 is friendly with 4 (life path)
            Assert.Contains("05/01/2000 | 5 ✔️ | 8 ✔️", screen);
        }

        [Fact]
        public void PhoneHouseAndVehicleNumbersAreMatchedWithTheBirthAndLifePathNumbers()
        {
            var app = AppSession.LoggedIn();
            // columns: number, its digit total, then against the life path (4) and the birth number (1) of 01/01/2000
            var screen = app.Do("tap lblphone", "type entphno 9876543210", "tap 3");
            // 9+8+7+6+5+4+3+2+1+0 = 45, and 4+5 = 9.
            Assert.Contains("9876543210 | 9 | 9 ❌ | 9 ✔️", screen);    // 4 unfriendly to 9, 1 friendly
            app.Do("back");
            screen = app.Do("tap lblhouse", "type enthouseno 12", "tap 3");
            // 1+2 = 3, which is neither friend nor foe of the life path 4 and is friendly to the
            // birth number 1.
            Assert.Contains("12 | 3 | 3 N | 3 ✔️", screen);
            app.Do("back");
            screen = app.Do("tap lblveh", "type entcarno 4407", "tap 3");
            // 4+4+0+7 = 15, and 1+5 = 6, which is neutral to 4.
            Assert.Contains("4407 | 6 | 6 N | 6 ❌", screen);           // 1 unfriendly to 6
        }

        [Fact]
        public void MatchByNameTakesTheSyllablesOfBothNamesToTheServer()
        {
            var app = AppSession.LoggedIn();
            var screen = app.Do("tap lblchkcompatibility", "type ent1 Chetan");
            // Cuts the screen from the first list up to ent2, so only the syllable rows offered
            // for the first name are checked.
            var boys = screen.Substring(screen.IndexOf("listViewm:"), screen.IndexOf("ent2") - screen.IndexOf("listViewm:"));
            Assert.Contains("Che | Ari", boys);
            Assert.DoesNotContain("Chu |", boys);
            // Tapping the full row text selects that syllable.
            app.Do("tap Che | Ari | Ashvi");
            screen = app.Do("type ent2 Rohini");
            // Row 3 selects a syllable for the second name, and btngetResult asks for the match;
            // the result page appears later, so it is waited for.
            app.Do("tap 3", "tap btngetResult");
            Assert.True(app.Phone.Wait(() => app.Page == "tabpageMatchbyname"));
        }

        [Fact]
        public void NameSearchListsNamesForTheTypedLetters()
        {
            var app = AppSession.LoggedIn();
            // Tapping row 4 runs the search for the typed letters, and at least one numbered
            // result row must start with them.
            var screen = app.Do("tap lblNameSearch", "type entName Ra", "tap 4");
            Assert.Matches("\\[\\d+\\] Ra", screen);
        }
    
        [Fact]
        public void KundliMatchMakingShowsTheResultPagesForTheFirstPersonAndAPartner()
        {
            var app = AppSession.LoggedIn();
            // Submitting with no first person shows a prompt; the Ok below dismisses it.
            app.Do("tap lblmatch", "tap btnSubmit");
            Assert.Contains("Select First Person's Data", app.Screen);
            // btAddNew opens the person form for the first slot, and spOK saves it.
            app.Do("tap Ok", "tap btAddNew", "type entName Ravi", "type entDate 10", "type entMonth 5", "type entYear 1992",
                "type entHour 8", "type entminutes 15", "tap spOK", "tap btnSubmit");
            Assert.Contains("Select Second Person's Data", app.Screen);
            app.Do("tap Ok");
            // The second-person slots are CollectionView rows, so their New button is pressed
            // through TapInRow.
            TapInRow(app, "cvSecondPerson", 0, "New");
            app.Do("type entName Gita", "tap rbtnFemale", "type entDate 4", "type entMonth 9", "type entYear 1994", "tap spOK");
            TapInRow(app, "cvSecondPerson", 0, "New");   // the filled slot, chosen again, takes the new person in place of the old
            var screen = app.Do("type entName Sita", "tap rbtnFemale", "type entDate 3", "type entMonth 9", "type entYear 1994", "tap spOK");
            // The saved person shows with a zero-padded dd/MM/yyyy date.
            Assert.Contains("Sita  03/09/1994", screen);
            app.Do("tap btnSubmit");
            // Either result page may come up, so both are accepted.
            Assert.True(app.Phone.Wait(() => app.Page == "MatchMakingcarousel" || app.Page == "Matchmakingres1"), app.Screen);
            // The partner picker lists a single entry, Sita, so choosing the filled slot again
            // replaced Gita rather than adding a second person.
            Assert.Contains("pkrBd:  = Sita of 1 (Sita)", app.Screen);
        }

        [Fact]
        public void NaamkaranSuggestsNamesForTheLoadedChart()
        {
            // WithChart with no arguments loads a chart; back returns to the home page.
            var app = AppSession.WithChart();
            app.Do("back");
            var screen = app.Do("tap lblNamkaranvedic");
            Assert.Equal("pgNamkaranSuggest", app.Page);
            // The name-syllable label must be non-empty and at least one numbered suggestion row
            // must show.
            Assert.Matches("lblNaamakshar: .*\\S", screen);
            Assert.Matches("\\[\\d+\\] \\S", screen);
        }

        [Fact]
        public void NakshatraPhalTellsOfTheMoonsNakshatra()
        {
            var app = AppSession.WithChart();
            app.Do("back");
            var screen = app.Do("tap lblhoroPred");
            // The reading fills in after the page opens, so the test waits for lbl1 before looking
            // for pada.
            Assert.True(app.Phone.Wait(() => app.Screen.Contains("lbl1:")), app.Screen);
            Assert.Contains("pada", app.Screen);
        }
    }
}
