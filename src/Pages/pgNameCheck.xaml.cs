/*
 * Lets the user type a name and pick a gender, posts both to a remote name-suggestion endpoint,
 * and shows the returned JSON list in a list view. A search tap runs the lookup only when the
 * entry has text. The busy indicator starts before the request and stops once the list is bound.
 */
using birthData.AstroClasses;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using birthData.Render;

namespace birthData.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgNameCheck : ContentPage
    {
        bool appear = false;
        public pgNameCheck()
        {
            InitializeComponent();
            // Selecting the first gender up front keeps SelectedItem non-null when setResult reads
            // it.
            pkrGender.SelectedIndex = 0;
        }


        #region NameSuggestion 
        private async void setResult()
        {
            await Gen_Classes.clsGen.startindicator();
            string name = entName.Text;
            string gender = pkrGender.SelectedItem.ToString();
            var birthdetail = clsAstroCalc.currentBirthdta;


            List<clsName> lst = JsonConvert.DeserializeObject<List<clsName>>(getResult(name,gender));
            // Clearing ItemsSource first makes the list view rebind even when the new list matches
            // the old.
            lstViewNames.ItemsSource = null;
            lstViewNames.ItemsSource = lst;
            Gen_Classes.clsGen.stopindicator();
        }
        private string getResult(string name,string gender)
        {
            // The post body is empty, so name and gender travel only in the query string.
            string res = clsApi.PostApijson("Common/getSuggestedNames?name=" + name + "&gender=" + gender, "", "http://astro.example/");
            return res;
        }
        #endregion

        #region Click Events
        private void Eraser_Clicked(object sender, EventArgs e)
        {
            entName.Text = "";
        }

        private void searchIcon_Clicked(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(entName.Text))
            {
                // Fire-and-forget: setResult is async void, so this handler returns before the
                // suggestions arrive.
                setResult();
            }
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            entName.Text = "";
        }
        #endregion
    }
}
