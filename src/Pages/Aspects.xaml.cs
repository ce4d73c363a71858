/*
 * Shows a 14-by-14 aspect table. Row 0 and column 0 hold colored labels for 13 planet indices, and
 * the inner 13-by-13 cells show the strings returned by clsAstroCalc.GetAspect for
 * clsAstroCalc.pp, each tinted by an aspect code. OnAppearing builds the table once: it shows the
 * activity indicator, then runs init, then setData, then hides the indicator on the main thread.
 * The shared appear flag, set at the end of setData, keeps later appearances from rebuilding it.
 * QuickShow_ChangeData redraws only the inner cells through setData, which keeps the header labels
 * init made.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using birthData.Gen_Classes;
using static birthData.Gen_Classes.clsGen;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using birthData.Models;
using Newtonsoft.Json;
using System.Xml.Linq;
using birthData.AstroClasses;
using static birthData.AstroClasses.clsAstroCalc;

namespace birthData.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Aspects : ContentPage
    {
        /// <summary>
        /// Holds the result of the latest setData call, indexed [column planet, row planet] and
        /// read as aspectres[j - 1, i - 1].
        /// </summary>
        private string[,] aspectres;
        public bool appear = false;
        birthdata bd = new birthdata();
        public Aspects()
        {
            InitializeComponent();
            clsGen.CurrentPage = "Aspects";
        }

        /// <summary>
        /// Sets up row and column 0 plus a white corner label; each loop pass adds one column and
        /// one row, so the grid ends up 14 by 14.
        /// </summary>
        private void init()
        {
            grid.Children.Clear();
            grid.RowDefinitions.Add(new RowDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            var noofcolor = new Label();
            noofcolor.BackgroundColor = Color.White;
            Grid.SetColumn(noofcolor, 0);
            Grid.SetRow(noofcolor, 0);

            grid.Children.Add(noofcolor);
            for (int i = 1; i <= 13; i++)
            {
                grid.ColumnDefinitions.Add(new ColumnDefinition());
                // Header text and color both come from index i - 1, so grid column or row 1 stands
                // for planet index 0.
                string planet = getPlnetLangwise(i - 1, false);
                var clr = getPlanetColor((i - 1).ToString());
                var col = new Label()
                {
                    Text = planet,
                    FontSize = 13,
                    WidthRequest = 50,
                    TextColor = clr,
                    BackgroundColor = Color.White,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };

                Grid.SetRow(col, 0);
                Grid.SetColumn(col, i);
                grid.Children.Add(col);
                grid.RowDefinitions.Add(new RowDefinition());


                var column = new Label()
                {
                    Text = planet,
                    TextColor = clr,
                    WidthRequest = 50,
                    FontSize = 13,
                    BackgroundColor = Color.White,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };

                Grid.SetColumn(column, 0);
                Grid.SetRow(column, i);
                grid.Children.Add(column);
                
            }
        }

        private string[,] getresultfromApi()
        {
            bd = JsonConvert.DeserializeObject<birthdata>(Application.Current.Properties["bd"].ToString());
            bdshort ofsp = new bdshort()
            {
                Name = bd.Name,
                Date = bd.Date,
                Month = bd.Month,
                Year = bd.Year,
                Hour = bd.Hour,
                Minutes = bd.Minutes,
                Seconds = bd.Seconds,
                Lattitude = bd.Lattitude,
                Longitude = bd.Longitude,
                TimeZone = bd.TimeZone,
                MyAPIKey = clsApi.MyAPIKey
            };

            var json = JsonConvert.SerializeObject(ofsp);

            string[,] ps = JsonConvert.DeserializeObject<string[,]>(clsApi.webResponsePost(json, "http://astro.example/Horo/getAspects"));
            return ps;
        }
        protected override async void OnAppearing()
        {
            // Once setData has set appear, returning to the page skips the rebuild and keeps the
            // current table.
            if (!appear)
            {
                await startindicator();
                // The background task only queues work back onto the main thread, so init, setData
                // and stopindicator all touch the grid there, in that order.
                await Task.Run(() =>
                {
                    this.Dispatcher.BeginInvokeOnMainThread(() =>
                    {
                        init();
                        setData();
                        stopindicator();
                    });
                });

            }
        }

        /// <summary>
        /// No await occurs inside, so the indicator is already showing when the awaited call
        /// returns.
        /// </summary>
        private async Task startindicator()
        {
            activity.IsRunning = true;
            activity.IsEnabled = true;
            activity.IsVisible = true;
        }
        private void stopindicator()
        {
            activity.IsEnabled = false;
            activity.IsVisible = false;
            activity.IsRunning = false;
        }
        public void setData()
        {
            // ToList copies the children before any are removed, so the collection is not changed
            // while being enumerated. Only labels with row and column above 0 go, which leaves the
            // headers in place.
            grid.Children.OfType<Label>().ToList().ForEach(x => { if (Grid.GetRow(x) > 0 && Grid.GetColumn(x) > 0) { grid.Children.Remove(x); } });
            clsAstroCalc clp =new clsAstroCalc();
            aspectres = clp.GetAspect(clsAstroCalc.pp);
            for (int i = 1; i <= 13; i++)
            {
                for (int j = 1; j <= 13; j++)
                {
                    // The first index follows the column, so row 2, column 5 shows aspectres[4,
                    // 1].
                    string str = aspectres[j - 1, i - 1];
                    // A cell string may span lines; the second line, when present, carries the
                    // numeric aspect code.
                    var spl = str.Split('\n');
                    Color clraspct = Color.White;
                    // The cell stays white when its first line is empty or there is no second
                    // line. For "x\n3" the background becomes getaspectColor(3); a second line
                    // that is not an integer makes Convert.ToInt32 throw.
                    if (!string.IsNullOrEmpty(spl[0]))
                    {
                        if (spl.Count() > 1)
                        {
                            clraspct = getaspectColor(Convert.ToInt32(spl[1]));
                        }
                    }

                    var col = new Label()
                    {
                        FontSize = 13,
                        WidthRequest = 50,
                        Text = str,
                        BackgroundColor = clraspct,
                        HorizontalTextAlignment = TextAlignment.Center,
                        VerticalTextAlignment = TextAlignment.Center,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand
                    };

                    // j picks the column and i the row, matching the header labels made in init.
                    Grid.SetColumn(col, j);
                    Grid.SetRow(col, i);
                    grid.Children.Add(col);
                }
            }
            appear = true;

        }


        /// <summary>
        /// Rebuilds the inner cells from clsAstroCalc.pp as it stands when the event fires.
        /// </summary>
        private void QuickShow_ChangeData(object sender, EventArgs e)
        {
            setData();
        }
    }
}
