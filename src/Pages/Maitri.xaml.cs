/*
 * Shows three captioned 9-by-9 grids of relation words between planet names. On its first
 * appearance with a network connection, the page fills the localized relation words, draws planet
 * headers along row 0 and column 0 of each grid, then loads the stored birth data. It posts a
 * reduced copy of that data to a web service and writes the three returned matrices into the inner
 * cells. setData clears those inner cells before refilling them, so the change handler can call it
 * again. arrmaitri must be filled before any body cell is drawn, because both SetLabelToGrid
 * overloads map relation keywords through it.
 */
using birthData.AstroClasses;
using birthData.Gen_Classes;
using birthData.Models;

using Newtonsoft.Json;

using System;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Maitri : ContentPage
    {
        /// <summary>
        /// Set true at the end of setData; while true, OnAppearing skips rebuilding the grids on
        /// later appearances.
        /// </summary>
        public bool appear = false;
        /// <summary>
        /// Localized words by index: 0 Mitra, 1 Shatru, 2 Ati-Shatru, 3 Ati-Mitra, 4 Sam; filled in
        /// OnAppearing.
        /// </summary>
        string[] arrmaitri = new string[5];

        /// <summary>
        /// Last service result, read as three matrices indexed [column,row] over 1..9, one per
        /// grid.
        /// </summary>
        List<string[,]> lstres = new List<string[,]>();
        birthdata bd = new birthdata();

        public Maitri()
        {
            InitializeComponent();

            // The leading space separates the caption prefix from this word.
            string star = " " + clsLanguage.getLanguageString("Maitri");

            lbl3.Text = clsLanguage.getLanguageString("Panchda") + star;
            lbl2.Text = clsLanguage.getLanguageString("Tatkalik") + star;
            lbl1.Text = clsLanguage.getLanguageString("Naisargik") + star;

            clsGen.CurrentPage = "Maitri";
        }

        void CreateGrid()
        {
            // Blank corner cell at (0,0) in each grid.
            SetLabelToGrid("", 0, 0, grid1, Color.White);
            SetLabelToGrid("", 0, 0, grid2, Color.White);
            SetLabelToGrid("", 0, 0, grid3, Color.White);

            string[] planets = clsAstroCalc.getPlanetNames(true);
            // planets[k] is the header text, while the colour id is k-1, so k = 1 uses colour id
            // "0".
            for (int k = 1; k <= 9; k++)
            {
                string text = planets[k];
                int id = k - 1;
                Color color = clsGen.getPlanetColor(id.ToString());

                SetLabelToGrid(text, k, 0, grid1, color);
                SetLabelToGrid(text, k, 0, grid2, color);
                SetLabelToGrid(text, k, 0, grid3, color);

                // The same name goes at column k of row 0 and at row k of column 0, giving each
                // grid a header row and a header column.
                SetLabelToGrid(text, 0, k, grid1, color);
                SetLabelToGrid(text, 0, k, grid2, color);
                SetLabelToGrid(text, 0, k, grid3, color);
            }
        }

        /// <summary>
        /// Body-cell overload with no text colour; only exact keyword matches are replaced, other
        /// text shows as is, and null or empty shows blank.
        /// </summary>
        void SetLabelToGrid(string text, int column, int row, Grid grid)
        {
            if (text == "Mitra")
            {
                text = arrmaitri[0];
            }
            else if (text == "Shatru")
            {
                text = arrmaitri[1];
            }
            else if (text == "Ati-Shatru")
            {
                text = arrmaitri[2];
            }
            else if (text == "Ati-Mitra")
            {
                text = arrmaitri[3];
            }
            else if (text == "Sam")
            {
                text = arrmaitri[4];
            }

            Label textCell = new Label
            {
                Text = (String.IsNullOrEmpty(text)) ? "" : text.ToString(),

                WidthRequest = 50,
                BackgroundColor = Color.White,

                FontSize = 12,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,

                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
            };

            Grid.SetColumn(textCell, column);
            Grid.SetRow(textCell, row);
            grid.Children.Add(textCell);
        }

        /// <summary>
        /// Header overload; same keyword mapping, plus the given text colour.
        /// </summary>
        void SetLabelToGrid(string text, int column, int row, Grid grid, Color color)
        {
            if (text == "Mitra")
            {
                text = arrmaitri[0];
            }
            else if (text == "Shatru")
            {
                text = arrmaitri[1];
            }
            else if (text == "Ati-Shatru")
            {
                text = arrmaitri[2];
            }
            else if (text == "Ati-Mitra")
            {
                text = arrmaitri[3];
            }
            else if (text == "Sam")
            {
                text = arrmaitri[4];
            }

            Label textCell = new Label
            {
                Text = (String.IsNullOrEmpty(text)) ? "" : text.ToString(),
                WidthRequest = 50,

                FontSize = 12,
                TextColor = color,
                BackgroundColor = Color.White,

                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,

                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
            };

            Grid.SetColumn(textCell, column);
            Grid.SetRow(textCell, row);
            grid.Children.Add(textCell);
        }

        private List<string[,]> GetResult()
        {
            // Reads JSON stored under the "bd" key of Application.Current.Properties, which throws
            // if the key is absent.
            bd = JsonConvert.DeserializeObject<birthdata>(Application.Current.Properties["bd"].ToString());
            bdshort bdsh = new bdshort();

            bdsh.Name = bd.Name;
            bdsh.Date = bd.Date;
            bdsh.Month = bd.Month;
            bdsh.Year = bd.Year;
            bdsh.Hour = bd.Hour;
            bdsh.Minutes = bd.Minutes;
            bdsh.Seconds = bd.Seconds;
            bdsh.Lattitude = bd.Lattitude;
            bdsh.Longitude = bd.Longitude;
            bdsh.TimeZone = bd.TimeZone;
            bdsh.MyAPIKey = clsApi.MyAPIKey;

            string sbd = JsonConvert.SerializeObject(bdsh);
            // Returns a string, so setData waits here until the response arrives.
            string strreport = clsApi.webResponsePost(sbd, "http://astro.example/Horo/getMaitri");
            // This local hides the field; setData stores the result in the field itself.
            List<string[,]> lstres = JsonConvert.DeserializeObject<List<string[,]>>(strreport);

            return lstres;
        }

        protected override void OnAppearing()
        {
            // Without a connection nothing is drawn and appear stays false, so the next appearance
            // tries again.
            if (clsGen.NetConnected)
            {
                if (!appear)
                {
                    arrmaitri[0] = clsLanguage.getLanguageString("Mitra");
                    arrmaitri[1] = clsLanguage.getLanguageString("Shatru");
                    arrmaitri[2] = clsLanguage.getLanguageString("Ati-Shatru");
                    arrmaitri[3] = clsLanguage.getLanguageString("Ati-Mitra");
                    arrmaitri[4] = clsLanguage.getLanguageString("Sam");

                    CreateGrid();
                    setData();
                }
            }
            else
            {
                DisplayAlert(clsGen.appname, "Internet Required", "Ok");
            }
        }

        public void setData()
        {
            // Removes only cells with row and column above 0, which keeps the headers and corner;
            // ToList copies first so removal does not alter the collection being walked.
            List<Label> labels1 = grid1.Children.OfType<Label>().ToList();
            labels1.ForEach(x => {
                if (Grid.GetRow(x) > 0 && Grid.GetColumn(x) > 0)
                {
                    grid1.Children.Remove(x);
                }
            });

            List<Label> labels2 = grid2.Children.OfType<Label>().ToList();
            labels2.ForEach(x => {
                if (Grid.GetRow(x) > 0 && Grid.GetColumn(x) > 0)
                {
                    grid2.Children.Remove(x);
                }
            });

            List<Label> labels3 = grid3.Children.OfType<Label>().ToList();
            labels3.ForEach(x => {
                if (Grid.GetRow(x) > 0 && Grid.GetColumn(x) > 0)
                {
                    grid3.Children.Remove(x);
                }
            });

            lstres = GetResult();
            // k is the row and j the column, and the matrix is read as [j,k], so element [3,5]
            // lands at column 3, row 5.
            for (int k = 1; k <= 9; k++)
            {
                for (int j = 1; j <= 9; j++)
                {
                    string result1 = lstres[0][j, k];
                    string result2 = lstres[1][j, k];
                    string result3 = lstres[2][j, k];
                    SetLabelToGrid(result1, j, k, grid1);
                    SetLabelToGrid(result2, j, k, grid2);
                    SetLabelToGrid(result3, j, k, grid3);
                }
            }

            appear = true;
        }

        /// <summary>
        /// Refetches from the service and redraws only the body cells; the headers stay in place.
        /// </summary>
        private void Quickshow_ChangeData(object sender, EventArgs e)
        {
            setData();
        }
    }
}
