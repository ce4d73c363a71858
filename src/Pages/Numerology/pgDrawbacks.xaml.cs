/*
 * Loads numerology data when the page first appears: if online, it reads a JSON prediction string
 * and an input record from the application properties and parses the string into a prediction
 * list, alerting on failure.
 */
using birthData.Gen_Classes;
using birthData.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace birthData.Pages.Numerology
{
    public partial class pgDrawbacks : ContentPage
    {
        /// <summary>
        /// Set only after a load succeeds, so offline or failed attempts retry on the next
        /// appearance.
        /// </summary>
        bool appear = false;
        public pgDrawbacks()
        {
            InitializeComponent();

        
        }

        protected override void OnAppearing()
        {

            if (!appear)
            {
                if (!clsGen.NetConnected)
                    DisplayAlert(clsGen.appname, "Internet Required to Continue", "Ok");
                else
                {

                    try
                    {
                        // A missing key, wrong stored type or malformed JSON throws into the catch
                        // below.
                        var res = Application.Current.Properties["Prediction"].ToString();
                        var inp = (bdshort)Application.Current.Properties["NumerologyInput"];
                        var obj = JsonConvert.DeserializeObject<List<clsnumprediction>>(res);
                    }
                    catch (Exception e)
                    {
                        DisplayAlert(clsGen.appname, "Unable to load prediction", "Ok");
                        return;
                    }


                    appear = true;
                }
            }
        }

       
    }
}
