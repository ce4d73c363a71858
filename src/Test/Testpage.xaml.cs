/*
 * Test page that deserializes a fixed set of birth details, posts them to the chart service for
 * basic values, and shows a western chart in the grid when that succeeds. getStartupVals writes
 * the chart rows into the shared clsAstroCalc.lagnachart and sets chartLoaded. The constructor
 * then reads that flag. This ordering only works because getStartupVals contains no await:
 * although marked async, its whole body runs synchronously before the constructor continues.
 */
using birthData.AstroClasses;
using birthData.Models;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Test
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Testpage : ContentPage
    {
        bool chartLoaded;
        public Testpage()
        {
            InitializeComponent();
            birthdata bd = JsonConvert.DeserializeObject<birthdata>("{\"appName\":\"Kundli Chakra Lite\",\"MyAPIKey\":\"YOUR_API_KEY\",\"Token\":\"YOUR_TOKEN\",\"Userid\":\"YOUR_USER_ID\",\"clientid\":null,\"apisecretkey\":null,\"Password\":null,\"birthdataId\":null,\"Name\":\"Sample Person\",\"Date\":\"02\",\"Month\":\"07\",\"Year\":\"2021\",\"gender\":\"Female\",\"Hour\":\"18\",\"Minutes\":\"01\",\"Seconds\":\"05\",\"Rashi\":null,\"Ascendent\":null,\"Place\":\"Delhi\",\"Lattitude\":\"28.40N\",\"Longitude\":\"77.13E\",\"Zone\":\"82.30E\",\"TimeZone\":\"5.30\",\"City\":\"Delhi\",\"Country\":\"India\",\"WartimeSign\":\"+\",\"WarTimeHour\":\"0\",\"WarTimeMin\":\"0\",\"ayanmasa\":256,\"truerahuketu\":false,\"FatherName\":null,\"MotherName\":null,\"GrandFather\":null,\"GrandMother\":null,\"Cast\":null,\"Gotra\":null,\"Email\":null,\"Phone\":null,\"Notes\":null,\"NotesSize\":null,\"NotesFont\":null,\"PhotoUrl\":null,\"TransitDate\":null,\"TransitMonth\":null,\"TransitYear\":null,\"TransitHour\":null,\"TransitMinutes\":null,\"TransitSeconds\":null,\"TransitPlace\":null,\"TransitLattitude\":null,\"TransitLongitude\":null,\"TransitZone\":null,\"TransitTimeZone\":null,\"TransitCity\":null,\"TransitCountry\":null,\"catid\":null,\"fileId\":null,\"fileName\":null,\"lastUpdatedt\":\"0001-01-01T00:00:00\",\"status\":0}");
            getStartupVals(bd);
            // If the request or parsing failed, chartLoaded stays false and the grid is left
            // empty.
            if (chartLoaded)
                grid.Children.Add(new ContentViews.westernChart(clsAstroCalc.lagnachart));
        }
        private async void getStartupVals(birthdata bd)
        {
            string result = clsApi.PostApijson("Horo/getbasicval", JsonConvert.SerializeObject(bd),"https://astro.chartservice.example/");
            try
            {
                // The response is a flat string-to-string map; the "lagnachartdetailed" entry is
                // itself a JSON string, so it is deserialized a second time into a list of row
                // dictionaries.
                Dictionary<string, string> dct = JsonConvert.DeserializeObject<Dictionary<string, string>>(result);
                clsAstroCalc.lagnachart = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(dct["lagnachartdetailed"]);                
                chartLoaded = true;
            }
            catch (Exception ex) { }
        }
    }
}
