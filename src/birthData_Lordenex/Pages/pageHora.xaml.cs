/*
 * Shows the horas of one date at one place. OnAppearing loads the place into bd each time the page
 * appears. setData, run from the Show button, fills the date and a midnight time into bd, posts it
 * to the hora service off the UI thread, and lays out the reply as day and night label grids, or
 * shows the no-result label. The place button opens searchplace, whose choice comes back through
 * the application properties on the next OnAppearing.
 */
using birthData;
using birthData.AstroClasses;
using birthData.Gen_Classes;
using birthData.Models;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData_Lordenex.Pages
{
    /// <summary>
    /// The day and night horas (panchang/hora) of a chosen date at a chosen place; the place comes
    /// from searchplace with SavingType 3 ("HoraPlace"), else the transit place, else the default.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pageHora : ContentPage
    {
        /// <summary>
        /// One birthdata object is reused across appearances and Show taps; each time, only the
        /// fields set below are overwritten.
        /// </summary>
        birthdata bd = new birthdata();

        public pageHora()
        {
            InitializeComponent();
            Title = clsLanguage.getLanguageString("Hora");
            clsGen.CurrentPage = "pageHora";
        }

        /// <summary>
        /// The labels are refreshed each time in the current language, and the place is chosen
        /// again each time.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            btnShow.Text = clsLanguage.getLanguageString("Show");
            lblDayHora.Text = clsLanguage.getLanguageString("Day Hora");
            lblNightHora.Text = clsLanguage.getLanguageString("Night Hora");
            lblNoResult.Text = clsLanguage.getLanguageString("No Result Found");

            placeList pl;
            if (Application.Current.Properties.ContainsKey("HoraPlace"))
            {
                pl = (placeList)Application.Current.Properties["HoraPlace"];
                // Removed once read, so a place picked in searchplace applies to this one
                // appearance, and later appearances fall back to the transit or default place.
                Application.Current.Properties.Remove("HoraPlace");
            }
            else if (Preferences.ContainsKey("TransitPlace"))
            {
                pl = JsonConvert.DeserializeObject<placeList>(Preferences.Get("TransitPlace", ""));
            }
            else
            {
                pl = clsGen.GetDefaultPlace();
            }
            // The sign letter is appended to the number, so a latitude of "28.40" and sign "N"
            // give "28.40N".
            bd.Lattitude = pl.latitude + pl.latsign;
            bd.Longitude = pl.longitude + pl.longsign;
            bd.Place = pl.placename;
            bd.Country = pl.country;
            bd.TimeZone = pl.Timezone;
            bd.City = pl.cityname;
            btnSearchPlace.Text = bd.Place + "," + bd.City + "," + bd.Country;
        }

        /// <summary>
        /// Does nothing without a connection. The grids are emptied first, so a repeated Show does
        /// not append to earlier rows.
        /// </summary>
        public async void setData()
        {
            if (!clsGen.NetConnected)
            {
                await DisplayAlert(clsGen.appname, "Internet Required", "Ok");
                return;
            }
            gridDay.Children.Clear();
            gridDay.RowDefinitions.Clear();
            gridNight.Children.Clear();
            gridNight.RowDefinitions.Clear();
            bd.Date = datePick.Date.Day.ToString();
            bd.Month = datePick.Date.Month.ToString();
            bd.Year = datePick.Date.Year.ToString();
            // The time is fixed at midnight with no war-time correction, so only the picked date
            // and the place vary the request.
            bd.Hour = "0";
            bd.Minutes = "0";
            bd.Seconds = "0";
            bd.WartimeSign = "+";
            bd.WarTimeHour = "0";
            bd.WarTimeMin = "0";
            bd.ayanmasa = clsAppSettings.Ayanamsha;
            string[,] hora = null;
            try
            {
                DependencyService.Get<birthData.Interfaces.IActivityIndicator>().ShowLoadingPage("Loading...");
                await Task.Run(() =>
                {
                    // The request runs inside Task.Run, off the UI thread, and the language code
                    // is passed as the integer value of DefaultLanguage.
                    string response = clsApi.PostApijson(clsURLs.hora + "?lang=" + ((int)clsAppSettings.DefaultLanguage).ToString(), JsonConvert.SerializeObject(bd));
                    // hora stays null when the status check fails or the call throws, and the
                    // finally block then shows the no-result label.
                    if (clsApi.chkErrstatus(response)[0] == "1")
                    {
                        hora = JsonConvert.DeserializeObject<string[,]>(response);
                    }
                });
            }
            catch
            {
            }
            finally
            {
                // Rows 1-12 are the day horas and 13-24 the night horas: the planet's index and the start time.
                bool found = hora != null && hora.GetLength(0) > 24;
                // Row 0 is skipped. Rows 1 to 12 go to the day grid and 13 to 24 to the night
                // grid.
                if (found)
                {
                    string[] names = clsAstroCalc.getPlanetNames();
                    for (int j = 1; j <= 24; j++)
                    {
                        // Column 0 is an index into getPlanetNames, whose name is translated;
                        // column 1 is shown as it was received.
                        addRow(j <= 12 ? gridDay : gridNight, clsLanguage.getLanguageString(names[Convert.ToInt32(hora[j, 0])]), hora[j, 1]);
                    }
                }
                spHora.IsVisible = found;
                lblNoResult.IsVisible = !found;
                // Runs in the finally block, so the loading page is hidden after both success and
                // failure.
                DependencyService.Get<birthData.Interfaces.IActivityIndicator>().HideLoadingPage();
            }
        }

        /// <summary>
        /// Appends a row and puts the planet label in column 0 and the time label in column 1, both
        /// at the index of the row just added.
        /// </summary>
        void addRow(Grid grid, string planet, string time)
        {
            grid.RowDefinitions.Add(new RowDefinition());
            Label lbl = new Label { Text = planet, FontSize = 16 };
            Label lbl1 = new Label { Text = time, FontSize = 16, TextColor = Color.Black };
            Grid.SetRow(lbl, grid.RowDefinitions.Count - 1);
            Grid.SetColumn(lbl, 0);
            grid.Children.Add(lbl);
            Grid.SetRow(lbl1, grid.RowDefinitions.Count - 1);
            Grid.SetColumn(lbl1, 1);
            grid.Children.Add(lbl1);
        }

        private void btnSearchPlace_Clicked(object sender, EventArgs e)
        {
            birthData.Pages.searchplace sp = new birthData.Pages.searchplace();
            // SavingType 3 makes searchplace hand the chosen place back under "HoraPlace", which
            // OnAppearing reads when this page shows again.
            sp.SavingType = 3;
            Navigation.PushAsync(sp);
        }

        private void btnShow_Clicked(object sender, EventArgs e)
        {
            // setData is async void, so this handler returns at its first await while the request
            // is still running.
            setData();
        }

        private void imgHome_Tapped(object sender, EventArgs e)
        {
            // Leaves the page by returning to the root of the navigation stack.
            Navigation.PopToRootAsync();
        }
    }
}
