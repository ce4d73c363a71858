/*
 * Shows remedy categories and their topics fetched from a remote API, and opens a remedy view for
 * a chosen topic. On first appearance, loadCategory gets both the categories and the first
 * category's topics in one call, fills both lists and selects the first category. Later category
 * selections call getTopics, which replaces only the topic list. Both loaders show a loading page
 * while working and, on a parse or index failure, hide it and show an alert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Serialization;
using birthData.Models;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Supremes;
using birthData.Gen_Classes;
using birthData.Interfaces;
using Newtonsoft.Json;
using System.Collections.ObjectModel;

namespace birthData.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RemediesCategory : ContentPage
    {
        public static List<CatRem> lstcat = new List<CatRem>();
        public static string DecryptKey;
        public static List<clsTopicRem> lstTopic = new List<clsTopicRem>();

        /// <summary>
        /// Set once the first load has started, so ContentPage_Appearing loads only once; the
        /// category selection handler also checks it.
        /// </summary>
        bool appear = false;
        public ObservableCollection<KeyValuePair<string, string>> obcategory=new ObservableCollection<KeyValuePair<string, string>> ();
        public ObservableCollection<KeyValuePair<string, string>> obTopic=new ObservableCollection<KeyValuePair<string, string>> ();
            


        public RemediesCategory()
        {
            InitializeComponent();
            BindingContext=this;
            clsGen.CurrentPage = "RemediesCategory";
            this.Title=clsLanguage.getLanguageString("Remedies");
        }

        void imgHome_Tapped(object sender, EventArgs e)
        {
            Navigation.PopToRootAsync();
        }
        async Task startindicator()
        {
            DependencyService.Get<IActivityIndicator>().ShowLoadingPage("Loading...");
            // Awaiting a short delay yields the UI thread so the loading page can render before
            // the blocking API call that follows.
            await Task.Delay(20);
        }
        void stopindicator()
        {
            DependencyService.Get<IActivityIndicator>().HideLoadingPage();
        }

        async void ContentPage_Appearing(object sender, EventArgs e)
        {
          
            if (appear == false)
            {
                try
                {
                    loadCategory();
                }
                catch (Exception ex)
                {
                    
                }
                // loadCategory is async void and returns at its first await, so appear becomes
                // true before the lists are filled, and the catch above sees only exceptions
                // thrown before that point.
                appear = true;
            }
        }
        async void loadCategory()
        {
            await startindicator();

            var s = clsApi.PostApijson("remedies/getremCategories?Token=YOUR_API_TOKEN&lang=" + (int)clsAppSettings.DefaultLanguage, "", "https://api.astroservice.example/");
           
            try
            {
                // The response is a JSON array whose index 0 maps category keys to names and whose
                // index 1 holds the initial category's topics; fewer than two elements, or an
                // empty category object, throws and ends in the alert.
                var objRes = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(s);
                var catCollection = objRes[0].Select(x => new KeyValuePair<string, string>(x.Key, x.Value)).ToList();
                obcategory = new ObservableCollection<KeyValuePair<string, string>>(catCollection);


                obTopic = new ObservableCollection<KeyValuePair<string, string>>(
                   objRes[1].Select(x => new KeyValuePair<string, string>(x.Key, x.Value)).ToList());
                lstTopics.ItemsSource = obTopic;

                // The field was replaced rather than updated, so the list is cleared and then
                // pointed at the new collection directly.
                lstcategory.ItemsSource = null;
                lstcategory.ItemsSource = obcategory;
                lstcategory.SelectedItem = obcategory[0];
            }
            catch(Exception ex)
            {
                stopindicator();
                await DisplayAlert(clsLanguage.getLanguageString("Remedies"), "Unable to load data.", "OK");
                return;
            }
            stopindicator();
        }
        async void getTopics(string catid)
        {
            await startindicator();
            try
            {
                var s = clsApi.PostApijson("remedies/getTopics?Token=YOUR_API_TOKEN&catid=" + catid + "&lang=" + (int)clsAppSettings.DefaultLanguage, "", "https://api.astroservice.example/");

                // Unlike the initial load, this endpoint returns a single JSON object of topic key
                // and name pairs.
                var objRes = JsonConvert.DeserializeObject<Dictionary<string, string>>(s);
                obTopic = new ObservableCollection<KeyValuePair<string, string>>(
                        objRes.Select(x => new KeyValuePair<string, string>(x.Key, x.Value)).ToList());
                lstTopics.ItemsSource = obTopic;
            }
            catch (Exception)
            {
                stopindicator();
                await DisplayAlert(clsLanguage.getLanguageString("Remedies"), "Unable to load data.", "OK");
                return;
            }

            stopindicator();
        }

        private void pkrCategories_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstcategory.SelectedItem != null && appear)
            {
                KeyValuePair<string, string> obj = (KeyValuePair<string, string>)lstcategory.SelectedItem;
                getTopics(obj.Key);
                
            }
        }

        private void lstTopics_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (lstTopics.SelectedItem != null)
            {
                KeyValuePair<string, string> obj = (KeyValuePair<string, string>)lstTopics.SelectedItem;
                // The selected category's display value goes along with the topic's key and name.
                Navigation.PushAsync(new ViewRemedy(obj.Key, obj.Value,((KeyValuePair<string,string>)lstcategory.SelectedItem).Value));
                // Clearing the selection lets the same topic be tapped again; the resulting event
                // with a null item is ignored by the check above.
                lstTopics.SelectedItem = null;
            }
        }
    }
}
