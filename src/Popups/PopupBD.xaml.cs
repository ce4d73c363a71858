/*
 * Shows a popup for entering or editing birth details: name, date and time, latitude and longitude
 * with hemisphere signs, zone, war-time offset, ayanamsa, chart style, language and gender. The
 * constructor picks which action strip is visible from the calling page id and applies the stored
 * easy-input preference. OnAppearing fills the one-time pickers, then loads a birthdata record
 * from application properties or defaults into the controls, overlays any selected birth place and
 * transit place, and binds the recent-charts list from preferences. Both tap handlers run a
 * permission check before handing off to submitBd.
 */
using birthData.Gen_Classes;
using birthData.Interfaces;
using birthData.Models;
using FFImageLoading;
using Newtonsoft.Json;
using Plugin.Geolocator;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Supremes.Nodes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Popups
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PopupBD : PopupPage, INotifyPropertyChanged
	{
		/// <summary>
		/// The task comes from whichever completion source is current; OnAppearing creates a new
		/// one on every appearance, so a task read before a later appearance belongs to the older
		/// source.
		/// </summary>
		public Task<string> PopupClosedTask { get { return taskCompletionSource.Task; } }
		private TaskCompletionSource<string> taskCompletionSource;
		public bool blnSecondPerson;
		/// <summary>
		/// The record being edited; OnAppearing creates an empty one if none was assigned, then
		/// usually replaces it with stored or default data.
		/// </summary>
		public birthData.Models.birthdata bd;

		private string Date;
		private string Month;
		private string Year;
		private string Hour;
		private string Mintues;
		private string Seconds;

		/// <summary>
		/// Holds the recent-charts list read as JSON from the "Recentopen" preference in
		/// OnAppearing.
		/// </summary>
		private List<birthdata> lstRecent = new List<birthdata>();
		private bool _blnIsEasyInput;
		/// <summary>
		/// The setter raises PropertyChanged so XAML bindings against this page, which is its own
		/// BindingContext, refresh when the input mode changes.
		/// </summary>
		public bool blnIsEasyInput
		{
			get
			{
				return _blnIsEasyInput;
			}
			set
			{
				_blnIsEasyInput = value;
				OnPropertyChanged("blnIsEasyInput");
			}
		}
		/// <summary>
		/// Each coordinate must be degrees, a '.', minutes and a trailing hemisphere letter; for
		/// example "28.40N" gives entLatt1 "28", pkrLattSign "N" and entLatt2 "40". A value with no
		/// '.' or nothing after it would fail the indexing below.
		/// </summary>
		private void setLattLongValue(string latitude, string longitude, string Zone)
		{
			string[] latarray = latitude.Split('.');
			string[] longarray = longitude.Split('.');
			entZone1.Text = clsGen.zonetoUTC(Zone);
			entLatt1.Text = latarray[0].ToString();
			entLongt1.Text = longarray[0].ToString();
			pkrLattSign.SelectedItem = latarray[1].Substring(latarray[1].Length - 1, 1);
			pkrLongSign.SelectedItem = longarray[1].Substring(longarray[1].Length - 1, 1);
			entLong2.Text = longarray[1].Substring(0, longarray[1].Length - 1);
			entLatt2.Text = latarray[1].Substring(0, latarray[1].Length - 1);
		}


		private string Gender = "Male";
		public bool appear = false;
		public int horoscopeIndex;
		private string birthdatafolder;
		private clsLanguage lang = new clsLanguage();
		private string oldtext = "";
		int popupPage;
		/// <summary>
		/// Ids for the three data-entry pages show the OK strip; every other id, listed or default,
		/// shows the show-kundli strip.
		/// </summary>
		public PopupBD(int navigationPage)
		{
			InitializeComponent();
			lstviewRecent.ItemTemplate = CreateRecentItemTemplate();

			BindingContext = this;
			blnIsEasyInput = true;
			popupPage = navigationPage;
			// The chart picker's item order must follow the ChartStyle enum values, since the enum
			// is cast straight to an index.
			PkrChart.SelectedIndex = (int)birthData.Models.clsAppSettings.ChartStyle;
			spShowKundli.IsVisible = false;
			spOK.IsVisible = false;
			
			switch(navigationPage)
            {
				case (int)clsGen.InputBD.MainPage:
				case (int)clsGen.InputBD.opentblBirthdata:
				case (int)clsGen.InputBD.EnterBirthData:
					spOK.IsVisible = true;
					break;
				case (int)clsGen.InputBD.KundliMainPage:
				case (int)clsGen.InputBD.WesternWheel:
				case (int)clsGen.InputBD.Navamsa:
				case (int)clsGen.InputBD.Transits:
				case (int)clsGen.InputBD.Prints:
					spShowKundli.IsVisible = true;
					break;
				default:
					spShowKundli.IsVisible = true;
					break;
			}

			try
			{
				if (Preferences.ContainsKey("EasyInput"))
				{
					// The checkbox holds the inverse of blnIsEasyInput. A stored value that is not
					// a boolean string throws, and the empty catch leaves easy input on.
					blnIsEasyInput = Convert.ToBoolean(Preferences.Get(key: "EasyInput", defaultValue: ""));
					cbeasyinput.IsChecked = blnIsEasyInput == true ? false : true;
				}
			}
			catch(Exception ex)
            {
            }
		}

		/// <summary>
		/// The work runs through Task.Run but is marshalled back with InvokeOnMainThreadAsync, so
		/// every control update happens on the UI thread; the finally block stops the indicator
		/// even when loading throws.
		/// </summary>
		protected async override void OnAppearing()
		{

			if (bd == null)
			{
				bd = new birthdata();
			}
			taskCompletionSource = new TaskCompletionSource<string>();

			await birthData.Gen_Classes.clsGen.startindicator();
			birthdatafolder = birthData.Gen_Classes.clsAPIbirthdatamethods.birthdatafile;

			try
			{
				await Task.Run(async () =>
				{
					await Device.InvokeOnMainThreadAsync(() =>
					{
						// The appear flag keeps picker items from being added again on each
						// reappearance, which would duplicate the hour and minute entries.
						if (appear == false)
						{
							addItemsToPIcker(0, 24, pkrWtHours);
							addItemsToPIcker(0, 60, pkrWtMin);
							pkrWarSign.SelectedIndex = 0;
							pkrWtHours.SelectedIndex = 0;
							pkrWtMin.SelectedIndex = 0;
							setAllDefaultValues();
							pkrAyan.SelectedIndex = 0;
							appear = true;
						}
						// Source order: "tempbd" is removed after use so it applies once, "bd"
						// stays for later appearances, and otherwise a built-in default record is
						// shown.
						if (Application.Current.Properties.ContainsKey("tempbd"))
						{
							bd = JsonConvert.DeserializeObject<birthdata>(Application.Current.Properties["tempbd"].ToString());
							Application.Current.Properties.Remove("tempbd");
							setEntryValues(bd);
						}
						else if (Application.Current.Properties.ContainsKey("bd"))
						{
							bd = JsonConvert.DeserializeObject<birthdata>(Application.Current.Properties["bd"].ToString());
							setEntryValues(bd);
						}
						else
						{
							entName.Text = "Anil Verma";
							bd = clsGen.getdefaultBd();
							setEntryValues(bd);
						}
						// Transit fields are filled only when the loaded record has no transit
						// date, so a stored transit is kept.
						if (string.IsNullOrEmpty(bd.TransitDate))
							setTransitData();
						
						if (Application.Current.Properties.ContainsKey("selectedPlace"))
                        {
							placeList pl = (placeList)Application.Current.Properties["selectedPlace"];
							// The sign is appended to the coordinate string to build the
							// "degrees.minutesSign" form setLattLongValue expects.
							setLattLongValue((pl.latitude) + pl.latsign, pl.longitude + pl.longsign, pl.Timezone);
							bd.Place = pl.placename;
							bd.City = pl.cityname;
							bd.Country = pl.country;
							bd.TimeZone = pl.Timezone;
							btnSearchPlace.Text = pl.placename + "," + pl.cityname + "," + pl.country;
						}
                        try
                        {
                            // A stored transit place is applied first; CurrentTransitPlace below
                            // is applied afterwards, so it wins when both exist. A preference that
                            // fails to deserialize is ignored.
                            if (Preferences.ContainsKey("TransitPlace"))
                            {
                                placeList tpl = JsonConvert.DeserializeObject<placeList>(Preferences.Get(key: "TransitPlace", defaultValue: ""));

                                bd.TransitLattitude = tpl.latitude + tpl.latsign;
                                bd.TransitLongitude = tpl.longitude + tpl.longsign;
                                bd.TransitPlace = tpl.placename;
                                bd.TransitTimeZone = tpl.Timezone;
                                bd.tWartimeSign = tpl.wtSign;
                                bd.tWarTimeHour = tpl.wtHour;
                                bd.tWarTimeMin = tpl.wtMinute;
                            }
                        }
                        catch(Exception ex)
                        {

                        }
						if (Application.Current.Properties.ContainsKey("CurrentTransitPlace"))
						{
							placeList tpl = (placeList)Application.Current.Properties["CurrentTransitPlace"];

							bd.TransitLattitude = tpl.latitude + tpl.latsign;
							bd.TransitLongitude = tpl.longitude + tpl.longsign;
							bd.TransitPlace = tpl.placename;
							bd.TransitTimeZone = tpl.Timezone;
							bd.tWartimeSign = tpl.wtSign;
							bd.tWarTimeHour = tpl.wtHour;
							bd.tWarTimeMin = tpl.wtMinute;
						}
						
						if (Preferences.ContainsKey("Recentopen"))
						{
							lstRecent = JsonConvert.DeserializeObject<List<birthdata>>(Preferences.Get(key: "Recentopen", defaultValue: ""));
							// The source is cleared before the new list is bound.
							lstviewRecent.ItemsSource = null;
							lstviewRecent.ItemsSource = lstRecent;
						}
						
					});
				});
			}
			catch (Exception ex)
			{
			}
			finally
			{
				birthData.Gen_Classes.clsGen.stopindicator();
			}
		}
		void setAllDefaultValues()
		{
			loadPkrValues();
			lang.LoadLanguage(maingrid);
			// The language picker is chosen by matching the default language's name among its
			// items; with no match IndexOf gives -1, leaving nothing selected.
			PkrLang.SelectedIndex = PkrLang.Items.IndexOf(clsAppSettings.DefaultLanguage.ToString());
			pkrAyan.SelectedIndex = 0;
		}
		/// <summary>
		/// Values are written to both the button set and the entry set so easy and manual input
		/// show the same record.
		/// </summary>
		private void setEntryValues(birthData.Models.birthdata bd)
		{
			CultureInfo provider = new CultureInfo("en-US");
			entName.Text = bd.Name;
			btnyear.Text = bd.Year;
			btnMonth.Text = bd.Month;
			btnDate.Text = bd.Date;
			btnHour.Text = bd.Hour;
			btnMinutes.Text = bd.Minutes;
			btnSeconds.Text = bd.Seconds;
			entDate.Text = bd.Date;
			entMonth.Text = bd.Month;
			entYear.Text = bd.Year;
			entHour.Text = bd.Hour;
			entminutes.Text = bd.Minutes;
			entsSeconds.Text = bd.Seconds;
			DependencyService.Get<IKeyboardHelper>().HideKeyboard();
			// Coordinates are applied only when the record has a latitude; otherwise the controls
			// keep their previous values.
			if (bd.Lattitude != null)
			{
				setLattLongValue(bd.Lattitude, bd.Longitude, bd.TimeZone);
			}
			// Maps the record's ayanamsa to a fixed picker position; any value not listed selects
			// index 0, so picker order must match these numbers.
			switch (bd.ayanmasa)
			{
				case birthData.Models.Ayanamsa.ayanSriSanatan:
					pkrAyan.SelectedIndex = 1;
					break;
				case birthData.Models.Ayanamsa.ayanKP:
					pkrAyan.SelectedIndex = 2;
					break;
				case birthData.Models.Ayanamsa.ayanKP2:
					pkrAyan.SelectedIndex = 3;
					break;
				case birthData.Models.Ayanamsa.ayanBVRaman:
					pkrAyan.SelectedIndex = 4;
					break;
				case birthData.Models.Ayanamsa.ayanManu:
					pkrAyan.SelectedIndex = 5;
					break;
				case birthData.Models.Ayanamsa.ayanSayan:
					pkrAyan.SelectedIndex = 6;
					break;
				case birthData.Models.Ayanamsa.ayanSPS:
					pkrAyan.SelectedIndex = 7;
					break;
				default:
					pkrAyan.SelectedIndex = 0;
					break;
			}
			pkrWarSign.SelectedItem = bd.WartimeSign;
			// SelectedItem has to equal one of the picker strings, which were added as plain
			// numbers "0" to "23" and "0" to "59".
			pkrWtHours.SelectedItem = clsGen.getSignleDigitDate(bd.WarTimeHour);
			pkrWtMin.SelectedItem = clsGen.getSignleDigitDate(bd.WarTimeMin);
			
			btnSearchPlace.Text = bd.Place + " " + bd.City + " " + bd.Country + " ";
			// Any gender value other than exactly "Female" selects male.
			if (bd.gender == "Female")
			{
				rbtnFemale.IsChecked = true;
			}
			else
			{
				rbtnMale.IsChecked = true;
			}
		}
		/// <summary>
		/// Resets the place to fixed default coordinates and zone and clears the manual date and
		/// time entries; City is left as it was, so it still appears in the place label.
		/// </summary>
		void setplaceDefaultValues()
		{
			entLatt1.Text = "28";
			entLongt1.Text = "77";
			entLatt2.Text = "40";
			entLong2.Text = "13";
			entZone1.Text = "82.30E";
			pkrLattSign.SelectedItem = "N";
			pkrLongSign.SelectedItem = "E";
			bd.Place = "Delhi";
			bd.Country = "India";
			btnSearchPlace.Text = bd.Place + " " + bd.City + " " + bd.Country + " ";
			bd.TimeZone = "5.30";
			entDate.Text = "";
			entMonth.Text = "";
			entYear.Text = "";
			entHour.Text = "";
			entminutes.Text = "";
			entsSeconds.Text = "";
		}

		private void loadPkrValues()
		{
			DateTime thisDay = DateTime.Now;
			btnDate.Text = thisDay.Day.ToString();
			btnMonth.Text = thisDay.Month.ToString();
			btnyear.Text = thisDay.Year.ToString();
			btnHour.Text = thisDay.Hour.ToString();
			btnMinutes.Text = thisDay.Minute.ToString();
			btnSeconds.Text = thisDay.Second.ToString();
		}
		/// <summary>
		/// The end value is exclusive: (0, 24) adds "0" through "23", and the first item is
		/// selected.
		/// </summary>
		private void addItemsToPIcker(int start, int end, Picker pick)
		{
			for (int lInt = start; lInt < end; lInt++)
			{
				pick.Items.Add(lInt.ToString());
			}
			pick.SelectedIndex = 0;
		}
		async void spOK_Tapped(object sender, System.EventArgs e)
		{
			DependencyService.Get<IActivityIndicator>().ShowLoadingPage("Loading...");
			// The short delay gives the loading page a chance to render before the permission
			// check.
			await Task.Delay(50);
			bool blnResult = await clsGen.checkPermission();
			if (!blnResult)
			{
				birthData.Gen_Classes.clsGen.stopindicator();
				await DisplayAlert(clsGen.appname, "Internet Required to continue with birthdata", "Ok");
				return;
			}
			// On success the loading page is left showing for submitBd.
			submitBd();
		}
		/// <summary>
		/// Same flow as spOK_Tapped, differing only in the alert text; both paths end in submitBd.
		/// </summary>
		async void showKundli_Tapped(object sender, System.EventArgs e)
		{
			DependencyService.Get<IActivityIndicator>().ShowLoadingPage("Loading...");
			await Task.Delay(50);
			bool blnResult = await clsGen.checkPermission();
			if (!blnResult)
			{
				birthData.Gen_Classes.clsGen.stopindicator();
				await DisplayAlert(clsGen.appname, "Permission Required to continue with birthdata", "Ok");
				return;
			}
			submitBd();
		}
	}
}
