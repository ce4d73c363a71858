/*
 * Handles the popup's submit and save actions for the birth data held in the bd field. On submit,
 * setBdValues copies the form into bd. When online, the code may offer a war-time correction,
 * fetches the chart values into the clsAstroCalc statics, caches them in a file named after the
 * birth values, opens the page chosen by popupPage, then completes taskCompletionSource and closes
 * the popup. When offline, it reloads the same statics from that cache file if one exists. On
 * save, a folder popup is shown, and the record is written to the local birth-data file, the
 * recent list in Preferences and the server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using birthData.AstroClasses;
using birthData.Gen_Classes;
using birthData.Models;
using birthData.Pages;
using Newtonsoft.Json;
using RestSharp;
using Rg.Plugins.Popup.Pages;
using Supremes;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Popups
{
    public partial class PopupBD : PopupPage
    {
        /// <summary>
        /// Set by getStartupVals and tested by submitBd right after that call. It is true when
        /// anything in getStartupVals' try block threw, such as an unparsable reply, a missing key
        /// or a failed file write.
        /// </summary>
        private bool startupValsFailed;

        /// <summary>
        /// If setBdValues rejects the form, the method navigates nowhere. Every path ends with the
        /// loading page hidden; the chart-failure path hides it itself before returning.
        /// </summary>
        private async void submitBd()
        {
            // The snapshot is taken before setBdValues overwrites bd, so the previous place, zone
            // and moment can be compared with the new ones below.
            birthdata oldbirthdata=bd.ShallowCopy();
            clsUserDetails userdet;
            userdet = App.userdet;
            if (setBdValues())
            {
                // Concatenates the padded date and time parts with the coordinates and zone
                // stripped of dots. For example, 1990/05/14 10:30:00 at "28.40N", "77.13E" with
                // TimeZone "5.30" gives "19900514103000" + "2840N" + "7713E" + "530". The same
                // birth values always map to the same cache file.
                string hashcode = bd.Year+bd.Month+bd.Date+bd.Hour+bd.Minutes+bd.Seconds+bd.Lattitude.Replace(".","")+bd.Longitude.Replace(".","")+bd.TimeZone.Replace(".","");
                // The file is written by getStartupVals when online and read by the offline branch
                // below.
                string fileName = System.IO.Path.Combine(clsAPIbirthdatamethods.offlineDataFolder, hashcode);
                if (clsGen.NetConnected)
                {
                    DateTime oDate;
// A null Year means bd held no birth date before this submit. MinValue then differs from any real
// date, so the comparison below counts the moment as changed.
;                    if (oldbirthdata.Year != null)
                    {
                        oDate = new DateTime(Convert.ToInt32(oldbirthdata.Year), Convert.ToInt32(oldbirthdata.Month), Convert.ToInt32(oldbirthdata.Date), Convert.ToInt32(oldbirthdata.Hour), Convert.ToInt32(oldbirthdata.Minutes), Convert.ToInt32(oldbirthdata.Seconds));
                    }
                    else
                    {
                        oDate = DateTime.MinValue;

                    }
                    DateTime nDate = new DateTime(Convert.ToInt32(bd.Year), Convert.ToInt32(bd.Month), Convert.ToInt32(bd.Date), Convert.ToInt32(bd.Hour), Convert.ToInt32(bd.Minutes), Convert.ToInt32(bd.Seconds));
                    // The war-time lookup runs only when the place, zone or moment changed and
                    // both war-time pickers are still on their first entry, so a correction the
                    // user picked by hand is kept.
                    if( oldbirthdata.Lattitude!=bd.Lattitude || oldbirthdata.Longitude != bd.Longitude || oldbirthdata.TimeZone != bd.TimeZone || oldbirthdata.Zone != bd.Zone || oDate!=nDate)
                    {
                        //need to check the war time

                        if (pkrWtHours.SelectedIndex==0 && pkrWtMin.SelectedIndex==0)
                        {
                            // This is awaited before the chart request, so any correction the user
                            // applies is already in bd when it is posted.
                            await chkWartime();
                        }
                                              
                    }
                    // Must run before getStartupVals so that dasha values computed for the
                    // previous chart are gone once the new chart is loaded.
                    ClearHoroscopeSavedvalues();
                    // getStartupVals contains no await, so it runs to completion before this call
                    // returns, and startupValsFailed is current when it is tested next.
                    getStartupVals(bd, fileName);
                    if (startupValsFailed)
                    {
                        await DisplayAlert(clsGen.appname, "Error Getting Chart Values", "Ok");
                        DependencyService.Get<birthData.Interfaces.IActivityIndicator>().HideLoadingPage();
                        return;
                    }
                    // For popupPage 0, 3 and 5, a page of that type already on the navigation
                    // stack is reused via selectedpage and setPage, and otherwise a new one is
                    // pushed. Values 1, 4, 6 and 7 always push a new page. Any other value, 8
                    // included, navigates nowhere and only closes the popup.
                    if (popupPage == 0)
                    {
                        horoscopePage pgCurrent= (horoscopePage)Navigation.NavigationStack.FirstOrDefault(x => x is horoscopePage);
                        if (pgCurrent==null)
                        {
                            pgCurrent = new horoscopePage();
                            await Navigation.PushAsync(pgCurrent);
                        }
                        else
                        {
                            pgCurrent.selectedpage = horoscopeIndex;
                            pgCurrent.setPage();
                        }
                        
                    }
                    else if (popupPage == 3)
                    {
                        PredictionCarosl pgPrediction = (PredictionCarosl)Navigation.NavigationStack.FirstOrDefault(x => x is PredictionCarosl);
                        if (pgPrediction == null)
                        {
                            pgPrediction = new PredictionCarosl();
                            await Navigation.PushAsync(pgPrediction);
                        }
                        else
                        {
                            pgPrediction.selectedpage = horoscopeIndex;
                            pgPrediction.setPage();
                        }
                    }
                    else if (popupPage == 1)
                    {
                        Navigation.PushAsync(new kund() { Title = "SPS" });
                    }

                    else if (popupPage == 4)
                    {
                         Navigation.PushAsync(new PredictionCarosl());
                    }
                    else if (popupPage == 5)
                    {
                        // Drops the prediction results kept in the application properties before
                        // the lal kitab page is shown or refreshed for the new chart.
                        Application.Current.Properties.Remove("allPrediction");
                        Application.Current.Properties.Remove("combinationPrediction");
                        
                        Pages.LalKitab.lalKitabtabbed lalKitabtabbed = (Pages.LalKitab.lalKitabtabbed)Navigation.NavigationStack.FirstOrDefault(x => x is Pages.LalKitab.lalKitabtabbed);
                        if (lalKitabtabbed == null)
                        {
                            lalKitabtabbed = new Pages.LalKitab.lalKitabtabbed();
                            await Navigation.PushAsync(lalKitabtabbed);
                        }
                        else
                        {
                            lalKitabtabbed.selectedpage = horoscopeIndex;
                            lalKitabtabbed.setPage();
                        }

                    }
                    else if (popupPage == 6)
                    {
                        Navigation.PushAsync(new Pages.LalKitab.pgLalkitabVarshphal());
                    }
                    else if (popupPage == 7)
                     {
                        Navigation.PushAsync(new Pages.LalKitab.pgGrahParibhasha());
                    }
                    // Completes the task awaited by the popup's opener with "Ok", then closes the
                    // popup. An exception from either step is swallowed, so the navigation already
                    // done stands.
                    try
                    {
                        taskCompletionSource.TrySetResult("Ok");

                        await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
                    }
                    catch (Exception)
                    {
                    }
                }
                else if (System.IO.File.Exists(fileName))
                {                   
                    // The index order mirrors the list getStartupVals writes: 0 pp, 1 ppF2, 2
                    // varga, 3 lagnachart, 4 Tithi. The sixth entry, the saved birth data, is not
                    // read back; bd from the form is used instead.
                    List<string> readvals = JsonConvert.DeserializeObject<List<string>>(System.IO.File.ReadAllText(fileName));
                    clsAstroCalc.pp = JsonConvert.DeserializeObject<double[]>(readvals[0]);
                    clsAstroCalc.ppF2 = JsonConvert.DeserializeObject<double[]>(readvals[1]);
                    clsAstroCalc.varga = JsonConvert.DeserializeObject<int[,]>(readvals[2]);
                    clsAstroCalc.lagnachart = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(readvals[3]);
                    clsAstroCalc.currentBirthdta = bd;
                    clsAstroCalc.Tithi = Convert.ToInt32(readvals[4]);
                    // Offline, the horoscope page is pushed whatever popupPage is.
                    await Navigation.PushAsync(new horoscopePage());
                    taskCompletionSource.TrySetResult("Ok");
                    await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
                }
                else
                {
                    // Reached only when there is neither a connection nor a cache file for these
                    // values.
                    await DisplayAlert(clsGen.appname, "Internet Required to Continue", "Ok");
                }
            }
            DependencyService.Get<birthData.Interfaces.IActivityIndicator>().HideLoadingPage();

        }

        /// <summary>
        /// Removes the four dasha entries kept in Application.Current.Properties.
        /// </summary>
        private void ClearHoroscopeSavedvalues()
        { 
        
            Application.Current.Properties.Remove("MahaDasha");
            Application.Current.Properties.Remove("AntarDasha");
            Application.Current.Properties.Remove("PratyantarDasha");
            Application.Current.Properties.Remove("SookshamDasha");
        }

        /// <summary>
        /// Posts bd as JSON to Horo/getbasicval. The reply is a dictionary of JSON strings keyed
        /// ppraw, ppF2, varga, lagnachartdetailed and Tithi, which is unpacked into the
        /// clsAstroCalc statics.
        /// </summary>
        private async void getStartupVals(birthdata bd,string fileName)
        {
            // Reset first, so that a failure from an earlier submit does not block this one.
            startupValsFailed = false;
            string str=clsApi.PostApijson(url: "Horo/getbasicval",
                                           postdata: JsonConvert.SerializeObject(bd),
                                           rooturl: "https://astro.starchart.example/");
            try
            {
                Dictionary<string, string> readvals = JsonConvert.DeserializeObject<Dictionary<string, string>>(str);
                // For popupPage 8, the reply and the serialized bd under "bd" are stored together
                // in the "UserProfileValues" preference. The clsAstroCalc statics and the cache
                // file are then left untouched.
                if (popupPage == 8)
                {
                    readvals.Add("bd", JsonConvert.SerializeObject(bd));
                    Xamarin.Essentials.Preferences.Set("UserProfileValues",JsonConvert.SerializeObject(readvals));
                    return;
                }
                clsAstroCalc.pp = JsonConvert.DeserializeObject<double[]>(readvals["ppraw"]);
                clsAstroCalc.ppF2 = JsonConvert.DeserializeObject<double[]>(readvals["ppF2"]);
                clsAstroCalc.varga = JsonConvert.DeserializeObject<int[,]>(readvals["varga"]);
                clsAstroCalc.lagnachart = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(readvals["lagnachartdetailed"]);
                clsAstroCalc.currentBirthdta =bd;
                clsAstroCalc.Tithi = Convert.ToInt32(readvals["Tithi"]);

                // An empty fileName skips caching; the statics are still set.
                if (!String.IsNullOrEmpty(fileName))
                {
                    // The received JSON strings are stored as they are, so the offline branch can
                    // deserialize each one exactly as this method does.
                    string str1 = JsonConvert.SerializeObject(
                        new List<object> { readvals["ppraw"],
                                       readvals["ppF2"],
                                       readvals["varga"],
                                       readvals["lagnachartdetailed"],
                                       readvals["Tithi"],
                                       JsonConvert.SerializeObject(clsAstroCalc.currentBirthdta)});
                    System.IO.File.WriteAllText(fileName, str1);
                }
                
            }
            catch (Exception)
            {
                startupValsFailed = true;
            }
        }

        /// <summary>
        /// Asks clsWartime for the correction at bd's date, time, country and place, and prompts
        /// only when its hour or minute is not "0". On Apply, the values go into the pickers, into
        /// bd and into Properties["bd"], so the stored copy matches. A missing key throws and is
        /// swallowed, leaving everything unchanged. The result is always true.
        /// </summary>
        private async Task<bool> chkWartime()
        {
            clsWartime cwar = new clsWartime();
            Dictionary<string, string> dict = cwar.CheckWT(bd.Date, bd.Month, bd.Year, bd.Hour, bd.Minutes, bd.Seconds, bd.Country, bd.Place);
            try
            {
                if (dict["War_Minute"] != "0" || dict["War_Hour"] != "0")
                {
                    if (await DisplayAlert(clsGen.appname, "War/Summer Time Correction found.\nDo you want to to apply", "Apply", "No"))
                    {
                        pkrWarSign.SelectedItem = dict["war_Sign"];
                        pkrWtHours.SelectedItem = dict["War_Hour"];
                        pkrWtMin.SelectedItem = dict["War_Minute"];
                        bd.WarTimeHour = dict["War_Hour"];
                        bd.WarTimeMin = dict["War_Minute"];
                        bd.WartimeSign = dict["war_Sign"];
                        Application.Current.Properties["bd"] = JsonConvert.SerializeObject(bd);
                    }
                }
            }
            catch (Exception)
            {
            }
            return true;
        }

        /// <summary>
        /// Without a "LoginCredential" preference, the user is sent to the login page and the popup
        /// is closed. Otherwise the record is saved after the folder popup returns with save set.
        /// </summary>
        private async void saveButton_Tapped(object sender, EventArgs e)
        {
            bool perm=await clsGen.checkPermission();
            if (!perm)
            {
                await DisplayAlert(clsGen.appname, "Internet Required to continue with birthdata", "Ok");
                return ;
            }
            if (Preferences.ContainsKey("LoginCredential"))
            {
                var res=await clsGen.checkPermission() ;
                if (res)
                {
                    clsUserDetails userdet;
                    userdet = App.userdet;
                    
                    // On first use, when online, the local birth-data file is created from the
                    // server before being read below.
                    if (!System.IO.File.Exists(clsAPIbirthdatamethods.birthdatafile))
                    {
                        if (clsGen.NetConnected)
                        {
                            clsAPIbirthdatamethods.loadDataInFirstRun(userdet);
                        }
                    }
                    List<birthdata> lstbd=JsonConvert.DeserializeObject<List<birthdata>>(System.IO.File.ReadAllText(clsAPIbirthdatamethods.birthdatafile));

                    // Captured before the folder popup is shown, so lastUpdatedt records the tap
                    // time, truncated to whole seconds.
                    DateTime dt = DateTime.Now;
                    // The code awaits PopupClosedTask until the folder popup closes. Filename,
                    // save and selecteditem are read only after that.
                    PopupSaveFolder popup = new PopupSaveFolder( entName.Text);
                    await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(popup, true);
                    await popup.PopupClosedTask;
                    string filename = popup.Filename;
                    
                    if (popup.save)
                    {
                        // The form is read only after the user confirms, and an invalid date ends
                        // the save with nothing written.
                        if (!setBdValues())
                        {
                            return;
                        }
                        bd.fileName = filename;
                        bd.lastUpdatedt = new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
                        bd.Userid = clsGen.userid;
                        bd.Token = clsGen.Token;
                        bd.status = 1;
                        // A record with no id, or one moved to another category, is treated as
                        // new: status 0, a fresh id, and an entry inserted at the top of the
                        // recent list. Otherwise status stays 1.
                        if (bd.birthdataId==null || bd.catid!=popup.selecteditem.Key)
                        {

                            bd.catid = popup.selecteditem.Key;
                            bd.status = 0;
                            bd.birthdataId = CreateRandomId(bd.Name);
                            // Setting ItemsSource to null and back makes the list view rebuild
                            // from lstRecent after the change.
                            lstviewRecent.ItemsSource = null;
                            lstRecent.Insert(0, bd);
                            lstviewRecent.ItemsSource = lstRecent;
                            Preferences.Set( "Recentopen", JsonConvert.SerializeObject(lstRecent));
                        }
                        else
                        {
                            // Same id and same category means overwriting the existing record,
                            // which needs confirmation. Answering No returns before anything is
                            // written.
                            if (await DisplayAlert(clsGen.appname, "File already exist. \nDo you want to Replace this Birthdata?", "Yes", "No"))
                            {
                                bd.catid = popup.selecteditem.Key;
                                // The old entry is removed first, so the Add below leaves one copy
                                // of this id in the file.
                                lstbd.Remove(lstbd.FirstOrDefault(x => x.birthdataId == bd.birthdataId));
                                //updation in recent tab start
                                if (lstRecent.Any(x => x.birthdataId == bd.birthdataId))
                                {
                                    // The recent entry is replaced at the same index, so its
                                    // position in the list is kept.
                                    int i = lstRecent.IndexOf(lstRecent.FirstOrDefault(x => x.birthdataId == bd.birthdataId));
                                    if (i >= 0)
                                    {
                                        lstviewRecent.ItemsSource = null;
                                        lstRecent.RemoveAt(i);
                                        lstRecent.Insert(i, bd);
                                        lstviewRecent.ItemsSource = lstRecent;
                                        Preferences.Set("Recentopen",JsonConvert.SerializeObject(lstRecent));
                                    }
                                }
                                //updation in recent tab end

                            }
                            else
                            {
                                return;
                            }
                        }
                        // Shared by both branches: the whole list is rewritten to the local file,
                        // and when online the record is also posted. A first status element of "1"
                        // means the server saved it.
                        lstbd.Add(bd);
                        string objsrz = JsonConvert.SerializeObject(lstbd);
                        System.IO.File.WriteAllText(clsAPIbirthdatamethods.birthdatafile, objsrz);
                        if (clsGen.NetConnected)
                        {
                            string save = JsonConvert.SerializeObject(bd);
                            string retstatus = clsApi.webResponsePost(save, "https://api.starchart.example/bd/saveupdate");
                            var saveStatus = birthData.Service.ApiService.chkErrstatus(retstatus);

                            if (saveStatus[0] == "1")
                            {
                                await DisplayAlert("Saved", "Birthdata Saved", "Ok");
                            }
                            else
                            {
                                await DisplayAlert("Kundli Chakra Lite", "Error Saving Data", "Ok");
                            }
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
                 Navigation.PushAsync(new loginuser(true));
                Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
            }
        }

        /// <summary>
        /// Builds an id from the first two characters of the name, followed by the year, month,
        /// day, hour and second without padding, and then the current tick count. A null or
        /// one-letter name simply contributes fewer characters.
        /// </summary>
        private string CreateRandomId(string name) {
            DateTime dt = DateTime.Now;
            Random r = new Random();
            string value;
            string safeName = name ?? string.Empty;
            value = safeName.Substring(0, Math.Min(2, safeName.Length)) + dt.Year.ToString() + dt.Month.ToString() + dt.Day.ToString() + dt.Hour.ToString() + dt.Second.ToString()+ DateTime.Now.Ticks.ToString();
            return value;


        }
        /// <summary>
        /// Copies the form into bd. It returns false only when the easy-input date is invalid. With
        /// temp set, the result is stored under "tempbd" only; otherwise it goes under "bd" and
        /// becomes clsAstroCalc.currentBirthdta.
        /// </summary>
        private bool setBdValues(bool temp=false)
        {
            bd.Name = entName.Text;
            if (!blnIsEasyInput)
            {
                // Each part is padded to two digits, e.g. "5" becomes "05", which keeps the
                // cache-file name in submitBd fixed-width. The year is kept as typed.
                bd.Date = Convert.ToInt32(btnDate.Text).ToString("00");
                bd.Month = Convert.ToInt32(btnMonth.Text).ToString("00");
                bd.Year = btnyear.Text;
                bd.Hour = Convert.ToInt32(btnHour.Text).ToString("00");
                bd.Minutes = Convert.ToInt32(btnMinutes.Text).ToString("00");
                bd.Seconds = Convert.ToInt32(btnSeconds.Text).ToString("00");
            }
            else
            {
                try
                {
                    // The DateTime constructor rejects impossible dates such as 30 February. Its
                    // parts are then written back padded.
                    DateTime dt = new DateTime(Convert.ToInt32(entYear.Text), Convert.ToInt32(entMonth.Text), Convert.ToInt32(entDate.Text), Convert.ToInt32(entHour.Text), Convert.ToInt32(entminutes.Text), Convert.ToInt32(entsSeconds.Text));

                    bd.Date = dt.Day.ToString("00");
                    bd.Month = dt.Month.ToString("00");
                    bd.Year = dt.Year.ToString();
                    bd.Hour =dt.Hour.ToString("00");
                    bd.Minutes =dt.Minute.ToString("00");
                    bd.Seconds = dt.Second.ToString("00");
                }
                catch (Exception)
                {
                    DependencyService.Get<birthData.Interfaces.IToastMessage>().Show("Enter Valid Datetime");
                    DependencyService.Get<birthData.Interfaces.IActivityIndicator>().HideLoadingPage();
                    // After the toast, focus moves to the date entry and the loading page is
                    // hidden, since the caller returns without doing so.
                    entDate.Focus();
                    return false;
                }
               
            }

            bd.gender = rbtnMale.IsChecked ? "Male" : "Female";
            bd.Zone = entZone1.Text;
            // TimeZone is always derived from the Zone entry through clsGen.zonetoUTC; it is never
            // typed directly.
            bd.TimeZone = clsGen.zonetoUTC(bd.Zone);
            // Degrees, a dot, minutes and the hemisphere letter are joined, e.g. "28", "40" and
            // "N" give "28.40N".
            bd.Lattitude = entLatt1.Text + "." + entLatt2.Text + pkrLattSign.SelectedItem.ToString();
            bd.Longitude = entLongt1.Text + "." + entLong2.Text + pkrLongSign.SelectedItem.ToString();
            bd.WarTimeHour = pkrWtHours.SelectedItem.ToString();
            bd.WarTimeMin = pkrWtMin.SelectedItem.ToString();
            bd.WartimeSign = pkrWarSign.SelectedItem.ToString();
            bd.ayanmasa=clsAppSettings.Ayanamsha;
            if (!temp)
            {
                Application.Current.Properties["bd"] = JsonConvert.SerializeObject(bd);
                clsAstroCalc.currentBirthdta = bd;
            }
            else
            {
                Application.Current.Properties["tempbd"] = JsonConvert.SerializeObject(bd);
            }
            return true;
        }
    }
}
