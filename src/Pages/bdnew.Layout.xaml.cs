/*
 * Builds the whole bdnew page in code. A title bar carries a home tap. The grid's first child
 * stacks the rows for name, date and time, place, coordinates, options and the recent list. Six
 * hidden picker overlays and an activity indicator sit in the same grid cell above the form.
 */
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace birthData.Pages
{
    public partial class bdnew : ContentPage
    {
        Grid maingrid;
        birthData.Render.RenderEntry entName, entLatt1, entLatt2, entLongt1, entLong2, entZone1, entZone2;
        RadioButton rbtnMale, rbtnFemale;
        Label lblMale, lblFemale, lblDate, lblMonth, lblYear, lblHour, lblMinutes, lblSeconds, lblLatt, lblLong, lblZone, lblLang, lblNew, lblOpen, lblSave, lblRecentBirthdata;
        Button btnDate, btnMonth, btnyear, btnHour, btnMinutes, btnSeconds, btnSearchPlace;
        Picker pkrLattSign, pkrLongSign, pkrzonesign, pkrWarSign, pkrWtHours, pkrWtMin, PkrLang, pkrAyan;
        StackLayout stkRecent;
        ListView lstviewRecent;
        birthData.DateTimePicker.Date dateview;
        birthData.DateTimePicker.Month Monthview;
        birthData.DateTimePicker.Year yearview;
        birthData.DateTimePicker.Hour hourview;
        birthData.DateTimePicker.Minutes minutesview;
        birthData.DateTimePicker.Seconds secondsview;
        ActivityIndicator activity;

        /// <summary>
        /// stkPlace.Children[2] is the Current Location button, so reordering that stack changes
        /// which control receives getCurrentLocation_Click.
        /// </summary>
        private void InitializeComponent()
        {
            Appearing += ContentPage_Appearing;

            var imgHomeTap = new TapGestureRecognizer();
            imgHomeTap.Tapped += imgHome_Tapped;
            var titleview = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    new Label { Text = "Enter Birth Data", TextColor = Color.White, FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)), HorizontalOptions = LayoutOptions.StartAndExpand },
                    new CachedImage { HeightRequest = 25, WidthRequest = 25, Source = "home_White.png", HorizontalOptions = LayoutOptions.End, Margin = new Thickness(0, 0, 10, 0), GestureRecognizers = { imgHomeTap } },
                },
            };
            this.SetValue(NavigationPage.TitleViewProperty, titleview);

            maingrid = new Grid { Margin = new Thickness(0, 20, 0, 0), Padding = new Thickness(5, 0) };

            var stkName = new StackLayout // name and gender
            {
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    new CachedImage { Source = "user.png", HeightRequest = 30, WidthRequest = 30 },
                    new Frame { Padding = new Thickness(0), HasShadow = true, BorderColor = Color.LightGray, HorizontalOptions = LayoutOptions.FillAndExpand,
                        Content = entName = new birthData.Render.RenderEntry { Placeholder = "Enter Name", ReturnType = ReturnType.Next } },
                    (rbtnMale = new RadioButton { GroupName = "gennder", IsChecked = true, HorizontalOptions = LayoutOptions.Start, FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(RadioButton)) }),
                    (lblMale = new Label { Text = "Male", HorizontalOptions = LayoutOptions.Start, Margin = new Thickness(-10, 0, 0, 0), VerticalOptions = LayoutOptions.Center }),
                    (rbtnFemale = new RadioButton { GroupName = "gennder", Margin = new Thickness(0, 0, 0, 0), HorizontalOptions = LayoutOptions.Start, FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(RadioButton)) }),
                    (lblFemale = new Label { Text = "Female", HorizontalOptions = LayoutOptions.Start, Margin = new Thickness(-10, 0, 0, 0), VerticalOptions = LayoutOptions.Center }),
                }
            };

            rbtnMale.CheckedChanged += CheckBox_CheckedChanged;
            rbtnFemale.CheckedChanged += CheckBox_CheckedChanged;

            var stkDate = new StackLayout // date and time
            {
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    new CachedImage { Source = "cal.png", HeightRequest = 30, WidthRequest = 30 },
                    new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Margin = new Thickness(0, 0, 0, 0),
                        Children =
                        {
                            new StackLayout
                            {
                                HorizontalOptions = LayoutOptions.Center, WidthRequest = 45,
                                Children =
                                {
                                    (lblDate = new Label { Text = "Date", HorizontalOptions = LayoutOptions.CenterAndExpand }),
                                    (btnDate = new Button { BackgroundColor = Color.LightBlue, FontSize = 18 }),
                                }
                            },
                            new StackLayout
                            {
                                HorizontalOptions = LayoutOptions.Center, WidthRequest = 45,
                                Children =
                                {
                                    (lblMonth = new Label { Text = "Month", HorizontalOptions = LayoutOptions.CenterAndExpand }),
                                    (btnMonth = new Button { BackgroundColor = Color.LightBlue, FontSize = 18 }),
                                }
                            },
                            new StackLayout
                            {
                                HorizontalOptions = LayoutOptions.Center, WidthRequest = 70,
                                Children =
                                {
                                    (lblYear = new Label { Text = "Year", HorizontalOptions = LayoutOptions.CenterAndExpand }),
                                    (btnyear = new Button { BackgroundColor = Color.LightBlue, FontSize = 18 }),
                                }
                            },
                            new StackLayout
                            {
                                HorizontalOptions = LayoutOptions.Center, WidthRequest = 45,
                                Children =
                                {
                                    (lblHour = new Label { Text = "Hour", HorizontalOptions = LayoutOptions.CenterAndExpand }),
                                    (btnHour = new Button { BackgroundColor = Color.LightBlue, FontSize = 18 }),
                                }
                            },
                            new StackLayout
                            {
                                HorizontalOptions = LayoutOptions.Center, WidthRequest = 55,
                                Children =
                                {
                                    (lblMinutes = new Label { Text = "Minutes", HorizontalOptions = LayoutOptions.CenterAndExpand }),
                                    (btnMinutes = new Button { BackgroundColor = Color.LightBlue, FontSize = 18 }),
                                }
                            },
                            new StackLayout
                            {
                                HorizontalOptions = LayoutOptions.Center, WidthRequest = 55,
                                Children =
                                {
                                    (lblSeconds = new Label { Text = "Seconds", HorizontalOptions = LayoutOptions.CenterAndExpand }),
                                    (btnSeconds = new Button { BackgroundColor = Color.LightBlue, FontSize = 18 }),
                                }
                            },
                        }
                    },
                }
            };

            btnDate.SetBinding(Button.TextProperty, "Date");
            btnDate.Clicked += btnDate_Clicked;
            btnMonth.SetBinding(Button.TextProperty, "Month");
            btnMonth.Clicked += btnMonth_Clicked;
            btnyear.SetBinding(Button.TextProperty, "Year");
            btnyear.Clicked += btnyear_Clicked;
            btnHour.SetBinding(Button.TextProperty, "Hour");
            btnHour.Clicked += btnHour_Clicked;
            btnMinutes.SetBinding(Button.TextProperty, "Minutes");
            btnMinutes.Clicked += btnMinutes_Clicked;
            btnSeconds.SetBinding(Button.TextProperty, "Seconds");
            btnSeconds.Clicked += btnSeconds_Clicked;

            var stkPlace = new StackLayout // search place and current location
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0, 10, 0),
                Children =
                {
                    new CachedImage { Source = "loc.png", VerticalOptions = LayoutOptions.Center, HeightRequest = 30, WidthRequest = 30 },
                    (btnSearchPlace = new Button { Text = "Search Place", HorizontalOptions = LayoutOptions.FillAndExpand, CornerRadius = 10, Padding = new Thickness(0), TextColor = Color.White, Background = new SolidColorBrush(Color.FromHex("#0194f4")) }),
                    new Button { Text = "Current Location", CornerRadius = 10, FontSize = 10, TextColor = Color.White, Background = new SolidColorBrush(Color.FromHex("#0194f4")) },
                }
            };
            btnSearchPlace.Clicked += btnSearchPlace_Clicked;
            ((Button)stkPlace.Children[2]).Clicked += getCurrentLocation_Click;

            var stkLocation = new StackLayout // latitude, longitude, zone
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0, 0, 0, 0),
                Children =
                {
                    new StackLayout
                    {
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        Children =
                        {
                            (lblLatt = new Label { Text = "Latitude", HorizontalOptions = LayoutOptions.CenterAndExpand }),
                            new StackLayout
                            {
                                Orientation = StackOrientation.Horizontal,
                                Children =
                                {
                                    new Frame { Padding = new Thickness(0, 0, 0, 0), HasShadow = true, BorderColor = Color.LightGray,
                                        Content = entLatt1 = new birthData.Render.RenderEntry { HorizontalTextAlignment = TextAlignment.Center, MaxLength = 3, WidthRequest = 40 } },
                                    new Frame { Padding = new Thickness(0, 0, 0, 0), Margin = new Thickness(-5, 0, 0, 0), HasShadow = true, BorderColor = Color.LightGray,
                                        Content = entLatt2 = new birthData.Render.RenderEntry { HorizontalTextAlignment = TextAlignment.Center, MaxLength = 3, WidthRequest = 40 } },
                                    new Frame { Padding = new Thickness(0, 0, 0, 0), Margin = new Thickness(-5, 0, 0, 0), HasShadow = true, BorderColor = Color.LightGray,
                                        Content = pkrLattSign = new Picker { WidthRequest = 25, HorizontalTextAlignment = TextAlignment.Center, Items = { "N", "S" } } },
                                }
                            },
                        }
                    },
                    new StackLayout
                    {
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        Children =
                        {
                            (lblLong = new Label { Text = "Longitude", HorizontalOptions = LayoutOptions.CenterAndExpand }),
                            new StackLayout
                            {
                                Orientation = StackOrientation.Horizontal,
                                Children =
                                {
                                    new Frame { Padding = new Thickness(0, 0, 0, 0), Margin = new Thickness(5, 0, 0, 0), HasShadow = true, BorderColor = Color.LightGray, HorizontalOptions = LayoutOptions.FillAndExpand,
                                        Content = entLongt1 = new birthData.Render.RenderEntry { HorizontalTextAlignment = TextAlignment.Center, MaxLength = 3, WidthRequest = 40 } },
                                    new Frame { Padding = new Thickness(0, 0, 0, 0), Margin = new Thickness(-5, 0, 0, 0), HasShadow = true, BorderColor = Color.LightGray,
                                        Content = entLong2 = new birthData.Render.RenderEntry { HorizontalTextAlignment = TextAlignment.Center, MaxLength = 3, WidthRequest = 40 } },
                                    new Frame { Padding = new Thickness(0, 0, 0, 0), Margin = new Thickness(-5, 0, 0, 0), BorderColor = Color.LightGray,
                                        Content = pkrLongSign = new Picker { WidthRequest = 25, HorizontalTextAlignment = TextAlignment.Center, Items = { "E", "W" } } },
                                }
                            },
                        }
                    },
                    new StackLayout
                    {
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        IsVisible = false,
                        Children =
                        {
                            (lblZone = new Label { Text = "Zone", HorizontalOptions = LayoutOptions.CenterAndExpand }),
                            new StackLayout
                            {
                                Orientation = StackOrientation.Horizontal,
                                Children =
                                {
                                    new Frame { Padding = new Thickness(0, 0, 0, 0), Margin = new Thickness(5, 0, 0, 0), HasShadow = true, BorderColor = Color.LightGray, HorizontalOptions = LayoutOptions.FillAndExpand,
                                        Content = entZone1 = new birthData.Render.RenderEntry { HorizontalTextAlignment = TextAlignment.Center, MaxLength = 3, WidthRequest = 40 } },
                                    new Frame { Padding = new Thickness(0, 0, 0, 0), Margin = new Thickness(-5, 0, 0, 0), HasShadow = true, BorderColor = Color.LightGray,
                                        Content = entZone2 = new birthData.Render.RenderEntry { HorizontalTextAlignment = TextAlignment.Center, MaxLength = 3, WidthRequest = 40 } },
                                    new Frame { Padding = new Thickness(0, 0, 0, 0), Margin = new Thickness(-5, 0, 0, 0), HasShadow = true, BorderColor = Color.LightGray,
                                        Content = pkrzonesign = new Picker { WidthRequest = 25, HorizontalTextAlignment = TextAlignment.Center, Items = { "E", "W" } } },
                                }
                            },
                        }
                    },
                }
            };

            var btnTransit = new Button { Text = "Transit Place", HeightRequest = 30, CornerRadius = 10, FontSize = 10, TextColor = Color.White, BackgroundColor = Color.FromHex("#0194f4"), HorizontalOptions = LayoutOptions.EndAndExpand };
            btnTransit.Clicked += Button_Clicked;

            var stkWar = new StackLayout // war / dst and transit
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(10, 5, 10, 0),
                Children =
                {
                    new Label { Text = "DST/War", VerticalOptions = LayoutOptions.Center },
                    new StackLayout
                    {
                        Children =
                        {
                            new Frame { Padding = new Thickness(0, 1), HasShadow = true, BorderColor = Color.LightGray,
                                Content = pkrWarSign = new Picker { WidthRequest = 50, HorizontalTextAlignment = TextAlignment.Center, FontSize = 16, Items = { "+", "-" }, SelectedIndex = 0 } },
                        }
                    },
                    new StackLayout
                    {
                        Children =
                        {
                            new Frame { Padding = new Thickness(0, 1), HasShadow = true, BorderColor = Color.LightGray,
                                Content = pkrWtHours = new Picker { SelectedIndex = 0, WidthRequest = 50, HorizontalTextAlignment = TextAlignment.Center, FontSize = 16 } },
                        }
                    },
                    new StackLayout
                    {
                        Children =
                        {
                            new Frame { Padding = new Thickness(0, 1), HasShadow = true, BorderColor = Color.LightGray,
                                Content = pkrWtMin = new Picker { SelectedIndex = 0, WidthRequest = 50, HorizontalTextAlignment = TextAlignment.Center, FontSize = 16 } },
                        }
                    },
                    btnTransit,
                }
            };
            pkrWtHours.SelectedIndexChanged += PkrChartStyle_SelectedIndexChanged;
            pkrWtMin.SelectedIndexChanged += PkrChartStyle_SelectedIndexChanged;

            var stkLang = new StackLayout // language and ayanamsa
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(10, 0, 10, 5),
                Children =
                {
                    new StackLayout
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Children =
                        {
                            (lblLang = new Label { Text = "Language", HorizontalOptions = LayoutOptions.CenterAndExpand }),
                            new Frame { Padding = new Thickness(0, 1), HasShadow = true, BorderColor = Color.LightGray,
                                Content = PkrLang = new Picker { HorizontalOptions = LayoutOptions.FillAndExpand, HorizontalTextAlignment = TextAlignment.Center, FontSize = 16, SelectedIndex = 0, WidthRequest = 80, Items = { "English", "Hindi" } } },
                        }
                    },
                    new StackLayout
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Children =
                        {
                            new Label { Text = "Ayanamasa", HorizontalOptions = LayoutOptions.CenterAndExpand },
                            new Frame { Padding = new Thickness(0, 1), HasShadow = true, BorderColor = Color.LightGray,
                                Content = pkrAyan = new Picker { SelectedIndex = 0, HorizontalOptions = LayoutOptions.FillAndExpand, HorizontalTextAlignment = TextAlignment.Center, FontSize = 16, Items = { "NC Lahiri", "Sri Sanatan", "KP I", "KP II", "BV Raman", "Manu", "Sayan", "SPS" } } },
                        }
                    },
                }
            };
            PkrLang.SelectedIndexChanged += PkrLang_SelectedIndexChanged;
            pkrAyan.SelectedIndexChanged += PkrAyan_SelectedIndexChanged;

            var newTap = new TapGestureRecognizer();
            newTap.Tapped += newbd_Tapped;
            var openTap = new TapGestureRecognizer();
            openTap.Tapped += openButton_Tapped;
            var saveTap = new TapGestureRecognizer();
            saveTap.Tapped += saveButton_Tapped;
            var showTap = new TapGestureRecognizer();
            showTap.Tapped += showKundli_Tapped;

            var stkNew = new StackLayout // new, open, save, show
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                    new StackLayout
                    {
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        GestureRecognizers = { newTap },
                        Children =
                        {
                            new CachedImage { Source = "new_icon.png", HeightRequest = 30, WidthRequest = 30 },
                            (lblNew = new Label { Text = "New", VerticalOptions = LayoutOptions.Center, HorizontalTextAlignment = TextAlignment.Center, Margin = new Thickness(0, -10, 0, 0) }),
                        }
                    },
                    new StackLayout
                    {
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        GestureRecognizers = { openTap },
                        Children =
                        {
                            new CachedImage { Source = "open_file.png", HeightRequest = 30, WidthRequest = 30 },
                            (lblOpen = new Label { Text = "Open", VerticalOptions = LayoutOptions.Center, HorizontalTextAlignment = TextAlignment.Center, Margin = new Thickness(0, -10, 0, 0) }),
                        }
                    },
                    new StackLayout
                    {
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        GestureRecognizers = { saveTap },
                        Children =
                        {
                            new CachedImage { Source = "saveicon.png", HeightRequest = 30, WidthRequest = 30, Background = new SolidColorBrush(Color.Transparent) },
                            (lblSave = new Label { Text = "Save", VerticalOptions = LayoutOptions.Center, HorizontalTextAlignment = TextAlignment.Center, Margin = new Thickness(0, -10, 0, 0) }),
                        }
                    },
                    new StackLayout
                    {
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        Margin = new Thickness(-10, 0, 0, 0),
                        GestureRecognizers = { showTap },
                        Children =
                        {
                            new CachedImage { Source = "kundicon.png", HeightRequest = 30, Aspect = Aspect.Fill, WidthRequest = 50 },
                            new Label { Text = "Show", VerticalOptions = LayoutOptions.Center, HorizontalTextAlignment = TextAlignment.Center, Margin = new Thickness(0, -10, 0, 0) },
                        }
                    },
                }
            };

            var stkOptions = new StackLayout
            {
                Children =
                {
                    new StackLayout
                    {
                        Margin = new Thickness(0, 5, 0, 0),
                        Children =
                        {
                            stkWar,
                            stkLang,
                        }
                    },
                    new BoxView { HeightRequest = 1, Color = Color.LightGray },
                    stkNew,
                    new BoxView { HeightRequest = 1, Color = Color.LightGray },
                }
            };

            stkRecent = new StackLayout // recent birth data
            {
                Margin = new Thickness(10, 0, 0, 0),
                Children =
                {
                    new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Children =
                        {
                            (lblRecentBirthdata = new Label { Text = "Recent Birthdata:", FontSize = 18, FontAttributes = FontAttributes.Bold, TextColor = Color.Blue, TextDecorations = TextDecorations.Underline }),
                        }
                    },
                    (lstviewRecent = new ListView { HeightRequest = 100 }),
                }
            };
            lstviewRecent.ItemTemplate = new DataTemplate(() => { var cell = new TextCell(); cell.SetBinding(TextCell.TextProperty, "Name"); return cell; });
            lstviewRecent.ItemSelected += lstviewRecent_ItemSelected;

            maingrid.Children.Add(new StackLayout
            {
                Children =
                {
                    stkName,
                    stkDate,
                    stkPlace,
                    stkLocation,
                    stkOptions,
                    stkRecent,
                }
            });

            dateview = new birthData.DateTimePicker.Date { Margin = new Thickness(40, 50), IsVisible = false, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
            dateview.btnDateChange += dateview_btnDateChange;
            dateview.btnClose += dateview_btnClose;
            dateview.btnNextChange += dateview_btnNextChange;
            maingrid.Children.Add(dateview);

            Monthview = new birthData.DateTimePicker.Month { Margin = new Thickness(40, 50), IsVisible = false, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
            Monthview.btnClose += Monthview_btnClose;
            Monthview.btnNextChange += Monthview_btnNextChange;
            Monthview.btnPreviousChange += Monthview_btnPreviousChange;
            Monthview.btnMonthChange += Monthview_btnMonthChange;
            maingrid.Children.Add(Monthview);

            yearview = new birthData.DateTimePicker.Year { Margin = new Thickness(20, 50), IsVisible = false, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
            yearview.btnClose += yearview_btnClose;
            yearview.btnNextChange += yearview_btnNextChange;
            yearview.btnYearChange += yearview_btnYearChange;
            yearview.btnPreviousChange += yearview_btnPreviousChange;
            maingrid.Children.Add(yearview);

            hourview = new birthData.DateTimePicker.Hour { Margin = new Thickness(40, 50), IsVisible = false, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
            hourview.btnHourChange += hourview_btnHourChange;
            hourview.btnClose += hourview_btnClose;
            hourview.btnNextChange += hourview_btnNextChange;
            hourview.btnPreviousChange += hourview_btnPreviousChange;
            maingrid.Children.Add(hourview);

            minutesview = new birthData.DateTimePicker.Minutes { Margin = new Thickness(40, 50), IsVisible = false, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
            minutesview.btnNextChange += minutesview_btnNextChange;
            minutesview.btnClose += minutesview_btnClose;
            minutesview.btnPreviousChange += minutesview_btnPreviousChange;
            minutesview.btnMinutes += minutesview_btnMinutes;
            maingrid.Children.Add(minutesview);

            secondsview = new birthData.DateTimePicker.Seconds { Margin = new Thickness(20, 50), IsVisible = false, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
            secondsview.btnClose += secondsview_btnClose;
            secondsview.btnPreviousChange += secondsview_btnPreviousChange;
            secondsview.btnSeconds += secondsview_btnSeconds;
            maingrid.Children.Add(secondsview);

            activity = new ActivityIndicator { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
            maingrid.Children.Add(activity);

            Content = new ScrollView { Content = maingrid };
        }
    }
}
