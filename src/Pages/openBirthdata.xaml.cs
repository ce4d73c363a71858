/*
 * Lists locally stored birth records grouped into folders, keeps them in step with a web service,
 * and hands a tapped record back to the calling page through application properties. When the page
 * appears, it either seeds the local files on first run or syncs them. It then loads the folder
 * dictionary and the full record list from two JSON files on a background task. Selecting a folder
 * filters the shared in-memory list lstbd into the bound collection catbd through ReadFile, and
 * tapping a record stores it and updates a recently opened list in preferences. The sync path and
 * the delete button both change lstbd and write it back to the record file.
 */
using birthData.Gen_Classes;
using birthData.Models;
using birthData_Lordenex.Popups;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class openBirthdata : ContentPage, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Bound to the record list; ReadFile clears and refills this collection in place rather
        /// than assigning a new one.
        /// </summary>
        public ObservableCollection<birthdata> catbd { get { return _lstbd; } set{ _lstbd = value;OnPropertyChanged();} }
        public List<birthdata> mainbdlst { get; set; }
        /// <summary>
        /// The setter raises PropertyChanged so the folder list refreshes whenever the dictionary
        /// is replaced, including from the background sync task.
        /// </summary>
        public Dictionary<string, string> lstfoldernames { get { return _lstfoldernames; } set { _lstfoldernames = value; OnPropertyChanged(); } }
        string birthdatafolder = clsAPIbirthdatamethods.birthdatafile;
        /// <summary>
        /// Holds the records of every folder, including those with status 2; ReadFile filters it
        /// for display, while syncNow and the delete handler change it and persist it.
        /// </summary>
        List<birthdata> lstbd = new List<birthdata>();
        ObservableCollection<birthdata> _lstbd = new ObservableCollection<birthdata>();
        /// <summary>
        /// Empty when the page is opened without an argument; "Male" or "Female" chooses which
        /// application property receives the tapped record.
        /// </summary>
        string savingtype = "";
        /// <summary>
        /// The last folder chosen in the folder list; its Key stays null until a selection is made,
        /// which syncNow checks before refreshing the display.
        /// </summary>
        private KeyValuePair<string, string> selecteditem;
        public openBirthdata(string gender = "")
        {
            InitializeComponent();
            try
            {
                savingtype = gender;
                // The page is its own binding context so the XAML can bind to catbd and
                // lstfoldernames.
                this.BindingContext = this;
            }
            catch (Exception)
            {

            }
            clsGen.CurrentPage = "openBirthdata";

        }
        Dictionary<string, string> _lstfoldernames = new Dictionary<string, string>();

        protected async override void OnAppearing()
        {

            try
            {
                clsUserDetails userpref = App.userdet;
                // startindicator contains no await, so it completes at once and the indicator is
                // visible before the background work starts.
                await startindicator();
                await Task.Run(async () =>
                {


                    // A missing record file marks a first run, so loadDataInFirstRun is called
                    // instead of a sync; either branch has to leave both the folders file and the
                    // records file readable for the two reads below.
                    if (!System.IO.File.Exists(clsAPIbirthdatamethods.birthdatafile))
                    {
                        clsAPIbirthdatamethods.loadDataInFirstRun(userpref);
                    }
                    else
                    {
                        await syncNow(userpref);
                    }

                    // Reloads from disk after the sync, so the lists match what syncNow wrote, or
                    // the previous file contents when the sync did nothing offline.
                    lstfoldernames = JsonConvert.DeserializeObject<Dictionary<String, String>>(System.IO.File.ReadAllText(clsAPIbirthdatamethods.birthdatafoldersfile));
                    lstbd = JsonConvert.DeserializeObject<List<birthdata>>(System.IO.File.ReadAllText(clsAPIbirthdatamethods.birthdatafile));
                });

            }
            catch (Exception)
            {

            }
            finally
            {
                // Runs even after a failure. Folders are ordered by the first character of their
                // name only, so each name must have at least one character for Substring(0, 1).
                lstfoldernames = lstfoldernames.OrderBy(x => x.Value.Substring(0, 1)).ToDictionary(x => x.Key, x => x.Value);
                if (lstfoldernames.Count > 0)
                {

                    // Setting SelectedItem raises stkfolder_ItemSelected, which fills the record
                    // list for the first folder.
                    stkfolder.SelectedItem = lstfoldernames.FirstOrDefault();
                }
                stopindicator();
            }

        }

        /// <summary>
        /// Uploads records changed since the last sync, merges the server's full list into lstbd,
        /// then rewrites both local files and the saved user details. It does nothing when offline
        /// or when the record file is empty. It runs on a background thread, so UI work is sent to
        /// the main thread.
        /// </summary>
        private async Task syncNow(clsUserDetails userpref)
        {
            if (clsGen.NetConnected)
            {

                string lstreadbirthdata = System.IO.File.ReadAllText(clsAPIbirthdatamethods.birthdatafile);

                if (!string.IsNullOrEmpty(lstreadbirthdata))
                {
                    DateTime lastsyncedDate = userpref.lastSyncedDate;
                    lstbd = JsonConvert.DeserializeObject<List<birthdata>>(System.IO.File.ReadAllText(clsAPIbirthdatamethods.birthdatafile));
                    // Local changes are records stamped at or after the last sync; with the last
                    // sync at 10:00, a record edited at 10:00 is sent and one edited at 09:59 is
                    // not.
                    var noticmidata = lstbd.Where(x => x.lastUpdatedt >= lastsyncedDate).ToList();

                    noticmidata.ForEach(x => { x.Token = userpref.Token; x.Userid = userpref.Userid; });
                    userpref.lastSyncedDate = lastsyncedDate;

                    // The body is a JSON array of two JSON strings, the changed records and the
                    // user details; chkErrstatus returning "1" in element 0 means success.
                    var res = clsApi.webResponsePost(JsonConvert.SerializeObject(new string[] { JsonConvert.SerializeObject(noticmidata), JsonConvert.SerializeObject(userpref) }), "https://api.birthchart.example/bd/synclocalData");
                    if (clsApi.chkErrstatus(res)[0] == "1")
                    {
                        // The second element of the response array is itself a JSON object whose
                        // "Groups" and "AllBirthdata" values are JSON strings for the folder
                        // dictionary and the server's record list.
                        var resobj = JsonConvert.DeserializeObject<Dictionary<string, string>>(JsonConvert.DeserializeObject<string[]>(res)[1]);
                        lstfoldernames = JsonConvert.DeserializeObject<Dictionary<string, string>>(resobj["Groups"]);

                        var updatedbd = JsonConvert.DeserializeObject<List<birthdata>>(resobj["AllBirthdata"]);
                        if (updatedbd.Count > 0)
                        {
                            // Server records with status 2 that still exist locally need the
                            // user's consent before they are removed; their timestamp is set to
                            // the previous sync time before the popup shows them.
                            var deletedBirthdata = updatedbd.Where(x => x.status == 2 && lstbd.Any(y => y.birthdataId == x.birthdataId)).ToList();
                            deletedBirthdata.ForEach(x =>
                            {
                                x.lastUpdatedt = userpref.lastSyncedDate;
                            });
                            bool confirmationResult = false;
                            if (deletedBirthdata.Count > 0)
                            {
                                // The popup must be pushed on the main thread; the background task
                                // waits on PopupClosedTask, whose boolean decides whether those
                                // removals are applied.
                                var result = await Device.InvokeOnMainThreadAsync(async () =>
                                {
                                    deleteConfirmation confirmation = new deleteConfirmation(deletedBirthdata);
                                    await PopupNavigation.Instance.PushAsync(confirmation, true);
                                    return await confirmation.PopupClosedTask;
                                });
                                confirmationResult = result;
                            }
                            #region
                            try
                            {
                                // Merges by birthdataId according to status: 1 replaces the local
                                // record or appends it, 2 removes it only when confirmed, 3
                                // removes it, and 5 and 0 add it only if absent. Other status
                                // values change nothing.
                                updatedbd.ToList().ForEach(x =>
                                {
                                    var searchBd = lstbd.FirstOrDefault(y => y.birthdataId == x.birthdataId);
                                    //Addbirthdata
                                    if (x.status == 1)
                                    {
                                        int index = lstbd.IndexOf(searchBd);
                                        if (index >= 0)
                                        {
                                            // Removing and inserting at the same index keeps the
                                            // record's position in the list.
                                            lstbd.RemoveAt(index);
                                            lstbd.Insert(index, x);
                                        }
                                        else
                                        {
                                            lstbd.Add(x);
                                        }
                                    }
                                    //deletebirthdata
                                    else if (x.status == 2)
                                    {

                                        if (confirmationResult)
                                        {
                                            // When the record is not held locally, searchBd is
                                            // null and Remove leaves the list unchanged.
                                            lstbd.Remove(searchBd);
                                        }

                                    }
                                    //Archive
                                    else if (x.status == 3)
                                    {
                                        if (lstbd.Any(y => y.birthdataId == x.birthdataId))
                                        {
                                            lstbd.Remove(searchBd);
                                        }
                                    }
                                    //ReAdd
                                    else if (x.status == 5)
                                    {

                                        if (!lstbd.Any(y => y.birthdataId == x.birthdataId))
                                        {
                                            lstbd.Add(x);
                                        }
                                    }
                                    else if (x.status == 0)
                                    {
                                        if (!lstbd.Any(y => y.birthdataId == x.birthdataId))
                                        {
                                            lstbd.Add(x);
                                        }
                                    }
                                }
                              );
                                // The sync time moves to now only after the merge; the value is
                                // persisted further down.
                                userpref.lastSyncedDate = DateTime.Now;
                                if (selecteditem.Key != null)
                                {
                                    // ReadFile touches bound UI, so it is queued on the main
                                    // thread.
                                    Device.BeginInvokeOnMainThread(() => ReadFile(selecteditem.Key));

                                }
                            }
                            catch (Exception)
                            {

                            }

                        }


                        #endregion

                        // Reached on any successful response, even when the server returned no
                        // records, so both files and the user details are rewritten.
                        lstreadbirthdata = JsonConvert.SerializeObject(lstbd);
                        File.WriteAllText(clsAPIbirthdatamethods.birthdatafile, lstreadbirthdata);
                        File.WriteAllText(clsAPIbirthdatamethods.birthdatafoldersfile, JsonConvert.SerializeObject(lstfoldernames));
                        // Saving the user details under "LoginCredential" carries the new
                        // lastSyncedDate into the next sync.
                        Preferences.Set("LoginCredential", JsonConvert.SerializeObject(userpref));




                    }

                }

            }

        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        public virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyname = null)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyname));
        }

        private void stkfolder_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            try
            {
                var item = sender as ListView;
                // The selected item is a pair from the folder dictionary; its Key is the folder id
                // that ReadFile compares with each record's catid. A failed cast is swallowed.
                selecteditem = (KeyValuePair<string, string>)item.SelectedItem;

                ReadFile(selecteditem.Key);
            }
            catch (Exception)
            {

            }
        }

        private void lstFiles_ItemTapped(object sender, ItemTappedEventArgs e)
        {

            var item = sender as ListView;
            // Serialized once and reused both for the chosen property and for the recent list; the
            // page then pops back to the caller.
            string jsonselectedbd = JsonConvert.SerializeObject(item.SelectedItem);
            try
            {
                if (string.IsNullOrEmpty(savingtype))
                {

                    // Without a gender argument the record goes into the general slot; any value
                    // other than "Male" or "Female" stores nothing here.
                    Application.Current.Properties["SelectedBirthData"] = jsonselectedbd;
                }

                else
                {
                    if (savingtype == "Male")
                    {
                        Application.Current.Properties["SelectedBirthDataMale"] = jsonselectedbd;
                    }
                    else if (savingtype == "Female")
                    {
                        Application.Current.Properties["SelectedBirthDataFemale"] = jsonselectedbd;
                    }
                }
                List<birthdata> lstopened = new List<birthdata>();
                if (Preferences.ContainsKey("Recentopen"))
                {
                    lstopened = JsonConvert.DeserializeObject<List<birthdata>>(Preferences.Get("Recentopen", ""));
                }

                // Deserializing the JSON gives a separate copy for the "bd" property and the
                // recent list.
                birthdata openBd = JsonConvert.DeserializeObject<birthdata>(jsonselectedbd);
                Application.Current.Properties["bd"] = JsonConvert.SerializeObject(openBd);
                // Removes an earlier entry for the same record so that it moves to the front
                // rather than appearing twice.
                if (lstopened.Any(x => x.birthdataId == openBd.birthdataId))
                {
                    lstopened.Remove(lstopened.FirstOrDefault(x => x.birthdataId == openBd.birthdataId));
                }
                // Caps the list at six entries: with six stored, the entry at index 5 is dropped
                // and the insert at the front brings the count back to six.
                if (lstopened.Count > 5)
                {
                    lstopened.RemoveAt(5);
                }
                lstopened.Insert(0, openBd);

                Preferences.Set("Recentopen", JsonConvert.SerializeObject(lstopened));
            }
            catch (Exception)
            {

            }
            // Runs even if storing failed, and the call is not awaited.
            Navigation.PopAsync();
        }

        /// <summary>
        /// A manual sync after confirmation, which then reselects the folder that was selected
        /// before.
        /// </summary>
        private async void syncNow_Tapped(object sender, EventArgs e)
        {
            if (await DisplayAlert("Sync Now", "This will Replace Cloud Birthdata with Your Mobile Birthdata.", "Sync Now", "No"))
            {
                try
                {

                    clsUserDetails userpref = App.userdet;
                    startindicator();
                    await Task.Run(async () =>
                    {
                        await syncNow(userpref);
                    });

                }
                catch
                {

                }
                finally
                {

                    stopindicator();
                    lstfoldernames = lstfoldernames.OrderBy(x => x.Value.Substring(0, 1)).ToDictionary(x => x.Key, x => x.Value);
                    if (lstfoldernames.Count > 0)
                    {

                        // Looks up the previous folder by key in the re-sorted dictionary; if that
                        // key is gone, FirstOrDefault yields a pair with a null key.
                        stkfolder.SelectedItem = lstfoldernames.FirstOrDefault(x => x.Key == selecteditem.Key);
                    }
                }
            }
        }

        /// <summary>
        /// Contains no awaited work, so callers receive an already completed task.
        /// </summary>
        async Task startindicator()
        {
            activity.IsRunning = true;
            activity.IsEnabled = true;
            activity.IsVisible = true;

        }
        void stopindicator()
        {

            activity.IsEnabled = false;
            activity.IsVisible = false;
            activity.IsRunning = false;
        }

        /// <summary>
        /// Marks the record as deleted (status 2), sends the change when online, then saves lstbd
        /// and refreshes the list.
        /// </summary>
        private async void btnDeleteBirthdata_Clicked(object sender, EventArgs e)
        {

            if (await DisplayAlert(clsGen.appname, "Are You Sure? You want to Delete this Birthdata.", "Delete", "Cancel"))

            {
                DateTime dt = DateTime.Now;
                var balrbd = (birthdata)((ImageButton)sender).CommandParameter;
                var userdet = App.userdet;
                int oldstatus = balrbd.status;
                balrbd.status = 2;
                // Drops the milliseconds, so 10:15:42.873 becomes 10:15:42.
                balrbd.lastUpdatedt = new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
                if (userdet != null)
                {
                    balrbd.Token = userdet.Token;
                    balrbd.Userid = userdet.Userid;
                    if (clsGen.NetConnected)
                    {

                        // On server success the record leaves lstbd, and on failure its old status
                        // is restored. Offline, it stays in lstbd with status 2 and the new
                        // timestamp, so ReadFile hides it and the next syncNow uploads it.
                        if (birthData.Service.ApiService.chkErrstatus(clsApi.webResponsePost(JsonConvert.SerializeObject(balrbd), "https://api.birthchart.example/bd/editStatus"))[0] == "1")
                        {
                            lstbd.Remove(balrbd);
                        }
                        else
                        {
                            balrbd.status = oldstatus;
                        }
                    }
                    // Written whether or not the server call ran or succeeded.
                    File.WriteAllText(clsAPIbirthdatamethods.birthdatafile, JsonConvert.SerializeObject(lstbd));
                    ReadFile(balrbd.catid);
                }
                stopindicator();
            }
        }
        /// <summary>
        /// Rebuilds catbd from a snapshot of lstbd, keeping, in list order, the records whose catid
        /// equals selecteditem.Key and whose status is not 2.
        /// </summary>
        private void ReadFile(string key)
        {


            try
            {

                catbd.Clear();
                foreach (var item in lstbd.ToList().Where(x => x.catid == selecteditem.Key && x.status != 2).ToList())
                {
                    catbd.Add(item);
                }
                lstFiles.ItemsSource = catbd;
            }
            catch (Exception)
            {

            }

        }
    }
}
