/*
 * Builds the whole match-making page in code: a titled navigation bar, two identical person cards
 * (name with a gender radio pair, date/month/year buttons with a time picker, place and coordinate
 * entries, a search button and a New/Open/Save toolbar), and a submit button, all inside a
 * ScrollView. The first card fills the Male-suffixed fields and the second the Female-suffixed
 * ones, whichever gender is picked. Six hidden Date, Month and Year overlays, three per card, are
 * added to the same grid after the ScrollView, so they draw over the form when made visible.
 */
using birthData.DateTimePicker;
using FFImageLoading.Forms;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages
{
    public partial class match : ContentPage
    {
        StackLayout stkTitle;
        Grid mainGrid;
        /// <summary>
        /// The entries are kept as fields so the page's handlers can read and fill them;
        /// coordinates start with fixed defaults and are plain text.
        /// </summary>
        Entry EntMName, EntMPlace, entLattMale, entLongMale, entTimezoneMale;
        Entry EntFName, EntFPlace, entLattFemale, entLongFemale, entTimezoneFemale;
        RadioButton rbtnMale1, rbtnFemale1, rbtnMale2, rbtnFemale2;
        Label lblMale1, lblFemale1, lblMale2, lblFemale2;
        Label lblNew1, lblOpen1, lblSave1, lblNew2, lblOpen2, lblSave2;
        Button btnDateMale, btnMonthMale, btnyearMale, btnSearchPlaceMale;
        Button btnDateFemale, btnMonthFemale, btnyearFemale, btnSearchPlaceFemale;
        TimePicker Mtime, Ftime;
        /// <summary>
        /// Each overlay starts hidden; its events feed the matching person's date, month or year
        /// buttons.
        /// </summary>
        Date dateviewMale, dateviewFemale;
        Month MonthviewMale, MonthviewFemale;
        Year yearviewMale, yearviewFemale;

        /// <summary>
        /// Every field above is assigned here, so this must run before any handler touches them.
        /// </summary>
        private void InitializeComponent()
        {
            var gapStyle = new Style(typeof(Label));
            gapStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(0, 0, 0, 10) });

            var gapGridStyle = new Style(typeof(Grid));
            gapGridStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(0, 0, 0, 10) });

            var submitStyle = new Style(typeof(Button));
            submitStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.FromHex("#0194f4") });
            submitStyle.Setters.Add(new Setter { Property = Button.FontSizeProperty, Value = Device.GetNamedSize(NamedSize.Medium, typeof(Button)) });
            submitStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand });
            submitStyle.Setters.Add(new Setter { Property = Button.TextColorProperty, Value = Color.White });
            submitStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(0, 15, 0, 10) });
            submitStyle.Setters.Add(new Setter { Property = Button.CornerRadiusProperty, Value = 40 });

            Resources = new ResourceDictionary();
            Resources.Add("gap", gapStyle);
            Resources.Add("gapgrid", gapGridStyle);
            Resources.Add("btnSubmit", submitStyle);

            Title = "Match Making";
            Appearing += ContentPage_Appearing;

            // Navigation bar title with home button
            stkTitle = new StackLayout { Orientation = StackOrientation.Horizontal };
            stkTitle.Children.Add(new Label
            {
                Text = "Match Making",
                HorizontalOptions = LayoutOptions.StartAndExpand,
                TextColor = Color.White,
                FontSize = Device.GetNamedSize(NamedSize.Subtitle, typeof(Label))
            });
            var imgHome = new Image
            {
                HeightRequest = 25,
                WidthRequest = 25,
                Source = "home_White.png",
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Margin = new Thickness(0, 0, 10, 0)
            };
            var tapHome = new TapGestureRecognizer();
            tapHome.Tapped += imgHome_Tapped;
            imgHome.GestureRecognizers.Add(tapHome);
            stkTitle.Children.Add(imgHome);
            NavigationPage.SetTitleView(this, stkTitle);

            var mainStack = new StackLayout { Spacing = 20, Margin = new Thickness(25) };

            // First person
            mainStack.Children.Add(CreateSectionLabel("First Person", Color.DeepSkyBlue));

            var maleDetails = new StackLayout();

            var maleNameRow = new StackLayout { Orientation = StackOrientation.Horizontal };
            EntMName = new Entry
            {
                Placeholder = "Full Name",
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Style = (Style)Resources["gap"],
                Keyboard = Keyboard.Text
            };
            maleNameRow.Children.Add(EntMName);
            rbtnMale1 = new RadioButton { GroupName = "gennder1", IsChecked = true, HorizontalOptions = LayoutOptions.Start };
            rbtnMale1.SetValue(Button.FontSizeProperty, Device.GetNamedSize(NamedSize.Medium, typeof(Button)));
            maleNameRow.Children.Add(rbtnMale1);
            lblMale1 = CreateGenderLabel("Male");
            maleNameRow.Children.Add(lblMale1);
            rbtnFemale1 = new RadioButton { GroupName = "gennder1", Margin = new Thickness(0), HorizontalOptions = LayoutOptions.Start };
            rbtnFemale1.SetValue(Button.FontSizeProperty, Device.GetNamedSize(NamedSize.Medium, typeof(Button)));
            maleNameRow.Children.Add(rbtnFemale1);
            lblFemale1 = CreateGenderLabel("Female");
            maleNameRow.Children.Add(lblFemale1);
            maleDetails.Children.Add(maleNameRow);

            var maleBirthRow = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.FillAndExpand };
            btnDateMale = new Button();
            maleBirthRow.Children.Add(CreatePickerColumn("Date", btnDateMale, "Date", 50, btnDate_ClickedMale));
            btnMonthMale = new Button();
            maleBirthRow.Children.Add(CreatePickerColumn("Month", btnMonthMale, "Month", 50, btnMonth_ClickedMale));
            btnyearMale = new Button();
            maleBirthRow.Children.Add(CreatePickerColumn("Year", btnyearMale, "Year", 80, btnyear_ClickedMale));
            Mtime = new TimePicker { HorizontalOptions = LayoutOptions.FillAndExpand };
            maleBirthRow.Children.Add(Mtime);
            maleDetails.Children.Add(maleBirthRow);

            EntMPlace = new Entry { Placeholder = "Place", Text = "Delhi, India" };
            maleDetails.Children.Add(EntMPlace);

            var malePlaceRow = new StackLayout { Orientation = StackOrientation.Horizontal };
            entLattMale = CreateCoordinateEntry("28.40N", "Lattitude");
            malePlaceRow.Children.Add(entLattMale);
            entLongMale = CreateCoordinateEntry("77.13E", "Longitude");
            malePlaceRow.Children.Add(entLongMale);
            entTimezoneMale = CreateCoordinateEntry("5.30", "Timezone");
            malePlaceRow.Children.Add(entTimezoneMale);
            maleDetails.Children.Add(malePlaceRow);

            btnSearchPlaceMale = CreateSearchPlaceButton(btnSearchPlaceMale_Clicked);
            maleDetails.Children.Add(btnSearchPlaceMale);

            var maleTools = CreateToolBar();
            lblNew1 = new Label();
            maleTools.Children.Add(CreateToolItem("new_icon.png", lblNew1, "New", tapNew_Tapped, false));
            lblOpen1 = new Label();
            maleTools.Children.Add(CreateToolItem("open_file.png", lblOpen1, "Open", tapOpen1_Tapped, false));
            lblSave1 = new Label();
            maleTools.Children.Add(CreateToolItem("saveicon.png", lblSave1, "Save", tapSave1_Tapped, true));
            maleDetails.Children.Add(maleTools);

            mainStack.Children.Add(CreatePersonFrame(maleDetails));

            // Second person
            mainStack.Children.Add(CreateSectionLabel("Second Person", Color.HotPink));

            var femaleDetails = new StackLayout();

            var femaleNameRow = new StackLayout { Orientation = StackOrientation.Horizontal };
            EntFName = new Entry
            {
                Placeholder = "Full Name",
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Style = (Style)Resources["gap"],
                Keyboard = Keyboard.Text
            };
            femaleNameRow.Children.Add(EntFName);
            rbtnMale2 = new RadioButton { GroupName = "gennder2", IsChecked = true, HorizontalOptions = LayoutOptions.Start };
            rbtnMale2.SetValue(Button.FontSizeProperty, Device.GetNamedSize(NamedSize.Medium, typeof(Button)));
            femaleNameRow.Children.Add(rbtnMale2);
            lblMale2 = CreateGenderLabel("Male");
            femaleNameRow.Children.Add(lblMale2);
            rbtnFemale2 = new RadioButton { GroupName = "gennder2", Margin = new Thickness(0), HorizontalOptions = LayoutOptions.Start };
            rbtnFemale2.SetValue(Button.FontSizeProperty, Device.GetNamedSize(NamedSize.Medium, typeof(Button)));
            femaleNameRow.Children.Add(rbtnFemale2);
            lblFemale2 = CreateGenderLabel("Female");
            femaleNameRow.Children.Add(lblFemale2);
            femaleDetails.Children.Add(femaleNameRow);

            var femaleBirthRow = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.FillAndExpand };
            btnDateFemale = new Button();
            femaleBirthRow.Children.Add(CreatePickerColumn("Date", btnDateFemale, "Date", 50, btnDate_ClickedFemale));
            btnMonthFemale = new Button();
            var femaleMonthColumn = CreatePickerColumn("Month", btnMonthFemale, "Month", 50, btnMonth_ClickedFemale);
            femaleMonthColumn.HorizontalOptions = LayoutOptions.Fill;
            femaleMonthColumn.ClearValue(VisualElement.WidthRequestProperty);
            femaleBirthRow.Children.Add(femaleMonthColumn);
            btnyearFemale = new Button();
            femaleBirthRow.Children.Add(CreatePickerColumn("Year", btnyearFemale, "Year", 80, btnyear_ClickedFemale));
            Ftime = new TimePicker();
            Grid.SetColumn(Ftime, 1);
            femaleBirthRow.Children.Add(Ftime);
            femaleDetails.Children.Add(femaleBirthRow);

            EntFPlace = new Entry { Placeholder = "Place", Text = "Delhi, India" };
            femaleDetails.Children.Add(EntFPlace);

            var femalePlaceRow = new StackLayout { Orientation = StackOrientation.Horizontal };
            entLattFemale = CreateCoordinateEntry("28.40N", "Lattitude");
            femalePlaceRow.Children.Add(entLattFemale);
            entLongFemale = CreateCoordinateEntry("77.13E", "Longitude");
            femalePlaceRow.Children.Add(entLongFemale);
            entTimezoneFemale = CreateCoordinateEntry("5.30", "Timezone");
            femalePlaceRow.Children.Add(entTimezoneFemale);
            femaleDetails.Children.Add(femalePlaceRow);

            btnSearchPlaceFemale = CreateSearchPlaceButton(btnSearchPlaceFemale_Clicked);
            femaleDetails.Children.Add(btnSearchPlaceFemale);

            var femaleTools = CreateToolBar();
            lblNew2 = new Label();
            femaleTools.Children.Add(CreateToolItem("new_icon.png", lblNew2, "New", tapNew2_Tapped, false));
            lblOpen2 = new Label();
            femaleTools.Children.Add(CreateToolItem("open_file.png", lblOpen2, "Open", tapOpen2_Tapped, false));
            lblSave2 = new Label();
            femaleTools.Children.Add(CreateToolItem("saveicon.png", lblSave2, "Save", tapSave2_Tapped, true));
            femaleDetails.Children.Add(femaleTools);

            mainStack.Children.Add(CreatePersonFrame(femaleDetails));

            var submitButton = new Button { Text = "Submit", Style = (Style)Resources["btnSubmit"] };
            submitButton.Clicked += btnSubmit_Click;
            mainStack.Children.Add(submitButton);

            mainGrid = new Grid();
            mainGrid.Children.Add(new ScrollView { Content = mainStack });

            // Date, month and year pickers shown as overlays
            dateviewMale = new Date
            {
                Margin = new Thickness(40, 50),
                IsVisible = false,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            dateviewMale.btnDateChange += dateview_btnDateChangeMale;
            dateviewMale.btnNextChange += dateview_btnNextChangeMale;
            mainGrid.Children.Add(dateviewMale);

            MonthviewMale = new Month
            {
                Margin = new Thickness(40, 50),
                IsVisible = false,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            MonthviewMale.btnNextChange += Monthview_btnNextChangeMale;
            MonthviewMale.btnPreviousChange += Monthview_btnPreviousChangeMale;
            MonthviewMale.btnMonthChange += Monthview_btnMonthChangeMale;
            mainGrid.Children.Add(MonthviewMale);

            yearviewMale = new Year
            {
                Margin = new Thickness(20, 50),
                IsVisible = false,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            yearviewMale.btnNextChange += yearview_btnNextChangeMale;
            yearviewMale.btnYearChange += yearview_btnYearChangeMale;
            yearviewMale.btnPreviousChange += yearview_btnPreviousChangeMale;
            mainGrid.Children.Add(yearviewMale);

            dateviewFemale = new Date
            {
                Margin = new Thickness(40, 50),
                IsVisible = false,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            dateviewFemale.btnDateChange += dateview_btnDateChangeFemale;
            dateviewFemale.btnNextChange += dateview_btnNextChangeFemale;
            mainGrid.Children.Add(dateviewFemale);

            MonthviewFemale = new Month
            {
                Margin = new Thickness(40, 50),
                IsVisible = false,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            MonthviewFemale.btnNextChange += Monthview_btnNextChangeFemale;
            MonthviewFemale.btnPreviousChange += Monthview_btnPreviousChangeFemale;
            MonthviewFemale.btnMonthChange += Monthview_btnMonthChangeFemale;
            mainGrid.Children.Add(MonthviewFemale);

            yearviewFemale = new Year
            {
                Margin = new Thickness(20, 50),
                IsVisible = false,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            yearviewFemale.btnNextChange += yearview_btnNextChangeFemale;
            yearviewFemale.btnYearChange += yearview_btnYearChangeFemale;
            yearviewFemale.btnPreviousChange += yearview_btnPreviousChangeFemale;
            mainGrid.Children.Add(yearviewFemale);

            Content = mainGrid;
        }

        private static Label CreateSectionLabel(string text, Color color)
        {
            return new Label
            {
                Text = text,
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                TextColor = color,
                Margin = new Thickness(0)
            };
        }

        private static Frame CreatePersonFrame(View content)
        {
            return new Frame
            {
                HasShadow = true,
                BorderColor = Color.DeepSkyBlue,
                Padding = new Thickness(25),
                Margin = new Thickness(0),
                Content = content
            };
        }

        /// <summary>
        /// The -10 left margin pulls the text toward the radio button placed just before it in the
        /// row.
        /// </summary>
        private static Label CreateGenderLabel(string text)
        {
            return new Label
            {
                Text = text,
                HorizontalOptions = LayoutOptions.Start,
                Margin = new Thickness(-10, 0, 0, 0),
                VerticalOptions = LayoutOptions.Center
            };
        }

        /// <summary>
        /// Returns a fixed-width column (50 for date and month, 80 for year) with a caption above a
        /// tappable button.
        /// </summary>
        private static StackLayout CreatePickerColumn(string caption, Button button, string path, double width, EventHandler clicked)
        {
            var column = new StackLayout { HorizontalOptions = LayoutOptions.Center, WidthRequest = width };
            column.Children.Add(new Label { Text = caption, HorizontalOptions = LayoutOptions.CenterAndExpand });
            // The button text comes from a binding to the given path, not from a literal, so it
            // shows whatever the inherited BindingContext holds under "Date", "Month" or "Year".
            button.SetBinding(Button.TextProperty, path);
            button.BackgroundColor = Color.LightBlue;
            button.FontSize = 18;
            button.Clicked += clicked;
            column.Children.Add(button);
            return column;
        }

        private static Entry CreateCoordinateEntry(string text, string placeholder)
        {
            return new Entry
            {
                Text = text,
                Placeholder = placeholder,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
        }

        private static Button CreateSearchPlaceButton(EventHandler clicked)
        {
            var button = new Button
            {
                Text = "Search Place",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                CornerRadius = 10,
                TextColor = Color.White,
                Background = new SolidColorBrush(Color.FromHex("#0194f4"))
            };
            button.Clicked += clicked;
            return button;
        }

        private static StackLayout CreateToolBar()
        {
            return new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0, 10, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
        }

        /// <summary>
        /// The tap recognizer sits on the whole item, so tapping either the icon or the text fires
        /// the handler.
        /// </summary>
        private static StackLayout CreateToolItem(string image, Label label, string text, EventHandler tapped, bool transparentImage)
        {
            var item = new StackLayout { HorizontalOptions = LayoutOptions.CenterAndExpand };
            var tap = new TapGestureRecognizer();
            tap.Tapped += tapped;
            item.GestureRecognizers.Add(tap);

            var icon = new CachedImage { Source = image, HeightRequest = 30, WidthRequest = 30 };
            // Only the Save items pass true here.
            if (transparentImage)
                icon.Background = new SolidColorBrush(Color.Transparent);
            item.Children.Add(icon);

            // The label is created by the caller and only configured here, so the caller's field
            // keeps referring to the shown label; the -10 top margin tucks it under the icon.
            label.Text = text;
            label.VerticalOptions = LayoutOptions.Center;
            label.HorizontalTextAlignment = TextAlignment.Center;
            label.Margin = new Thickness(0, -10, 0, 0);
            item.Children.Add(label);
            return item;
        }
    }
}
