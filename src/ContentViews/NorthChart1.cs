/*
 * Builds the chart view in code: a header of three checkboxes, house numbers bound to showPanel
 * around a 370-unit grid, and a chart image overlaid with twelve tappable house labels.
 */
namespace birthData.ContentViews
{
    using FFImageLoading.Forms;
    using Xamarin.Forms;
    using Xamarin.Forms.Internals;
    using birthData.Render;

	public partial class NorthChart1 : ContentView
	{
        // The views InitializeComponent builds (this view has no XAML).
        private ViewRender mainStack;
        private Label lblChartName, lblD, lblM;
        private CheckBox chkboxHouse, chkboxDeg, chkboxMin;
        private Grid maingrid;
        private Label lblh1, lblh2, lblh3, lblh4, lblh5, lblh6, lblh7, lblh8, lblh9, lblh10, lblh11, lblh12;
        private AbsoluteLayout absolute;
        private CachedImage imgchartT;
        private Label lblhouse1, lblhouse2, lblhouse3, lblhouse4, lblhouse5, lblhouse6, lblhouse7, lblhouse8, lblhouse9, lblhouse10, lblhouse11, lblhouse12;
        private StackLayout stkDetailed;

        /// <summary>
        /// Each view is registered in the name scope so it can be found by name, and it takes that
        /// name as its StyleId only when it has none.
        /// </summary>
        private void InitializeComponent()
        {
            var lblstyle = new Style(typeof(Label));
            lblstyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.Black });
            var resources = new ResourceDictionary();
            resources.Add("lblstyle", lblstyle);
            Resources = resources;
            BackgroundColor = Color.White;

            mainStack = new ViewRender { Margin = new Thickness(10, 0) };

            var headerStack = new StackLayout { Orientation = StackOrientation.Horizontal };

            lblChartName = new Label
            {
                Style = lblstyle,
                Margin = new Thickness(5, 5, 8, 0),
                FontSize = 14,
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.Black,
                TextDecorations = TextDecorations.Underline
            };
            headerStack.Children.Add(lblChartName);

            chkboxHouse = new CheckBox
            {
                HorizontalOptions = LayoutOptions.Start,
                IsChecked = true,
                Margin = new Thickness(5, 0, -8, 0)
            };
            chkboxHouse.SetBinding(VisualElement.IsVisibleProperty, "blnShowCheckbox");
            chkboxHouse.CheckedChanged += chkboxHouse_CheckedChanged;
            headerStack.Children.Add(chkboxHouse);

            var lblHouseDegree = new Label
            {
                Text = "House Degree",
                Style = lblstyle,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalTextAlignment = TextAlignment.Center
            };
            lblHouseDegree.SetBinding(VisualElement.IsVisibleProperty, "blnShowCheckbox");
            headerStack.Children.Add(lblHouseDegree);

            chkboxDeg = new CheckBox
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
            chkboxDeg.CheckedChanged += chkboxDeg_CheckedChanged;
            headerStack.Children.Add(chkboxDeg);

            lblD = new Label
            {
                Text = "D",
                Margin = new Thickness(-7, 0, 0, 0),
                Style = lblstyle,
                VerticalTextAlignment = TextAlignment.Center
            };
            var degreeTap = new TapGestureRecognizer();
            degreeTap.Tapped += cbDegree_Tapped;
            lblD.GestureRecognizers.Add(degreeTap);
            headerStack.Children.Add(lblD);

            chkboxMin = new CheckBox
            {
                HorizontalOptions = LayoutOptions.End,
                IsVisible = false,
                VerticalOptions = LayoutOptions.Center
            };
            chkboxMin.CheckedChanged += chkboxMin_CheckedChanged;
            headerStack.Children.Add(chkboxMin);

            lblM = new Label
            {
                Text = "M",
                Margin = new Thickness(-7, 0, 0, 0),
                Style = lblstyle,
                VerticalTextAlignment = TextAlignment.Center,
                IsVisible = false
            };
            var minutesTap = new TapGestureRecognizer();
            minutesTap.Tapped += cbMinutes_Tapped;
            lblM.GestureRecognizers.Add(minutesTap);
            headerStack.Children.Add(lblM);

            mainStack.Children.Add(headerStack);

            maingrid = new Grid
            {
                HeightRequest = 370,
                WidthRequest = 370,
                Margin = new Thickness(-20, -10, -20, 0)
            };

            var topHouses = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Start
            };
            topHouses.SetBinding(VisualElement.IsVisibleProperty, "showPanel");
            lblh2 = RowNumber("2");
            topHouses.Children.Add(lblh2);
            lblh1 = RowNumber("1");
            topHouses.Children.Add(lblh1);
            lblh12 = RowNumber("12");
            topHouses.Children.Add(lblh12);
            maingrid.Children.Add(topHouses);

            var leftHouses = new StackLayout { HorizontalOptions = LayoutOptions.Start };
            leftHouses.SetBinding(VisualElement.IsVisibleProperty, "showPanel");
            lblh3 = ColumnNumber("3", LayoutOptions.Start);
            leftHouses.Children.Add(lblh3);
            lblh4 = ColumnNumber("4", LayoutOptions.Start);
            leftHouses.Children.Add(lblh4);
            lblh5 = ColumnNumber("5", LayoutOptions.Start);
            leftHouses.Children.Add(lblh5);
            maingrid.Children.Add(leftHouses);

            var rightHouses = new StackLayout { HorizontalOptions = LayoutOptions.End };
            rightHouses.SetBinding(VisualElement.IsVisibleProperty, "showPanel");
            lblh11 = ColumnNumber("11", LayoutOptions.End);
            rightHouses.Children.Add(lblh11);
            lblh10 = ColumnNumber("10", LayoutOptions.End);
            rightHouses.Children.Add(lblh10);
            lblh9 = ColumnNumber("9", LayoutOptions.End);
            rightHouses.Children.Add(lblh9);
            maingrid.Children.Add(rightHouses);

            var bottomHouses = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.End
            };
            bottomHouses.SetBinding(VisualElement.IsVisibleProperty, "showPanel");
            lblh6 = RowNumber("6");
            bottomHouses.Children.Add(lblh6);
            lblh7 = RowNumber("7");
            bottomHouses.Children.Add(lblh7);
            lblh8 = RowNumber("8");
            bottomHouses.Children.Add(lblh8);
            maingrid.Children.Add(bottomHouses);

            absolute = new AbsoluteLayout
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                HeightRequest = 330,
                WidthRequest = 330
            };
            var chartTap = new TapGestureRecognizer();
            chartTap.Tapped += absoluteLayout_Tapped;
            absolute.GestureRecognizers.Add(chartTap);

            imgchartT = new CachedImage
            {
                Margin = new Thickness(2, 0, 2, 0),
                BackgroundColor = Color.White,
                Source = ImageSource.FromFile("Design02S"),
                Aspect = Aspect.Fill,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 330,
                WidthRequest = 330
            };
            absolute.Children.Add(imgchartT);

            lblhouse1 = HouseLabel();
            absolute.Children.Add(lblhouse1);
            lblhouse2 = HouseLabel();
            absolute.Children.Add(lblhouse2);
            lblhouse3 = HouseLabel();
            absolute.Children.Add(lblhouse3);
            lblhouse4 = HouseLabel();
            absolute.Children.Add(lblhouse4);
            lblhouse5 = HouseLabel();
            absolute.Children.Add(lblhouse5);
            lblhouse6 = HouseLabel();
            absolute.Children.Add(lblhouse6);
            lblhouse7 = HouseLabel();
            absolute.Children.Add(lblhouse7);
            lblhouse8 = HouseLabel();
            absolute.Children.Add(lblhouse8);
            lblhouse9 = HouseLabel();
            absolute.Children.Add(lblhouse9);
            lblhouse10 = HouseLabel();
            absolute.Children.Add(lblhouse10);
            lblhouse11 = HouseLabel();
            absolute.Children.Add(lblhouse11);
            lblhouse12 = HouseLabel();
            absolute.Children.Add(lblhouse12);

            maingrid.Children.Add(absolute);
            mainStack.Children.Add(maingrid);

            stkDetailed = new StackLayout
            {
                IsVisible = false,
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(10, -15, 0, 0)
            };
            mainStack.Children.Add(stkDetailed);

            Content = mainStack;

            INameScope nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            Register("mainStack", mainStack);
            Register("lblChartName", lblChartName);
            Register("chkboxHouse", chkboxHouse);
            Register("chkboxDeg", chkboxDeg);
            Register("lblD", lblD);
            Register("chkboxMin", chkboxMin);
            Register("lblM", lblM);
            Register("maingrid", maingrid);
            Register("lblh2", lblh2);
            Register("lblh1", lblh1);
            Register("lblh12", lblh12);
            Register("lblh3", lblh3);
            Register("lblh4", lblh4);
            Register("lblh5", lblh5);
            Register("lblh11", lblh11);
            Register("lblh10", lblh10);
            Register("lblh9", lblh9);
            Register("lblh6", lblh6);
            Register("lblh7", lblh7);
            Register("lblh8", lblh8);
            Register("absolute", absolute);
            Register("imgchartT", imgchartT);
            Register("lblhouse1", lblhouse1);
            Register("lblhouse2", lblhouse2);
            Register("lblhouse3", lblhouse3);
            Register("lblhouse4", lblhouse4);
            Register("lblhouse5", lblhouse5);
            Register("lblhouse6", lblhouse6);
            Register("lblhouse7", lblhouse7);
            Register("lblhouse8", lblhouse8);
            Register("lblhouse9", lblhouse9);
            Register("lblhouse10", lblhouse10);
            Register("lblhouse11", lblhouse11);
            Register("lblhouse12", lblhouse12);
            Register("stkDetailed", stkDetailed);

            void Register(string name, Element element)
            {
                nameScope.RegisterName(name, element);
                if (element.StyleId == null)
                {
                    element.StyleId = name;
                }
            }

            Label RowNumber(string text)
            {
                return new Label
                {
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalTextAlignment = TextAlignment.Center,
                    FontSize = 12,
                    Text = text,
                    VerticalTextAlignment = TextAlignment.Center
                };
            }

            Label ColumnNumber(string text, LayoutOptions horizontal)
            {
                return new Label
                {
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = horizontal,
                    HorizontalTextAlignment = TextAlignment.Center,
                    FontSize = 12,
                    Text = text,
                    VerticalTextAlignment = TextAlignment.End,
                    Rotation = -90,
                    LineBreakMode = LineBreakMode.NoWrap
                };
            }

            Label HouseLabel()
            {
                var label = new Label
                {
                    FontSize = 16,
                    Style = lblstyle
                };
                var houseTap = new TapGestureRecognizer();
                houseTap.Tapped += lblRashi_TappedGesture;
                label.GestureRecognizers.Add(houseTap);
                return label;
            }
        }
    }
}
