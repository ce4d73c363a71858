/*
 * Shows a list of festival timings for the date in the date picker and a chosen place. On the
 * first appearance with a network connection, OnAppearing picks a place and copies it into the
 * shared record bd. It takes a value handed over in the application properties if present,
 * otherwise a saved preference, otherwise a default. setData fills bd's date from the picker and
 * zeroes its time and war-time fields. It then posts bd as JSON in a background task and builds
 * one grid per top-level key of the three-level dictionary that comes back. The date picker, the
 * previous and next month buttons, and the generate button all lead into setData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using static Rg.Plugins.Popup.Extensions.PopupExtension;
using Plugin.Media.Abstractions;
using Plugin.Media;
using Plugin.Permissions.Abstractions;
using Plugin.Permissions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using birthData.Gen_Classes;
using System.Threading.Tasks;

namespace birthData.Pages.Muhurta
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PageHinduParv : ContentPage
    {
        /// <summary>
        /// Set once the place has been loaded, so later appearances, such as coming back from
        /// another page, keep the place already in bd instead of reading it again.
        /// </summary>
        bool appear = false;

        /// <summary>
        /// Shared between OnAppearing, which fills the place fields, and setData, which fills the
        /// date and time fields; it is serialized whole as the request body.
        /// </summary>
        Models.birthdata bd = new Models.birthdata();

        public PageHinduParv()
        {
            InitializeComponent();
            Title = clsLanguage.getLanguageString("Hindu Parv");

            clsGen.CurrentPage = "PageHinduParv";
        }

        protected override void OnAppearing()
        {
            // Returning here skips both base.OnAppearing and setting appear, so the place is read
            // on a later appearance once a connection exists.
            if (!clsGen.NetConnected)
            {
                DisplayAlert(clsGen.appname, "Internet Required", "Ok");
                return;
            }
            base.OnAppearing();
            if (!appear)
            {

                Models.placeList placelist;

                // HoraPlace is removed once read, so it applies only once; TransitPlace stays in
                // preferences as a JSON string and is reused each time.
                if (Application.Current.Properties.ContainsKey("HoraPlace"))
                {
                    placelist = (Models.placeList)Application.Current.Properties["HoraPlace"];
                    Application.Current.Properties.Remove("HoraPlace");
                }              
                else if (Preferences.ContainsKey("TransitPlace"))
                    placelist = JsonConvert.DeserializeObject<Models.placeList>(Preferences.Get("TransitPlace", ""));
                else
                    placelist = clsGen.GetDefaultPlace();

                // Each coordinate is stored as its value followed by its sign in a single field.
                bd.Lattitude = placelist.latitude + placelist.latsign;
                bd.Longitude = placelist.longitude + placelist.longsign;
                bd.Place = placelist.placename;
                bd.Country = placelist.country;
                bd.TimeZone = placelist.Timezone;
                bd.City = placelist.cityname;
                bd.WartimeSign = placelist.wtSign;
                bd.WarTimeHour = placelist.wtHour;
                bd.WarTimeMin = placelist.wtMinute;
                btnSearchPlace.Text = bd.Place + "," + bd.City + "," + bd.Country;
                appear = true;
            }
        }

        /// <summary>
        /// Declared async void, so callers cannot await it, and an exception thrown outside the try
        /// block would not reach them.
        /// </summary>
        public async void setData()
        {
            // Cleared before the request, so old results disappear even if the request fails.
            slResult.Children.Clear();
            bd.Date = datePick.Date.Day.ToString();
            bd.Month = datePick.Date.Month.ToString();
            bd.Year = datePick.Date.Year.ToString();
            bd.Hour = "0";
            bd.Minutes = "0";
            bd.Seconds = "0";
            // The war-time values copied from the place in OnAppearing are overwritten here before
            // every request.
            bd.WartimeSign = "+";
            bd.WarTimeHour = "0";
            bd.WarTimeMin = "0";
            bd.ayanmasa = Models.clsAppSettings.Ayanamsha;

            // Starts empty, so the rendering loop in finally draws nothing when the request fails.
            Dictionary<string, Dictionary<string, Dictionary<string, DateTime>>> hinduparv =
                            new Dictionary<string, Dictionary<string, Dictionary<string, DateTime>>>();
            try
            {
                activityIndicator.IsRunning = true;
                // The request runs off the UI thread; the code after the await resumes on the UI
                // context, where the views are built.
                await Task.Run(() =>
                {
                    string str = JsonConvert.SerializeObject(bd);
                    string json = clsApi.PostApijson("Muhurta/hinduparv?lang=" + ((int)Models.clsAppSettings.DefaultLanguage).ToString(), str, "http://astro.example/");
                    // Only a first status element of "1" counts as success; anything else throws,
                    // so the catch block shows the alert.
                    if (clsApi.chkErrstatus(json)[0] == "1")
                        hinduparv = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, Dictionary<string, DateTime>>>>(json);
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
                // Rendering sits in finally so the activity indicator is stopped on both success
                // and failure.
                for (int i = 0; i < hinduparv.Count; i++)
                {
                    var val = hinduparv.ElementAt(i).Value;

                    // The top-level key is shown as a bold centred heading between two thin
                    // horizontal rules.
                    BoxView line1 = new BoxView()
                    {
                        HeightRequest = 1,
                        BackgroundColor = (Color)new ColorTypeConverter().ConvertFromInvariantString("#0068eb"),
                        VerticalOptions = LayoutOptions.Start
                    };

                    BoxView line12 = new BoxView()
                    {
                        HeightRequest = 1,
                        BackgroundColor = (Color)new ColorTypeConverter().ConvertFromInvariantString("#0068eb"),
                        VerticalOptions = LayoutOptions.End
                    };

                    Label lblhdr = new Label { Text = hinduparv.ElementAt(i).Key, FontSize = 18, TextColor = Color.Black, FontAttributes = FontAttributes.Bold, HorizontalOptions = LayoutOptions.Center }; // create the label
                    StackLayout sl1 = new StackLayout();
                    sl1.Children.Add(line1);
                    sl1.Children.Add(lblhdr);
                    sl1.Children.Add(line12);


                    // Two-column grid layout. The first row holds the heading block across both
                    // columns. Each second-level key adds a spanning subheading row. Each
                    // third-level entry adds a row with its key in column 0 and its time in column
                    // 1.
                    Grid Grid = new Grid
                    {
                        ColumnDefinitions =
                                {
                                     new ColumnDefinition(),
                                     new ColumnDefinition()
                                }
                    };
                    Grid.Margin = new Thickness(10, 0, 0, 0);
                    Grid.RowDefinitions.Add(new RowDefinition());



                    // Every child is placed at Count - 1 right after a row is added, so it lands
                    // in the row just appended.
                    Grid.SetRow(sl1, Grid.RowDefinitions.Count - 1);
                    Grid.SetColumnSpan(sl1, 2);
                    Grid.Children.Add(sl1);

                    for (int j = 0; j < val.Count; j++)
                    {
                        var val2 = val.ElementAt(j).Value;

                        Label lblhdr1 = new Label { Text = hinduparv.ElementAt(i).Value.ElementAt(j).Key, FontSize = 15, TextColor = (Color)new ColorTypeConverter().ConvertFromInvariantString("#0068eb"), HorizontalOptions = LayoutOptions.Center }; // create the label
                        Grid.RowDefinitions.Add(new RowDefinition());
                        Grid.SetRow(lblhdr1, Grid.RowDefinitions.Count - 1);
                        Grid.SetColumnSpan(lblhdr1, 2);
                        Grid.Children.Add(lblhdr1);

                        for (int k = 0; k < val2.Count; k++)
                        {
                            var hourstart = val2.ElementAt(k);

                            Label lblhourstart = new Label
                            {
                                Text = hourstart.Key + ":",
                                FontSize = 16,
                                HeightRequest = 25
                            };

                            var time = hourstart.Value;
                            Label lblhourstartTime = new Label
                            {
                                FontSize = 18,
                                HeightRequest = 25,
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                VerticalTextAlignment = TextAlignment.Center,
                                TextColor = Color.Black
                            };

                            // Only the second entry is compared with the first. If its date
                            // differs, the day and the translated month abbreviation are put
                            // before the time: a start at 23:30 on the 5th and an end at 01:10 on
                            // the 6th shows the end as "06," plus the month plus " 01:10:00 AM".
                            // Entries after the second always show the time only.
                            if ((k == 1) && (time.Date != val2.ElementAt(k - 1).Value.Date))
                                lblhourstartTime.Text = time.ToString("dd,") + clsLanguage.getLanguageString(time.ToString("MMM")) + time.ToString(" hh:mm:ss tt");
                            else
                                lblhourstartTime.Text = time.ToString("hh:mm:ss tt");

                            Grid.RowDefinitions.Add(new RowDefinition());
                            Grid.SetRow(lblhourstart, Grid.RowDefinitions.Count - 1);
                            Grid.SetColumn(lblhourstart, 0);
                            Grid.Children.Add(lblhourstart);
                            
                            Grid.SetRow(lblhourstartTime, Grid.RowDefinitions.Count - 1);
                            Grid.SetColumn(lblhourstartTime, 1);
                            Grid.Children.Add(lblhourstartTime);
                        }
                    }
                    slResult.Children.Add(Grid);
                }
                // Reached after the rows are added, so the spinner stays on while the grids are
                // built.
                activityIndicator.IsRunning = false;
            }
        }

        private void datePick_DateSelected(object sender, DateChangedEventArgs e)
        {
            setData();
        }

        private void btnPrevious_Clicked(object sender, EventArgs e)
        {
            // AddMonths clamps to the last valid day, so 31 March becomes 28 or 29 February.
            // Changing Date raises DateSelected, which calls setData.
            datePick.Date = datePick.Date.AddMonths(-1);
        }

        private void btnNext_Clicked(object sender, EventArgs e)
        {
            // Moves the date forward one month with the same clamping; the change also reaches
            // setData through DateSelected.
            datePick.Date = datePick.Date.AddMonths(1);
        }

        private void imgHome_Tapped(object sender, EventArgs e)
        {
            // Returns to the root page of the navigation stack, dropping any pages pushed above
            // it.
            Navigation.PopToRootAsync();
        }

        private void btnSearchPlace_Clicked(object sender, EventArgs e)
        {
            var spPage = new searchplace();
            // Opens the place search page with SavingType set to 3.
            spPage.SavingType = 3;
            Navigation.PushAsync(spPage);
        }

        private void btngenerate_Clicked(object sender, EventArgs e)
        {
            // Runs the request again for the current date, which picking the same date again would
            // not do because DateSelected fires only when the date changes.
            setData();
        }
    }
}
