/*
 * Shows results and remedies for eleven planets, fetched from a web API for the current birth data
 * when the page first appears. OnAppearing checks connectivity and shows a loading overlay, then
 * calls setData. setData gets the API reply through getResult, parses the JSON and fills numbered
 * labels. The appear flag is set at the end of setData and stops later appearances from fetching
 * again. The text property reads the same labels back as one array.
 */
using birthData.AstroClasses;
using birthData.Gen_Classes;
using birthData.Interfaces;
using birthData.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgGrahPhal : ContentPage
    {
        public bool appear = false;
        /// <summary>
        /// Returns 22 strings in pairs, each planet's result and then its remedy, from 1 to 11. A
        /// period is added to each, and the labels are read when the property is called.
        /// </summary>
        public string[] text
        {
            get
            {
                return new string[] {
                  lbl1Grhph1.Text+"." ,  lblRemedy1.Text+"." ,
                    lbl1Grhph2.Text+"." ,  lblRemedy2.Text+"." ,
                    lbl1Grhph3.Text+"." ,  lblRemedy3.Text+"." ,
                    lbl1Grhph4.Text+"." ,  lblRemedy4.Text+"." ,
                    lbl1Grhph5.Text+"." ,  lblRemedy5.Text+"." ,
                    lbl1Grhph6.Text+"." ,  lblRemedy6.Text+"." ,
                    lbl1Grhph7.Text+"." ,  lblRemedy7.Text+"." ,
                    lbl1Grhph8.Text+"." ,  lblRemedy8.Text+"." ,
                    lbl1Grhph9.Text+"." ,  lblRemedy9.Text+"." ,
                    lbl1Grhph10.Text+"." ,  lblRemedy10.Text+"." ,
                    lbl1Grhph11.Text+"." ,  lblRemedy11.Text+"."

                };
            }

        }
        public pgGrahPhal()
        {
            InitializeComponent();
            clsGen.CurrentPage = "pgGrahPhal";
        }
        protected override async void OnAppearing()
        {
            try
            {
                if(clsGen.NetConnected==false)
                {
                    DisplayAlert(clsGen.appname, "Internet Required", "Ok");
                    return;
                }
                // appear becomes true only once setData finishes, so a failed load is tried again
                // on the next appearance.
                if (appear == false)
                {
                    DependencyService.Get<IActivityIndicator>().ShowLoadingPage("Loading...");
                    // Yielding lets the loading overlay draw before setData waits on the network
                    // call.
                    await System.Threading.Tasks.Task.Yield();
                    setData();
                    DependencyService.Get<IActivityIndicator>().HideLoadingPage();
                }
            }
            catch (Exception e )
            {

                // Any failure hides the overlay so the page is not left covered.
                DependencyService.Get<IActivityIndicator>().HideLoadingPage();
            }

        }
        public void setData()
        {
            string[] arrPlanets = clsAstroCalc.getPlanetNamesFull();
            birthdata bd = clsGen.getCurrnetbirthdata();
            // The reply is a flat dictionary whose values are JSON string arrays, keyed like
            // "3-Grahphal" and "3-Upaay".
            Dictionary<string, string> dicGrJs = JsonConvert.DeserializeObject<Dictionary<string, string>>(getResult(bd));
            // Indices run from 1 to 11, so arrPlanets[0] is not shown here.
            for (int i = 1; i < 12; i++)
            {
                List<string> lstGrahPhal = JsonConvert.DeserializeObject<List<string>>(dicGrJs[i + "-Grahphal"]);
                List<string> lstUpaay = JsonConvert.DeserializeObject<List<string>>(dicGrJs[i + "-Upaay"]);

                (FindByName("lblpl" + i) as Label).Text = arrPlanets[i];
                // Lists holding only null or empty entries leave the label unchanged. Results are
                // appended to the label's existing text, while remedies replace it. For example,
                // ["a","b"] becomes "a\n-b".
                if (lstGrahPhal.Any(x => !string.IsNullOrEmpty(x)))
                {
                    (FindByName("lbl1Grhph" + i) as Label).Text += string.Join("\n", lstGrahPhal);
                }
                if (lstUpaay.Any(x => !string.IsNullOrEmpty(x)))
                {
                    (FindByName("lblRemedy" + i) as Label).Text = string.Join("\n-", lstUpaay);
                }
            }
            appear = true;
        }

        string getResult(birthdata bd)
        {
            string jsonString = JsonConvert.SerializeObject(bd);

            // lang carries the numeric value of the default language enum.
            return clsApi.PostApijson("Common/getGrahPhal" + "?lang=" + (int)clsAppSettings.DefaultLanguage, jsonString, "http://astro.example/");
        }

        private async void btnAsknow_Clicked(object sender, EventArgs e)
        {
            // Opens the question page on the main page's navigation stack.
            await Application.Current.MainPage.Navigation.PushAsync(new AskQuestions());
        }
    }
}
