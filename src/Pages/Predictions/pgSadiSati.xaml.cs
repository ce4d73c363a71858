/*
 * Fills three labeled lists of remedies for the current birth record from a web service, once per
 * page instance. OnAppearing checks connectivity and shows a loading overlay, then calls setData.
 * setData posts the birth data as JSON through getResult and splits the reply into three labels.
 * The appear flag set at the end of setData stops later appearances from fetching again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using birthData.AstroClasses;
using birthData.Gen_Classes;
using birthData.Interfaces;
using birthData.Models;
using Newtonsoft.Json;
using RestSharp;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages.Predictions
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class pgSadeSati : ContentPage
	{
        public bool appear;

		public pgSadeSati ()
		{
			InitializeComponent ();
            clsGen.CurrentPage = "pgSadiSati";
            lblh.Text = clsLanguage.getLanguageString("Sadesati Upaay");
            var cycle = clsLanguage.getLanguageString("Cycle");
            lblh1.Text = cycle + " 1";
            lblh2.Text = cycle + " 2";
            lblh3.Text = cycle + " 3";
        }

        protected override async void OnAppearing()
        {
            try
            {
                if (!clsGen.NetConnected)
                {
                    DisplayAlert(clsGen.appname, "Internet Required to Continue", "Ok");
                    return;
                }
                // appear becomes true only when setData reaches its end, so if setData throws, the
                // next appearance retries the fetch.
                if (!appear)
                {
                    DependencyService.Get<IActivityIndicator>().ShowLoadingPage("Loading...");
                    // Yields once before the synchronous setData call, so the loading page has a
                    // chance to show.
                    await Task.Yield();
                    setData();
                    DependencyService.Get<IActivityIndicator>().HideLoadingPage();
                }
            }
            catch (Exception ee)
            {
                DependencyService.Get<IActivityIndicator>().HideLoadingPage();
            }
        }

        public void setData()
        {
            clsAstroCalc.getPlanetNamesFull();
            birthdata bd = clsGen.getCurrnetbirthdata();
            string res = getResult(bd);
            // If the reply lacks this text, the labels keep their current text, yet appear is
            // still set and no retry happens.
            if (res.Contains("sadesati"))
            {
                // Each value in the reply is itself a JSON-encoded string array, so it is decoded
                // a second time below.
                var data = JsonConvert.DeserializeObject<Dictionary<string, string>>(res);
                
                List<string> cat = JsonConvert.DeserializeObject<List<string>>(data["sadesati_1"]);
                // Joining ["a","b"] gives "•a\n•b", with one bullet per line.
                lbltext1.Text = "•" + string.Join("\n•", cat);

                List<string> cat1 = JsonConvert.DeserializeObject<List<string>>(data["sadesati_2"]);
                lbltext2.Text = "•" + string.Join("\n•", cat1);

                List<string> cat2 = JsonConvert.DeserializeObject<List<string>>(data["sadesati_3"]);
                lbltext3.Text = "•" + string.Join("\n•", cat2);

            }

            appear = true;
        }
        string getResult(birthdata bd)
        {
            string json = JsonConvert.SerializeObject(bd);
            // The language enum is sent as its integer value in the query string.
            string url = "Pred/getSadesati?lang=" + ((int)clsAppSettings.DefaultLanguage).ToString();
            return clsApi.PostApijson(url, json, "https://astro.example/");
        }
    }
}
