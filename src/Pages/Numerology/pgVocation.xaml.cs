/*
 * Shows the vocation predictions for the numerology input. On first appearance it needs a network
 * connection, then reads the cached prediction JSON from application properties, keeps entries
 * whose id contains "vocation", and lists each prediction on its own line.
 */
using birthData.Gen_Classes;
using birthData.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages.Numerology
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgvocation : ContentPage
    {
        /// <summary>
        /// Set once loading starts, so later appearances skip reloading; cleared again if loading
        /// fails.
        /// </summary>
        bool appear;
        public pgvocation()
        {
            InitializeComponent();
        }
        public string [] text
        {
            get {
                // Returns one element: the label text with a trailing period.
                return new string[] { lbltext.Text+"." };
                   
            }
            
        }

      
        protected override void OnAppearing()
        {
            if (!appear)
            {
                if (!clsGen.NetConnected)
                {
                    DisplayAlert(clsGen.appname, "Internet Required to Continue", "Ok");
                    // Returns before setting appear, so the connection check repeats on the next
                    // appearance.
                    return;
                }
                appear = true;
                appearPage();
            }
           
        }
        public void appearPage()
        {
            string data = "";
            try
            {
                data = Application.Current.Properties["Prediction"].ToString();
            }
            catch (Exception)
            {
                // If this second read also fails, the exception escapes this method.
                clsNumerology.getnumPRedictionres();
                data = Application.Current.Properties["Prediction"].ToString();
              
            }


            try
            {
                lblh.Text = clsLanguage.getLanguageString("Vocation");
                bdshort data1 = (bdshort)Application.Current.Properties["NumerologyInput"];
                lbltext.Text = "";
                JsonConvert.DeserializeObject<List<clsnumprediction>>(data).Where(x => x.id.Contains("vocation")).ToList().ForEach(x => lbltext.Text += x.prediction + "\n");
               

            }
            catch (Exception)
            {
                // Clearing the flag lets the next appearance try loading again.
                appear = false;
                DisplayAlert(clsGen.appname, "Unable to load prediction", "Ok");
            }
        }
    }
}
