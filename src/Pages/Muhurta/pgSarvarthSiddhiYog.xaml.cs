/*
 * Fetches Sarvartha Siddhi periods from a web API for a chosen date and place and shows them in a
 * two-column grid. OnAppearing picks a place and copies its coordinates, zone and names into the
 * shared bd object. setData adds the picked date at midnight, posts bd as JSON on a background
 * thread, and rebuilds the grid from the returned list of name-to-time dictionaries. Choosing a
 * date, the Previous and Next month buttons and the Show Yog button all lead to setData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Newtonsoft.Json;
using birthData.Interfaces;
using birthData.Models;
using birthData.Gen_Classes;

namespace birthData.Pages.Muhurta
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgSarvarthSiddhiYog : ContentPage
    {
        bool appear;
        /// <summary>
        /// Request object shared by OnAppearing, which fills the place fields, and setData, which
        /// fills the date fields and serializes it.
        /// </summary>
        birthdata bd = new birthdata();
        public pgSarvarthSiddhiYog()
        {
            InitializeComponent();
            Title = clsLanguage.getLanguageString("Sarvartha Siddhi");
            clsGen.CurrentPage = "pgSarvarthSiddhiYog";
        }
        protected override void OnAppearing()
        {
            // Returns before base.OnAppearing, so when offline the button texts and place are not
            // set.
            if (!clsGen.NetConnected)
            {
                DisplayAlert(clsGen.appname, "Internet Required", "Ok");
                return;
            }
            base.OnAppearing();
            btnGenerate.Text = clsLanguage.getLanguageString("Show Yog");
            btnPrevious.Text = clsLanguage.getLanguageString("Previous");
            btnNext.Text = clsLanguage.getLanguageString("Next");
            placeList pl;
            // The HoraPlace entry is removed once read, so it applies to one appearance only;
            // later appearances fall back to the saved TransitPlace JSON, then to the default
            // place.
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
            
            // Each coordinate is stored as its number text with the sign text appended.
            bd.Lattitude = pl.latitude + pl.latsign;
            bd.Longitude = pl.longitude + pl.longsign;
            bd.Place = pl.placename;
            bd.Country = pl.country;
            bd.TimeZone = pl.Timezone;
            bd.City = pl.cityname;
            bd.WartimeSign = pl.wtSign;
            bd.WarTimeHour = pl.wtHour;
            bd.WarTimeMin = pl.wtMinute;
            // This text is rebuilt on every appearance, so it also picks up a new place after
            // returning from the search page.
            btnSearchPlace.Text = bd.Place + "," + bd.City + "," + bd.Country;
        }
        public async void setData()
        {
            grid.Children.Clear();
            grid.RowDefinitions.Clear();
            // Input is disabled for the whole request and re-enabled in the finally block.
            spMain.IsEnabled = false;
            bd.Date = datePick.Date.Day.ToString();
            bd.Month = datePick.Date.Month.ToString();
            bd.Year = datePick.Date.Year.ToString();            
            // Time is fixed at midnight and the war-time values from OnAppearing are overwritten
            // with zero before serializing.
            bd.Hour = "0";
            bd.Minutes = "0";
            bd.Seconds = "0";
            bd.WartimeSign = "+";
            bd.WarTimeHour = "0";
            bd.WarTimeMin = "0";
            bd.ayanmasa = clsAppSettings.Ayanamsha;
            string str = JsonConvert.SerializeObject(bd);
            // Starts empty so that, if the request fails, the finally block draws no rows and only
            // clears the loader.
            List<Dictionary<string, DateTime>> sarvarthsiddhi = new List<Dictionary<string, DateTime>>();
            try
            {
                DependencyService.Get<IActivityIndicator>().ShowLoadingPage("Loading...");
                await Task.Run(() =>
                {
                    string str1 = clsApi.PostApijson("Muhurta/sarvarthasiddhi" + "?lang=" + ((int)clsAppSettings.DefaultLanguage).ToString(), str, "http://astro.example/");
                    // The first element of chkErrstatus equal to "1" means success; anything else
                    // throws so the catch shows the alert.
                    if (clsApi.chkErrstatus(str1)[0] == "1")
                    {
                        sarvarthsiddhi = JsonConvert.DeserializeObject<List<Dictionary<string, DateTime>>>(str1);
                    }
                    else
                        throw new InvalidOperationException();
                });
            }
            catch
            {
                DisplayAlert(clsGen.appname, "Unable to load data. Please try again.", "Ok");
            }
            finally
            {
                // Runs on success and failure alike; each dictionary becomes one header row
                // followed by one row per entry.
                for (int i = 0; i < sarvarthsiddhi.Count; i++)
                {
                    var item = sarvarthsiddhi[i];
                    Label l = new Label();
                    l.FontSize = 18;
                    l.TextColor = Color.FromHex("#0068eb");
                    l.HorizontalOptions = LayoutOptions.Center;
                    // The header shows the date and weekday of the dictionary's first value.
                    l.Text = clsLanguage.getDateofBirthString(sarvarthsiddhi[i].ElementAt(0).Value, true) + " " + clsLanguage.getDayOfWeekNameString(sarvarthsiddhi[i].ElementAt(0).Value);
                    grid.RowDefinitions.Add(new RowDefinition());
                    Grid.SetRow(l, grid.RowDefinitions.Count - 1);
                    Grid.SetColumnSpan(l, 2);
                    grid.Children.Add(l);
                    for (int j = 0; j < item.Count; j++)
                    {
                        Label lblname = new Label();
                        lblname.FontSize = 16;
                        lblname.HeightRequest = 25;
                        var dtt = item.ElementAt(j).Value;
                        lblname.Text = item.ElementAt(j).Key + ":";
                        Label lblDate = new Label();
                        lblDate.FontSize = 18;
                        lblDate.HeightRequest = 25;
                        lblDate.HorizontalOptions = LayoutOptions.FillAndExpand;
                        lblDate.VerticalTextAlignment = TextAlignment.Center;
                        lblDate.TextColor = Color.Black;
                        lblDate.Text = dtt.ToString("hh:mm:ss tt");
                        // Only the second entry is compared with the first. If it falls on another
                        // calendar day, month and day are added: a start at 11:10 PM on the 5th
                        // and an end at 4:30 AM on the 6th shows the end as month name, then "06
                        // 04:30:00 AM".
                        if (j == 1)
                        {
                            if (dtt.Date != item.ElementAt(j - 1).Value.Date)
                            {
                                lblDate.Text = clsLanguage.getMonthNameString(dtt) + ", " + dtt.ToString("dd  hh:mm:ss tt");
                            }
                            else
                                lblDate.Text = dtt.ToString("hh:mm:ss tt");
                        }
                        else
                            lblDate.Text = dtt.ToString("hh:mm:ss tt");
                        // A new row is added per entry, holding the name in column 0 and the time
                        // in column 1.
                        grid.RowDefinitions.Add(new RowDefinition());
                        Grid.SetRow(lblname, grid.RowDefinitions.Count - 1);
                        Grid.SetColumn(lblname, 0);
                        grid.Children.Add(lblname);
                        Grid.SetRow(lblDate, grid.RowDefinitions.Count - 1);
                        Grid.SetColumn(lblDate, 1);
                        grid.Children.Add(lblDate);
                    }
                }
                // Runs after the rows are built, whether or not the request succeeded.
                spMain.IsEnabled = true;
                DependencyService.Get<IActivityIndicator>().HideLoadingPage();
            }
        }
        private void datePick_DateSelected(object sender, DateChangedEventArgs e)
        {
            setData();
        }
        private void btnPrevious_Clicked(object sender, EventArgs e)
        {
            // Setting Date raises DateSelected, which reloads the data for the new month.
            datePick.Date = datePick.Date.AddMonths(-1);
        }
        private void btnNext_Clicked(object sender, EventArgs e)
        {
            // Like btnPrevious, the date change raises DateSelected and reloads.
            datePick.Date = datePick.Date.AddMonths(1);
        }
        private void btnSearchPlace_Clicked(object sender, EventArgs e)
        {
            searchplace sp = new searchplace();
            sp.SavingType = 3;
            // OnAppearing runs again when this page is shown after the pushed page closes,
            // re-reading the place.
            Navigation.PushAsync(sp);
        }
        private void imgHome_Tapped(object sender, EventArgs e)
        {
            Navigation.PopToRootAsync();
        }

        private void btnGenerate_Clicked(object sender, EventArgs e)
        {
            setData();
        }
    }
}
