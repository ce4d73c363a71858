/*
 * Shows a stored match-making result as four north-style charts (lagna and moon for each partner),
 * each partner's manglik findings and a combined conclusion. The first time the page appears, the
 * page reads a JSON string saved under "MatchMakinResult" in the application properties and
 * deserializes it into a list of sections. Each section is a list of string dictionaries, and
 * fixed section indexes feed fixed views. The remaining helpers place house numbers and planet
 * labels on an AbsoluteLayout at per-house centre points, post a request to the chart service, and
 * route the ask button by login state. The appearing flag keeps the charts from being added a
 * second time when the page shows again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static birthData.Gen_Classes.clsGen;

namespace birthData.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ManglikRes : ContentPage
    {

        /// <summary>
        /// Centre coordinates of the twelve houses, indexed by house number minus one: column 0 is
        /// x and column 1 is y. setPlanets reads it, so it must hold twelve rows before any planet
        /// is placed.
        /// </summary>
        double[,] centerpointsMale;
        /// <summary>
        /// Set once SetChart has run, so that later Appearing events do not add a second set of
        /// chart views to the grids.
        /// </summary>
        bool appearing;
        private Models.bdshort bdsMale;
        private Models.bdshort bdsFemale;
        private double height;
        private double widdth;

        /// <summary>
        /// Records this page's name in the shared clsGen.CurrentPage and fills the conclusion
        /// heading from the language table.
        /// </summary>
        public ManglikRes()
        {
            InitializeComponent();
            Gen_Classes.clsGen.CurrentPage = "ManglikRes";
            conslusionHeading.Text = Gen_Classes.clsLanguage.getLanguageString("Conclusion");
        }

        /// <summary>
        /// Shows the activity indicator and then awaits a short delay, which yields to the UI loop
        /// so the indicator can draw before the caller goes on with its work.
        /// </summary>
        async Task startindicator()
        {
            activity.IsRunning = true;
            activity.IsEnabled = true;
            activity.IsVisible = true;
            await Task.Delay(200);
        }

        /// <summary>
        /// Hides the indicator again; setData calls it after the charts are built.
        /// </summary>
        void stopindicator()
        {
            activity.IsEnabled = false;
            activity.IsVisible = false;
            activity.IsRunning = false;
        }

        /// <summary>
        /// Builds the page content only on the first appearance; once appearing is true, returning
        /// to the page leaves the existing charts in place.
        /// </summary>
        private async void ContentPage_Appearing(object sender, EventArgs e)
        {
            if (!appearing)
            {
               setData();
            }
        }
        /// <summary>
        /// SetChart has no await outside its catch block, so on success the charts and labels are
        /// fully built before appearing is set and the indicator is stopped.
        /// </summary>
        public void setData()
        {
            SetChart();
            appearing = true;
            this.stopindicator();
        }

        /// <summary>
        /// Appends ": Yes" or ": No" to the given label and returns the matching icon file name.
        /// The text is appended rather than replaced, so calling it twice on one label adds the
        /// suffix twice.
        /// </summary>
        string getManglikResimg(bool blnres,Label lbl)
        {
            if (blnres)
            {
                lbl.Text += ": Yes";
                return "righticon.png";
            }
            else
            {
                lbl.Text += ": No";
                return "wrongicon.png";
            }
        }

        /// <summary>
        /// Reads the saved result and fills the page from fixed section indexes: 0 and 1 are the
        /// male lagna and moon charts, 5 and 6 the female ones, 3/4 and 8/9 the male and female
        /// manglik results, and 10 the conclusion. Sections 2 and 7 are not read here.
        /// </summary>
        async void SetChart()
        {
            try
            {
                // When no result is stored, the method returns and the page stays empty, with no
                // message.
                if (Application.Current.Properties.ContainsKey("MatchMakinResult"))
                {
                    List<List<Dictionary<string, string>>> lst = JsonConvert.DeserializeObject<List<List<Dictionary<string, string>>>>(Application.Current.Properties["MatchMakinResult"].ToString());

                    // Each chart gets a rashi number taken from one entry of its section plus one:
                    // a stored "Rashi" of "0" is passed as 1. The moon charts read entry 2 of
                    // their section rather than entry 0.
                    int rashiM1 = Convert.ToInt32(lst[0][0]["Rashi"]) + 1;
                    int rashiM2 = Convert.ToInt32(lst[1][2]["Rashi"]) + 1;
                    int rashiF1 = Convert.ToInt32(lst[5][0]["Rashi"]) + 1;
                    int rashiF2 = Convert.ToInt32(lst[6][2]["Rashi"]) + 1;

                    // Each chart view is added to its own grid with the section's house list, a
                    // title and a chart type. Because the views are added and never removed,
                    // running this twice would stack duplicates.
                    gridlagnaChartMale.Children.Add(new ContentViews.NorthChart1(lst[0], rashiM1, "Lagna Chart", false, 0, 0, Tooltype.lagnachart));
                    gridMoonChartMale.Children.Add(new ContentViews.NorthChart1(lst[1], rashiM2, "Moon Chart", false, 0, 0, Tooltype.moonchart));

                    gridLagnaChartFemale.Children.Add(new ContentViews.NorthChart1(lst[5], rashiF1, "Lagna Chart", false, 0, 0, Tooltype.lagnachart));
                    gridMoonChartFemale.Children.Add(new ContentViews.NorthChart1(lst[6], rashiF2, "Moon Chart", false, 0, 0, Tooltype.moonchart));
                    SetManglikResult(lst[3],lst[4], "M");
                    SetManglikResult(lst[8],lst[9],  "F");
                    setConclusion(lst[10]);
                }
            }
            catch(Exception ex)
            {
                // Any failure shows its message in an alert, including a missing dictionary key, a
                // section index out of range or a non-numeric Rashi. Charts added before the
                // failure stay on the page.
                await DisplayAlert("Error", ex.Message, "OK");

            }
        }
        /// <summary>
        /// Fills one chart laid out from labels. For entry i it writes the entry's Rashi into the
        /// label named "lblhouse" + gender + (i+1), then passes the 1-based house number and its
        /// planet names to setPlanets. For example, Planets "Ma,Sa" at index 2 places two labels in
        /// house 3. The list may hold at most twelve entries, and every named label must exist in
        /// the XAML.
        /// </summary>
        private void setData(List<Dictionary<string, string>> lst,string gender, AbsoluteLayout absolute)
        {

            int ctr = lst.Count;
            for (int i = 0; i < ctr; i++)
            {
                Dictionary<string, string> d = lst[i];
                Label lbl1 = (Label)this.FindByName("lblhouse" + gender + (i + 1));
                lbl1.Text = d["Rashi"];
                string strPlanets = d["Planets"];
                // A blank or whitespace Planets value places nothing for that house, though the
                // house label is still set.
                if (!string.IsNullOrWhiteSpace(strPlanets))
                {
                    if (strPlanets.Contains(","))
                    {
                        string[] arr = strPlanets.Split(',');
                        setPlanets(i + 1,arr,absolute);
                    }
                    else
                    {
                        string[] arr = { strPlanets };
                        setPlanets(i + 1,arr,absolute);
                    }
                }
            }
        }
        /// <summary>
        /// A Prefix of "M" writes to the male labels and any other value to the female labels. Each
        /// label shows the first dictionary's chart, Position and Result on three lines.
        /// </summary>
        void SetManglikResult(List<Dictionary<string,string>> resLagna,List<Dictionary<string, string>> resMoon,string Prefix)
        {
            if(Prefix=="M")
            {
                maleLagnaManglik.Text = resLagna[0]["chart"] + "\n" + resLagna[0]["Position"] + "\n" + resLagna[0]["Result"];
                maleMoonManglik.Text = resMoon[0]["chart"] + "\n" + resMoon[0]["Position"] + "\n" + resMoon[0]["Result"];
            }
            else
            {
                femaleLagnaManglik.Text= resLagna[0]["chart"] + "\n" + resLagna[0]["Position"] + "\n" + resLagna[0]["Result"];
                femaleMoonManglik.Text = resMoon[0]["chart"] + "\n" + resMoon[0]["Position"] + "\n" + resMoon[0]["Result"];
            }
            
        }
        /// <summary>
        /// Reads only the first dictionary of the conclusion section; its "Lagna Chart" and "Moon
        /// Chart" texts are shown on two lines.
        /// </summary>
        void setConclusion(List<Dictionary<string, string>> lstlagna)
        {
            lblConclusion.Text = lstlagna[0]["Lagna Chart"].ToString()+"\n"+lstlagna[0]["Moon Chart"].ToString();
        }

        /// <summary>
        /// Places up to six planet labels around the centre of house i (1 to 12). The offsets
        /// depend on the house's position in the chart: houses 3 and 5 stack to the left, 9 and 11
        /// mirror them to the right, 2 and 12 spread sideways around and above the centre, 6 and 8
        /// around and below it, and all other houses around the centre. A list of zero or more than
        /// six names places nothing. From four names up, true is passed as the last argument.
        /// </summary>
        void setPlanets(int i,string[] arr,AbsoluteLayout absolute)
        {
            double x = centerpointsMale[i - 1, 0];
            double y = centerpointsMale[i - 1, 1];
            // Worked example: house 3 with centre (100, 80) and two planets gives points (90, 65)
            // and (90, 95). generateandSetLabel then moves x left by another 10, so both labels
            // start at x 80.
            if (i == 3 || i == 5)
            {
                if (arr.Count() == 1)
                {
                    generateandSetLabel(arr[0], x - 10, y, absolute);
                }
                else if (arr.Count() == 2)
                {
                    generateandSetLabel(arr[0], x - 10, y - 15, absolute);
                    generateandSetLabel(arr[1], x - 10, y + 15, absolute);
                }
                else if (arr.Count() == 3)
                {
                    generateandSetLabel(arr[0], x - 30, y - 20, absolute);
                    generateandSetLabel(arr[1], x - 30, y + 20, absolute);
                    generateandSetLabel(arr[2], x, y, absolute);
                }
                else if (arr.Count() == 4)
                {
                    generateandSetLabel(arr[0], x - 30, y - 30, absolute, true);
                    generateandSetLabel(arr[1], x - 30, y + 30, absolute, true);
                    generateandSetLabel(arr[2], x - 30, y, absolute, true);
                    generateandSetLabel(arr[3], x + 5, y, absolute, true);
                }
                else if (arr.Count() == 5)
                {
                    generateandSetLabel(arr[0], x - 30, y - 40, absolute, true);
                    generateandSetLabel(arr[1], x - 30, y, absolute, true);
                    generateandSetLabel(arr[2], x - 30, y + 40, absolute, true);
                    generateandSetLabel(arr[3], x, y - 20, absolute, true);
                    generateandSetLabel(arr[4], x, y + 20, absolute, true);
                }
                else if (arr.Count() == 6)
                {
                    generateandSetLabel(arr[0], x - 30, y - 50, absolute,true);
                    generateandSetLabel(arr[1], x - 30, y - 25, absolute, true);
                    generateandSetLabel(arr[2], x - 30, y, absolute, true);
                    generateandSetLabel(arr[3], x - 30, y + 25, absolute, true);
                    generateandSetLabel(arr[4], x - 30, y + 50, absolute, true);
                    generateandSetLabel(arr[5], x + 5, y, absolute, true);
                }
            }
            else if (i == 9 || i == 11)
            {
                // Mirror of the houses 3/5 branch: x offsets are positive, so the labels sit to
                // the right of the centre.
                if (arr.Count() == 1)
                {
                    generateandSetLabel(arr[0], x + 10, y, absolute);
                }
                else if (arr.Count() == 2)
                {
                    generateandSetLabel(arr[0], x + 10, y - 15, absolute);
                    generateandSetLabel(arr[1], x + 10, y + 15, absolute);
                }
                else if (arr.Count() == 3)
                {
                    generateandSetLabel(arr[0], x + 25, y - 20, absolute);
                    generateandSetLabel(arr[1],x + 25, y + 20, absolute);
                    generateandSetLabel(arr[2], x, y, absolute);
                }
                else if (arr.Count() == 4)
                {
                    generateandSetLabel(arr[0], x + 25, y - 30, absolute,true);
                    generateandSetLabel(arr[1], x + 25, y + 30, absolute,true);
                    generateandSetLabel(arr[2], x + 25, y, absolute,true);
                    generateandSetLabel(arr[3], x - 10, y, absolute,true);
                }
                else if (arr.Count() == 5)
                {
                    generateandSetLabel(arr[0], x + 25, y - 40, absolute,true);
                    generateandSetLabel(arr[1], x + 25, y + 0, absolute, true);
                    generateandSetLabel(arr[2], x + 25, y + 40, absolute, true);
                    generateandSetLabel(arr[3], x - 10, y - 20, absolute,true);
                    generateandSetLabel(arr[4], x - 10, y + 20, absolute, true);
                }
                else if (arr.Count() == 6)
                {
                    generateandSetLabel(arr[0], x +25, y - 50, absolute,true);
                    generateandSetLabel(arr[1], x + 25, y - 25, absolute,true);
                    generateandSetLabel(arr[2], x + 25, y , absolute,true);
                    generateandSetLabel(arr[3], x + 25, y + 25, absolute,true);
                    generateandSetLabel(arr[4], x + 25, y + 50, absolute,true);
                    generateandSetLabel(arr[5], x , y, absolute,true);
                }
            }
            else if (i == 2 || i == 12)
            {
                // Two planets sit 25 to each side of the centre, raised by 10; three or more form
                // a row about 25 to 35 above the centre, with the rest on or just below it.
                if (arr.Count() == 1)
                {
                    generateandSetLabel(arr[0], x - 10, y, absolute);
                }
                else if (arr.Count() == 2)
                {
                    generateandSetLabel(arr[0], x - 25, y - 10, absolute);
                    generateandSetLabel(arr[1], x + 25, y-10, absolute );
                }
                else if (arr.Count() == 3)
                {
                    generateandSetLabel(arr[0], x + 30, y-25, absolute);
                    generateandSetLabel(arr[1], x - 30, y - 25, absolute);
                    generateandSetLabel(arr[2], x, y, absolute);
                }
                else if (arr.Count() == 4)
                {
                    generateandSetLabel(arr[0], x + 40, y-30, absolute,true);
                    generateandSetLabel(arr[1], x - 40, y - 30, absolute, true);
                    generateandSetLabel(arr[2], x, y - 30, absolute, true);
                    generateandSetLabel(arr[3], x , y + 5, absolute, true);
                }
                else if (arr.Count() == 5)
                {
                    generateandSetLabel(arr[0], x + 40, y-35, absolute,true);
                    generateandSetLabel(arr[1], x - 50, y - 35, absolute,true);
                    generateandSetLabel(arr[2], x - 7, y - 35, absolute,true);
                    generateandSetLabel(arr[3], x - 25, y , absolute,true);
                    generateandSetLabel(arr[4], x + 20, y , absolute,true);
                }
                else if (arr.Count() == 6)
                {
                    generateandSetLabel(arr[0], x + 40, y-35, absolute,true);
                    generateandSetLabel(arr[1], x - 50, y-35, absolute,true);
                    generateandSetLabel(arr[2], x - 7, y - 35, absolute,true);
                    generateandSetLabel(arr[3], x - 25, y-10, absolute,true);
                    generateandSetLabel(arr[4], x + 20, y-10, absolute,true);
                    generateandSetLabel(arr[5], x , y + 15, absolute, true);
                }
            }
            else if (i == 8 || i == 6)
            {
                // Like the branch for houses 2 and 12, but the main row sits below the centre (y +
                // 5 to y + 15) and the extra labels go above it.
                if (arr.Count() == 1)
                {
                    generateandSetLabel(arr[0], x - 10, y, absolute);
                }
                else if (arr.Count() == 2)
                {
                    generateandSetLabel(arr[0], x - 25, y, absolute);
                    generateandSetLabel(arr[1], x + 25, y, absolute);
                }
                else if (arr.Count() == 3)
                {
                    generateandSetLabel(arr[0], x + 30, y + 5, absolute);
                    generateandSetLabel(arr[1], x - 30, y + 5, absolute);
                    generateandSetLabel(arr[2], x , y-20, absolute);
                }
                else if (arr.Count() == 4)
                {
                    generateandSetLabel(arr[0], x + 40, y + 15, absolute,true);
                    generateandSetLabel(arr[1], x - 40, y + 15, absolute, true);
                    generateandSetLabel(arr[2], x, y + 15, absolute, true);
                    generateandSetLabel(arr[3], x, y - 15, absolute, true);
                }
                else if (arr.Count() == 5)
                {
                    generateandSetLabel(arr[0], x + 40, y + 15, absolute,true);
                    generateandSetLabel(arr[1], x - 50, y + 15, absolute,true);
                    generateandSetLabel(arr[2], x - 7, y + 15, absolute,true);
                    generateandSetLabel(arr[3], x - 25, y-15, absolute,true);
                    generateandSetLabel(arr[4], x + 20, y - 15, absolute,true);
                }
                else if (arr.Count() == 6)
                {
                    generateandSetLabel(arr[0], x + 40, y+15, absolute,true);
                    generateandSetLabel(arr[1], x - 50, y + 15, absolute,true);
                    generateandSetLabel(arr[2], x , y + 15, absolute,true);
                    generateandSetLabel(arr[3], x - 25, y-5, absolute,true);
                    generateandSetLabel(arr[4], x + 20, y - 5, absolute, true);
                    generateandSetLabel(arr[5], x, y - 25, absolute,true);
                }
            }
            else
            {
                // Houses 1, 4, 7 and 10 land here. From three planets up, the labels form two rows
                // at y - 15 and y + 15 (y - 10 and y + 10 for three), and a sixth planet goes 50
                // above the centre.
                if (arr.Count() == 1)
                {
                    generateandSetLabel(arr[0], x - 10, y, absolute);
                }
                else if (arr.Count() == 2)
                {
                    generateandSetLabel(arr[0], x - 25, y, absolute);
                    generateandSetLabel(arr[1], x + 25, y, absolute);
                }
                else if (arr.Count() == 3)
                {
                    generateandSetLabel(arr[0], x + 15, y - 10, absolute);
                    generateandSetLabel(arr[1], x - 30, y - 10, absolute);
                    generateandSetLabel(arr[2], x , y + 10, absolute);
                }
                else if (arr.Count() == 4)
                {
                    generateandSetLabel(arr[0], x + 40, y - 15, absolute, true);
                    generateandSetLabel(arr[1], x - 40, y - 15, absolute, true);
                    generateandSetLabel(arr[2], x, y - 15, absolute, true);
                    generateandSetLabel(arr[3], x, y + 15, absolute, true);
                }
                else if (arr.Count() == 5)
                {
                    generateandSetLabel(arr[0], x + 40, y - 15, absolute, true);
                    generateandSetLabel(arr[1], x - 50, y - 15, absolute, true);
                    generateandSetLabel(arr[2], x - 7, y - 15, absolute, true);
                    generateandSetLabel(arr[3], x - 25, y+15, absolute, true);
                    generateandSetLabel(arr[4], x  + 20, y + 15, absolute, true);
                }
                else if (arr.Count() == 6)
                {
                    generateandSetLabel(arr[0], x + 40, y - 15, absolute, true);
                    generateandSetLabel(arr[1], x - 50, y - 15, absolute, true);
                    generateandSetLabel(arr[2], x - 7, y - 15, absolute, true);
                    generateandSetLabel(arr[3], x - 25, y + 15, absolute, true);
                    generateandSetLabel(arr[4], x + 20, y + 15, absolute, true);
                    generateandSetLabel(arr[5],  x, y- 50, absolute, true);
                }
            }
        }

        /// <summary>
        /// Adds one label whose left edge is 10 to the left of the given x. Tapping the label shows
        /// its text in an alert, which helps read names that are crowded together in a busy house.
        /// </summary>
        async void generateandSetLabel(string text,double x, double y,AbsoluteLayout absolute,bool blnsubstring=false)
        {
            var label1 = new Label { Text = text};
            // The rectangle's size comes from the new label's HeightRequest and WidthRequest,
            // which have not been set at this point.
            absolute.Children.Add(label1, new Rectangle(x - 10, y, label1.HeightRequest, label1.WidthRequest));
            TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += (s, e) => {
                DisplayAlert("Text", label1.Text, "OK");
            };
            label1.GestureRecognizers.Add(tapGestureRecognizer);
        }
        /// <summary>
        /// Numbers the twelve house labels of one gender in sequence starting at no, and wraps past
        /// 12. For example, no = 11 gives 11, 12, 1, 2 … 10. Only one 12 is subtracted per step, so
        /// the starting value is expected to be between 1 and 12.
        /// </summary>
        void setRashiNo(int no,string Gender)
        {
            for (int i = 0; i < 12; i++)
            {
                if (no > 12)
                {
                    no = no - 12;
                }
                Label lbl1 = (Label)this.FindByName("lblhouse" + Gender + (i + 1));
                lbl1.Text = no.ToString();
                lbl1.FontSize = 12;
                no += 1;
            }
        }

        /// <summary>
        /// Serializes the bdshort model to JSON and posts it to the given url on the chart service,
        /// then parses the reply as a JSON array. JArray.Parse throws if the reply is not an array.
        /// </summary>
        JArray getResult(Models.bdshort numero, String url)
        {
            var postParams = JsonConvert.SerializeObject(numero);
            JArray jsonArray = JArray.Parse(clsApi.PostApijson(url, postParams, "http://chartservice.example/"));
            return jsonArray;
        }
        /// <summary>
        /// isUserLogin comes from the statically imported clsGen. Logged-in users go straight to
        /// the question page; everyone else is sent to the login page, constructed with false.
        /// </summary>
        private async void btnAsknow_Clicked(object sender, EventArgs e)
        {
            if (isUserLogin)
            {
                await Application.Current.MainPage.Navigation.PushAsync(new AskQuestions());
            }
            else
            {
                await Application.Current.MainPage.Navigation.PushAsync(new loginuser(false));
            }
        }

        /// <summary>
        /// Adds a new label with the given text at the given row and column of the grid. Existing
        /// children are left in place, so calling it again for the same cell overlays another
        /// label.
        /// </summary>
        void setLabel(string str, int row, int col, Grid grid)
        {
            Label lbl = new Label();
            lbl.Text = str;
            Grid.SetRow(lbl, row);
            Grid.SetColumn(lbl, col);
            grid.Children.Add(lbl);
        }
    }
}
