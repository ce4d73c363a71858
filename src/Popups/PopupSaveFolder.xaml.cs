/*
 * Shows a popup where the user picks a group from the cached category dictionary in
 * clsGen.FolderCategory and enters a file name, then reports the choice through an awaitable task.
 * Callers await PopupClosedTask, which completes with "Cancel" or the selected group's key; save
 * and Filename are set only when the save checks pass. Adding, renaming and deleting groups post
 * to a remote API with the serialized user details, update the shared dictionary, and rebuild the
 * list through reassignListItemSource.
 */
using birthData.Gen_Classes;
using birthData.Interfaces;
using FFImageLoading.Forms;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace birthData.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PopupSaveFolder : Rg.Plugins.Popup.Pages.PopupPage, INotifyPropertyChanged
    {
       
        /// <summary>
        /// Filled from the entry only on a valid save; the constructor argument goes to the entry
        /// text instead.
        /// </summary>
        public string Filename = "";
        public PopupSaveFolder(string filename)
        {
            InitializeComponent();
            // Binding to itself lets the XAML bindings see lstfoldernames and its change
            // notifications.
            this.BindingContext = this;
            folderpath = clsAPIbirthdatamethods.userdataFolder;
            // Created before any handler can complete it, so PopupClosedTask is valid as soon as
            // the popup exists.
            taskCompletionSource = new TaskCompletionSource<string>();
            // Serialized once and reused as the body for the add and edit requests.
            jsonlogincredential = JsonConvert.SerializeObject(App.userdet);
            // Asks clsGen to load categories only when none are cached, before the list is built
            // below.
            if(clsGen.FolderCategory == null || clsGen.FolderCategory.Count <= 0)
            {
                clsGen.getbCategoryFolder();
            }
            entFileName.Text = filename;
            reassignListItemSource();
        }
        private void Button_Clicked(object sender, EventArgs e)
        {
            // TrySetResult ignores a second completion instead of throwing; save stays false, so
            // the caller sees a cancel.
            taskCompletionSource.TrySetResult("Cancel");
            Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
        }
        TaskCompletionSource<string> taskCompletionSource;
        /// <summary>
        /// Completes once, with "Cancel" or the key of the chosen group.
        /// </summary>
        public Task<string> PopupClosedTask => taskCompletionSource.Task;
        /// <summary>
        /// The default pair has a null Key, which every handler treats as "no group selected".
        /// </summary>
        public KeyValuePair<string, string> selecteditem;
        private string jsonlogincredential;
        public bool save;
        string folderpath;
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Failed checks return before completing the task, so the popup stays open and the
            // caller keeps waiting.
            if (selecteditem.Key == null)
            {
                DependencyService.Get<IToastMessage>().Show("Select Group", true);
                return;
            }
            if (string.IsNullOrEmpty(entFileName.Text))
            {
                DependencyService.Get<IToastMessage>().Show("Enter File Name", true);
                return;
            }
            save = true;
            Filename = entFileName.Text; 
            // The result is set before the pop is requested.
            taskCompletionSource.TrySetResult(selecteditem.Key);
            try
            {
                // PopAsync is not awaited; only exceptions thrown while starting it reach this
                // catch.
                Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
            }
            catch (Exception)
            {
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged([CallerMemberName] string propertyname = null)
        {
            if(PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyname));
            }
        }

        ObservableCollection<KeyValuePair<string,string>> _lstfoldernames;
        public ObservableCollection<KeyValuePair<string, string>> lstfoldernames
        {
            get
            {
                return this._lstfoldernames;
            }
            set
            {
                this._lstfoldernames = value;
                // Raised on every assignment so bindings pick up the replaced collection.
                OnPropertyChanged("lstfoldernames");
            }
        }
        private void Button_Clicked_1(object sender, EventArgs e)
        {
        }

        private void lstFolders_ItemTapped(object sender, ItemTappedEventArgs e)
        {
        }

        private void lstFolders_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Keeps the whole pair because edit and delete need both the key and the displayed
            // name.
            selecteditem = (KeyValuePair<string, string>)((CollectionView)sender).SelectedItem;
        }

        private async void addFolder_tapped(object sender, EventArgs e)
        {

            if (!clsGen.NetConnected)
            {
                await DisplayAlert(clsGen.appname, "Internet Connection Required to create category", "OK");
                return;
            }
            PopupAddFolder popup = new PopupAddFolder(false);
            await PopupNavigation.Instance.PushAsync(popup);
            try
            {
                // Waits for the add-folder popup to close; a holds the entered name when save is
                // set.
                var a = await popup.PopupClosedTask;
                if (popup.save)
                {
                    // A null name is sent as an empty string; Uri.EscapeDataString makes it safe
                    // inside the query.
                    string url = "bd/addcat?newcat=" + Uri.EscapeDataString(a ?? "");
                    string res = clsApi.PostApijson(url, jsonlogincredential, "https://api.birthdata.example/");
                    try
                    {
                        // The response replaces the entire category dictionary; if parsing fails
                        // the old dictionary stays and the list is rebuilt from it.
                        clsGen.FolderCategory = JsonConvert.DeserializeObject<Dictionary<string, string>>(res);
                    }
                    catch (Exception)
                    {
                        DependencyService.Get<IToastMessage>().Show("Error While Adding Group", true);
                    }
                    reassignListItemSource();
                }
            }
            catch (Exception er)
            {
                DisplayAlert("Error", er.Message, "Ok");
            }
        }

        private async void editGroupName_tapped(object sender, EventArgs e)
        {
            if (!clsGen.NetConnected)
            {
                await DisplayAlert(clsGen.appname, "Internet Connection Required to create category", "OK");
                return;
            }
            if (selecteditem.Key != null)
            {
                PopupAddFolder popup = new PopupAddFolder(true);
                await PopupNavigation.Instance.PushAsync(popup);
                try
                {
                    var a = await popup.PopupClosedTask;
                    if (popup.save)
                    {
                        // The server is told the old name (Value), while the key stays local.
                        string url = "bd/editcat?newcatname=" + Uri.EscapeDataString(a ?? "") + "&oldcat=" + Uri.EscapeDataString(selecteditem.Value ?? "");
                        string res = clsApi.PostApijson(url, jsonlogincredential, "https://api.birthdata.example/");
                        // Success is judged only by the substring "Successfull" appearing in the
                        // response text.
                        if (res.Contains("Successfull"))
                        {
                            // Remove comes first because Dictionary.Add throws on an existing key;
                            // for example {"3":"Home"} renamed to "Family" becomes {"3":"Family"}.
                            clsGen.FolderCategory.Remove(selecteditem.Key);
                            clsGen.FolderCategory.Add(selecteditem.Key, a);
                            // Refreshes the selection so a later edit or delete sends the new
                            // name.
                            selecteditem = new KeyValuePair<string, string>(selecteditem.Key, a);
                            reassignListItemSource();
                        }
                        else
                        {
                            DependencyService.Get<IToastMessage>().Show("Error While Editing Group", true);
                        }
                    }
                }
                catch (Exception)
                {
                    DependencyService.Get<IToastMessage>().Show("Error While Editing Group", true);

                }
            }
            else
            {
                DependencyService.Get<IToastMessage>().Show("Select Group to Edit", true);
            }
        }

        void reassignListItemSource()
        {
            // The JSON round trip copies the dictionary's pairs into a new ObservableCollection,
            // in the dictionary's enumeration order.
            lstfoldernames = JsonConvert.DeserializeObject<ObservableCollection<KeyValuePair<string, string>>>((JsonConvert.SerializeObject(clsGen.FolderCategory.ToList())));
            // Set directly as well as through the bound property.
            lstFolders.ItemsSource = lstfoldernames;
        }

        private async void DeleteGroup_Tapped(object sender, EventArgs e)
        {
            if (!clsGen.NetConnected)
            {
                await DisplayAlert(clsGen.appname, "Internet Connection Required to create category", "OK");
                return;
            }
            // Keeps at least one group: with one group listed the delete is refused before any
            // prompt.
            if (lstfoldernames.Count <= 1)
            {
                DependencyService.Get<IToastMessage>().Show("Atleast one Group should be available.", true);
                return;
            }
            if(selecteditem.Key == null)
            {
                DependencyService.Get<IToastMessage>().Show("Select Group to Delete", true);
                return;
            }
            bool answer = await DisplayAlert("Kundli Chakra Lite", "Are You Sure? You want to delete All Birthdata Saved in " + selecteditem.Value +" Group", "Delete","No");
            if(answer)
            {
                // The group is identified to the server by its name, not its key.
                string url = "bd/delgroup?catname=" + Uri.EscapeDataString(selecteditem.Value ?? "");
                // Serialized again here rather than reusing jsonlogincredential.
                var bridgeJson = JsonConvert.SerializeObject(App.userdet);
                string res = clsApi.PostApijson(url, bridgeJson, "https://api.birthdata.example/");
                // Matches "Successful", so a response containing "Successfully" also counts.
                if (res.Contains("Successful"))
                {
                    clsGen.FolderCategory.Remove(selecteditem.Key);
                    // Resetting to the default pair makes the null-Key checks treat the selection
                    // as empty.
                    selecteditem = default(KeyValuePair<string, string>);
                    reassignListItemSource();
                    DependencyService.Get<IToastMessage>().Show("Delete Successfully");
                }
                // Runs after every confirmed prompt, whether or not the server reported success.
                clsAPIbirthdatamethods.createGroupfile(clsGen.FolderCategory);
            }
        }
    }
}
