/*
 * Shows important-years predictions on the first successful appearance of the page. OnAppearing
 * deserializes the stored JSON prediction list, keeps entries whose id contains "importantyears",
 * and appends each prediction text on its own line to a label. The appear flag is set only after
 * success, so a missing connection or a failed load is retried on the next appearance.
 */
using System;
using birthData.Gen_Classes;
using birthData.Models;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static birthData.Gen_Classes.clsGen;

namespace birthData.Pages.Numerology
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgimpyears : ContentPage
    {
        bool appear = false;
        public pgimpyears()
        {
            InitializeComponent();
        }
        protected override void OnAppearing()
        {
            if (!appear)
            {
                if (!NetConnected) 
                {
                    DisplayAlert(appname, "Internet Required to Continue", "Ok");
                    return;
                }

                try
                {
                    // A missing "Prediction" or "NumerologyInput" key, or a failed cast, throws
                    // here and is reported by the catch below.
                    var pred = Application.Current.Properties["Prediction"].ToString();
                    var np = (bdshort)Application.Current.Properties["NumerologyInput"];

                    var pre = JsonConvert.DeserializeObject<List<clsnumprediction>>(pred);
                    var data = pre.Where(x => x.id.Contains("importantyears")).ToList();
                    foreach (var p in data)
                    {
                        lbltext.Text += p.prediction + "\n";  
                    }
                }
                catch (Exception)
                {
                    DisplayAlert(appname, "Unable to load prediction", "Ok");
                    return;
                }
                appear = true;
            }
        }
    }
}
