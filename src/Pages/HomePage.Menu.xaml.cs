/*
 * Menu handlers of the home page, where each tap opens a feature page, often after a check.
 * Features that need a chart test clsAstroCalc.pp. When it is null they show a PopupBD through the
 * shared popup field and chkPopResult instead of navigating. Pages that need data first test
 * clsGen.NetConnected. DownloadFirstRunData fetches the first-run data, fills
 * clsLanguage.languagelst and the clsWartime lists through loadWt, and saves both JSON parts to
 * files under clsURLs.directorypath.
 */
using birthData_Lordenex.Pages;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using birthData.Popups;
using birthData.Models;
using birthData.Gen_Classes;
using birthData.AstroClasses;
using birthData_Lordenex.Popups;
using birthData.Pages.LalKitab;
using birthData.Pages.Predictions;
using birthData.Test;
using Newtonsoft.Json;
using birthData.Pages.Numerology;
using birthData.Pages.Muhurta;
using birthData.Pages.DashaPages;
using birthData.Interfaces;
using System.Net.Http;
using Xamarin.Essentials;
using System.IO;
using TELDANIA.Pages.Numerology;
using System.Runtime.InteropServices.ComTypes;
using System.IO.Compression;

namespace birthData.Pages
{
    public partial class HomePage : ContentPage
    {

        /// <summary>
        /// Nothing is fetched or written without storage permission; only an alert is shown. A
        /// failed request, a missing "Language" or "Wartime" key, or a file error all land in the
        /// catch and are shown as an alert.
        /// </summary>
        async void DownloadFirstRunData()
		{

			try
			{

                if(await clsGen.checkPermission())
                {

                    Dictionary<string, string> dict = JsonConvert.DeserializeObject<Dictionary<string, string>>(clsApi.PostApijson("gen/getFirstRunData"
                    , JsonConvert.SerializeObject(new clsValidateUser()), "https://api.astro-service.example/"));

                    // The in-memory tables are filled before the files are written, so a later
                    // file error still leaves this session translated and the wartime lists
                    // loaded.
                    clsLanguage.languagelst = JsonConvert.DeserializeObject<List<Language>>(dict["Language"]);
                    this.loadWt(dict["Wartime"]);

                    // CreateDirectory does nothing when the folder already exists, so repeated
                    // runs need no check.
                    Directory.CreateDirectory(clsURLs.directorypath);

                    if (File.Exists(clsURLs.langfilepath))
                    {
                        File.Delete(clsURLs.langfilepath);
                    }

                    // Create returns an open stream, and closing it at once frees the file for
                    // WriteAllText. That writes the raw JSON, which loadLangaugeAsync reads back
                    // when offline.
                    File.Create(clsURLs.langfilepath).Close();
                    File.WriteAllText(clsURLs.langfilepath, dict["Language"]);

                    if (File.Exists(clsURLs.Wartimefile))
                    {
                        File.Delete(clsURLs.Wartimefile);
                    }

                    File.Create(clsURLs.Wartimefile).Close();
                    File.WriteAllText(clsURLs.Wartimefile, dict["Wartime"]);
                }
                else
                {
                    await DisplayAlert(clsGen.appname, "Storage Permission Required", "Ok");
                }
            }
            catch (Exception ex)
			{
				await DisplayAlert(clsGen.appname, ex.Message, "Ok");
			}

		}

		private void askQuestion_Tapped(object sender, EventArgs e)
		{
			Navigation.PushAsync(new AskQuestions());
		}

		private void sendMessage_Tapped(object sender, EventArgs e)
		{

			if (birthData.Gen_Classes.clsGen.isUserLogin)
			{
				Navigation.PushAsync(new SendMessage());
			}
			else
			{
				Navigation.PushAsync(new loginuser(true));
			}
			

		}

		private async void horopred_Tapped(object sender, EventArgs e)
		{
			// Clears any earlier "Parihar" entry in the shared Properties before the prediction
			// pages open.
			Application.Current.Properties.Remove("Parihar");

			try
			{

				// With no chart in clsAstroCalc.pp, a birth-data popup is shown instead of the
				// page. The PopupStack test keeps a second copy from being pushed while the shared
				// popup is still open.
				if (clsAstroCalc.pp == null)
				{
					blnOpen = false;


					if (popup != null && PopupNavigation.Instance.PopupStack.Any(x => x == popup))
					{

					}
					else
					{
						popup = new PopupBD(4);
						await chkPopResult();
						
					}
				}
				else
				{

					this.Navigation.PushAsync(new PredictionCarosl());
				}
			}
			catch (Exception ex)
			{

			}
		}

		private void hora_Tapped(object sender, EventArgs e)
		{
			Navigation.PushAsync(new birthData_Lordenex.Pages.pageHora());
		}

		private void loshu_matching_Tapped(object sender, EventArgs e)
		{
			birthData.Gen_Classes.clsGen.getNumeroData();
			Navigation.PushAsync(new birthData.Pages.Numerology.pgCompatibilityPArtner());
		}

		private async void dailymonthly_Tapped(object sender, EventArgs e)
		{

			// The quick input popup starts from the stored numerology person. Only a close result
			// of "save" goes on to fetch the daily prediction and open its tabs; any other result
			// leaves the home page as it is.
			bdshort bdnumronumro = clsGen.getNumeroData();
			
            bdShortInput nk = new bdShortInput { dd = bdnumronumro.Date, mm = bdnumronumro.Month, yy = bdnumronumro.Year, name = bdnumronumro.Name, gender=bdnumronumro.gender };



			await PopupNavigation.Instance.PushAsync(nk,true);
			var result = await nk.PopupClosedTask;
			
			if(result== "save")
			{
				clsPredictions.getDailyPredictionres();
				this.Navigation.PushAsync(new tabPrediction());
			}
		}

		private void settigns_Tapped(object sender, EventArgs e)
		{
			Navigation.PushAsync(new birthData_Lordenex.Pages.pgHeaderFooterStng());      
		}

		private void matchbyname_Tapped(object sender, EventArgs e)
		{
			Navigation.PushAsync(new pgMatchbyNak());
		}

		private async void share_Tapped(object sender, EventArgs e)
		{

			// The handler waits until the share popup reports that it has closed, then pops the
			// top popup itself.
			var popupShare = new PopupShare();
			await PopupNavigation.Instance.PushAsync(popupShare,true);
			await popupShare.PopupClosedTask;
			await PopupNavigation.Instance.PopAsync(true);
		}

		/// <summary>
		/// Starts from defaults when Preferences has no "AppSettings"; otherwise the saved JSON
		/// replaces them.
		/// </summary>
		void LoadApplicationSettings()
		{
			clsAppSettings apsettings = new clsAppSettings();

			if (!Preferences.ContainsKey("AppSettings"))
			{
				apsettings = new clsAppSettings();
			}
			else
			{
				apsettings = JsonConvert.DeserializeObject<clsAppSettings>(Preferences.Get("AppSettings", ""));
			}

			// Copies each saved hex string into the static colour array by index, so arrColor
			// needs at least as many slots as the saved list. For example, a saved "#FF0000" at
			// index 2 becomes red in slot 2.
			for (int i = 0; i <= apsettings.arrcolor.Count() - 1; i++)
			{
				clsAppSettings.arrColor[i] = Color.FromHex(apsettings.arrcolor[i]);
			}

			// The picker is matched by the enum name, such as "Hindi". If no item has that text,
			// IndexOf gives -1 and nothing is selected.
			pkrLang.SelectedIndex = pkrLang.Items.IndexOf(clsAppSettings.DefaultLanguage.ToString());

		}

		private void sarvarth_Tapped(object sender, EventArgs e)
		{

			// This page needs the network. Without it the alert is shown without being awaited and
			// the tap ends.
			if (!birthData.Gen_Classes.clsGen.NetConnected)
			{
				DisplayAlert(clsGen.appname, "Internet Required", "Ok");
				return;
			}

			Navigation.PushAsync(new pgSarvarthSiddhiYog());
		}

		private void western_Tapped(object sender, EventArgs e)
		{

			Navigation.PushAsync(new Testpage());

		}
		private void Dailylagna_Tapped(object sender, EventArgs e)
		{

			Navigation.PushAsync(new pgDailyLagnaRashi());

		}

		private void amritSidhi_Tapped(object sender, EventArgs e)
		{

			if (!birthData.Gen_Classes.clsGen.NetConnected)
			{
				DisplayAlert(clsGen.appname, "Internet Required", "Ok");
				return;
			}

			Navigation.PushAsync(new pgAmratSiddhiYog());
		}

		private void hinduparv_Tapped(object sender, EventArgs e)
		{

			if (!birthData.Gen_Classes.clsGen.NetConnected)
			{
				DisplayAlert(clsGen.appname, "Internet Required", "Ok");
				return;
			}

			Navigation.PushAsync(new PageHinduParv());
		}

		private async void lalkitabChart_Tapped(object sender, EventArgs e)
		{
			if (clsAstroCalc.pp == null)
			{
				blnOpen = false;


				if (popup != null && PopupNavigation.Instance.PopupStack.Any(x => x == popup))
				{

				}
				else
				{
					popup = new PopupBD(5);
					await chkPopResult();
					
				}
			}
			else
			{
				// Drops both parts of any earlier Lal Kitab prediction, kept under the
				// clsLalKitabPrediction member names, so the tabbed page starts without them.
				Application.Current.Properties.Remove(nameof(clsLalKitabPrediction.combinationPrediction));
				Application.Current.Properties.Remove(nameof(clsLalKitabPrediction.allPrediction));
				this.Navigation.PushAsync(new lalKitabtabbed());
			}
		}

		private async void lalkitabVershPhal_Tapped(object sender, EventArgs e)
		{
			if (clsAstroCalc.pp == null)
			{
				blnOpen = false;


				if (popup != null && PopupNavigation.Instance.PopupStack.Any(x => x == popup))
				{

				}
				else
				{
					popup = new PopupBD(6);
					await chkPopResult();
					
				}
			}
			else
			{
				this.Navigation.PushAsync(new pgLalkitabVarshphal());
			}
		}

		private async void GrahParibhasha_Tapped(object sender, EventArgs e)
		{
			if (clsAstroCalc.pp == null)
			{
				blnOpen = false;


				if (popup != null && PopupNavigation.Instance.PopupStack.Any(x => x == popup))
				{

				}
				else
				{
					popup = new PopupBD(7);
					await chkPopResult();
				}
			}
			else
			{
				this.Navigation.PushAsync(new pgGrahParibhasha());
			}

		}

		private void imgWhatsapp_Tapped(object sender, EventArgs e)
		{
			string msg = "Hello!";

			try
			{
				string msgURL = "whatsapp://send?phone=" + "+15550100000";

				if (!String.IsNullOrWhiteSpace(msg))
				{
					msgURL += "&text=" + msg;
				}

				Device.OpenUri(new Uri(msgURL));
			}
			catch (Exception ex)
			{
				DependencyService.Get<birthData.Interfaces.IToastMessage>().Show("Whatsapp Not Installed..");
			}
		}

		private void HouseComp_Tapped(object sender, EventArgs e)
		{
            Navigation.PushAsync(new pgHouse());
        }

		private void VehicleComp_Tapped(object sender, EventArgs e)
		{
			Navigation.PushAsync(new pgMatchVehicle());
		}

		private void DaysRemaining_Tapped(object sender, EventArgs e)
		{
                // Opens registration only when the user name label holds the clsGen.daysRemaining
                // text.
                if (usrname.Text == birthData.Gen_Classes.clsGen.daysRemaining)
                {
                    Navigation.PushAsync(new registeruser());
                }
		}

        private void banner_Clicked(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri("https://astro-consult.example/Ask-question"));
        }


        private async void dashaPhal_Tapped(object sender, EventArgs e)
        {
            if (clsAstroCalc.pp == null)
            {
                blnOpen = false;
                if (popup != null && PopupNavigation.Instance.PopupStack.Any(x => x == popup))
                {

                }
                else
                {
                    popup = new PopupBD(9);
                    await chkPopResult();

                }
            }
            // Unlike most chart features, pp is tested again after the popup. The page therefore
            // opens in the same tap if a chart is in pp by the time chkPopResult returns.
            if (clsAstroCalc.pp != null)
            {

                // Removes the stored DashaPhalResult so pgAntarDashaPhal starts without an earlier
                // result.
                Application.Current.Properties.Remove(nameof(clsAstroLogic.DashaPhalResult));
                this.Navigation.PushAsync(new pgAntarDashaPhal());
            }
        }

        private void nameSearch_Tapped(object sender, EventArgs e)
        {
            pgNameCheck pgName = new pgNameCheck();
            Navigation.PushAsync(pgName);
        }

        private async void NamkaranTapped(object sender, EventArgs e)
        {
            if (clsAstroCalc.pp == null)
            {
                blnOpen = false;


                if (popup != null && PopupNavigation.Instance.PopupStack.Any(x => x == popup))
                {

                }
                else
                {
                    // Uses the same PopupBD(9) as the dasha page, followed by the same re-check of
                    // pp.
                    popup = new PopupBD(9);
                    await chkPopResult();
                }
            }

            if (clsAstroCalc.pp != null)
            {
                this.Navigation.PushAsync(new pgNamkaranSuggest());
            }
        }


        void loadWt(string res)
		{

			// The wartime part is itself a dictionary of JSON strings, and each key is parsed into
			// its clsWartime list. A missing key throws, and DownloadFirstRunData reports that as
			// an alert.
			Dictionary<string, string> deserialized = JsonConvert.DeserializeObject<Dictionary<string, string>>(res);



			clsWartime.lstCountryDetails = JsonConvert.DeserializeObject<List<Country_Details>>(deserialized["CountryDetails"]);
			clsWartime.lstcorr = JsonConvert.DeserializeObject<List<Correction>>(deserialized["CountryCorr"]);
			clsWartime.lstCountryPlaceCorrection = JsonConvert.DeserializeObject<List<Country_Places_Correction>>(deserialized["PlaceCorr"]);
			clsWartime.lstCountryZoneCorrection = JsonConvert.DeserializeObject<List<Country_zoneCorrection>>(deserialized["ZoneCorr"]);

			clsWartime.DecryptKey = deserialized["decKey"];

		}

	}
}
