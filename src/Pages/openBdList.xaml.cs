/*
 * Lists the stored filenames, filters them by prefix as the user types, and when one is tapped
 * records it as the selected birth data, moves it to the front of the recently opened list, saves
 * the properties and returns to the previous page.
 */
using birthData.Gen_Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class openBdList : ContentPage
    {
        private List<string> lstStr;
        public openBdList()
        {
            InitializeComponent();
            // The "lstFilenames" property must already exist and hold a List<string>, or the
            // constructor throws.
            lstStr = (List<string>)Application.Current.Properties["lstFilenames"];
            lstviewBirthdata.ItemsSource = lstStr;
            clsGen.CurrentPage = "openBdList";
        }
        private List<string> getMatched(string place = null)
        {
            if (string.IsNullOrWhiteSpace(place))
                return lstStr;

            // The prefix match is case-sensitive, so "Ann" matches "Anna" but not "anna".
            return lstStr.Where(x => x.StartsWith(place)).ToList();
        }
        private void searchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            lstviewBirthdata.ItemsSource = getMatched(searchBar.Text);
        }

        private async void lstviewBirthdata_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            string selectedFileName = lstviewBirthdata.SelectedItem.ToString();
            try
            {
                Application.Current.Properties["SelectedBirthData"] = selectedFileName;
                var strOpenList = new List<string>();
                if (Application.Current.Properties.ContainsKey("Recentopen"))
                    strOpenList = (List<string>)Application.Current.Properties["Recentopen"];

                // The list is kept free of duplicates: tapping b in [a, b, c] gives [b, a, c].
                if (strOpenList.Contains(selectedFileName))
                {
                    strOpenList.Remove(selectedFileName);
                    strOpenList.Insert(0, selectedFileName);
                }
                else
                    strOpenList.Insert(0, selectedFileName);

                Application.Current.Properties["Recentopen"] = strOpenList;
                // Properties are saved before navigating back, so the recent list persists.
                await Application.Current.SavePropertiesAsync();

                await Navigation.PopAsync();
            }
            catch (Exception ex) { await DisplayAlert("Error", ex.Message, "OK"); }
        }
    }
}
