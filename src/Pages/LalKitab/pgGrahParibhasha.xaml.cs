/*
 * Fetches Lal Kitab planet conditions for the current birth data from a web API and shows each
 * condition that applies as a card on this page. The constructor sets the localized section labels
 * and loads the planet-name table. OnAppearing posts the birth data as JSON and gets back a
 * dictionary whose values are themselves JSON tables. For each table whose first cell is "true",
 * it turns the planet indexes into names and passes a heading and description to addTevaDetails,
 * which appends a card to the page's root StackLayout.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using birthData.AstroClasses;
using birthData.Gen_Classes;
using birthData.Models;

namespace birthData.Pages.LalKitab
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgGrahParibhasha : ContentPage
    {
        birthdata bd;
        /// <summary>
        /// While false, OnAppearing runs the fetch-and-render path.
        /// </summary>
        bool appear=false;
        /// <summary>
        /// Planet names indexed by the numeric planet codes the API returns.
        /// </summary>
        string[] arrplnames;
        public pgGrahParibhasha()
        {
            InitializeComponent();
            lbltevaStatus.Text = clsLanguage.getLanguageString("Teva Status");
            lblRatAndhTeva.Text = clsLanguage.getLanguageString("Ratandh Teva");
            lbldharmiTeva.Text = clsLanguage.getLanguageString("Dharmi Teva");
            lblAndhaTeva.Text = clsLanguage.getLanguageString("Andha Teva");
            lblnabalikTeva.Text = clsLanguage.getLanguageString("Naabalik Teva");
            // Loaded before OnAppearing runs, because OnAppearing indexes into it.
            arrplnames = clsAstroCalc.getPlanetNames();
            clsGen.CurrentPage = "pgGrahParibhasha";
        }
        protected override void OnAppearing()
        {
            if (appear == false)
            {
                bd = clsAstroCalc.currentBirthdta; 
                string rurl = "Lalkitab/getParibhasha";
                string jsonbd = JsonConvert.SerializeObject(bd);
                // The post runs outside the try, so only parsing and rendering failures are caught
                // by the handler below.
                string result = clsApi.PostApijson(rurl, jsonbd, "http://api.example/");
                try
                {
                    // A missing key throws KeyNotFoundException, which the catch swallows. Any
                    // cards added before that point stay on the page.
                    Dictionary<string, string> dictParibhasha = JsonConvert.DeserializeObject<Dictionary<string, string>>(result);
                    string andheGrah = dictParibhasha["andheGrah"];
                    string ratandh = dictParibhasha["ratandhgrah"];
                    string dharmi = dictParibhasha["dharmigrah"];
                    string dharmiteva = dictParibhasha["dharmiteva"];
                    string mukablegrah = dictParibhasha["muqablekgrah"];
                    string tvaram = dictParibhasha["takravkegrah"];
                    string apog = dictParibhasha["soyahuagrah"];
                    string nababik = dictParibhasha["nabalingteva"];
                    // Each value is a JSON 2D array. Only row 0 is read: column 0 is the "true"
                    // flag, columns 1 and 2 are planet indexes, and column 3 is the description.
                    // For example, a row of "true","2","5","text" gives the heading "Andhe Grah"
                    // followed by arrplnames[2], " - " and arrplnames[5].
                    string[,] dictandheGrah = JsonConvert.DeserializeObject<string[,]>(andheGrah);
                    if(dictandheGrah[0, 0] == "true")
                    {
                        // A non-numeric cell makes Convert.ToInt32 throw, and an index past the
                        // table throws IndexOutOfRangeException; both end the parse in the catch.
                        string pl = arrplnames[Convert.ToInt32(dictandheGrah[0, 1])];
                        string plat = arrplnames[Convert.ToInt32(dictandheGrah[0, 2])];
                        addTevaDetails("Andhe Grah" + pl + " - " + plat, dictandheGrah[0, 3]);
                    }
            
                    string[,] dictratdhGrah = JsonConvert.DeserializeObject<string[,]>(ratandh);
                    if (dictratdhGrah[0, 0] == "true")
                    {
                        string pl = arrplnames[Convert.ToInt32(dictratdhGrah[0, 1])];
                        string plat = arrplnames[Convert.ToInt32(dictratdhGrah[0, 2])];
                        addTevaDetails("Ratandh Grah" + pl + " - " + plat, dictratdhGrah[0, 3]);
                    }

                    string[,] dictharmiGrah = JsonConvert.DeserializeObject<string[,]>(dharmi);
                    // This group names a single planet, so its description sits in column 2
                    // instead of 3.
                    if (dictharmiGrah[0, 0] == "true")
                    {
                        string pl = arrplnames[Convert.ToInt32(dictharmiGrah[0, 1])];
                        addTevaDetails("Dharmi Grah " + pl , dictharmiGrah[0, 2]);
                    }
                    string[,] dictdharmiTeva = JsonConvert.DeserializeObject<string[,]>(dharmiteva);
                    if (dictdharmiTeva[0, 0] == "true")
                    {
                        string pl = arrplnames[Convert.ToInt32(dictdharmiTeva[0, 1])];
                        string plat = arrplnames[Convert.ToInt32(dictdharmiTeva[0, 2])];
                        addTevaDetails("Dharmi Teva" + pl + " - " + plat, dictdharmiTeva[0, 3]);
                    }
                    string[,] dictmukableGrah = JsonConvert.DeserializeObject<string[,]>(mukablegrah);
                    bool bmuaklak = dictmukableGrah[0, 0] == "true";
                    // The takravkegrah value is read as an integer-keyed map, and soyahuagrah as a
                    // plain integer array rather than a 2D table.
                    Dictionary<int, string> dicttevarm = JsonConvert.DeserializeObject<Dictionary<int, string>>(tvaram);
                    int[] intapog = JsonConvert.DeserializeObject<int[]>(dictParibhasha["soyahuagrah"]);
                    string[,] dictnababaik = JsonConvert.DeserializeObject<string[,]>(nababik);
                    bool bsothc = dictmukableGrah[0, 0] == "true";
                }
                catch (Exception ex)
                {

                }
            }
        }
        /// <summary>
        /// Builds a shadowed Frame holding a blue centered heading and an optional body label, then
        /// adds it to the page. The page's Content must be a StackLayout, or the cast throws
        /// InvalidCastException.
        /// </summary>
        void addTevaDetails(string heading,string text)
        {
            Frame frame = new Frame
            {
                HasShadow = true,
                Margin = new Thickness(10),
                Padding = new Thickness(5),
            };
            StackLayout stackLayout = new StackLayout();
             frame.Content = stackLayout;
            stackLayout.Children.Add(new Label
            {
                Text = heading,
                TextColor=Color.FromHex("#0068eb"),
                HorizontalOptions = LayoutOptions.CenterAndExpand

            });
            // A null or empty description yields a card with only the heading.
            if (!string.IsNullOrEmpty(text))
            {
                stackLayout.Children.Add(new Label
                {
                    Text = text,
                    HorizontalOptions = LayoutOptions.CenterAndExpand
                });
            }
            ((StackLayout)Content).Children.Add(frame);
        }
    }
}
