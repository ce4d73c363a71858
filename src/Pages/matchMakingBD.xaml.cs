/*
 * Lets the user pick one first person and any number of second persons by birth data, then packs
 * the first person and the first chosen second person into one match making record before opening
 * the comparison carousel. Data arrives in two ways: from the shared PopupBD, whose closing result
 * chkPopResult reads, and from the openBirthdata page, which leaves a selection in
 * Application.Current.Properties that OnAppearing reads when the page shows again. The flags
 * appear, blnOpen and blnSubmit tell OnAppearing which of these returns is happening.
 * lstSecondPerson holds one display string per slot, with "" for an empty slot, while
 * birthdataVals holds only the filled slots, in the same order.
 */
using birthData.Gen_Classes;
using birthData.Interfaces;
using birthData.Models;
using birthData.Popups;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class matchMakingBD : ContentPage
    {
        /// <summary>
        /// One popup instance is reused for every edit, so its PopupClosedTask still holds the
        /// result of the last close when the page appears again.
        /// </summary>
        PopupBD popup = new PopupBD(2);
        /// <summary>
        /// False until the first OnAppearing has loaded the initial data and added the first empty
        /// slot.
        /// </summary>
        public bool appear;
        birthdata bd1;
        birthdata bd2;
        ObservableCollection<string> lstSecondPerson = new ObservableCollection<string>();
        /// <summary>
        /// Set just before the openBirthdata page is pushed, so that the next OnAppearing reads the
        /// chosen record from Application.Current.Properties.
        /// </summary>
        bool blnOpen;
        /// <summary>
        /// Set on submit so that returning from the carousel does not reload or reopen anything.
        /// </summary>
        bool blnSubmit;
        /// <summary>
        /// Position in lstSecondPerson of the slot being edited; addToCollection writes to this
        /// slot.
        /// </summary>
        int index;
        public matchMakingBD()
        {
            InitializeComponent();

            BindingContext = this;
            cvSecondPerson.ItemsSource = lstSecondPerson;
            birthData.Gen_Classes.clsGen.CurrentPage = "matchMakingBD";
        }
        /// <summary>
        /// Filled second-person slots only; on submit the whole list goes to the carousel and entry
        /// 0 goes into the stored record.
        /// </summary>
        public List<birthdata> birthdataVals = new List<birthdata>();
        protected async override void OnAppearing()
        {
            base.OnAppearing();
            if (blnSubmit)
            {
                blnSubmit = false;
                return;
            }
            if (appear == true)
            {
                if (blnOpen != true)
                {
                    try
                    {
                        // When the popup last closed with "Open", "Save" or "Place", it is shown
                        // again through chkPopResult; any other result, or a popup that has never
                        // closed, leaves the page as it is.
                        if (popup.PopupClosedTask != null && popup.PopupClosedTask.IsCompleted == true && popup.PopupClosedTask.Result == "Open")
                        {
                            chkPopResult();
                        }
                        else if (popup.PopupClosedTask != null && popup.PopupClosedTask.IsCompleted == true && popup.PopupClosedTask.Result == "Save")
                        {
                            chkPopResult();
                        }
                        else if (popup.PopupClosedTask != null && popup.PopupClosedTask.IsCompleted == true && popup.PopupClosedTask.Result == "Place")
                        {
                            chkPopResult();
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                }
                else
                {

                    // Only one key is handled per return. Each key is removed after reading, so an
                    // old selection is not applied again.
                    if (Application.Current.Properties.ContainsKey("SelectedBirthDataMale"))
                    {
                        bd1 = JsonConvert.DeserializeObject<birthdata>(Application.Current.Properties["SelectedBirthDataMale"].ToString());
                        setValues(bd1, lblFirstPerson);
                        Application.Current.Properties.Remove("SelectedBirthDataMale");
                    }
                    else if (Application.Current.Properties.ContainsKey("SelectedBirthDataFemale"))
                    {
                        bd2 = JsonConvert.DeserializeObject<birthdata>(Application.Current.Properties["SelectedBirthDataFemale"].ToString());                        
                        // Uses the index set by btnOpen2_Clicked before the open page was pushed.
                        addToCollection(bd2);
                        Application.Current.Properties.Remove("SelectedBirthDataFemale");
                    }
                    blnOpen = false;
                }
            }
            else
            {
                if (Application.Current.Properties.ContainsKey("bd"))
                {
                    string ab = Application.Current.Properties["bd"].ToString();

                    bd1 = JsonConvert.DeserializeObject<birthdata>(ab);

                    setValues(bd1, lblFirstPerson);
                }
                // The first appearance adds one empty slot so that the list starts with a place
                // for a second person.
                lstSecondPerson.Insert(0, "");
                appear = true;
            }
        }
        /// <summary>
        /// combine the birth data of both persons into one match making record.
        /// </summary>
        /// <param name="bdfirst">first person data</param>
        /// <param name="bdSecond">second person data</param>
        /// <returns>match making birthdata object</returns>
        private clsBirthdataMM getbdMM(birthdata bdfirst, birthdata bdSecond)
        {
            // Captures the moment the record is built; it becomes the transit time.
            DateTime transitDateTime = DateTime.Now;

            clsBirthdataMM chartData = new clsBirthdataMM();

            chartData.MName = bdfirst.Name;
            chartData.MDate = bdfirst.Date;
            chartData.MMonth = bdfirst.Month;
            chartData.MYear = bdfirst.Year;
            chartData.MHour = bdfirst.Hour;
            chartData.MMinutes = bdfirst.Minutes;
            chartData.MSeconds = bdfirst.Seconds;
            chartData.MTimeZone = bdfirst.TimeZone;
            chartData.MLattitude = bdfirst.Lattitude;
            chartData.MLongitude = bdfirst.Longitude;
            chartData.MPlace = bdfirst.Place;
            chartData.MWarTimeHour = bdfirst.WarTimeHour;
            chartData.MWarTimeMin = bdfirst.WarTimeMin;
            chartData.MWartimeSign = bdfirst.WartimeSign;
            chartData.Mayanmasa = bdfirst.ayanmasa;
            chartData.Mtruerahuketu = bdfirst.truerahuketu;
            chartData.MCountry = bdfirst.Country;
            chartData.MPlace = bdfirst.Place;
            chartData.MCity = bdfirst.City;
            chartData.FName = bdSecond.Name;
            chartData.FDate = bdSecond.Date;
            chartData.FMonth = bdSecond.Month;
            chartData.FYear = bdSecond.Year;
            chartData.FHour = bdSecond.Hour;
            chartData.FMinutes = bdSecond.Minutes;
            chartData.FSeconds = bdSecond.Seconds;
            chartData.FTimeZone = bdSecond.TimeZone;
            chartData.FLattitude = bdSecond.Lattitude;
            chartData.FLongitude = bdSecond.Longitude;
            chartData.FPlace = bdSecond.Place;
            chartData.FCountry = bdSecond.Country;
            chartData.FPlace = bdSecond.Place;
            chartData.FCity = bdSecond.City;
            chartData.FWarTimeHour = bdSecond.WarTimeHour;
            chartData.FWarTimeMin = bdSecond.WarTimeMin;
            chartData.FWartimeSign = bdSecond.WartimeSign;
            chartData.Fayanmasa = bdSecond.ayanmasa;
            chartData.Ftruerahuketu = bdSecond.truerahuketu;
            // Rebuilt from its parts to keep whole seconds and drop the sub-second part of
            // DateTime.Now.
            chartData.transitTime = new DateTime(transitDateTime.Year, transitDateTime.Month, transitDateTime.Day, transitDateTime.Hour, transitDateTime.Minute, transitDateTime.Second);

            return chartData;
        }

        private async void btAddNew_Clicked(object sender, EventArgs e)
        {
            // The popup starts from the current first person, and its result goes to the
            // first-person label.
            popup.bd = bd1;
            popup.blnSecondPerson = false;
            chkPopResult();
        }
        /// <summary>
        /// Shows the popup and waits for it to close. Only an "Ok" result applies popup.bd, and
        /// blnSecondPerson decides the target: the first-person label, or the slot at index.
        /// Callers do not await this method, so they return while the popup is still open.
        /// </summary>
        private async void chkPopResult()
        {
            await PopupNavigation.Instance.PushAsync(popup, true);

            await popup.PopupClosedTask;
            if (popup.PopupClosedTask.Result == "Ok")
            {
                birthdata data = popup.bd;
                if (popup.blnSecondPerson != true)
                {

                    bd1 = data;
                    setValues(data, lblFirstPerson);
                }
                else
                {
                    bd2 = data;
                    addToCollection(data);
                }
            }
        }

        private async void btAddNewSecond_Clicked(object sender, EventArgs e)
        {
            // IndexOf returns the first matching entry, so for an empty slot ("") this picks the
            // first empty slot in the list.
            index = lstSecondPerson.IndexOf(((Button)sender).CommandParameter.ToString());
            popup.blnSecondPerson = true;
            chkPopResult();
        }

        private async void btnSubmit_Clicked(object sender, EventArgs e)
        {
            // Both checks must pass before anything is stored. The second person counts as chosen
            // only if at least one slot is filled.
            if (bd1 == null)
            {
                await DisplayAlert("Kundli Chakra Lite", "Select First Person's Data", "Ok");
                return;
            }
            else if (birthdataVals.Count <= 0)
            {
                await DisplayAlert("Kundli Chakra Lite", "Select Second Person's Data", "Ok");
                return;
            }
            DependencyService.Get<IActivityIndicator>().ShowLoadingPage("Loading...");
            await Task.Delay(30);
            blnSubmit = true;
            bd2 = birthdataVals[0];

            // Stored as JSON under "bdMM" before the carousel is pushed, together with the first
            // second-person entry.
            Application.Current.Properties["bdMM"] = JsonConvert.SerializeObject(getbdMM(bd1, bd2));

            var bdm = new MatchMakingcarousel(birthdataVals, bd1);

            await Navigation.PushAsync(bdm);

        }


        /// <summary>
        /// Writes a two-line summary into the label: name, day/month/year and hour:minute:second on
        /// the first line, then place, city and country.
        /// </summary>
        private void setValues(birthdata bd, Label lb)
        {

            lb.Text = bd.Name + "  " + bd.Date + "/" + bd.Month + "/" + bd.Year +
                " " + bd.Hour + ":" + bd.Minutes + ":" + bd.Seconds + " Hrs\n";

            lb.Text += bd.Place + " " + bd.City + " " + bd.Country;
        }

        private void addToCollection(birthdata bd)
        {
            string a = bd.Name + "  " + bd.Date + "/" + bd.Month + "/" + bd.Year +
                " " + bd.Hour + ":" + bd.Minutes + ":" + bd.Seconds + " Hrs\n";
            a += bd.Place + " " + bd.City + " " + bd.Country;
            // the data list holds the filled slots only: an empty slot takes a new entry, a filled one is replaced
            int dataIndex = lstSecondPerson.Take(index).Count(x => x != "");
            if (lstSecondPerson[index] == "") birthdataVals.Insert(dataIndex, bd); else birthdataVals[dataIndex] = bd;
            // Replacing the string at the same position leaves the other slots where they are.
            lstSecondPerson.RemoveAt(index);
            lstSecondPerson.Insert(index, a);
            // The ItemsSource is reset so the list redraws the replaced item.
            cvSecondPerson.ItemsSource = null;
            cvSecondPerson.ItemsSource = lstSecondPerson;
        }
        private void btnOpen_Clicked(object sender, EventArgs e)
        {
            // "Male" makes OnAppearing read SelectedBirthDataMale into the first person on return.
            open("Male");
        }

        private void btnOpen2_Clicked(object sender, EventArgs e)
        {
            string a = ((Button)sender).CommandParameter.ToString();

            // Records the slot to fill before leaving the page; "Female" routes the returned
            // record to addToCollection.
            index = lstSecondPerson.IndexOf(a);

            open("Female");
        }

        private void btnAddNewSecondPerson_Clicked(object sender, EventArgs e)
        {
            // A new empty slot goes at the top. It shifts later slot positions, but it adds
            // nothing to the filled count that addToCollection uses to find positions in
            // birthdataVals.
            lstSecondPerson.Insert(0, "");
        }

        private void btnSaveGroup_Clicked(object sender, EventArgs e)
        {

        }

        private void btnOpenGroup_Clicked(object sender, EventArgs e)
        {

        }

        private void imgHome_Tapped(object sender, EventArgs e)
        {
            Navigation.PopToRootAsync();
        }

        private async void open(String type)
        {
            // Without a stored login credential, the login page is opened instead. blnOpen stays
            // false, so no selection is read on return.
            if (Preferences.ContainsKey("LoginCredential"))
            {
                if (await clsGen.checkPermission())
                {
                    blnOpen = true;
                    var getBD = new openBirthdata(type);
                    await Navigation.PushAsync(getBD);
                }
                else
                {
                    // When the permission check fails, nothing happens and blnOpen stays
                    // unchanged.
                    return;
                }
            }
            else
            {
                Navigation.PushAsync(new loginuser(true));
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // While the popup is showing, the back button closes the popup, and returning true
            // keeps the page open.
            if (popup.IsVisible && PopupNavigation.PopupStack.Count > 0)
            {
                PopupNavigation.Instance.PopAsync(true);
                return true;
            }
            return base.OnBackButtonPressed();
        }
    }
}
