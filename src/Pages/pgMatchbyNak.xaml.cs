/*
 * Lets the user pick a male and a female name from two filterable lists, each entry carrying a
 * rashi and a nakshatra, and then fetches a match result for the pair. The constructor builds both
 * lists from clsPredictions.lstNakByNames, showing rashi and nakshatra names instead of numbers.
 * Selecting an entry turns those names back into 1-based numbers stored in person1 or person2. The
 * button sends both pairs of numbers to the API and opens tabpageMatchbyname with the returned
 * dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using birthData.AstroClasses;
using System.Collections.ObjectModel;
using birthData.Models;


namespace birthData.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class pgMatchbyNak : ContentPage
	{
        /// <summary>
        /// Index i holds the name for number i + 1; the constructor and the selection handlers both
        /// use these arrays, so name-to-number conversion round-trips.
        /// </summary>
        string[] nakname = clsAstroCalc.getNakNames();
        string[] rashinames = clsAstroCalc.getRashiNames();
        /// <summary>
        /// person1 is filled only from the male list and person2 only from the female list;
        /// GetResult reads both.
        /// </summary>
        nakbyname person1 = new nakbyname();
        nakbyname person2 = new nakbyname();
        ObservableCollection<nakbyname> obMalename = new ObservableCollection<nakbyname>();
        ObservableCollection<nakbyname> obFemalename = new ObservableCollection<nakbyname>();
        public pgMatchbyNak ()
		{
            InitializeComponent ();
            

            // Keeps entries with gender "m", swaps numeric nakshatrano and rashino for names (a
            // rashino of "1" becomes rashinames[0]), then copies the list through JSON into an
            // ObservableCollection; a number of 0 or above the array length would throw here.
            obMalename = Newtonsoft.Json.JsonConvert.DeserializeObject<ObservableCollection<nakbyname>>(Newtonsoft.Json.JsonConvert.SerializeObject(clsPredictions.lstNakByNames.Where(x => x.gender == "m").Select(x=>new nakbyname { ID = x.ID, engcharacter = x.engcharacter,  nakshatrano = nakname[Convert.ToInt32(x.nakshatrano) - 1], rashino = rashinames[Convert.ToInt32(x.rashino) - 1] }).ToList()));
            obFemalename = Newtonsoft.Json.JsonConvert.DeserializeObject<ObservableCollection<nakbyname>>(Newtonsoft.Json.JsonConvert.SerializeObject(clsPredictions.lstNakByNames.Where(x => x.gender == "f").Select(x => new nakbyname { ID = x.ID, engcharacter = x.engcharacter, nakshatrano = nakname[Convert.ToInt32(x.nakshatrano) - 1], rashino = rashinames[Convert.ToInt32(x.rashino) - 1] }).ToList()));

            
                      


            listViewm.ItemsSource = obMalename;
            listViewf.ItemsSource = obFemalename;
            Gen_Classes.clsGen.CurrentPage = nameof(pgMatchbyNak);
        }





        private async Task startindicator()
        {
            activity.IsRunning = true;
            activity.IsEnabled = true;
            activity.IsVisible = true;
        }
        private void stopindicator()
        {
            activity.IsEnabled = false;
            activity.IsVisible = false;
            activity.IsRunning = false;
        }
        /// <summary>
        /// Shows the list again, even after a selection has hidden it. An entry stays when the
        /// upper-cased typed text begins with its engcharacter, so engcharacter "RA" matches typed
        /// "Ram"; empty text restores the full list.
        /// </summary>
        private void ent1_TextChanged(object sender, TextChangedEventArgs e)
        {
            listViewm.IsVisible = true;
            if (!string.IsNullOrEmpty(ent1.Text))
            {
                listViewm.ItemsSource = obMalename.Where(x => ent1.Text.ToUpper().StartsWith(x.engcharacter.ToUpper())).ToList();

            }
            else
            {
                listViewm.ItemsSource = obMalename;
            }
        }

        /// <summary>
        /// Same filtering as ent1_TextChanged, applied to the female list.
        /// </summary>
        private void ent2_TextChanged(object sender, TextChangedEventArgs e)
        {
            listViewf.IsVisible = true;
            if (!string.IsNullOrEmpty(ent2.Text))
            {
                listViewf.ItemsSource = obFemalename.Where(x => ent2.Text.ToUpper().StartsWith(x.engcharacter.ToUpper())).ToList();

            }
            else
            {
                listViewf.ItemsSource = obFemalename;
            }



        }

        /// <summary>
        /// The null check skips events raised with no current selection.
        /// </summary>
        private void listViewm_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (listViewm.SelectedItem != null)
            {
                listViewm.IsVisible = false;
                var item = (nakbyname)((ListView)sender).SelectedItem;
                // Converts displayed names back to 1-based numbers; a name at index 0 gives "1",
                // and IndexOf returns the first match if names repeat.
                person1.rashino = (Array.IndexOf(rashinames, item.rashino) + 1).ToString();
                person1.nakshatrano = (Array.IndexOf(nakname, item.nakshatrano) + 1).ToString();
            }
        }
        private void listViewf_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (listViewf.SelectedItem != null)
            {
                listViewf.IsVisible = false;
                var item = (nakbyname)((ListView)sender).SelectedItem;
                person2.rashino = (Array.IndexOf(rashinames, item.rashino) + 1).ToString();
                person2.nakshatrano = (Array.IndexOf(nakname, item.nakshatrano) + 1).ToString();
            }
       

                
        }
        private void btngetResult_Clicked(object sender, EventArgs e)
        {
            GetResult();

        }

        /// <summary>
        /// The HTTP call and JSON parsing run on a background task while the activity indicator
        /// shows; the two locals carry the outcome back to the finally block.
        /// </summary>
        private async void GetResult()
        {
            Dictionary<string, string> dictres = null;
            bool resultsuccess = false;

            try
            {
                await startindicator();
               
                await Task.Run(() =>
                {
                    // The query carries both rashi and nakshatra numbers plus the language enum as
                    // an integer.
                    string res = clsApi.PostApijson("match/getMatchbyName?rashino1=" + person1.rashino + "&rashino2=" + person2.rashino + "&nakno1=" + person1.nakshatrano + "&nakno2=" + person2.nakshatrano + "&lang=" + ((int)clsAppSettings.DefaultLanguage).ToString(), "", "http://astro.example/");
                    dictres = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(res);
                    resultsuccess = true;
                    return;
                });
            }
            catch (Exception)
            {
                await DisplayAlert("Error", "Unable to get the result. Please select both names and try again.", "OK");
                return;
            }
            finally
            {
                // finally also runs after the catch block returns, so the indicator is always
                // stopped, while navigation happens only when the background work finished and
                // produced a dictionary.
                if (resultsuccess == true && dictres != null)
                {
                   Navigation.PushAsync(new tabpageMatchbyname(dictres));
                }
                stopindicator();
            }
        }
    }
}
