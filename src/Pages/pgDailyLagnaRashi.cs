/*
 * Builds a daily lagna table for a chosen place and span of months: one row per day, a date
 * column, and twelve time columns headed by rashi names. The constructor fills the year and month
 * pickers, and OnAppearing resolves the place into bd before any search can run. The search button
 * calls getResult, which sends the date span and bd to a calculation server. The returned list
 * goes to setResult, which lays out the grid through AddHeadign and setLabel. All three share a
 * single row counter, passed by ref so that each call continues on the row where the last one
 * stopped.
 */
using birthData.AstroClasses;
using birthData.Gen_Classes;
using birthData.Interfaces;
using birthData.Models;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgDailyLagnaRashi : ContentPage
    {
        /// <summary>
        /// Rashi names in the order used by AddHeadign, which indexes them from 0 to 11.
        /// </summary>
        string[] arrrashi;
        /// <summary>
        /// Place and timezone data filled in by OnAppearing and sent as the request body on each
        /// search.
        /// </summary>
        birthdata bd = new Models.birthdata();
        /// <summary>
        /// Captured once, when the page is built, to set the initial year and month in the pickers.
        /// </summary>
        DateTime now = DateTime.Now;
        double fontsize = 16;
        public pgDailyLagnaRashi()
        {
            InitializeComponent();
            Title = clsLanguage.getLanguageString("Daily Lagna");
            clsGen.CurrentPage = "pgDailyLagnaRashi";
            arrrashi = clsAstroCalc.getRashiNames();
            lblheading.Text = clsLanguage.getLanguageString("Daily Lagna");
            // Offers 100 years: for 2024 the list runs from 1974 to 2073, since the upper bound is
            // exclusive.
            for (int i = now.Year - 50; i < now.Year + 50; i++)
            {

                pktYear.Items.Add(i.ToString());
            }
            pktYear.SelectedItem = now.Year.ToString();

            // Index 0 of this picker means a span of one month; getResult adds 1 to the index.
            pktmonths.SelectedIndex = 0;

            pktmonth.SelectedIndex = now.Month - 1;

        }
        protected override void OnAppearing()
        {
            placeList pl;
            // A place stored under "HoraPlace" is used once and then removed, so a later
            // appearance falls back to the saved transit place or the default.
            if (Application.Current.Properties.ContainsKey("HoraPlace"))
            {
                pl = (placeList)Application.Current.Properties["HoraPlace"];
                Application.Current.Properties.Remove("HoraPlace");
            }
            else if (Preferences.ContainsKey("TransitPlace"))
            {
                pl = JsonConvert.DeserializeObject<placeList>(Preferences.Get("TransitPlace", ""));
            }
            else
                pl = clsGen.GetDefaultPlace();
            // Latitude and longitude are built by joining the value with its sign through +, so
            // the result depends on the types of those fields.
            bd.Lattitude = pl.latitude + pl.latsign; ;
            bd.Longitude = pl.longitude + pl.longsign;
            bd.Place = pl.placename;
            bd.Country = pl.country;
            bd.TimeZone = pl.Timezone;
            bd.City = pl.cityname;
            bd.WartimeSign = pl.wtSign;
            bd.WarTimeHour = pl.wtHour;
            bd.WarTimeMin = pl.wtMinute;
            btnSearchPlace.Text = bd.Place + "," + bd.City + "," + bd.Country;
        }
        private async void btnSearch_Clicked(object sender, EventArgs e)
        {
            DependencyService.Get<IActivityIndicator>().ShowLoadingPage("Loading...");
            // The short delay lets the loading overlay draw before getResult blocks the UI thread
            // with a synchronous server call.
            await System.Threading.Tasks.Task.Delay(50);
            getResult();
            DependencyService.Get<IActivityIndicator>().HideLoadingPage();
        }
        private void getResult()
        {
            string[] data = new string[6];

            int Month = pktmonth.SelectedIndex + 1;
            DateTime dt1 = new DateTime(Convert.ToInt32(pktYear.SelectedItem.ToString()), (Month), 1);
            // The end date is the last day of the span. With March 2024 and index 0 it is 31
            // March. With index 2 it is 31 May.
            DateTime dt2 = dt1.AddMonths(pktmonths.SelectedIndex + 1).AddDays(-1);
            int startMonth = dt1.Month;
            int endMonth = dt2.Month;
            data[0] = dt1.Day.ToString();
            data[1] = dt1.Month.ToString();
            data[2] = dt1.Year.ToString();
            data[3] = dt2.Day.ToString();
            data[4] = dt2.Month.ToString();
            data[5] = dt2.Year.ToString();
            // The six strings are start day, month and year, then end day, month and year, sent as
            // a JSON array in the query string.
            string qparam = JsonConvert.SerializeObject(data);
            string result = clsApi.PostApijson("Horo/getDailyLagnaRashi?date=" + qparam, JsonConvert.SerializeObject(bd), "http://calc-server.example/");

            try
            {
                // A null result fails at lst.Count in setResult, and an empty list fails at
                // lst[0]. Both land in the catch below, as does a parse error.
                List<clsDailyPanchang> lst = JsonConvert.DeserializeObject<List<clsDailyPanchang>>(result);
                // The value 1 only makes the month-change check in setResult active. The selected
                // month becomes the first title.
                setResult(lst, 1, Month);
            }
            catch (Exception)
            {
                gridLagnaVeiw.Children.Clear();
                DisplayAlert(Title, "No data found", "OK");
            }

        }
        private void setResult(List<clsDailyPanchang> lst, int Month, int startingmonth)
        {
            gridLagnaVeiw.Children.Clear();

            // Each day takes 12 consecutive entries, so n is the day count. Entries left over when
            // Count is not a multiple of 12 are not shown.
            int first = 0, row = 0, n = lst.Count / 12;
            // Holds the month number of the current block, not a year. A change in monthno starts
            // a new month section.
            var Year = lst[0].monthno;
            var Year1 = Year;
            gridLagnaVeiw.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });

            row++;
            // The modulo wraps past December: startingmonth 13 gives January. English uses
            // invariant month names, and other languages index the Hindi array from 0.
            string monthnameloc = clsAppSettings.DefaultLanguage == language.English ? System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat.GetMonthName((startingmonth - 1) % 12 + 1) : clsLanguage.monthnameHindi[(startingmonth - 1) % 12];

            Label cllMonth = new Label
            {
                Text = monthnameloc,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.Start,
                Margin = new Thickness(0, -10, 0, 0),
            };
            Grid.SetColumnSpan(cllMonth, 13);
            setLabel(cllMonth, ref row);

            AddHeadign(lst[0].rashi, ref row);
            for (int i = 0; i < n; i++)
            {
                Year1 = lst[first].monthno;
                // When the month changes, one row is skipped as a gap. The title then advances,
                // and a new heading is built from that day's first rashi.
                if (Month > 0 && Year != Year1)
                {
                    row++;
                    Year = Year1;

                    startingmonth++;
                    monthnameloc = clsAppSettings.DefaultLanguage == language.English ? System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat.GetMonthName((startingmonth - 1) % 12 + 1) : clsLanguage.monthnameHindi[(startingmonth - 1) % 12];
                    Label cllMonth1 = new Label
                    {
                        Text = monthnameloc,
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        HorizontalTextAlignment = TextAlignment.Center,
                        VerticalOptions = LayoutOptions.Start,
                        Margin = new Thickness(0, -10, 0, 0),
                    };
                    Grid.SetColumnSpan(cllMonth1, 13);
                    setLabel(cllMonth1, ref row);
                    AddHeadign(lst[first].rashi, ref row);
                }
                Label cll = new Label
                {

                    Text = lst[first].dt.ToString("dd-MM-yy"),
                    LineBreakMode = LineBreakMode.NoWrap,
                    Margin = new Thickness(5, -5, 0, 0),
                };
                // The date label does not advance the row, so the twelve time labels that follow
                // share its row.
                setLabel(cll, ref row, 0, false);
                for (int j = 1; j <= 12; j++)
                {

                    clsDailyPanchang dp = lst[first];
                    Label cllp = new Label
                    {

                        Text = Convert.ToDateTime(dp.dt).ToString("HH:mm"),
                        WidthRequest = 50,
                        LineBreakMode = LineBreakMode.NoWrap,
                        Margin = new Thickness(0, -5, 0, 0),
                    };
                    // Only the twelfth time label moves the shared row counter to the next day.
                    if (j < 12)
                    {
                        setLabel(cllp, ref row, j, false);
                    }
                    else
                    {
                        setLabel(cllp, ref row, j, true);
                    }
                    first++;

                }
            }
        }
        void btnSearchPlace_Clicked(System.Object sender, System.EventArgs e)
        {
            searchplace sp = new searchplace();
            sp.SavingType = 3;
            Navigation.PushAsync(sp);
        }
        /// <summary>
        /// Column is set only when col is 0 or more; the default of -1 keeps the label's existing
        /// column. Every call also adds a 1-unit black divider across all 13 columns at the bottom
        /// of the same row.
        /// </summary>
        private void setLabel(Label lbl, ref int row, int col = -1, bool incrementRow = true)
        {
            if (col >= 0)
            {
                Grid.SetColumn(lbl, col);
            }
            Grid.SetRow(lbl, row);
            lbl.FontSize = fontsize;
            Thickness t = lbl.Margin;
            // Replaces only the bottom margin, keeping the left, top and right values set by the
            // caller.
            lbl.Margin = new Thickness(t.Left, t.Top, t.Right, 5);
            gridLagnaVeiw.Children.Add(lbl);
            BoxView rowDivider = new BoxView
            {
                BackgroundColor = Color.Black,
                HeightRequest = 1,
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.FillAndExpand,
            };
            Grid.SetRow(rowDivider, row);
            Grid.SetColumnSpan(rowDivider, 13);
            gridLagnaVeiw.Children.Add(rowDivider);
            if (incrementRow)
                row++;
        }
        private void AddHeadign(int rashino, ref int row)
        {

            // Turns a 1-based rashi number into an array index. The headings then start at that
            // rashi and wrap: for 5, the columns show indices 4 to 11, then 0 to 3.
            rashino--;
            Label cll1 = new Label
            {

                Text = "Date",
                Margin = new Thickness(5, -7, 0, 0),
            };
            Grid.SetColumn(cll1, 0);
            setLabel(cll1, ref row, 0, false);
            for (int k = 1; k <= 12; k++)
            {
                if (rashino >= 12)
                {
                    rashino -= 12;
                }
                Label cll = new Label
                {

                    Text = arrrashi[rashino],
                    Margin = new Thickness(5, -7, 0, 0),
                };
                setLabel(cll, ref row, k, false);
                rashino++;
            }
            // Moves past the heading row, since every label in it was placed without advancing the
            // row.
            row = row + 1;
        }
        private void imgHome_Tapped(object sender, EventArgs e)
        {
            // Replacing MainPage discards the current navigation stack instead of pushing onto it.
            Application.Current.MainPage = new NavigationPage(new HomePage());
        }
    }
}
