/*
 * Collects a person's name, birth date and time, gender, birth coordinates, question category and
 * question, up to four optional dated events, email, phone and a free-text query, then submits
 * them to a remote service. The constructor builds the controls in code through
 * InitializeComponent, seeds them from the shared Constants chart values, and shows offer prices
 * when the offer flag is set. The coordinate button and the event pickers feed LocationAPIs, which
 * looks up a UTC offset for the coordinates and stores it in hours in Constants.chartGMT.
 * btnSubmitPage reads that value, validates the `ask` model field by field, rewrites the local
 * Registration rows, reshapes the offset, and sends one query string through one of two server
 * flows before opening chat or a payment popup. State moves between methods through static
 * Constants and Application.Current.Properties, not through parameters.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using FFImageLoading.Forms;
using Plugin.Geolocator;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Rg.Plugins.Popup.Services;
using RestSharp;
using Supremes;
using Supremes.Nodes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AskQuestions : ContentPage
    {
        /// <summary>
        /// Every control field is assigned inside InitializeComponent, so that call must come first
        /// in the constructor, before anything reads these fields.
        /// </summary>
        private Entry entname;
        private RadioButton rbtnMale;
        private RadioButton rbtnFemale;
        private Button btnsearchplace;
        private Entry entLatt;
        private Entry entLong;
        private Picker pkrsub;
        /// <summary>
        /// exp_Tapped reads its IsExpanded value to choose between disabling the event time pickers
        /// and re-enabling them.
        /// </summary>
        private Expander expander;
        private CachedImage img;
        /// <summary>
        /// Each event row has a picker, a date picker and a time picker, numbered 1 to 4. All three
        /// share the row's ClassId, which the shared handlers switch on.
        /// </summary>
        private Picker pkr1;
        private DatePicker dpkr1;
        private TimePicker tpkr1;
        private Picker pkr2;
        private DatePicker dpkr2;
        private TimePicker tpkr2;
        private Picker pkr3;
        private DatePicker dpkr3;
        private TimePicker tpkr3;
        private Picker pkr4;
        private DatePicker dpkr4;
        private TimePicker tpkr4;
        private Entry rntemail;
        private Entry entMob;
        /// <summary>
        /// The three offer labels start hidden. Whether lblofferdiscount is visible also decides
        /// whether btnSubmitPage requires a birth date and time.
        /// </summary>
        private Label lblofferdiscount;
        private Label lbloldAmount;
        private Label lblnewAmount;
        private ActivityIndicator activity;

        public AskQuestions()
        {
            InitializeComponent();
            // The bindings declared in InitializeComponent resolve against this context.
            BindingContext = ask;

            entname.Text = Constants.chartName;

            // The gender code is compared in upper case, so "m", "Male" and "MAN" all count as
            // male. Any other non-null value counts as female. Each branch also picks a fixed
            // subject and question from the shared lists by id, and FirstOrDefault leaves them
            // null if that id is absent.
            if (Constants.chartGender != null)
            {
                if (Constants.chartGender.ToUpper() == "M" || Constants.chartGender.ToUpper() == "MALE" || Constants.chartGender.ToUpper() == "MAN")
                {
                    rbtnMale.IsChecked = true;
                    Constants.subject = Constants.subjects.Where(x => x.subid == 227).FirstOrDefault();
                    Constants.Question = Constants.questions.Where(x => x.queid == 22785).FirstOrDefault();
                }
                else
                {
                    rbtnFemale.IsChecked = true;
                    Constants.subject = Constants.subjects.Where(x => x.subid == 226).FirstOrDefault();
                    Constants.Question = Constants.questions.Where(x => x.queid == 22695).FirstOrDefault();
                }
            }

            // Without a stored latitude there is nothing to look up a time zone for, so the
            // category picker and all four event rows start disabled.
            if (string.IsNullOrEmpty(Constants.chartLatt))
            {
                pkrsub.IsEnabled = false;
                pkr1.IsEnabled = false;
                dpkr1.IsEnabled = false;
                tpkr1.IsEnabled = false;
                pkr2.IsEnabled = false;
                dpkr2.IsEnabled = false;
                tpkr2.IsEnabled = false;
                pkr3.IsEnabled = false;
                dpkr3.IsEnabled = false;
                tpkr3.IsEnabled = false;
                pkr4.IsEnabled = false;
                dpkr4.IsEnabled = false;
                tpkr4.IsEnabled = false;
            }

            activity.IsRunning = false;
            activity.IsVisible = false;
            lblofferdiscount.IsVisible = false;
            lbloldAmount.IsVisible = false;
            lblnewAmount.IsVisible = false;
            // The offer branch runs only when checkoffer is exactly 1. The stored discount text
            // and new amount are shown, and the struck-through old amount is then overwritten with
            // a fixed figure chosen by subject id.
            if (Constants.checkoffer == 1)
            {
                App.ApplyBug("1", 227, "");
                lblofferdiscount.Text = Constants.strOfferdDiscount;
                lbloldAmount.Text = Constants.strAmount;
                lblnewAmount.Text = Constants.strApplyAmount;
                // Constants.subject must be non-null here, since its subid is read directly.
                if (Constants.subject.subid == 225)
                    lbloldAmount.Text = "$" + 192;
                else
                    lbloldAmount.Text = "$" + 199;
                lblofferdiscount.IsVisible = true;
                lbloldAmount.IsVisible = true;
                lblnewAmount.IsVisible = true;
            }
        }

        /// <summary>
        /// Builds the whole visual tree in code: three shared styles, a custom title bar with a
        /// home icon, a scrolling form of framed inputs, and an activity indicator layered over the
        /// form in a grid. The local helpers Caption, Framed and EventRow keep the captions, frames
        /// and event rows uniform. EventRow gives a row's three pickers the same ClassId and wires
        /// their shared handlers. The entries bind TwoWay to "ask." paths. The male radio is
        /// checked after its handler is attached, so rbtnMale_CheckedChanged already runs during
        /// construction.
        /// </summary>
        private void InitializeComponent()
        {
            Resources = new ResourceDictionary();

            Style entryStyle = new Style(typeof(Entry));
            entryStyle.Setters.Add(new Setter { Property = Entry.PlaceholderColorProperty, Value = Color.Gray });
            entryStyle.Setters.Add(new Setter { Property = Entry.TextColorProperty, Value = Color.Black });
            Resources.Add("entryStyle", entryStyle);

            Style labelStyle = new Style(typeof(Label));
            labelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.Black });
            labelStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.StartAndExpand });
            labelStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });
            Resources.Add("labelStyle", labelStyle);

            Style frameStyle = new Style(typeof(Frame));
            frameStyle.Setters.Add(new Setter { Property = Frame.HasShadowProperty, Value = true });
            frameStyle.Setters.Add(new Setter { Property = Frame.BorderColorProperty, Value = Color.LightGray });
            frameStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand });
            frameStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });
            frameStyle.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 50d });
            frameStyle.Setters.Add(new Setter { Property = Layout.PaddingProperty, Value = new Thickness(5, 2, 5, 2) });
            frameStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(0, 0, 0, 0) });
            Resources.Add("frameStyle", frameStyle);

            Title = "Ask a Question";
            BackgroundColor = Color.White;

            Color buttonColor = Color.FromRgb(1, 148, 244);

            Label Caption(string text, Thickness margin)
            {
                return new Label { Text = text, HorizontalOptions = LayoutOptions.FillAndExpand, FontSize = 16, Margin = margin };
            }

            Frame Framed(View content)
            {
                return new Frame { Style = frameStyle, Content = content };
            }

            StackLayout EventRow(string id, out Picker picker, out DatePicker datePicker, out TimePicker timePicker)
            {
                picker = new Picker { Title = "----Select----", ClassId = id, HorizontalOptions = LayoutOptions.FillAndExpand };
                picker.SelectedIndexChanged += pkr_SelectedIndexChanged;
                datePicker = new DatePicker { ClassId = id };
                datePicker.DateSelected += dpkr_DateSelected;
                timePicker = new TimePicker { ClassId = id };
                timePicker.Unfocused += tpkr_Unfocused;
                return new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Children = { picker, datePicker, timePicker }
                };
            }

            // Title bar
            var homeTap = new TapGestureRecognizer();
            homeTap.Tapped += imgHome_Tapped;
            var imgHome = new Image
            {
                HeightRequest = 25,
                WidthRequest = 25,
                Source = "home_White.png",
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Margin = new Thickness(0, 0, 10, 0)
            };
            imgHome.GestureRecognizers.Add(homeTap);
            var titleView = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                    new Label
                    {
                        Text = "Ask Question",
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        TextColor = Color.White,
                        VerticalTextAlignment = TextAlignment.Center,
                        FontSize = 20
                    },
                    imgHome
                }
            };
            NavigationPage.SetTitleView(this, titleView);

            var mainStack = new StackLayout { Padding = new Thickness(20) };

            // Name
            mainStack.Children.Add(Caption("Name", new Thickness(5, 0, 0, 0)));
            entname = new Entry { ReturnType = ReturnType.Next, Style = entryStyle };
            entname.SetBinding(Entry.TextProperty, "ask.name", BindingMode.TwoWay);
            mainStack.Children.Add(Framed(entname));

            // Date and time of birth
            mainStack.Children.Add(new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(5, 10, 0, 0),
                Children =
                {
                    new Label { Text = "Date of Birth", HorizontalOptions = LayoutOptions.StartAndExpand, FontSize = 16 },
                    new Label { Text = "Time", HorizontalOptions = LayoutOptions.End, WidthRequest = 120, FontSize = 16 }
                }
            });
            var dobPicker = new DatePicker { Format = "dd-MM-yyyy" };
            dobPicker.SetBinding(DatePicker.DateProperty, "ask.dob", BindingMode.TwoWay);
            var tobPicker = new TimePicker();
            tobPicker.SetBinding(TimePicker.TimeProperty, "ask.tob", BindingMode.TwoWay);
            mainStack.Children.Add(new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    Framed(dobPicker),
                    new Frame { WidthRequest = 120, BorderColor = Color.LightGray, Padding = new Thickness(0), Content = tobPicker }
                }
            });

            // Gender
            mainStack.Children.Add(Caption("Select Gender", new Thickness(5, 10, 0, 0)));
            rbtnMale = new RadioButton();
            rbtnMale.CheckedChanged += rbtnMale_CheckedChanged;
            rbtnMale.IsChecked = true;
            rbtnMale.HorizontalOptions = LayoutOptions.Center;
            rbtnFemale = new RadioButton { ClassId = "1", Margin = new Thickness(5, 0, 0, 0), HorizontalOptions = LayoutOptions.Center };
            mainStack.Children.Add(new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    rbtnMale,
                    new Label { Text = "Male", Margin = new Thickness(-5, 0, 0, 0) },
                    rbtnFemale,
                    new Label { Text = "Female", Margin = new Thickness(-5, 0, 0, 0) }
                }
            });

            // Place search
            btnsearchplace = new Button
            {
                TextColor = Color.White,
                BackgroundColor = buttonColor,
                FontSize = 16,
                CornerRadius = 40,
                Margin = new Thickness(0, 10, 0, 0),
                HeightRequest = 50,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            btnsearchplace.Clicked += btnSeachPlace;
            mainStack.Children.Add(btnsearchplace);

            // Coordinates
            mainStack.Children.Add(new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(5, 10, 0, 0),
                Children =
                {
                    new Label { Text = "Latitiude", HorizontalOptions = LayoutOptions.FillAndExpand, FontSize = 16 },
                    new Label { Text = "Longitude", HorizontalOptions = LayoutOptions.FillAndExpand, WidthRequest = 100, FontSize = 16 }
                }
            });
            entLatt = new Entry { HorizontalOptions = LayoutOptions.FillAndExpand, ReturnType = ReturnType.Next, Style = entryStyle };
            entLong = new Entry { HorizontalOptions = LayoutOptions.FillAndExpand, ReturnType = ReturnType.Next, Style = entryStyle };
            mainStack.Children.Add(new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { Framed(entLatt), Framed(entLong) }
            });

            // Category
            mainStack.Children.Add(Caption("Select Category", new Thickness(5, 10, 0, 0)));
            pkrsub = new Picker
            {
                Title = "----Select----",
                TextColor = Color.Black,
                TitleColor = Color.Gray,
                ItemDisplayBinding = new Binding("subjecteng")
            };
            pkrsub.SetBinding(Picker.ItemsSourceProperty, "Subjects");
            pkrsub.SetBinding(Picker.SelectedItemProperty, "selectedQuesCat", BindingMode.TwoWay);
            mainStack.Children.Add(Framed(pkrsub));

            // Question
            mainStack.Children.Add(Caption("Select Question", new Thickness(5, 10, 0, 0)));
            var questionPicker = new Picker
            {
                Title = "----Select----",
                TitleColor = Color.Gray,
                TextColor = Color.Black,
                VerticalOptions = LayoutOptions.Center,
                ItemDisplayBinding = new Binding("topiceng")
            };
            questionPicker.SetBinding(Picker.ItemsSourceProperty, "Questions");
            questionPicker.SetBinding(Picker.SelectedItemProperty, "selectedQuestion", BindingMode.TwoWay);
            mainStack.Children.Add(Framed(questionPicker));

            // Optional events
            img = new CachedImage { Source = "dropdown.png", HeightRequest = 15, WidthRequest = 20 };
            var eventsHeader = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    new Label { Text = "Events (Optional)", HorizontalOptions = LayoutOptions.StartAndExpand, FontSize = 16 },
                    img
                }
            };
            var eventsStack = new StackLayout();
            eventsStack.Children.Add(EventRow("1", out pkr1, out dpkr1, out tpkr1));
            eventsStack.Children.Add(EventRow("2", out pkr2, out dpkr2, out tpkr2));
            eventsStack.Children.Add(EventRow("3", out pkr3, out dpkr3, out tpkr3));
            eventsStack.Children.Add(EventRow("4", out pkr4, out dpkr4, out tpkr4));
            expander = new Expander { Header = eventsHeader, Content = eventsStack };
            expander.Tapped += exp_Tapped;
            mainStack.Children.Add(new Frame
            {
                HasShadow = true,
                Margin = new Thickness(0, 5, 0, 0),
                BorderColor = Color.LightGray,
                Padding = new Thickness(10),
                Content = expander
            });

            // Email
            mainStack.Children.Add(Caption("Email Id", new Thickness(5, 10, 0, 0)));
            rntemail = new Entry { ReturnType = ReturnType.Next, Keyboard = Keyboard.Email, Style = entryStyle };
            rntemail.SetBinding(Entry.TextProperty, "ask.email", BindingMode.TwoWay);
            mainStack.Children.Add(Framed(rntemail));

            // Mobile
            mainStack.Children.Add(Caption("Mobile No.", new Thickness(5, 10, 0, 0)));
            entMob = new Entry { ReturnType = ReturnType.Next, Keyboard = Keyboard.Telephone, Style = entryStyle };
            entMob.SetBinding(Entry.TextProperty, "ask.phone", BindingMode.TwoWay);
            mainStack.Children.Add(Framed(entMob));

            // Query
            mainStack.Children.Add(Caption("Write Your Query:", new Thickness(5, 10, 0, 0)));
            var queryEditor = new Editor { HeightRequest = 200 };
            queryEditor.SetBinding(Editor.TextProperty, "ask.msg", BindingMode.TwoWay);
            var queryFrame = Framed(queryEditor);
            queryFrame.HeightRequest = 200;
            mainStack.Children.Add(queryFrame);

            // Offer
            lblofferdiscount = new Label { FontSize = 18, TextColor = Color.Red };
            lbloldAmount = new Label { TextDecorations = TextDecorations.Strikethrough, FontSize = 18, TextColor = Color.Red };
            lblnewAmount = new Label { FontSize = 18, TextColor = Color.Red };
            mainStack.Children.Add(new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children = { lblofferdiscount, lbloldAmount, lblnewAmount }
            });

            // Submit
            var payButton = new Button
            {
                Text = "Pay & Ask",
                Margin = new Thickness(0, 10, 0, 0),
                TextColor = Color.White,
                BackgroundColor = buttonColor,
                FontSize = 18,
                CornerRadius = 15,
                HeightRequest = 50,
                VerticalOptions = LayoutOptions.Center
            };
            payButton.SetBinding(Button.CommandProperty, "btnSubmit");
            mainStack.Children.Add(payButton);

            var grid = new Grid();
            grid.Children.Add(new ScrollView { Margin = new Thickness(0, 0, 0, 70), Content = mainStack });
            activity = new ActivityIndicator { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
            grid.Children.Add(activity);
            Content = grid;
        }

        /// <summary>
        /// Turns commas, backticks and apostrophes in the typed coordinates into decimal points, so
        /// "28,61" becomes "28.61". It then looks up the current UTC offset for that point and
        /// stores the offset in hours, together with both coordinates, in Constants.
        /// </summary>
        public void btnSeachPlace(object sender, EventArgs e)
        {
            try
            {
                try
                {
                    // Null entry text throws here. The inner catch rethrows it, so the outer catch
                    // logs it and nothing is stored.
                    if (entLatt.Text.Contains(",") || entLatt.Text.Contains("`") || entLatt.Text.Contains("'"))
                    {
                        entLatt.Text = entLatt.Text.Replace(",", ".");
                        entLatt.Text = entLatt.Text.Replace("`", ".");
                        entLatt.Text = entLatt.Text.Replace("'", ".");
                    }

                    if (entLong.Text.Contains(",") || entLong.Text.Contains("`") || entLong.Text.Contains("'"))
                    {
                        entLong.Text = entLong.Text.Replace(",", ".");
                        entLong.Text = entLong.Text.Replace("`", ".");
                        entLong.Text = entLong.Text.Replace("'", ".");
                    }
                }
                catch (Exception ex)
                {
                    string mes = ex.ToString();
                    throw;
                }


                // Uses the current UTC time, so daylight saving is taken as it stands today, not
                // at the birth date.
                birthData.Data.Entities.TimeZone.GoogleTimeZoneResponse GMT = GetLocalUTC(Convert.ToDouble(entLatt.Text), Convert.ToDouble(entLong.Text), DateTime.UtcNow);
                // The two offsets are in seconds, so rounding and then dividing by 3600 gives
                // hours. For example, 19800 s becomes 5.5.
                Constants.chartGMT = Math.Round(GMT.dstOffset + GMT.rawOffset) / 3600;
                // Parsing to decimal and back stores the coordinates as normalized numeric strings
                // instead of the raw entry text.
                Constants.chartLatt = Convert.ToDecimal(entLatt.Text).ToString();
                Constants.chartLong = Convert.ToDecimal(entLong.Text).ToString();
            }
            catch (Exception ex)
            {
                // Any parse or lookup failure is only logged, and the previous Constants values
                // stay in place.
                birthData.Data.Crashlytics.TrackError(ex);
            }
        }

        /// <summary>
        /// Unchecked male is taken to mean female, because the two radios share one parent layout
        /// and only one can be checked at a time.
        /// </summary>
        public void rbtnMale_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            if (rbtnMale.IsChecked)
                ask.gender = "MALE";
            else
                ask.gender = "FEMALE";
        }

        /// <summary>
        /// Picking an event date enables that row's time picker and recomputes the time zone for
        /// that date at the row's current time.
        /// </summary>
        public void dpkr_DateSelected(object sender, Xamarin.Forms.DateChangedEventArgs e)
        {
            if (sender is DatePicker datePicker)
            {
                switch (datePicker.ClassId)
                {
                    case "1":
                        tpkr1.IsEnabled = true;
                        // TimeSpan prints as HH:mm:ss, so the first argument fits the "dd-MM-yyyy
                        // HH:mm:ss" pattern that LocationAPIs parses, for example "05-03-1990
                        // 14:30:00". The second argument is the date alone.
                        LocationAPIs(dpkr1.Date.Date.ToString("dd-MM-yyyy") + " " + tpkr1.Time, dpkr1.Date.Date.ToString("dd-MM-yyyy"));
                        break;
                    case "2":
                        tpkr2.IsEnabled = true;
                        LocationAPIs(dpkr2.Date.Date.ToString("dd-MM-yyyy") + " " + tpkr2.Time, dpkr2.Date.Date.ToString("dd-MM-yyyy"));
                        break;
                    case "3":
                        tpkr3.IsEnabled = true;
                        LocationAPIs(dpkr3.Date.Date.ToString("dd-MM-yyyy") + " " + tpkr3.Time, dpkr3.Date.Date.ToString("dd-MM-yyyy"));
                        break;
                    case "4":
                        tpkr4.IsEnabled = true;
                        LocationAPIs(dpkr4.Date.Date.ToString("dd-MM-yyyy") + " " + tpkr4.Time, dpkr4.Date.Date.ToString("dd-MM-yyyy"));
                        break;
                }
            }
        }

        /// <summary>
        /// Leaving a time picker repeats the lookup with the newly chosen time. The row is
        /// identified by the ClassId that EventRow set.
        /// </summary>
        public void tpkr_Unfocused(object sender, Xamarin.Forms.FocusEventArgs e)
        {
            if (sender is TimePicker timePicker)
            {
                switch (timePicker.ClassId)
                {
                    case "1":
                        LocationAPIs(dpkr1.Date.Date.ToString("dd-MM-yyyy") + " " + tpkr1.Time, dpkr1.Date.Date.ToString("dd-MM-yyyy"));
                        break;
                    case "2":
                        LocationAPIs(dpkr2.Date.Date.ToString("dd-MM-yyyy") + " " + tpkr2.Time, dpkr2.Date.Date.ToString("dd-MM-yyyy"));
                        break;
                    case "3":
                        LocationAPIs(dpkr3.Date.Date.ToString("dd-MM-yyyy") + " " + tpkr3.Time, dpkr3.Date.Date.ToString("dd-MM-yyyy"));
                        break;
                    case "4":
                        LocationAPIs(dpkr4.Date.Date.ToString("dd-MM-yyyy") + " " + tpkr4.Time, dpkr4.Date.Date.ToString("dd-MM-yyyy"));
                        break;
                }
            }
        }

        /// <summary>
        /// Records the event timestamp, prefers typed coordinates over stored ones, and, when a
        /// latitude is known, turns the looked-up offset into hours before passing both strings on
        /// to LoadAPIs. Any failure is logged and LoadAPIs is then skipped, for example a timestamp
        /// that does not match the parse pattern or coordinates that do not parse.
        /// </summary>
        public void LocationAPIs(string date, string dob)
        {
            try
            {
                string zoneVal;
                
                if (!(string.IsNullOrEmpty(pkr1.SelectedItem?.ToString())))
                    zoneVal = pkr1.SelectedItem.ToString();
                else
                    zoneVal = "A";
                Constants.datetimezone = date;
                // An empty entry keeps whatever coordinates Constants already holds, such as those
                // stored by btnSeachPlace.
                if (!(string.IsNullOrEmpty(entLong.Text)))
                    Constants.chartLong = entLong.Text;
                if (!(string.IsNullOrEmpty(entLatt.Text)))
                    Constants.chartLatt = entLatt.Text;

                if (!string.IsNullOrEmpty(Constants.chartLatt))
                {
                    // The timestamp is the event's own moment, so the daylight-saving part
                    // reflects that date.
                    birthData.Data.Entities.TimeZone.GoogleTimeZoneResponse response = GetLocalUTC(Convert.ToDouble(Constants.chartLatt), Convert.ToDouble(Constants.chartLong), DateTime.ParseExact(Constants.datetimezone, "dd-MM-yyyy HH:mm:ss", CultureInfo.InvariantCulture));
                    // Rounding happens in seconds, before the division. For example, 3600 + 18000
                    // = 21600 s gives 6 hours.
                    Constants.chartGMT = response.dstOffset + response.rawOffset;
                    Constants.chartGMT = Math.Round(Constants.chartGMT, 2);
                    Constants.chartGMT = Constants.chartGMT / 3600;
                }
                // Runs even when no latitude is known, in which case chartGMT keeps its earlier
                // value.
                LoadAPIs(date, dob);
            }
            catch (Exception ex)
            {
                birthData.Data.Crashlytics.TrackError(ex);
            }
        }

        /// <summary>
        /// Choosing an event type recomputes the time zone for that row. Unlike dpkr_DateSelected,
        /// this passes the date plus time as both arguments.
        /// </summary>
        public void pkr_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (sender is Picker picker)
            {
                switch (picker.ClassId)
                {
                    case "1":
                        if (!(string.IsNullOrEmpty(dpkr1.Date.ToString("dd-MM-yyyy") + " " + tpkr1.Time)))
                            LocationAPIs(dpkr1.Date.ToString("dd-MM-yyyy") + " " + tpkr1.Time, dpkr1.Date.ToString("dd-MM-yyyy") + " " + tpkr1.Time);
                        break;
                    case "2":
                        if (!(string.IsNullOrEmpty(dpkr2.Date.ToString("dd-MM-yyyy") + " " + tpkr2.Time)))
                            LocationAPIs(dpkr2.Date.ToString("dd-MM-yyyy") + " " + tpkr2.Time, dpkr2.Date.ToString("dd-MM-yyyy") + " " + tpkr2.Time);
                        break;
                    case "3":
                        if (!(string.IsNullOrEmpty(dpkr3.Date.ToString("dd-MM-yyyy") + " " + tpkr3.Time)))
                            LocationAPIs(dpkr3.Date.ToString("dd-MM-yyyy") + " " + tpkr3.Time, dpkr3.Date.ToString("dd-MM-yyyy") + " " + tpkr3.Time);
                        break;
                    case "4":
                        if (!(string.IsNullOrEmpty(dpkr4.Date.ToString("dd-MM-yyyy") + " " + tpkr4.Time)))
                            LocationAPIs(dpkr4.Date.ToString("dd-MM-yyyy") + " " + tpkr4.Time, dpkr4.Date.ToString("dd-MM-yyyy") + " " + tpkr4.Time);
                        break;
                }
            }
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal, for example
        /// O'Neil becomes O''Neil. A null value stays null.
        /// </summary>
        private static string SqlText(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Percent-encodes a value for a query string, for example "a b&amp;c" becomes "a%20b%26c".
        /// A null value stays null instead of throwing.
        /// </summary>
        private static string UrlText(string value)
        {
            return value == null ? null : Uri.EscapeDataString(value);
        }

        /// <summary>
        /// First rejects a question that was already asked. It then checks the required fields in
        /// order and shows a popup for the first one that fails, and builds and sends the request
        /// only when all of them pass. Errors outside the inner try are reported with the date
        /// message.
        /// </summary>
        public void btnSubmitPage(object sender, EventArgs e)
        {
            try
            {
                //Check chart is already exist or not
                if (IsChartExist(ask.name, ask.gender, ask.email, ask.phone, ask.msg, ask.dob, Constants.chartLatt, Constants.chartLong, Constants.chartGMT.ToString()))
                {
                    PopupNavigation.Instance.PushAsync(new PopupPage1("You have already asked this question"));
                    return;
                }

                if (string.IsNullOrEmpty(ask.name))
                {
                    PopupNavigation.Instance.PushAsync(new PopupPage1("Please Enter Name"));
                }
                else if (string.IsNullOrEmpty(ask.gender))
                {
                    PopupNavigation.Instance.PushAsync(new PopupPage1("Please Select Gender"));
                }
                else if (string.IsNullOrEmpty(ask.email))
                {
                    PopupNavigation.Instance.PushAsync(new PopupPage1("Please Enter Email"));
                }
                else if (!ValidateEmail(ask.email))
                {
                    PopupNavigation.Instance.PushAsync(new PopupPage1("Please Enter Proper Email"));
                }
                else if (string.IsNullOrEmpty(ask.phone))
                {
                    PopupNavigation.Instance.PushAsync(new PopupPage1("Please Enter Phone Number"));
                }
                else if (string.IsNullOrEmpty(entLatt.Text))
                {
                    PopupNavigation.Instance.PushAsync(new PopupPage1("Please Select Place"));
                }
                else if (string.IsNullOrEmpty(ask.msg))
                {
                    PopupNavigation.Instance.PushAsync(new PopupPage1("Please write your query"));
                }
                else if (!(lblofferdiscount.IsVisible) && string.IsNullOrEmpty(ask.dob))
                {
                    // The birth date and time are required only while the offer labels are hidden.
                    // When the offer is shown, missing values pass through.
                    PopupNavigation.Instance.PushAsync(new PopupPage1("Please Select Date of Birth"));
                }
                else if (!(lblofferdiscount.IsVisible) && string.IsNullOrEmpty(ask.tob))
                {
                    PopupNavigation.Instance.PushAsync(new PopupPage1("Please Select Time of Birth"));
                }
                else
                {
                    if (string.IsNullOrEmpty(entLatt.Text))
                    {
                        ask.latitude = "0.00";
                        ask.longitude = "0.00";
                        ask.gmt = "00:00";
                    }
                    else
                    {
                        // ask.gmt receives the hour offset text stored by LocationAPIs or
                        // btnSeachPlace, for example "5.5" or "-3.5".
                        ask.latitude = entLatt.Text;
                        ask.longitude = entLong.Text;
                        ask.gmt = Constants.chartGMT.ToString();
                    }

                    if (Constants.isValidDob(ask.dob))
                    {
                        try
                        {
                            // timezoneVal keeps 10000 unless ask.gmt is negative with the fraction
                            // text "50". For "-3.50" the hour part and "30" are joined into -330.
                            // If the device's own UTC offset in minutes equals that number, the
                            // fraction is rewritten as ".-30" for negative hours or ".30"
                            // otherwise.
                            int timezoneVal = 10000;
                            var gmttime = ask.gmt.Split('.');
                            if (ask.gmt.Contains('.') && ask.gmt.Contains('-') && gmttime[1] == "50")
                            {
                                string[] gmtArr = ask.gmt.Split('.');
                                int gmtInt = Convert.ToInt32(gmtArr[0]);
                                // A zero hour becomes "-00", so "-0.50" would give "-0030", which
                                // parses as -30.
                                var hrs = gmtInt == 0 ? "-00" : gmtInt.ToString();
                                timezoneVal = Convert.ToInt32(hrs + "30");
                            }
                            // This comparison uses the device offset, not the chart's offset.
                            if (TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalMinutes == timezoneVal)
                            {
                                if (gmttime[0].Contains("-"))
                                    ask.gmt = gmttime[0] + ".-30";
                                else
                                    ask.gmt = gmttime[0] + ".30";
                            }

                            // The path is used only later, when fetched page content is decoded.
                            string path = DependencyService.Get<IFileService>().GetFilePath("birthData1.sqlite3");
                            // The UPDATE has no WHERE clause, so every Registration row gets the
                            // email as login, the phone as both password and phone, the name and
                            // gender, and isSaved set to 0. Each value first goes through SqlText.
                            App.database.currExecute("UPDATE Registration set login = '" + SqlText(ask.email) + "', password = '" + SqlText(ask.phone) + "', name = '" + SqlText(ask.name) + "', phone = '" + SqlText(ask.phone) + "', gender = '" + SqlText(ask.gender) + "', isSaved = 0");

                            string strQue = string.Empty;
                            // For subject 225 with a question chosen, the concern joins the name,
                            // the question text and the message with pre-encoded ", on " and ",
                            // \"" separators. In every other case it is the encoded message alone.
                            if (Constants.subject.subid == 225 && Constants.Question != null)
                                strQue = UrlText(entname.Text) + "%2C%20on%20" + UrlText(Constants.Question.quesen) + "%2C%20%22" + UrlText(ask.msg);
                            else
                                strQue = UrlText(ask.msg);
                            // This lookup uses the birth moment, and only its dstOffset is read
                            // below.
                            birthData.Data.Entities.TimeZone.GoogleTimeZoneResponse response = GetLocalUTC(Convert.ToDouble(ask.latitude), Convert.ToDouble(ask.longitude), Convert.ToDateTime(ask.dob + ' ' + ask.tob));

                            // An offset of zero collapses to "0". Otherwise the first two
                            // characters of the text are read as hours and the last two as
                            // minutes. Any parse failure falls into the catch below, which shows
                            // the retry popup.
                            if (Convert.ToDouble(ask.gmt) == 0.0)
                                ask.gmt = "0";
                            else
                            {
                                string gmt = ask.gmt.ToString();
                                string hr;
                                switch (gmt.Length)
                                {
                                    case 2:
                                        hr = gmt;
                                        break;
                                    default:
                                        hr = gmt.Substring(0, 2);
                                        break;
                                }
                                int hrnum = Convert.ToInt32(hr);
                                string minSt = gmt.Substring(gmt.Length - 2);
                                int minNum = Convert.ToInt32(minSt);
                                double dayLightSeconds = response.dstOffset;
                                double dayInMin = dayLightSeconds / 60;
                                string askString = dayInMin.ToString();
                                double val;
                                int newVal = gmt.Length == 2 ? Convert.ToInt32(" - 00") : Convert.ToInt32(gmt);
                                // Hours from 0 to 23 add hours and minute-seconds to the device
                                // offset, with the minutes negated above hour 20. For "1030" on a
                                // device at UTC this gives (36000 + 30) / 3600 ≈ 10.008.
                                if (newVal <= 100 && newVal >= -100)
                                {
                                    int gmtInt = Convert.ToInt32(gmt);
                                    val = ((TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalMinutes * 60) + gmtInt) / (60 * 60);
                                }
                                else if (hrnum >= 0 && hrnum < 24)
                                {
                                    if (hrnum > 20)
                                        minNum = minNum * -1;
                                    var minTime = TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalMinutes;
                                    // A minute part of 20 on a device 30 minutes from UTC forces
                                    // the result to the text of -3.50.
                                    if (minNum == 20 && minTime == 30)
                                    {
                                        ask.gmt = (-3.50).ToString();
                                    }
                                    else
                                    {
                                        ask.gmt = (((TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalMinutes * 60) + (hrnum * 3600 + minNum)) / (60 * 60)).ToString();
                                    }
                                }
                                else if (minNum.ToString().Length == 1)
                                {
                                    // Reached for hours outside 0 to 23 with a one-digit minute
                                    // part. Here the minutes are multiplied by 6. For "-505" on a
                                    // device at UTC: hour "-5", minutes 5, so (-18000 + 30) / 3600
                                    // ≈ -4.992.
                                    val = ((TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalMinutes * 60) + (hrnum * 3600 + minNum * 6)) / (60 * 60);
                                    ask.gmt = val.ToString();
                                }
                                else
                                    ask.gmt = (((TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalMinutes * 60) + (hrnum * 3600 + minNum)) / (60 * 60)).ToString();
                                // A result strictly between -10 and -5 is discarded, and the
                                // original text is restored as a number string. A two-character
                                // original gets ".00" appended before parsing.
                                if (Convert.ToDouble(ask.gmt) > -10 && Convert.ToDouble(ask.gmt) < -5)
                                {
                                    ask.gmt = (gmt.Length == 2 ? Convert.ToDouble(gmt + ".00") : Convert.ToDouble(gmt)).ToString();
                                }
                            }

                            // Builds the query string shared by every server call below. Name,
                            // email, phone and concern are percent-encoded. Place, coordinates,
                            // gmt, topic, answerer and amount are appended as stored, and the
                            // birth date is reformatted to yyyy-MM-dd.
                            var data = string.Empty;
                            // The coordinates fall back to "0" only when both entries are exactly
                            // empty.
                            if (entLatt.Text != "" || entLong.Text != "")
                                data = "?name=" + UrlText(ask.name) + "&gender=" + ask.gender + "&isOld=Yes&email=" + UrlText(ask.email) + "&mobile=" + UrlText(ask.phone) + "&place=" + Constants.chartSearchPlace + "&latitude=" + ask.latitude + "&longitude=" + ask.longitude + "&dob=" + Convert.ToDateTime(ask.dob).ToString("yyyy-MM-dd") + "&tob=" + ask.tob + "&gmt=" + ask.gmt + "&askconcern=" + strQue + "&topic=" + Constants.subject.subeng + "&answerBy=" + Constants.UserName + "&amount=" + Constants.strApplyAmount;
                            else
                                data = "?name=" + UrlText(ask.name) + "&gender=" + ask.gender + "&isOld=Yes&email=" + UrlText(ask.email) + "&mobile=" + UrlText(ask.phone) + "&place=" + Constants.chartSearchPlace + "&latitude=" + "0" + "&longitude=" + "0" + "&dob=" + Convert.ToDateTime(ask.dob).ToString("yyyy-MM-dd") + "&tob=" + ask.tob + "&gmt=" + ask.gmt + "&askconcern=" + strQue + "&topic=" + Constants.subject.subeng + "&answerBy=" + Constants.UserName + "&amount=" + Constants.strApplyAmount;

                            //Create Page

                            if (Constants.OldChartId == 0 && Constants.subject.subid == 225 && Constants.Question != null && !String.IsNullOrEmpty(Constants.Question.queen))
                            {
                                // The createpage flow runs only for subject 225, with no previous
                                // chart id and a question whose queen text is non-empty. It sends
                                // an api-key header.
                                List<Header> headers = new List<Header>();
                                headers.Add(new birthData.Services.Header() { key = "api-key", value = "YOUR_API_KEY" });
                                string url = Constants.LalKitabBaseUrl + "createpage" + data;
                                var createUrl = Web.Request("GET", url, headers);

                                // Any status other than Success ends the method silently through
                                // the else-return below, with no chat and no popup.
                                if (createUrl["Status"].ToString() == "Success")
                                {
                                    var values1 = new RestClient(Constants.LalKitabBaseUrl).Execute(new RestRequest("createchart" + data, Method.POST));
                                    // The createchart reply is split on '~' and field 7 becomes
                                    // the new chart id. A reply with fewer than eight fields
                                    // aborts with the retry popup.
                                    string[] chartFields = (values1.Content ?? string.Empty).Split('~');
                                    if (chartFields.Length < 8)
                                    {
                                        PopupNavigation.Instance.PushAsync(new PopupPage1("Unable to submit your question, please try again"));
                                        return;
                                    }
                                    string newChartid = chartFields[7];

                                    // The new chart id goes out as parentid and the login email as
                                    // parent, added to the same query string.
                                    var values = new RestClient(Constants.LalKitabBaseUrl).Execute(new RestRequest("dummy_createcocate" + data + "&parentid=" + newChartid + "&parent=" + Constants.loginemail, Method.POST));
                                    // A reply of exactly "A" skips fetching page content, but the
                                    // flow still continues to chat or payment.
                                    if (values.Content != "A")
                                    {
                                        List<Header> headersNew = new List<Header>();
                                        headersNew.Add(new birthData.Services.Header() { key = "api-key", value = "YOUR_API_KEY" });
                                        url = Constants.LalKitabBaseUrl + "fetchpagecontent?email=" + Constants.loginemail + "&parent="+ask.email;
                                        var createUrlNew = Web.Request("GET", url, headersNew);
                                        if (createUrlNew["Status"].ToString() == "Success")
                                        {
                                            // The fetched payload is Base64-decoded and then
                                            // parsed, using the database path, into page content.
                                            var data1 = Web.Base64Decode(createUrlNew["DecodedData"].ToString());
                                            var content = Web.ApiDecodeForToClass(data1, path);

                                            if (content != null)
                                            {
                                                // The page, menus and sorted blocks are cached in
                                                // Application.Current.Properties. A null menu or
                                                // block list is replaced with an empty one, so
                                                // readers find a list under each key.
                                                Application.Current.Properties["CurrentPage"] = content.page;
                                                var pageData = content.page.data;
                                                if (pageData != null)
                                                {
                                                    var menuBlocks = pageData.menus;
                                                    if (menuBlocks != null)
                                                    {
                                                        Application.Current.Properties["MenuBlocks"] = menuBlocks;
                                                    }
                                                    else
                                                    {
                                                        menuBlocks = new List<MenuBlock>();
                                                        Application.Current.Properties["MenuBlocks"] = menuBlocks;
                                                    }
                                                    var blocks = pageData.blocks;
                                                    if (blocks != null)
                                                    {
                                                        var blocksList1 = Web.BlocksSort(blocks);
                                                        Application.Current.Properties["CurrentPageBlocks"] = blocksList1;
                                                    }
                                                    else
                                                    {
                                                        blocks = new List<Block>();
                                                        Application.Current.Properties["CurrentPageBlocks"] = blocks;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                    return;
                            }
                            else
                            {
                                // All other cases post to createchart_1_new. A transport failure
                                // or a status outside 200 to 299 shows the retry popup and stops
                                // before chat or payment.
                                var values = new RestClient(Constants.LalKitabBaseUrl).Execute(new RestRequest("createchart_1_new" + data, Method.POST));
                                if (values.ResponseStatus != ResponseStatus.Completed || (int)values.StatusCode < 200 || (int)values.StatusCode > 299)
                                {
                                    PopupNavigation.Instance.PushAsync(new PopupPage1("Unable to submit your question, please try again"));
                                    return;
                                }
                            }

                            // Once submission succeeds, chat mode opens a chat page modally for
                            // the logged-in email. Otherwise a payment-done popup with status
                            // "SUCCESS" and the user id is pushed.
                            if (Constants.OpenForChat)
                            {
                                AskQuestions askQuestions = this;
                                ChatPageInfo chatPage = new ChatPageInfo(Constants.loginemail);
                                List<DetailPage.ChatPageInfo> model = new List<DetailPage.ChatPageInfo>();
                                model.Add(chatPage);
                                askQuestions.Navigation.PushModalAsync(new ChatPageView3(model));
                            }
                            else
                            {
                                string paymentStatus = "SUCCESS";
                                var confirmationPopup = new FreeChatPageDetail.PaymentDonePopup(paymentStatus, Constants.UserId, "s");
                                PopupNavigation.Instance.PushAsync(confirmationPopup, true);

                            }
                        }
                        catch (Exception exception)
                        {
                            var restData = exception.ToString();
                            // Failures in parsing, lookup, the database or the network are logged
                            // here, and the user sees the retry message instead of the date
                            // message.
                            birthData.Data.Crashlytics.TrackError(exception);
                            PopupNavigation.Instance.PushAsync(new PopupPage1("Unable to submit your question, please try again"));
                        }
                    }
                    else
                        PopupNavigation.Instance.PushAsync(new PopupPage1("Please Enter Proper Date"));
                }
            }
            catch (global::System.Exception ex)
            {
                // Errors from the duplicate check or from validation land here and are shown as a
                // date problem.
                birthData.Data.Crashlytics.TrackError(ex);
                PopupNavigation.Instance.PushAsync(new PopupPage1("Please Enter Proper Date"));
            }
        }

        /// <summary>
        /// Branches on IsExpanded as read when the handler runs. If it reads expanded, all four
        /// time pickers are disabled. Otherwise each row that has an event type chosen gets its
        /// time picker enabled and its time zone recomputed.
        /// </summary>
        public void exp_Tapped(object sender, EventArgs e)
        {
            if (expander.IsExpanded)
            {
                tpkr1.IsEnabled = false;
                tpkr2.IsEnabled = false;
                tpkr3.IsEnabled = false;
                tpkr4.IsEnabled = false;
            }
            else
            {
                // The combined date and time string always contains a space, so this first check
                // holds; the picker selection is the test that actually decides.
                if (!(string.IsNullOrEmpty(dpkr1.Date.ToString("dd-MM-yyyy") + " " + tpkr1.Time)))
                    if (!(string.IsNullOrEmpty(pkr1.SelectedItem?.ToString())))
                    {
                        tpkr1.IsEnabled = true;
                        LocationAPIs(dpkr1.Date.ToString("dd-MM-yyyy") + " " + tpkr1.Time, dpkr1.Date.ToString("dd-MM-yyyy") + " " + tpkr1.Time);
                    }
                if (!(string.IsNullOrEmpty(dpkr2.Date.ToString("dd-MM-yyyy") + " " + tpkr2.Time)))
                    if (!(string.IsNullOrEmpty(pkr2.SelectedItem?.ToString())))
                    {
                        tpkr2.IsEnabled = true;
                        LocationAPIs(dpkr2.Date.ToString("dd-MM-yyyy") + " " + tpkr2.Time, dpkr2.Date.ToString("dd-MM-yyyy") + " " + tpkr2.Time);
                    }
                if (!(string.IsNullOrEmpty(dpkr3.Date.ToString("dd-MM-yyyy") + " " + tpkr3.Time)))
                    if (!(string.IsNullOrEmpty(pkr3.SelectedItem?.ToString())))
                    {
                        tpkr3.IsEnabled = true;
                        LocationAPIs(dpkr3.Date.ToString("dd-MM-yyyy") + " " + tpkr3.Time, dpkr3.Date.ToString("dd-MM-yyyy") + " " + tpkr3.Time);
                    }
                if (!(string.IsNullOrEmpty(dpkr4.Date.ToString("dd-MM-yyyy") + " " + tpkr4.Time)))
                    if (!(string.IsNullOrEmpty(pkr4.SelectedItem?.ToString())))
                    {
                        tpkr4.IsEnabled = true;
                        LocationAPIs(dpkr4.Date.ToString("dd-MM-yyyy") + " " + tpkr4.Time, dpkr4.Date.ToString("dd-MM-yyyy") + " " + tpkr4.Time);
                    }
            }
        }

        /// <summary>
        /// Returns to the previous page on the navigation stack without submitting anything.
        /// </summary>
        public void imgHome_Tapped(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }
    }
}
