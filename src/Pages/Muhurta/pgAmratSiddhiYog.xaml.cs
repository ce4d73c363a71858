/*
 * Looks up Amrit Siddhi and Vish Yog periods for a chosen date and place by posting them to a
 * remote muhurta service, then lays the returned times out in two grids. OnAppearing picks the
 * place and copies it into the shared birthdata object. setData then adds the picked date and
 * settings to that same object, serializes it, sends it off the UI thread, and fills the grids. On
 * this page only the Generate button calls setData, so Previous, Next and the empty DateSelected
 * handler move the date without fetching anything. After the search page closes, OnAppearing runs
 * again and reloads the place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Maps;
using Xamarin.Essentials;
using Plugin.Geolocator;
using Newtonsoft.Json;
using birthData.Models;

namespace birthData.Pages.Muhurta
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgAmratSiddhiYog : ContentPage
    {
       /// <summary>
       /// Shared request state: OnAppearing fills the place fields and setData fills the date
       /// fields, and the whole object is serialized as the request body.
       /// </summary>
       birthdata bd = new birthdata();
        bool appear;
        #region Constructor
        public pgAmratSiddhiYog()
        {
            InitializeComponent();
           Title = Gen_Classes.clsLanguage.getLanguageString("Amrit Siddhi");

            // Records this page's name in the static CurrentPage value held by clsGen.
            Gen_Classes.clsGen.CurrentPage = "pgAmratSiddhiYog";

        }
        #endregion
        #region Controller
        protected override void OnAppearing()
        {
            btnGenerate.Text = Gen_Classes.clsLanguage.getLanguageString("Show Yog");
            lblNoResult.Text = Gen_Classes.clsLanguage.getLanguageString("No Result Found");
            lblVishYog.Text = Gen_Classes.clsLanguage.getLanguageString("Vish Yog");
            lblAmritSiddhi.Text = Gen_Classes.clsLanguage.getLanguageString("Amrit Siddhi");
            btnPrevious.Text = Gen_Classes.clsLanguage.getLanguageString("Previous");
            btnNext.Text = Gen_Classes.clsLanguage.getLanguageString("Next");
            // When offline, the method only alerts and skips base.OnAppearing and the place load,
            // so bd keeps whatever place it held before.
            if (!Gen_Classes.clsGen.NetConnected)
            {
                DisplayAlert(Gen_Classes.clsGen.appname, "Internet Required", "Ok");
            }
           
            else
            {
                base.OnAppearing();

                placeList pl;
                // Place priority is the HoraPlace application property first, then the
                // TransitPlace preference stored as JSON, then the default place.
                if(Application.Current.Properties.ContainsKey("HoraPlace"))
                {
                    pl = (placeList)Application.Current.Properties["HoraPlace"];
                    // Removing the property means it applies to one appearance only; later
                    // appearances fall back to the preference or the default.
                    Application.Current.Properties.Remove("HoraPlace");
                }
                else if (Preferences.ContainsKey("TransitPlace"))
                {
                    pl = JsonConvert.DeserializeObject<placeList>(Preferences.Get("TransitPlace",""));              
                       
                }
                else
                {
                    pl = Gen_Classes.clsGen.GetDefaultPlace();
                }
               
                    // Each coordinate is combined with its sign field through the + operator
                    // before being stored in bd.
                    bd.Lattitude = pl.latitude + pl.latsign;
                    bd.Longitude = pl.longitude + pl.longsign;
                    bd.Place = pl.placename;
                    bd.Country = pl.country;
                    bd.TimeZone = pl.Timezone;
                    bd.City = pl.cityname;
                    // These war-time values are overwritten with +0:0 in setData before every
                    // request.
                    bd.WartimeSign = pl.wtSign;
                    bd.WarTimeHour = pl.wtHour;
                    bd.WarTimeMin = pl.wtMinute;
                btnSearchPlace.Text = bd.Place + "," + bd.City+ "," + bd.Country;
               
                appear = true;
            }
        }     
      public async void setData()
        {
            // Clearing both children and row definitions stops a repeated Generate from stacking
            // new rows under the old ones.
            gridVish.Children.Clear();
            gridVish.RowDefinitions.Clear();
            gridAmrit.Children.Clear();
            gridAmrit.RowDefinitions.Clear();
            bd.Date = datePick.Date.Day.ToString();
            bd.Month = datePick.Date.Month.ToString();
            bd.Year= datePick.Date.Year.ToString();
            // With time set to zero, the request is for midnight at the start of the picked day.
            bd.Hour = "0";
            bd.Minutes = "0";
            bd.Seconds = "0";
            bd.WartimeSign = "+";
            bd.WarTimeHour = "0";
            bd.WarTimeMin = "0";
            // The ayanamsha comes from app settings on every call, so a settings change takes
            // effect on the next Generate.
            bd.ayanmasa = clsAppSettings.Ayanamsha;
            // Expected shape: outer index 0 holds Amrit Siddhi periods and index 1 holds Vish Yog
            // periods, and each dictionary maps a label to a DateTime.
            List<List<Dictionary<string, DateTime>>> amritsidhi = new List<List<Dictionary<string, DateTime>>>();  
            // Declared outside the lambda so the finally block can read what the background task
            // set.
            bool failed = false;
            try
            {
                DependencyService.Get<Interfaces.IActivityIndicator>().ShowLoadingPage("Loading...");
                //Call api for getting table data        
                             
                await Task.Run(() =>
                {
                   // Runs inside Task.Run so the network call is off the UI thread, and the values
                   // assigned here are read after the await.
                   string jstring = JsonConvert.SerializeObject(bd);
                    string response = clsApi.PostApijson("Muhurta/amratsiddhi?lang=" + ((int)clsAppSettings.DefaultLanguage).ToString(), jstring, "http://service.example/");
                    string[] sit = clsApi.chkErrstatus(response);
                    // Any first status element other than "1" counts as failure and leaves
                    // amritsidhi as the empty list.
                    failed = sit[0] != "1";
                    if (sit[0] == "1")
                    {
                        amritsidhi = JsonConvert.DeserializeObject<List<List<Dictionary<string, DateTime>>>>(response);
                    }
                });
            }
            catch
            {
                // An exception from the indicator, the request or deserialization lands here, and
                // the finally block still updates the UI and hides the indicator.
                failed = true;
            }
            finally
            {

                // ElementAtOrDefault with ?? covers a null deserialization result or a short outer
                // list. For example, a response with one inner list yields an empty VishYog.
                List<Dictionary<string, DateTime>> AmritYog = (amritsidhi ?? new List<List<Dictionary<string, DateTime>>>()).ElementAtOrDefault(0) ?? new List<Dictionary<string, DateTime>>();
                if (AmritYog.Count > 0)
                {
                    showResultInGrid(AmritYog, gridAmrit);
                    lblNoResult.IsVisible = false;
                    spAmritYog.IsVisible = true;
                    spVishYog.IsVisible = false;
                }
                List<Dictionary<string, DateTime>> VishYog = (amritsidhi ?? new List<List<Dictionary<string, DateTime>>>()).ElementAtOrDefault(1) ?? new List<Dictionary<string, DateTime>>();
                if (VishYog.Count > 0)
                {
                    showResultInGrid(VishYog, gridVish);
                    lblNoResult.IsVisible = false;
                    // When both lists have entries, both sections are shown.
                    spAmritYog.IsVisible = AmritYog.Count > 0;
                    spVishYog.IsVisible = true;
                }
                if (VishYog.Count <= 0 && AmritYog.Count <= 0)
                {
                    // The no-result label appears only when the request succeeded but returned
                    // nothing; a failure gets the alert instead.
                    lblNoResult.IsVisible = !failed;
                    spVishYog.IsVisible = false;
                    spAmritYog.IsVisible = false;
                }
                    spMain.IsEnabled = true;
                DependencyService.Get<Interfaces.IActivityIndicator>().HideLoadingPage();
                if (failed)
                    DisplayAlert(Gen_Classes.clsGen.appname, "Unable to load data", "Ok");
            }
        }

        /// <summary>
        /// For each dictionary, adds a header row spanning both columns, then one row per entry
        /// with the key in column 0 and the time in column 1. New rows go after any existing ones
        /// because the row index is taken from RowDefinitions.Count - 1.
        /// </summary>
        private void showResultInGrid(List<Dictionary<string, DateTime>> result, Grid grid)
        {
            for (int i = 0; i < result.Count; i++)
            {
                Dictionary<string, DateTime> dr = result[i];
                Label title = new Label();
                title.FontSize = 18;
                title.TextColor = (Color)new ColorTypeConverter().ConvertFromInvariantString("#0068eb");
                title.HorizontalOptions = LayoutOptions.Center;
                // The header uses the first entry's date and weekday, so an empty dictionary makes
                // ElementAt(0) throw.
                title.Text = Gen_Classes.clsLanguage.getDateofBirthString(result[i].ElementAt(0).Value,true) + " " +  Gen_Classes.clsLanguage.getDayOfWeekNameString(result[i].ElementAt(0).Value);
                grid.RowDefinitions.Add(new RowDefinition());
                Grid.SetRow(title, grid.RowDefinitions.Count - 1);
                Grid.SetColumnSpan(title, 2);
                grid.Children.Add(title);
                for (int j = 0; j < dr.Count; j++)
                {
                    Label lbl = new Label();
                    lbl.FontSize = 16;
                    lbl.HeightRequest = 25;
                    DateTime dt = dr.ElementAt(j).Value;
                    lbl.Text = dr.ElementAt(j).Key + ":";
                    Label lbl1 = new Label();
                    lbl1.FontSize = 18;
                    lbl1.HeightRequest = 25;
                    lbl1.HorizontalOptions = LayoutOptions.FillAndExpand;
                    lbl1.VerticalTextAlignment = TextAlignment.Center;
                    lbl1.TextColor = Color.Black;
                    lbl1.Text = dt.ToString("hh:mm:ss tt");
                    // The second entry also gets the month name and day when its date differs from
                    // the first entry's. For example, a start of 11:30 PM on the 5th and an end of
                    // 02:10 AM on the 6th shows the month name followed by ", 06  02:10:00 AM".
                    if(j == 1)
                    {
                        if(dt.Date != dr.ElementAt(j-1).Value.Date)
                            lbl1.Text = Gen_Classes.clsLanguage.getMonthNameString(dt) + ", " +  dt.ToString("dd  hh:mm:ss tt");
                        else
                        lbl1.Text = dt.ToString("hh:mm:ss tt");
                    }
                    else
                        lbl1.Text = dt.ToString("hh:mm:ss tt");
                    // The key label and the time label share the single row added here.
                    grid.RowDefinitions.Add(new RowDefinition());
                    Grid.SetRow(lbl, grid.RowDefinitions.Count - 1);
                    Grid.SetColumn(lbl, 0);
                    grid.Children.Add(lbl);
                    Grid.SetRow(lbl1, grid.RowDefinitions.Count - 1);
                    Grid.SetColumn(lbl1, 1);
                    grid.Children.Add(lbl1);
                }
            }
        }
        #endregion
        #region Events
        private void datePick_DateSelected(object sender, DateChangedEventArgs e)
        {

        }
        private void btnPrevious_Clicked(object sender, EventArgs e)
        {
            // AddMonths clamps the day to the target month, so 31 March becomes the last day of
            // February; no data is fetched until Generate is pressed.
            datePick.Date = datePick.Date.AddMonths(-1);
        }
        private void btnNext_Clicked(object sender, EventArgs e)
        {
            datePick.Date = datePick.Date.AddMonths(1);
        }
        private void btnSearchPlace_Clicked(object sender, EventArgs e)
        {
            Pages.searchplace sp = new Pages.searchplace(); sp.SavingType = 3;
            // The place chosen there is read back by OnAppearing when this page reappears.
            Navigation.PushAsync(sp);
        }
        private void imgHome_Tapped(object sender, EventArgs e)
        {
            Navigation.PopToRootAsync();
        }
        private void btnGenerate_Clicked(object sender, EventArgs e)
        {
            // setData is async void and is not awaited, so this handler returns at once, and the
            // request's errors are handled inside setData.
            setData();
        }
        #endregion
    }
}
