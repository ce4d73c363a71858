/*
 * Shows a numerology reading's fortunate days, lucky colours, important years and lucky jewellery.
 * On the first appearance with a network connection, it reads a JSON prediction list from the
 * application properties, asking clsNumerology to fill it in when absent. It then sorts the
 * entries by id into four labels. The text property packs fixed headings and the label contents
 * into heading/body pairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using birthData.Gen_Classes;
using birthData.Models;

namespace birthData.Pages.Numerology
{
    public partial class pgfortunatedays : ContentPage
    {
        /// <summary>
        /// Set before loading starts so that returning to the page does not reload it; cleared on
        /// failure so the next appearance tries again.
        /// </summary>
        bool appear;
        public pgfortunatedays()
        {
            InitializeComponent();
        }

        public string[] text
        {

            get
            {
                // Pairs alternate heading, then body; these headings stay in English even when
                // lblh1 to lblh4 show translated ones.
                string[] str = new string[] {
                    "Fortunate Days",
                    lbltext.Text + ".",
                    "Lucky Colours",
                    lbltextcolor.Text,
                    "Important Years",
                    lbltextyears.Text,
                    "Lucky Jewellery",
                    lbltextnum.Text
                };

                return str;
            }
        }


        protected override void OnAppearing()
        {
            if (!appear)
            {
                // Returning here leaves appear false, so the check runs again on the next
                // appearance.
                if (!clsGen.NetConnected) { DisplayAlert(clsGen.appname, "Internet Required to Continue", "Ok"); return; }
                appear = true;
                appearPage();
            }

        }

        public void appearPage()
        {
            var pr = "";
            try
            {
                pr = Application.Current.Properties["Prediction"].ToString();
            }
            catch (Exception ex)
            {
                // A missing key makes the indexer throw; this call is relied on to store
                // "Prediction" before it is read again.
                clsNumerology.getnumPRedictionres();
                pr = Application.Current.Properties["Prediction"].ToString();
            }



            try
            {
                lblh1.Text = clsLanguage.getLanguageString("Fortunate Days");
                lblh2.Text = clsLanguage.getLanguageString("Lucky Colours");
                lblh3.Text = clsLanguage.getLanguageString("Important Years");
                lblh4.Text = clsLanguage.getLanguageString("Lucky Jewellery");
                var inp = (bdshort)Application.Current.Properties["NumerologyInput"];

                var data = Newtonsoft.Json.JsonConvert.DeserializeObject<List<clsnumprediction>>(pr);

                // Contains matches substrings, so an id such as "fortunatedays_2" counts, and one
                // entry can land in several groups.
                var fortunatedays = data.Where(x => x.id.Contains("fortunatedays")).ToList();

                var luckycolors = data.Where(x => x.id.Contains("luckycolors")).ToList();
                var importantyears = data.Where(x => x.id.Contains("importantyears")).ToList();
                // Cleared first because each prediction is appended with a trailing newline, and a
                // retry would otherwise repeat text.
                lbltextnum.Text = lbltext.Text = lbltextcolor.Text = lbltextyears.Text = "";
                data.Where(x => x.id.Contains("luckyjewelsandstones")).ToList().ForEach(x =>
                {

                    lbltextnum.Text += x.prediction + "\n";
                });


                fortunatedays.ForEach(x =>
                {

                    lbltext.Text += x.prediction + "\n";
                });

                luckycolors.ForEach(x =>
                {

                    lbltextcolor.Text += x.prediction + "\n";
                });

                importantyears.ForEach(x =>
                {

                    lbltextyears.Text += x.prediction + "\n";
                });
            }
            catch (Exception ex)
            {
                appear = false;
                DisplayAlert(clsGen.appname, "Unable to load details, please try again", "Ok");
            }
        }
    }
}
