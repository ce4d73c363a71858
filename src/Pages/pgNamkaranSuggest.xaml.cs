/*
 * Shows name suggestions for the current birth data. On first appearance, with a busy indicator
 * running, the page posts that data as JSON to a remote endpoint and gets back a two-element
 * string array. It binds the first element to a label and the second, a list of name and meaning
 * pairs, to the list view.
 */
using birthData.AstroClasses;
using birthData.Gen_Classes;
using birthData.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

using Xamarin.Forms.Xaml;

namespace birthData.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgNamkaranSuggest : ContentPage
    {
        bool appear;

        public pgNamkaranSuggest()
        {
            InitializeComponent();         
        }

        protected override void OnAppearing()
        {

            // Later appearances skip the request because appear is set after the first one.
            if (!appear)
            {
                setResult();
                appear = true;
            }

        }


        async void setResult()
        {          
            await clsGen.startindicator();
            birthdata bd = clsAstroCalc.currentBirthdta;
            string[] result = JsonConvert.DeserializeObject<string[]>(getResult(bd));

            // result[1] is itself a JSON string, so it is deserialized a second time into clsName
            // objects.
            List<clsName> names = JsonConvert.DeserializeObject<List<clsName>>(result[1]);
            lstViewNames.ItemsSource = names;
            lblNaamakshar.Text = result[0];
            clsGen.stopindicator();
        }

        string getResult(birthdata bd)
        {
            string json = JsonConvert.SerializeObject(bd);          
            return clsApi.PostApijson("Common/getNames", json, "http://astro-api.example/");
        }

    }

    public class clsName
    {
        public string Name { get; set; }
        public string Meaning { get; set; }
    }
}
