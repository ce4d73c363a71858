/*
 * Builds, in code, a table of dasha periods: a header strip with toggles and navigation buttons
 * above a scrollable grid. The grid's first row holds tappable MD, AD, PD and SD headers, and each
 * of the nine rows below holds one label per dasha column plus a start/end pair. The constructor
 * lays out the controls and resets their styling, then creates a DashaViewModel and redraws
 * through ApplyData whenever that model raises PropoertyChanged. The styling methods at the end
 * walk the same 36 cell stacks and labels and differ only in whether they set the background, the
 * font size or both. Every cell field is assigned in InitializeComponent, so each member that
 * touches them depends on it having run first.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace birthData.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DashaView : ContentView
    {
        /// <summary>
        /// Empty label at the left end of the header strip; nothing in this code sets its text.
        /// </summary>
        Label tb;
        StackLayout FeatureStack;
        CheckBox chkboxsign;
        CheckBox chkboxSPS;
        /// <summary>
        /// rbtnSPS and rbtnKP share FeatureStack as their parent, so Xamarin.Forms treats them as
        /// one group and checking one unchecks the other.
        /// </summary>
        RadioButton rbtnSPS;
        RadioButton rbtnKP;
        ImageButton btnPrevious;
        ImageButton btnNext;
        Grid mainGrid;
        /// <summary>
        /// mainGrid holds the whole table; colAD, colPD and colSD are its second to fourth columns,
        /// 65 wide each, and are kept as fields while the other three column definitions are not.
        /// </summary>
        ColumnDefinition colAD;
        ColumnDefinition colPD;
        ColumnDefinition colSD;
        /// <summary>
        /// Row 0 header labels for the four dasha columns, each wired to its own tap handler.
        /// </summary>
        Label lblHMD, lblHAD, lblHPD, lblHSD;
        /// <summary>
        /// One stack per table cell, named by column and by row 1 to 9; each wraps the matching lbl
        /// field, so a cell's background can be tinted on the stack while its font is changed on
        /// the label.
        /// </summary>
        StackLayout stakMD1, stakMD2, stakMD3, stakMD4, stakMD5, stakMD6, stakMD7, stakMD8, stakMD9;
        Label lblMD1, lblMD2, lblMD3, lblMD4, lblMD5, lblMD6, lblMD7, lblMD8, lblMD9;
        StackLayout stakAD1, stakAD2, stakAD3, stakAD4, stakAD5, stakAD6, stakAD7, stakAD8, stakAD9;
        Label lblAD1, lblAD2, lblAD3, lblAD4, lblAD5, lblAD6, lblAD7, lblAD8, lblAD9;
        StackLayout stakPD1, stakPD2, stakPD3, stakPD4, stakPD5, stakPD6, stakPD7, stakPD8, stakPD9;
        Label lblPD1, lblPD2, lblPD3, lblPD4, lblPD5, lblPD6, lblPD7, lblPD8, lblPD9;
        StackLayout stakSD1, stakSD2, stakSD3, stakSD4, stakSD5, stakSD6, stakSD7, stakSD8, stakSD9;
        Label lblSD1, lblSD2, lblSD3, lblSD4, lblSD5, lblSD6, lblSD7, lblSD8, lblSD9;
        /// <summary>
        /// Start and end labels for each of the nine rows, stacked together in grid column 5.
        /// </summary>
        Label lblStart1, lblStart2, lblStart3, lblStart4, lblStart5, lblStart6, lblStart7, lblStart8, lblStart9;
        Label lblEnd1, lblEnd2, lblEnd3, lblEnd4, lblEnd5, lblEnd6, lblEnd7, lblEnd8, lblEnd9;

        /// <summary>
        /// Created inside the constructor's try block; it stays null if MakeSpsAsDefault or the
        /// color setup throws first.
        /// </summary>
        DashaViewModel VM;
        /// <summary>
        /// InitializeComponent runs outside the try, so a layout failure propagates to the caller.
        /// MakeSpsAsDefault inside the try needs the cell fields it creates. Any exception in the
        /// try is written to debug output and swallowed, which leaves VM unset and no change
        /// handler attached.
        /// </summary>
        public DashaView(IUserData User)
        {
            InitializeComponent();
            try
            {
                MakeSpsAsDefault();
                // The same light color goes on both the grid and the view itself, so the space
                // around the grid matches the table.
                Color BGColorOfGrid = Color.FromHex("#F9F9F9");
                mainGrid.BackgroundColor = BGColorOfGrid;
                this.BackgroundColor = BGColorOfGrid;

                VM = new DashaViewModel(User);

                // The lambda captures User, so each change notification re-applies data for the
                // user passed in here; the handler is never detached in this code.
                VM.PropoertyChanged += (sender, args) =>
                {
                    ApplyData(User);
                };
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.ToString());
            }
        }

        #region layout

        /// <summary>
        /// Builds every control in code and stores it in the fields above. mainGrid is created
        /// before the helper calls because each helper adds its child straight into it. The grid
        /// has six columns (four dasha columns of 65, a zero-width spacer, a 100-wide start/end
        /// column) and ten rows: a 35-high header row and nine default rows. Cell ClassIds run one
        /// behind the row, so row 1 gets "0" and row 9 gets "8". rbtnSPS is checked in its
        /// initializer before its handler is attached, so that handler does not fire for the
        /// initial state. The ScrollView scrolls both ways, so a table wider than the screen stays
        /// reachable.
        /// </summary>
        private void InitializeComponent()
        {
            tb = new Label { Margin = new Thickness(10, 0, 0, 0) };

            chkboxsign = new CheckBox { VerticalOptions = LayoutOptions.Center, Margin = new Thickness(5, 0, 0, 0) };
            chkboxsign.CheckedChanged += chkboxsign_CheckedChanged;

            chkboxSPS = new CheckBox { VerticalOptions = LayoutOptions.Center, Margin = new Thickness(5, 0, 0, 0) };
            chkboxSPS.CheckedChanged += chkboxSPS_CheckedChanged;

            rbtnSPS = new RadioButton { VerticalOptions = LayoutOptions.Center, IsChecked = true };
            rbtnSPS.CheckedChanged += rbtnSPS_Checked;

            rbtnKP = new RadioButton { VerticalOptions = LayoutOptions.Center, Margin = new Thickness(5, 0, 0, 0) };
            rbtnKP.CheckedChanged += rbtnKP_Checked;

            FeatureStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 50,
                Children =
                {
                    chkboxsign,
                    new Label { Text = "Sig", VerticalOptions = LayoutOptions.CenterAndExpand },
                    chkboxSPS,
                    rbtnSPS,
                    new Label { Text = "SPS", VerticalOptions = LayoutOptions.CenterAndExpand },
                    rbtnKP,
                    new Label { Text = "KP", VerticalOptions = LayoutOptions.CenterAndExpand }
                }
            };

            btnPrevious = new ImageButton
            {
                Source = "left.png",
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.EndAndExpand,
                WidthRequest = 20,
                HeightRequest = 20,
                BackgroundColor = Color.Transparent
            };
            btnPrevious.Clicked += btnPrevious_Clicked;

            btnNext = new ImageButton
            {
                Margin = new Thickness(5, 0, 5, 0),
                Padding = new Thickness(0),
                Source = "right.png",
                WidthRequest = 20,
                HeightRequest = 20,
                BackgroundColor = Color.Transparent
            };
            btnNext.Clicked += btnNext_Click;

            var searchButton = new ImageButton
            {
                Source = "searchicon.png",
                WidthRequest = 25,
                HeightRequest = 25,
                HorizontalOptions = LayoutOptions.End,
                Margin = new Thickness(0, 2, 5, 0),
                BackgroundColor = Color.Transparent
            };
            searchButton.Clicked += search_Clicked;

            var headerStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HeightRequest = 30,
                Children = { tb, FeatureStack, btnPrevious, btnNext, searchButton }
            };

            mainGrid = new Grid { HorizontalOptions = LayoutOptions.FillAndExpand };

            colAD = new ColumnDefinition { Width = new GridLength(65) };
            colPD = new ColumnDefinition { Width = new GridLength(65) };
            colSD = new ColumnDefinition { Width = new GridLength(65) };
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(65) });
            mainGrid.ColumnDefinitions.Add(colAD);
            mainGrid.ColumnDefinitions.Add(colPD);
            mainGrid.ColumnDefinitions.Add(colSD);
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0) });
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(100) });

            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(35) });
            for (int row = 1; row < 10; row++)
            {
                mainGrid.RowDefinitions.Add(new RowDefinition());
            }

            var verticalLine = new BoxView { Color = Color.Black, WidthRequest = 0.5, HorizontalOptions = LayoutOptions.StartAndExpand };
            Grid.SetColumn(verticalLine, 5);
            Grid.SetRowSpan(verticalLine, 10);
            mainGrid.Children.Add(verticalLine);

            for (int row = 0; row < 10; row++)
            {
                var line = new BoxView { Color = Color.Black, HeightRequest = 0.5, VerticalOptions = LayoutOptions.StartAndExpand };
                Grid.SetRow(line, row);
                Grid.SetColumnSpan(line, 7);
                mainGrid.Children.Add(line);
            }

            lblHMD = CreateHeaderLabel("MD", 0, md_Tapped);
            lblHAD = CreateHeaderLabel("AD", 1, ad_tapped);
            lblHPD = CreateHeaderLabel("PD", 2, Pd_tapped);
            lblHSD = CreateHeaderLabel("SD", 3, Sd_tapped);

            var blankHeader = new Label { Text = "", HorizontalOptions = LayoutOptions.Center, FontSize = 14 };
            Grid.SetColumn(blankHeader, 4);
            mainGrid.Children.Add(blankHeader);

            var periodHeader = new StackLayout
            {
                Margin = new Thickness(5, 0, 0, 0),
                Children =
                {
                    new Label { Text = "Starting", HorizontalOptions = LayoutOptions.StartAndExpand, FontSize = 14 },
                    new Label { Text = "Ending", HorizontalOptions = LayoutOptions.StartAndExpand, FontSize = 14, Margin = new Thickness(0, -5, 0, 0) }
                }
            };
            Grid.SetColumn(periodHeader, 5);
            mainGrid.Children.Add(periodHeader);

            stakMD1 = CreateDashaCell(lblMD1 = new Label(), 1, 0, "0", MahaDasha_Tapped);
            stakMD2 = CreateDashaCell(lblMD2 = new Label(), 2, 0, "1", MahaDasha_Tapped);
            stakMD3 = CreateDashaCell(lblMD3 = new Label(), 3, 0, "2", MahaDasha_Tapped);
            stakMD4 = CreateDashaCell(lblMD4 = new Label(), 4, 0, "3", MahaDasha_Tapped);
            stakMD5 = CreateDashaCell(lblMD5 = new Label(), 5, 0, "4", MahaDasha_Tapped);
            stakMD6 = CreateDashaCell(lblMD6 = new Label(), 6, 0, "5", MahaDasha_Tapped);
            stakMD7 = CreateDashaCell(lblMD7 = new Label(), 7, 0, "6", MahaDasha_Tapped);
            stakMD8 = CreateDashaCell(lblMD8 = new Label(), 8, 0, "7", MahaDasha_Tapped);
            stakMD9 = CreateDashaCell(lblMD9 = new Label(), 9, 0, "8", MahaDasha_Tapped);

            stakAD1 = CreateDashaCell(lblAD1 = new Label(), 1, 1, "0", AntarDasha_Tapped);
            stakAD2 = CreateDashaCell(lblAD2 = new Label(), 2, 1, "1", AntarDasha_Tapped);
            stakAD3 = CreateDashaCell(lblAD3 = new Label(), 3, 1, "2", AntarDasha_Tapped);
            stakAD4 = CreateDashaCell(lblAD4 = new Label(), 4, 1, "3", AntarDasha_Tapped);
            stakAD5 = CreateDashaCell(lblAD5 = new Label(), 5, 1, "4", AntarDasha_Tapped);
            stakAD6 = CreateDashaCell(lblAD6 = new Label(), 6, 1, "5", AntarDasha_Tapped);
            stakAD7 = CreateDashaCell(lblAD7 = new Label(), 7, 1, "6", AntarDasha_Tapped);
            stakAD8 = CreateDashaCell(lblAD8 = new Label(), 8, 1, "7", AntarDasha_Tapped);
            stakAD9 = CreateDashaCell(lblAD9 = new Label(), 9, 1, "8", AntarDasha_Tapped);

            stakPD1 = CreateDashaCell(lblPD1 = new Label(), 1, 2, "0", PrytAntarDasha_Tapped);
            stakPD2 = CreateDashaCell(lblPD2 = new Label(), 2, 2, "1", PrytAntarDasha_Tapped);
            stakPD3 = CreateDashaCell(lblPD3 = new Label(), 3, 2, "2", PrytAntarDasha_Tapped);
            stakPD4 = CreateDashaCell(lblPD4 = new Label(), 4, 2, "3", PrytAntarDasha_Tapped);
            stakPD5 = CreateDashaCell(lblPD5 = new Label(), 5, 2, "4", PrytAntarDasha_Tapped);
            stakPD6 = CreateDashaCell(lblPD6 = new Label(), 6, 2, "5", PrytAntarDasha_Tapped);
            stakPD7 = CreateDashaCell(lblPD7 = new Label(), 7, 2, "6", PrytAntarDasha_Tapped);
            stakPD8 = CreateDashaCell(lblPD8 = new Label(), 8, 2, "7", PrytAntarDasha_Tapped);
            stakPD9 = CreateDashaCell(lblPD9 = new Label(), 9, 2, "8", PrytAntarDasha_Tapped);

            stakSD1 = CreateDashaCell(lblSD1 = new Label(), 1, 3, null, SookshamDasha_Tapped);
            stakSD2 = CreateDashaCell(lblSD2 = new Label(), 2, 3, null, SookshamDasha_Tapped);
            stakSD3 = CreateDashaCell(lblSD3 = new Label(), 3, 3, null, SookshamDasha_Tapped);
            stakSD4 = CreateDashaCell(lblSD4 = new Label(), 4, 3, null, SookshamDasha_Tapped);
            stakSD5 = CreateDashaCell(lblSD5 = new Label(), 5, 3, null, SookshamDasha_Tapped);
            stakSD6 = CreateDashaCell(lblSD6 = new Label(), 6, 3, null, SookshamDasha_Tapped);
            stakSD7 = CreateDashaCell(lblSD7 = new Label(), 7, 3, null, SookshamDasha_Tapped);
            stakSD8 = CreateDashaCell(lblSD8 = new Label(), 8, 3, null, SookshamDasha_Tapped);
            stakSD9 = CreateDashaCell(lblSD9 = new Label(), 9, 3, null, SookshamDasha_Tapped);

            AddPeriodCell(lblStart1 = new Label(), lblEnd1 = new Label(), 1);
            AddPeriodCell(lblStart2 = new Label(), lblEnd2 = new Label(), 2);
            AddPeriodCell(lblStart3 = new Label(), lblEnd3 = new Label(), 3);
            AddPeriodCell(lblStart4 = new Label(), lblEnd4 = new Label(), 4);
            AddPeriodCell(lblStart5 = new Label(), lblEnd5 = new Label(), 5);
            AddPeriodCell(lblStart6 = new Label(), lblEnd6 = new Label(), 6);
            AddPeriodCell(lblStart7 = new Label(), lblEnd7 = new Label(), 7);
            AddPeriodCell(lblStart8 = new Label(), lblEnd8 = new Label(), 8);
            AddPeriodCell(lblStart9 = new Label(), lblEnd9 = new Label(), 9);

            var scrollView = new ScrollView
            {
                Orientation = ScrollOrientation.Both,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = mainGrid
            };

            Content = new Frame
            {
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = new StackLayout
                {
                    Children = { headerStack, scrollView }
                }
            };
        }

        /// <summary>
        /// Places a blue header label in row 0, the grid's default row, at the given column. Its
        /// ClassId is the column number as a string, "0" for MD through "3" for SD. The label is
        /// returned so the caller can keep it in a field.
        /// </summary>
        private Label CreateHeaderLabel(string text, int column, EventHandler tapped)
        {
            var label = new Label
            {
                Text = text,
                HorizontalOptions = LayoutOptions.Start,
                TextColor = Color.Blue,
                FontSize = 14,
                VerticalTextAlignment = TextAlignment.Center,
                ClassId = column.ToString()
            };
            Grid.SetColumn(label, column);
            var tap = new TapGestureRecognizer();
            tap.Tapped += tapped;
            label.GestureRecognizers.Add(tap);
            // Added straight to mainGrid, which must already exist when this runs.
            mainGrid.Children.Add(label);
            return label;
        }

        /// <summary>
        /// The stack, not the label, is what gets the row and column. That is why the styling
        /// methods tint stakXX backgrounds but change lblXX font sizes. The tap recognizer is
        /// attached to the label itself.
        /// </summary>
        private StackLayout CreateDashaCell(Label label, int row, int column, string classId, EventHandler tapped)
        {
            // A null classId leaves the label's ClassId unassigned; only the SD column passes
            // null.
            if (classId != null)
            {
                label.ClassId = classId;
            }
            var tap = new TapGestureRecognizer();
            tap.Tapped += tapped;
            label.GestureRecognizers.Add(tap);
            var stack = new StackLayout { Children = { label } };
            Grid.SetRow(stack, row);
            Grid.SetColumn(stack, column);
            mainGrid.Children.Add(stack);
            return stack;
        }

        /// <summary>
        /// Stacks the start label above the end label in column 5 of the given row. The -5 top
        /// margin on the end label pulls the two lines together, the same spacing used for the
        /// Starting/Ending header.
        /// </summary>
        private void AddPeriodCell(Label startLabel, Label endLabel, int row)
        {
            endLabel.Margin = new Thickness(0, -5, 0, 0);
            var stack = new StackLayout { Children = { startLabel, endLabel } };
            Grid.SetRow(stack, row);
            Grid.SetColumn(stack, 5);
            mainGrid.Children.Add(stack);
        }

        #endregion layout

        #region currentActiveDashaSetting

        /// <summary>
        /// Clears the background of all 36 cell stacks and sets all 36 labels to font size 12. Its
        /// body matches MakeSpsAsDefault line for line, so the two give the same result only while
        /// both are edited together.
        /// </summary>
        public void MakeDasaStackTransparent()
        {

            // 12 is the plain font size; the same literal is repeated in MakeSpsAsDefault and
            // UnsetNameScreenTableActivieDasha rather than shared.
            int normalFondSize = 12;

            stakMD1.BackgroundColor = Color.Transparent;

            lblMD1.FontSize = normalFondSize;
            lblMD2.FontSize = normalFondSize;
            lblMD3.FontSize = normalFondSize;
            lblMD4.FontSize = normalFondSize;
            lblMD5.FontSize = normalFondSize;
            lblMD6.FontSize = normalFondSize;
            lblMD7.FontSize = normalFondSize;
            lblMD8.FontSize = normalFondSize;
            lblMD9.FontSize = normalFondSize;

            stakMD2.BackgroundColor = Color.Transparent;
            stakMD3.BackgroundColor = Color.Transparent;
            stakMD4.BackgroundColor = Color.Transparent;
            stakMD5.BackgroundColor = Color.Transparent;
            stakMD6.BackgroundColor = Color.Transparent;
            stakMD7.BackgroundColor = Color.Transparent;
            stakMD8.BackgroundColor = Color.Transparent;
            stakMD9.BackgroundColor = Color.Transparent;

            stakAD1.BackgroundColor = Color.Transparent;

            lblAD1.FontSize = normalFondSize;
            lblAD2.FontSize = normalFondSize;
            lblAD3.FontSize = normalFondSize;
            lblAD4.FontSize = normalFondSize;
            lblAD5.FontSize = normalFondSize;
            lblAD6.FontSize = normalFondSize;
            lblAD7.FontSize = normalFondSize;
            lblAD8.FontSize = normalFondSize;
            lblAD9.FontSize = normalFondSize;

            stakAD2.BackgroundColor = Color.Transparent;
            stakAD3.BackgroundColor = Color.Transparent;
            stakAD4.BackgroundColor = Color.Transparent;
            stakAD5.BackgroundColor = Color.Transparent;
            stakAD6.BackgroundColor = Color.Transparent;
            stakAD7.BackgroundColor = Color.Transparent;
            stakAD8.BackgroundColor = Color.Transparent;
            stakAD9.BackgroundColor = Color.Transparent;

            stakPD1.BackgroundColor = Color.Transparent;

            lblPD1.FontSize = normalFondSize;
            lblPD2.FontSize = normalFondSize;
            lblPD3.FontSize = normalFondSize;
            lblPD4.FontSize = normalFondSize;
            lblPD5.FontSize = normalFondSize;
            lblPD6.FontSize = normalFondSize;
            lblPD7.FontSize = normalFondSize;
            lblPD8.FontSize = normalFondSize;
            lblPD9.FontSize = normalFondSize;

            stakPD2.BackgroundColor = Color.Transparent;
            stakPD3.BackgroundColor = Color.Transparent;
            stakPD4.BackgroundColor = Color.Transparent;
            stakPD5.BackgroundColor = Color.Transparent;
            stakPD6.BackgroundColor = Color.Transparent;
            stakPD7.BackgroundColor = Color.Transparent;
            stakPD8.BackgroundColor = Color.Transparent;
            stakPD9.BackgroundColor = Color.Transparent;

            stakSD1.BackgroundColor = Color.Transparent;
            lblSD1.FontSize = normalFondSize;
            lblSD2.FontSize = normalFondSize;
            lblSD3.FontSize = normalFondSize;
            lblSD4.FontSize = normalFondSize;
            lblSD5.FontSize = normalFondSize;
            lblSD6.FontSize = normalFondSize;
            lblSD7.FontSize = normalFondSize;
            lblSD8.FontSize = normalFondSize;
            lblSD9.FontSize = normalFondSize;

            stakSD2.BackgroundColor = Color.Transparent;
            stakSD3.BackgroundColor = Color.Transparent;
            stakSD4.BackgroundColor = Color.Transparent;
            stakSD5.BackgroundColor = Color.Transparent;
            stakSD6.BackgroundColor = Color.Transparent;
            stakSD7.BackgroundColor = Color.Transparent;
            stakSD8.BackgroundColor = Color.Transparent;
            stakSD9.BackgroundColor = Color.Transparent;
        }
         
        /// <summary>
        /// Tints all 36 cell stacks with one light color and leaves label font sizes untouched. A
        /// later call to MakeDasaStackTransparent or MakeSpsAsDefault removes the tint, but
        /// UnsetNameScreenTableActivieDasha does not.
        /// </summary>
        public void MakeDasaStackGray()
        {
             // Color.FromHex parses the same string again for every cell; each stack gets an equal
             // color value.
             stakMD1.BackgroundColor = Color.FromHex("#F6EFEE");
            stakMD2.BackgroundColor = Color.FromHex("#F6EFEE");
            stakMD3.BackgroundColor = Color.FromHex("#F6EFEE");
            stakMD4.BackgroundColor = Color.FromHex("#F6EFEE");
            stakMD5.BackgroundColor = Color.FromHex("#F6EFEE");
            stakMD6.BackgroundColor = Color.FromHex("#F6EFEE");
            stakMD7.BackgroundColor = Color.FromHex("#F6EFEE");
            stakMD8.BackgroundColor = Color.FromHex("#F6EFEE");
            stakMD9.BackgroundColor = Color.FromHex("#F6EFEE");

            stakAD1.BackgroundColor = Color.FromHex("#F6EFEE");
            stakAD2.BackgroundColor = Color.FromHex("#F6EFEE");
            stakAD3.BackgroundColor = Color.FromHex("#F6EFEE");
            stakAD4.BackgroundColor = Color.FromHex("#F6EFEE");
            stakAD5.BackgroundColor = Color.FromHex("#F6EFEE");
            stakAD6.BackgroundColor = Color.FromHex("#F6EFEE");
            stakAD7.BackgroundColor = Color.FromHex("#F6EFEE");
            stakAD8.BackgroundColor = Color.FromHex("#F6EFEE");
            stakAD9.BackgroundColor = Color.FromHex("#F6EFEE");

            stakPD1.BackgroundColor = Color.FromHex("#F6EFEE");
            stakPD2.BackgroundColor = Color.FromHex("#F6EFEE");
            stakPD3.BackgroundColor = Color.FromHex("#F6EFEE");
            stakPD4.BackgroundColor = Color.FromHex("#F6EFEE");
            stakPD5.BackgroundColor = Color.FromHex("#F6EFEE");
            stakPD6.BackgroundColor = Color.FromHex("#F6EFEE");
            stakPD7.BackgroundColor = Color.FromHex("#F6EFEE");
            stakPD8.BackgroundColor = Color.FromHex("#F6EFEE");
            stakPD9.BackgroundColor = Color.FromHex("#F6EFEE");

            stakSD1.BackgroundColor = Color.FromHex("#F6EFEE");
            stakSD2.BackgroundColor = Color.FromHex("#F6EFEE");
            stakSD3.BackgroundColor = Color.FromHex("#F6EFEE");
            stakSD4.BackgroundColor = Color.FromHex("#F6EFEE");
            stakSD5.BackgroundColor = Color.FromHex("#F6EFEE");
            stakSD6.BackgroundColor = Color.FromHex("#F6EFEE");
            stakSD7.BackgroundColor = Color.FromHex("#F6EFEE");
            stakSD8.BackgroundColor = Color.FromHex("#F6EFEE");
            stakSD9.BackgroundColor = Color.FromHex("#F6EFEE");
        }

        #endregion currentActiveDashaSetting

        #region MakeSpsAsDefault

        /// <summary>
        /// Called by the constructor right after InitializeComponent, when every cell field is set.
        /// It returns each cell to the plain state: a transparent stack background and a label font
        /// size of 12.
        /// </summary>
        public void MakeSpsAsDefault()
        {

            int normalFondSize = 12;

            stakMD1.BackgroundColor = Color.Transparent;

            lblMD1.FontSize = normalFondSize;
            lblMD2.FontSize = normalFondSize;
            lblMD3.FontSize = normalFondSize;
            lblMD4.FontSize = normalFondSize;
            lblMD5.FontSize = normalFondSize;
            lblMD6.FontSize = normalFondSize;
            lblMD7.FontSize = normalFondSize;
            lblMD8.FontSize = normalFondSize;
            lblMD9.FontSize = normalFondSize;

            stakMD2.BackgroundColor = Color.Transparent;
            stakMD3.BackgroundColor = Color.Transparent;
            stakMD4.BackgroundColor = Color.Transparent;
            stakMD5.BackgroundColor = Color.Transparent;
            stakMD6.BackgroundColor = Color.Transparent;
            stakMD7.BackgroundColor = Color.Transparent;
            stakMD8.BackgroundColor = Color.Transparent;
            stakMD9.BackgroundColor = Color.Transparent;

            stakAD1.BackgroundColor = Color.Transparent;

            lblAD1.FontSize = normalFondSize;
            lblAD2.FontSize = normalFondSize;
            lblAD3.FontSize = normalFondSize;
            lblAD4.FontSize = normalFondSize;
            lblAD5.FontSize = normalFondSize;
            lblAD6.FontSize = normalFondSize;
            lblAD7.FontSize = normalFondSize;
            lblAD8.FontSize = normalFondSize;
            lblAD9.FontSize = normalFondSize;

            stakAD2.BackgroundColor = Color.Transparent;
            stakAD3.BackgroundColor = Color.Transparent;
            stakAD4.BackgroundColor = Color.Transparent;
            stakAD5.BackgroundColor = Color.Transparent;
            stakAD6.BackgroundColor = Color.Transparent;
            stakAD7.BackgroundColor = Color.Transparent;
            stakAD8.BackgroundColor = Color.Transparent;
            stakAD9.BackgroundColor = Color.Transparent;

            stakPD1.BackgroundColor = Color.Transparent;

            lblPD1.FontSize = normalFondSize;
            lblPD2.FontSize = normalFondSize;
            lblPD3.FontSize = normalFondSize;
            lblPD4.FontSize = normalFondSize;
            lblPD5.FontSize = normalFondSize;
            lblPD6.FontSize = normalFondSize;
            lblPD7.FontSize = normalFondSize;
            lblPD8.FontSize = normalFondSize;
            lblPD9.FontSize = normalFondSize;

            stakPD2.BackgroundColor = Color.Transparent;
            stakPD3.BackgroundColor = Color.Transparent;
            stakPD4.BackgroundColor = Color.Transparent;
            stakPD5.BackgroundColor = Color.Transparent;
            stakPD6.BackgroundColor = Color.Transparent;
            stakPD7.BackgroundColor = Color.Transparent;
            stakPD8.BackgroundColor = Color.Transparent;
            stakPD9.BackgroundColor = Color.Transparent;

            stakSD1.BackgroundColor = Color.Transparent;
            lblSD1.FontSize = normalFondSize;
            lblSD2.FontSize = normalFondSize;
            lblSD3.FontSize = normalFondSize;
            lblSD4.FontSize = normalFondSize;
            lblSD5.FontSize = normalFondSize;
            lblSD6.FontSize = normalFondSize;
            lblSD7.FontSize = normalFondSize;
            lblSD8.FontSize = normalFondSize;
            lblSD9.FontSize = normalFondSize;

            stakSD2.BackgroundColor = Color.Transparent;
            stakSD3.BackgroundColor = Color.Transparent;
            stakSD4.BackgroundColor = Color.Transparent;
            stakSD5.BackgroundColor = Color.Transparent;
            stakSD6.BackgroundColor = Color.Transparent;
            stakSD7.BackgroundColor = Color.Transparent;
            stakSD8.BackgroundColor = Color.Transparent;
            stakSD9.BackgroundColor = Color.Transparent;
        }

        #endregion MakeSpsAsDefault

        #region inActive_Dasha_Setting

        /// <summary>
        /// Resets only the font size of all 36 labels to 12. Stack backgrounds are left as they
        /// are, so a tint from MakeDasaStackGray stays in place after this call.
        /// </summary>
        public void UnsetNameScreenTableActivieDasha()
        {
            int normalFondSize = 12;

            lblMD1.FontSize = normalFondSize;
            lblMD2.FontSize = normalFondSize;
            lblMD3.FontSize = normalFondSize;
            lblMD4.FontSize = normalFondSize;
            lblMD5.FontSize = normalFondSize;
            lblMD6.FontSize = normalFondSize;
            lblMD7.FontSize = normalFondSize;
            lblMD8.FontSize = normalFondSize;
            lblMD9.FontSize = normalFondSize;

            lblAD1.FontSize = normalFondSize;
            lblAD2.FontSize = normalFondSize;
            lblAD3.FontSize = normalFondSize;
            lblAD4.FontSize = normalFondSize;
            lblAD5.FontSize = normalFondSize;
            lblAD6.FontSize = normalFondSize;
            lblAD7.FontSize = normalFondSize;
            lblAD8.FontSize = normalFondSize;
            lblAD9.FontSize = normalFondSize;

            lblPD1.FontSize = normalFondSize;
            lblPD2.FontSize = normalFondSize;
            lblPD3.FontSize = normalFondSize;
            lblPD4.FontSize = normalFondSize;
            lblPD5.FontSize = normalFondSize;
            lblPD6.FontSize = normalFondSize;
            lblPD7.FontSize = normalFondSize;
            lblPD8.FontSize = normalFondSize;
            lblPD9.FontSize = normalFondSize;

            lblSD1.FontSize = normalFondSize;
            lblSD2.FontSize = normalFondSize;
            lblSD3.FontSize = normalFondSize;
            lblSD4.FontSize = normalFondSize;
            lblSD5.FontSize = normalFondSize;
            lblSD6.FontSize = normalFondSize;
            lblSD7.FontSize = normalFondSize;
            lblSD8.FontSize = normalFondSize;
            lblSD9.FontSize = normalFondSize;
        }

        #endregion inActive_Dasha_Setting

    }
}
