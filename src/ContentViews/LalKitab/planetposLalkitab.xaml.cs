/*
 * Fills a grid with a Lal Kitab table of planets. The constructor localizes the header labels and
 * reads several JSON-encoded flags from the dictionary. It then walks planet indices 0 to 9,
 * putting planet i in grid row i+1 and adding one Label per filled cell through setLabel. The
 * house number comes from the chart entry whose "Planets" value equals the index. Index 0 gets
 * only its name and house; indices 1 to 9 also get lords, pakka ghar, flag,
 * debilitation/exaltation and luck columns from the clsLalkitab tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using birthData.AstroClasses;
using Xamarin.Forms.Internals;

namespace birthData.ContentViews.Lalkitab
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class planetposLalkitab : ContentView
    {
        /// <summary>
        /// Planet names from clsAstroCalc; the loop below indexes entries 0 to 9, so at least ten
        /// are needed.
        /// </summary>
        string[] arrplnames;
        birthData.Models.birthdata bd;
        Gen_Classes.clsLanguage lang;
        public planetposLalkitab(Dictionary<string, string> dict, List<Dictionary<string, string>> chart, string heading)
        {
            lang = new Gen_Classes.clsLanguage();
            InitializeComponent();
            // Runs after InitializeComponent because the XAML-named grid field is assigned only
            // there.
            lang.LoadLanguage(this.grid);
            lblheading.Text = heading;
            lblh1.Text = Gen_Classes.clsLanguage.getLanguageString("Pl");
            lblh2.Text = Gen_Classes.clsLanguage.getLanguageString("House");
            lblh3.Text = Gen_Classes.clsLanguage.getLanguageString("Lord");
            lblh4.Text = Gen_Classes.clsLanguage.getLanguageString("Pakka");
            lblh5.Text = Gen_Classes.clsLanguage.getLanguageString("Comp");
            lblh6.Text = Gen_Classes.clsLanguage.getLanguageString("Virtue");
            lblh7.Text = Gen_Classes.clsLanguage.getLanguageString("Asleep");
            lblh8.Text = Gen_Classes.clsLanguage.getLanguageString("Deb");
            lblh9.Text = Gen_Classes.clsLanguage.getLanguageString("Lucky");
            arrplnames = clsAstroCalc.getPlanetNames();
            // These flags stay false when their key is absent, which leaves the matching columns
            // empty.
            bool dharmi = false;
            bool muqableka = false;
            bool takrava = false;
            string[,] andherarea = null;
            string[,] ratandharea = null;
            string[,] dharmibharea = null;
            string[,] muqablekarea = null;
            int[] arrSoyahuRahu = null;
            if (dict.ContainsKey("andheGrah"))
            {
                // Each of these values is a JSON two-dimensional string array; element [0,0] is
                // compared with "true", and later elements [0,1] and [0,2] hold planet indices as
                // text.
                andherarea = JsonConvert.DeserializeObject<string[,]>(dict["andheGrah"]);
                if (andherarea != null)
                {
                    var darbadar = (andherarea[0, 0] == "true" ? true : false);
                }
            }
            if (dict.ContainsKey("ratandhgrah"))
            {
                ratandharea = JsonConvert.DeserializeObject<string[,]>(dict["ratandhgrah"]);
                if (ratandharea != null)
                {
                    var rathtandhatakklif = (ratandharea[0, 0] == "true" ? true : false);
                }
            }
            if (dict.ContainsKey("dharmigrah"))
            {
                dharmibharea = JsonConvert.DeserializeObject<string[,]>(dict["dharmigrah"]);
                // The comparison is exact and case-sensitive, so only the text "true" sets the
                // flag.
                if (dharmibharea != null && dharmibharea[0, 0] == "true")
                {
                    dharmi = true;
                }
            }
            if (dict.ContainsKey("muqablekgrah"))
            {
                muqablekarea = JsonConvert.DeserializeObject<string[,]>(dict["muqablekgrah"]);
                if (muqablekarea != null)
                {
                    if (muqablekarea[0, 0] == "true")
                    {
                        muqableka = true;
                    }
                }
            }
            if (dict.ContainsKey("takravkegrah"))
            {
                var takrava1 = 0;
                var takarachal = JsonConvert.DeserializeObject<Dictionary<int, string>>(dict["takravkegrah"]).Count;
            }
            if (dict.ContainsKey("soyahuagrah"))
            {
                arrSoyahuRahu = JsonConvert.DeserializeObject<int[]>(dict["soyahuagrah"]);
                if (arrSoyahuRahu != null)
                {
                    var takrava1 = arrSoyahuRahu[0];
                }
                // The flag depends only on the array deserializing to non-null; column 6 then
                // marks only planets whose index the array contains.
                takrava = arrSoyahuRahu != null;
            }
            for (int i = 0; i < 10; i++)
            {
                // Expects XAML labels named lbl0 to lbl9.
                Label l1 = (Label)this.FindByName("lbl" + i.ToString());
                l1.Text = arrplnames[i];
                Label label = l1;
                Color color2 = (l1.TextColor = Gen_Classes.clsGen.getPlanetColor(i.ToString()));
                label.TextColor = color2;
                // House text is parsed as a number, for example "5" gives 5; it must be 1 to 12
                // because it indexes twelve-entry tables as houseNum - 1.
                int houseNum = Convert.ToInt16(chart.Where(x => x["Planets"] == i.ToString()).FirstOrDefault()["House"]);
                // House 5 reads unitsMap[4] and looks that key up for the display text.
                string houseString = Gen_Classes.clsLanguage.getLanguageString(clsAstroCalc.unitsMap[(int)houseNum - 1]);
                setLabel(houseString, i + 1, 1);
                if (i > 0)
                {
                    int[][] matrix = clsLalkitab.arrrashiMalikGrah;
                    // Flattens the jagged table into (row, value) pairs and keeps those whose
                    // value is this planet's index.
                    var flats = matrix.SelectMany(row => row, (row, value) => new { row = row, value = value }).Where(a => a.value == i).ToArray();
                    // Turns each match into a 1-based row position; a planet found in rows 0 and 7
                    // shows "1,8".
                    var FlatArray = flats.Select(a => Array.IndexOf(matrix, a.row) + 1).ToArray();
                    setLabel(string.Join(",", FlatArray), i + 1, 2);
                    // Marks column 3 when the planet is listed for the house it occupies.
                    if (clsLalkitab.arrGrahPakkeGhar[houseNum - 1].Contains(i))
                    {
                        setLabel(Gen_Classes.clsLanguage.getLanguageString("Yes"), i + 1, 3);
                    }
                    if (muqableka == true)
                    {
                        // The planet qualifies if it matches either of the two indices stored
                        // after the flag.
                        if (muqablekarea[0, 1] == i.ToString() || muqablekarea[0, 2] == i.ToString())
                        {
                            setLabel(Gen_Classes.clsLanguage.getLanguageString("Yes"), i + 1, 4);
                        }
                    }
                    if (dharmi == true && dharmibharea[0, 1] == i.ToString())
                    {
                        setLabel(Gen_Classes.clsLanguage.getLanguageString("Yes"), i + 1, 5);
                    }
                    if (takrava == true && arrSoyahuRahu.Contains(i))
                    {
                        setLabel(Gen_Classes.clsLanguage.getLanguageString("Yes"), i + 1, 6);
                    }
                    if (clsLalkitab.arrrashineechGrah[houseNum - 1].Contains(i))
                    {
                        setLabel(Gen_Classes.clsLanguage.getLanguageString("Deb"), i + 1, 7);
                    }
                    // Runs after the debilitation check, so when both tables list the planet, both
                    // labels are added to column 7.
                    if (clsLalkitab.arrrashiucchGrah[houseNum - 1].Contains(i))
                    {
                        setLabel(Gen_Classes.clsLanguage.getLanguageString("Exal"), i + 1, 7);
                    }
                    // arrKismat holds one planet per house; every other planet in that house gets
                    // "Unlucky", so column 8 always gets text for indices 1 to 9.
                    if (clsLalkitab.arrKismat[houseNum - 1] == i)
                    {
                        setLabel(Gen_Classes.clsLanguage.getLanguageString("Lucky"), i + 1, 8);
                    }
                    else
                    {
                        setLabel(Gen_Classes.clsLanguage.getLanguageString("Unlucky"), i + 1, 8);
                    }
                }
            }
        }
        /// <summary>
        /// Creates a new centered label at the given row and column; it adds a child and never
        /// replaces an existing one.
        /// </summary>
        void setLabel(string str, int row, int col)
        {
            Label l = new Label();
            l.HorizontalTextAlignment = TextAlignment.Center;
            l.Text = str;
            Grid.SetRow(l, row);
            Grid.SetColumn(l, col);
            grid.Children.Add(l);
        }
    }
}
