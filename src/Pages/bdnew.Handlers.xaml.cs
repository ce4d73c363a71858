/*
 * Handles the birth data entry page: the toolbar actions, the recent list, a chained date and time
 * picker, current location lookup, and the language and ayanamsa settings. Save first posts the
 * record to the web API, then mirrors it into the local JSON list, asking before it replaces a
 * matching entry. The pickers step through date, month, year, hour, minutes and seconds. Each
 * handler hides every overlay through hideAllDtPickers before showing the next one. Settings
 * changes are written to Preferences straight away.
 */
using System;
using System.Threading.Tasks;
using birthData.Models;
using birthData.Service;
using System.IO;
using Xamarin.Forms;
using System.Collections.Generic;
using Newtonsoft.Json;
using Xamarin.Essentials;
using birthData.Popups;
using RestSharp;
using Rg.Plugins.Popup.Services;
using birthData.Render;
using Xamarin.Forms.Maps;
using System.Linq;
using birthData.Gen_Classes;
namespace birthData.Pages
{
    public partial class bdnew : ContentPage
    {
		private async void saveButton_Tapped(object sender, EventArgs e)
        {
			// Without a stored login, the save goes to the login page instead and nothing is sent.
			if (Preferences.ContainsKey("LoginCredential"))
			{
				if (await clsGen.checkPermission())
				{
					// The list file is read after a successful post below, so a missing file is
					// first handed to loadDataInFirstRun.
					if (!File.Exists(birthdatafolder))
					{
						clsAPIbirthdatamethods.loadDataInFirstRun(App.userdet);
					}
					var now = DateTime.Now;
					var popup = new PopupSaveFolder(entName.Text);
					await PopupNavigation.Instance.PushAsync(popup, true);
					// The popup's close result is compared with catid in the duplicate check
					// below, while the file name and category come from the popup's properties.
					var txtresult = await popup.PopupClosedTask;
					var txtfilename = popup.Filename;
					if (popup.save)
					{
						setBdValues();
						bd.fileName = txtfilename;
						// Rebuilding the DateTime drops sub-second precision; for example,
						// 10:15:30.742 is stored as 10:15:30.
						bd.lastUpdatedt = new DateTime(now.Year,now.Month,now.Day,now.Hour,now.Minute,now.Second);
						bd.Userid = clsGen.userid;
						bd.Token = clsGen.Token;
						bd.catid = popup.selecteditem.Key;
						// status is computed before an id is generated. A record without an id
						// counts as new (0) and goes to saveupdate; one that already has an id
						// goes to editStatus.
						bd.status = bd.birthdataId == null ? 0 : 1;
						if (bd.birthdataId == null)
						{
							bd.birthdataId = CreateRandomId();
						}
						var jsonstr = JsonConvert.SerializeObject(bd);
						var str = "";
						if (bd.status == 0)
						{
							str = clsApi.webResponsePost(jsonstr, "https://api.horoscope-service.example/bd/saveupdate");
						}
                        else
                        {
							str =clsApi.webResponsePost(jsonstr, "https://api.horoscope-service.example/bd/editStatus");
						}
						// Only a first status element of "1" reaches the local save. Any other
						// reply shows an error and leaves the local list untouched.
						if (ApiService.chkErrstatus(str)[0]=="1")
                        {
							// birthdatafolder is the one file (birthdatafile) that holds the list of all saved birth data.
							var lstbd = JsonConvert.DeserializeObject<List<birthdata>>(File.ReadAllText(birthdatafolder)) ?? new List<birthdata>();
							// A match is either the same birthdataId or the same category and file
							// name. Saving a new record under an existing name in the same
							// category therefore also asks about replacement.
							var existing = lstbd.FirstOrDefault(x => x.birthdataId == bd.birthdataId || (x.catid == txtresult && x.fileName == txtfilename));
							if (existing != null)
							{
								bool answer = await DisplayAlert("Kundli Chakra", "File Already Exists.\nDo You Want to Replace?", "Replace", "No");
								// Declining returns before the list changes; the server request
								// above has already been sent by then.
								if (!answer)
								{
									return;
								}
								lstbd.Remove(existing);
							}
							bd.catid = popup.selecteditem.Key;
							lstbd.Add(bd);
							var bdetails = JsonConvert.SerializeObject(lstbd);
							try
							{
								await SaveData(bdetails, birthdatafolder);
							}
							catch (Exception)
							{
								await DisplayAlert("Kundli Chakra", "Birthdata Not Saved", "Ok");
								return;
							}
							await DisplayAlert("Saved", "Birthdata Saved", "Ok");
						}
						else
                        {
							await DisplayAlert("Kundli Chakra Lite", "Error Saving Data", "Ok");
						}
					}

				}
				else
				{
					return;
				}
			}
			else
			{
				await Navigation.PushAsync(new loginuser(true));
			}

		}


		/// <summary>
		/// Next's upper bound is exclusive, so ids run from "Bd0" to "Bd9999998", with no zero
		/// padding.
		/// </summary>
		private string CreateRandomId()
        {
			Random ran = new Random();
            return "Bd" + ran.Next(0,9999999).ToString();
        }


		/// <summary>
		/// File.CreateText creates or truncates the target, so each call replaces the whole content
		/// with Data plus a line break. Exceptions are rethrown to the caller, which reports
		/// "Birthdata Not Saved".
		/// </summary>
		public async Task SaveData(string Data, string filename)
		{
			try
			{
				var path = Path.Combine(birthdatafolder, filename);
				using (var writer = File.CreateText(path))
                {
                        await writer.WriteLineAsync(Data);
                }
			}
			catch (Exception)
			{
				throw;
			}

		}

		private void pdfTapGesture_Tapped(object sender, EventArgs e)
        {

        }

		/// <summary>
		/// Returns the last line of filename + ".txt" in birthdatafolder. For example, a file
		/// holding the lines "a" and "b" gives "b". An empty file gives an empty string, and a
		/// missing file or any read error gives null.
		/// </summary>
		private string ReadData(string filename)
		{
			try
			{
					string path = Path.Combine(birthdatafolder, filename + ".txt");
					if (path == null) { return null; }
					if (File.Exists(path) == false) { return null; }

					string txtval = String.Empty;
					using (var reader = new StreamReader(path, true))
					{
						string line;
						while ((line = reader.ReadLine()) != null)
						{
							txtval = line;
						}
					}
				return txtval;
			}
			catch (Exception)
			{
				return null;
			}
		}

		private void lstviewRecent_ItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			if (lstviewRecent.SelectedItem != null)
			{
				var selected = (birthdata)lstviewRecent.SelectedItem;
				// The form edits a shallow copy, so changes made in the form do not alter the list
				// item itself.
				bd = selected.ShallowCopy();
				setEntryValues(bd);

				// Moves the chosen entry to the top of the list. ItemsSource is cleared and
				// reassigned so that the ListView redraws the reordered list.
				lststr.Remove(selected);
				lststr.Insert(0, selected);
				lstviewRecent.ItemsSource = null;
				lstviewRecent.ItemsSource = lststr;
			}
			// Clearing the selection lets the same item be chosen again. The event this raises
			// carries a null selection, so it fails the null check and only runs this line.
			lstviewRecent.SelectedItem = null;
		}

		private void newbd_Tapped(object sender, EventArgs e)
		{
			bd = new birthdata();
			setTransitData();
			setplaceDefaultValues();
			var now = DateTime.Now;
			entName.Text = "";
			btnHour.Text = now.Hour.ToString();
			btnMinutes.Text = now.Minute.ToString();
			btnSeconds.Text = now.Second.ToString();
		}

		private void stackUserProfile_Tapped(object sender, EventArgs e)
		{
		}

		protected override void OnDisappearing()
		{
			// Runs setBdValues whenever the page is hidden; this is the same step save uses to
			// fill bd from the form.
			setBdValues();
		}

		
		private void imgHome_Tapped(object sender, EventArgs e)
		{
			Application.Current.MainPage = new NavigationPage(new HomePage());
		}

		private async void btnDate_Clicked(object sender, EventArgs e)
		{
			dateview.IsVisible = true;
		}
		private void btnMonth_Clicked(object sender, EventArgs e)
		{
			Monthview.IsVisible = true;
			CheckValidDateTime();
		}

		
		private void btnyear_Clicked(object sender, EventArgs e)
		{
			yearview.IsVisible = true;
			CheckValidDateTime();
		}

		private void dateview_btnNextChange(object sender, EventArgs e)
		{
			dateview.IsVisible = false;
			Monthview.IsVisible = true;
		}

		private async void Monthview_btnMonthChange(object sender, EventArgs e)
		{
			Button btn = (Button)sender;
			// The month is taken from ClassId, not from the button text. CheckValidDateTime parses
			// btnMonth.Text as an integer, so ClassId must hold the month number.
			btnMonth.Text = btn.ClassId;
			// The half-second pause keeps the tapped value on screen before the view switches to
			// the year picker.
			await Task.Delay(500);
			Monthview.IsVisible = false;
			yearview.IsVisible = true;
			CheckValidDateTime();
		}

		private async void dateview_btnDateChange(object sender, EventArgs e)
		{
			Button btn = (Button)sender;
			btnDate.Text = btn.Text;
			await Task.Delay(500);
			dateview.IsVisible = false;
			Monthview.IsVisible = true;
		}

		private void Monthview_btnPreviousChange(object sender, EventArgs e)
		{
			Monthview.IsVisible = false;
			dateview.IsVisible = true;
		}

		private void Monthview_btnNextChange(object sender, EventArgs e)
		{
			hideAllDtPickers();
			yearview.IsVisible = true;
			CheckValidDateTime();
		}


		private void hideAllDtPickers()
        {
			dateview.IsVisible = false;
			Monthview.IsVisible = false;
			yearview.IsVisible = false;
			hourview.IsVisible = false;
			minutesview.IsVisible = false;
			secondsview.IsVisible = false;
		}

		private void yearview_btnNextChange(object sender, EventArgs e)
		{
			hideAllDtPickers();
			hourview.IsVisible = true;
			CheckValidDateTime();
		}

		private async void CheckValidDateTime()
        {
			try
			{
				// The date is rejected if any of the three texts fails Convert.ToInt32 or if they
				// form no real day; for example, date 31, month 2, year 2001 throws. A null text
				// converts to 0, which DateTime also rejects.
				var dt = new DateTime(Convert.ToInt32(btnyear.Text), Convert.ToInt32(btnMonth.Text), Convert.ToInt32(btnDate.Text));
			}
			catch (Exception ex)
			{
				await DisplayAlert("Kundli Chakra 2021 Lite", "Invalid Date", "Ok");
				hideAllDtPickers();
				dateview.IsVisible = true;
			}
		
		}


		/// <summary>
		/// This handler opens the hour view without calling CheckValidDateTime.
		/// </summary>
		private void yearview_btnYearChange(object sender, EventArgs e)
		{
			Button btn = (Button)sender;
			btnyear.Text = btn.Text;
			hideAllDtPickers();
			hourview.IsVisible = true;
		}

		private void yearview_btnPreviousChange(object sender, EventArgs e)
		{
			hideAllDtPickers();
			Monthview.IsVisible = true;
		}

		private async void getCurrentLocation_Click(object sender, EventArgs e)
		{
			var locator = Plugin.Geolocator.CrossGeolocator.Current;
			locator.DesiredAccuracy = 50;

			// Any failure, such as no position or no address, is caught silently. The sign pickers
			// may already be set at that point while bd keeps its old values.
			try
			{				
				var position = await locator.GetPositionAsync();
				var lat = position.Latitude;
				var lon = position.Longitude;
				// The hemisphere comes from the sign of the coordinate; for example, latitude
				// -33.9 selects "S". The stored strings below keep the minus sign.
				pkrLattSign.SelectedItem = lat < 0 ? "S" : "N";
				pkrLongSign.SelectedItem = lon < 0 ? "W" : "E";
				Geocoder geoCoder = new Geocoder();
                var pos=new Position(lat,lon);
                var val=await geoCoder.GetAddressesForPositionAsync(pos);
				// The first address is split on commas. Its first part becomes Place and its last
				// part becomes Country, so "A, B, C" gives Place "A" and Country " C", with the
				// leading space kept.
				var getaddress = val.FirstOrDefault().Split(',');
                // Coordinates are kept to two decimals; for example, 12.9716 becomes "12.97".
                bd.Lattitude = lat.ToString("0.00");
				bd.Longitude = lon.ToString("0.00");
				bd.Country = getaddress[getaddress.Length-1];
				bd.Place = getaddress[0];
			}
			catch (Exception ex)
			{
			}

		}

		private void CheckBox_CheckedChanged(object sender, CheckedChangedEventArgs e)
		{
			// Both radio buttons share this handler, so Gender follows the male button alone:
			// checked gives "Male", and anything else gives "Female".
			Gender = rbtnMale.IsChecked ? "Male" : "Female";

		}

		private async void Button_Clicked(object sender, EventArgs e)
		{
			// The indicator stops once the search page has been pushed, not when the user comes
			// back from it.
			await startindicator();
			var searchpg = new searchplace();
			searchpg.SavingType = 2;
			await Navigation.PushAsync(searchpg);
			stopindicator();
		}

		private void dateview_btnClose(object sender, EventArgs e)
		{
			hideAllDtPickers();
			CheckValidDateTime();
		}

		private void Monthview_btnClose(object sender, EventArgs e)
		{
			hideAllDtPickers();
			CheckValidDateTime();
		}

		private void yearview_btnClose(object sender, EventArgs e)
		{
			hideAllDtPickers();
			CheckValidDateTime();
		}

		private void LoadAllSettings()
        {
			loadPkrValues();
			lang.LoadLanguage(maingrid);
			PkrLang.SelectedIndex = 0;
			pkrAyan.SelectedIndex = 0;
		}

		private void PkrLang_SelectedIndexChanged(object sender, EventArgs e)
		{
			loadLabels();
			saveSettings();
		}

		private void saveSettings()
		{
			// Settings are saved as JSON of a new clsAppSettings instance under the Preferences
			// key "KCAppSettings".
			var settings = JsonConvert.SerializeObject(new clsAppSettings());
			Preferences.Set("KCAppSettings", settings);
		}

		private void loadLabels()
		{
			lblMale.Text = clsLanguage.getLanguageString("Male");
			lblFemale.Text = clsLanguage.getLanguageString("Female");
			lblHour.Text = clsLanguage.getLanguageString("Hour");
			lblMinutes.Text = clsLanguage.getLanguageString("Minutes");
			lblSeconds.Text = clsLanguage.getLanguageString("Seconds");
			lblLatt.Text = clsLanguage.getLanguageString("Latitude");
			lblLong.Text = clsLanguage.getLanguageString("Longitude");
			lblLang.Text = clsLanguage.getLanguageString("Language");
			lblNew.Text = clsLanguage.getLanguageString("New");
			lblOpen.Text = clsLanguage.getLanguageString("Open");
			lblSave.Text = clsLanguage.getLanguageString("Save");
			lblRecentBirthdata.Text = clsLanguage.getLanguageString("Recent Birthdata:");
		}

		/// <summary>
		/// The layout wires this handler to the DST/War hour and minute pickers; it only saves
		/// settings.
		/// </summary>
		private void PkrChartStyle_SelectedIndexChanged(object sender, EventArgs e)
		{
			saveSettings();
		}

		private void PkrAyan_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Indices follow the picker items in order, from 0 for NC Lahiri to 7 for SPS. Any
			// other index, such as -1 for no selection, leaves Ayanamsha unchanged but still
			// saves.
			var i = pkrAyan.SelectedIndex;
            if (i==0)
            {
				clsAppSettings.Ayanamsha = Ayanamsa.ayanNCLahari;
            }
			else if(i==1)
			{
				clsAppSettings.Ayanamsha = Ayanamsa.ayanSriSanatan;
			}
			else if (i == 2)
			{
				clsAppSettings.Ayanamsha = Ayanamsa.ayanKP;
			}
			else if (i == 3)
			{
				clsAppSettings.Ayanamsha = Ayanamsa.ayanKP2;
			}
			else if (i == 4)
			{
				clsAppSettings.Ayanamsha = Ayanamsa.ayanBVRaman;
			}
			else if (i == 5)
			{
				clsAppSettings.Ayanamsha = Ayanamsa.ayanManu;
			}
			else if (i == 6)
			{
				clsAppSettings.Ayanamsha = Ayanamsa.ayanSayan;
			}
			else if (i == 7)
			{
				clsAppSettings.Ayanamsha = Ayanamsa.ayanSPS;
			}
			saveSettings();
		}

		private void btnSeconds_Clicked(object sender, EventArgs e)
		{
			hideAllDtPickers();
			secondsview.IsVisible = true;
		}

		private void btnMinutes_Clicked(object sender, EventArgs e)
        {
			hideAllDtPickers();
			minutesview.IsVisible = true;
		}

		private void btnHour_Clicked(object sender, EventArgs e)
		{
			hideAllDtPickers();
			hourview.IsVisible = true;
		}

        private void secondsview_btnPreviousChange(object sender, EventArgs e)
        {
			hideAllDtPickers();
			minutesview.IsVisible = true;
		}

        private void secondsview_btnClose(object sender, EventArgs e)
        {
			hideAllDtPickers();
		}

        private void minutesview_btnNextChange(object sender, EventArgs e)
        {
			hideAllDtPickers();
			secondsview.IsVisible = true;
		}

        private void minutesview_btnClose(object sender, EventArgs e)
        {
			hideAllDtPickers();
		}

        private void minutesview_btnPreviousChange(object sender, EventArgs e)
        {
			hideAllDtPickers();
			hourview.IsVisible = true;
		}

        private void secondsview_btnSeconds(object sender, EventArgs e)
        {
			hideAllDtPickers();
			Button btn = (Button)sender;
			btnSeconds.Text = btn.Text;
		}

        private void minutesview_btnMinutes(object sender, EventArgs e)
        {
			hideAllDtPickers();
			Button btn = (Button)sender;
			btnMinutes.Text = btn.Text;
			secondsview.IsVisible = true;
		}

        private void hourview_btnHourChange(object sender, EventArgs e)
        {
			hideAllDtPickers();
			Button btn = (Button)sender;
			btnHour.Text = btn.Text;
			minutesview.IsVisible = true;
		}

        private void hourview_btnClose(object sender, EventArgs e)
        {
			hideAllDtPickers();
		}

        private void hourview_btnNextChange(object sender, EventArgs e)
        {
			hideAllDtPickers();
			minutesview.IsVisible = true;
		}

        private void hourview_btnPreviousChange(object sender, EventArgs e)
        {
			hideAllDtPickers();
			yearview.IsVisible = true;
		}
    }
}
