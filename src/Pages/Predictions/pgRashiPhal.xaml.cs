/*
 * Fills a prediction page with nine planet headings and their text, using data fetched from a
 * remote service. When the page appears online for the first time, it sends the serialized planet
 * positions in clsAstroCalc.pp through clsApi.PostApijson on a background thread and keeps the
 * JSON reply in pendingResult. setData then reads that reply. The appear flag stops later
 * appearances from fetching again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using birthData.Gen_Classes;
using birthData.AstroClasses;
using birthData.Interfaces;
using birthData.Models;
using Newtonsoft.Json;

namespace birthData.Pages.Predictions
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgRashiPhal : ContentPage
    {
        public bool appear;
        private string pendingResult;

        public string[] text
        {
            get
            {
                // Each label's text gets a trailing period. A null text becomes just ".".
                return new string[] { lbl1Rasph1.Text + ".", lbl1Rasph2.Text + ".", lbl1Rasph3.Text + ".", lbl1Rasph4.Text + ".",
                lbl1Rasph5.Text + ".", lbl1Rasph6.Text + ".", lbl1Rasph7.Text + ".", lbl1Rasph8.Text + ".", lbl1Rasph9.Text + "."};
            }
        }
        public pgRashiPhal()
        {
            InitializeComponent();
            clsGen.CurrentPage = nameof(pgRashiPhal);
        }
        protected async override void OnAppearing()
        {
            try
            {
                if (!clsGen.NetConnected)
                {
                    // Returning leaves appear false, so the next appearance tries the fetch again.
                    DisplayAlert(clsGen.appname, "Internet Required to Continue", "Ok");
                    return;
                }
                if (!appear)
                {
                    DependencyService.Get<IActivityIndicator>().ShowLoadingPage("Loading...");
                    // The network call runs off the UI thread. setData changes labels, so it runs
                    // only after the await resumes.
                    pendingResult = await Task.Run(() => getResult());
                    setData();
                    DependencyService.Get<IActivityIndicator>().HideLoadingPage();
                }
              
            }
            catch (Exception)
            {
                // If the fetch or setData throws before appear is set, the next appearance
                // retries.
                DependencyService.Get<IActivityIndicator>().HideLoadingPage();
            }
        }
        public void setData()
        {
            string[] pNames = clsAstroCalc.getPlanetNamesFull();
            string[] rNames = clsAstroCalc.getRashiNames(false);

            // If setData is called without a pending reply, it fetches synchronously.
            var res = JsonConvert.DeserializeObject<Dictionary<string, string>>(pendingResult ?? getResult());
            pendingResult = null;
            int i = 1;
            foreach (var item in res)
            {
                // Labels and planet names are indexed from 1, so pNames[0] is never used.
                if (i > 9)
                    break;
                // A key such as "x_3" gives sign 3, which selects rNames[3].
                int sign = Convert.ToInt32(item.Key.Split('_')[1]);

                ((Label)FindByName("lblpl" + i.ToString())).Text = pNames[i] + " (" + rNames[sign] + ")";

                var rph = JsonConvert.DeserializeObject<List<string>>(item.Value);
                // The lines are appended to the label's existing text, and only when at least one
                // is non-empty.
                if (rph.Any(x => !String.IsNullOrEmpty(x)))
                {
                    ((Label)FindByName("lbl1Rasph" + i.ToString())).Text += string.Join("\n", rph);
                }

                i++;
            }
            appear = true;
        }
        private string getResult()
        {
            string planetsJson = JsonConvert.SerializeObject(clsAstroCalc.pp);
            return clsApi.PostApijson("Pred/getRashiPhal?lang=" + ((int)clsAppSettings.DefaultLanguage).ToString(), planetsJson, "http://astro.prediction-service.example/");
        }
    }
}
