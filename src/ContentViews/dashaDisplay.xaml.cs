/*
 * Builds a three-column grid that shows a table of dasha periods. The constructor gets the planet
 * names and the planet sequence, then builds a heading from the first and last rows of arrDasha.
 * AddHeading fills grid rows 0 and 1, and loadControl adds one grid row per table row, starting at
 * grid row 2. The showtime flag decides what goes in the two date columns.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using birthData.Gen_Classes;
namespace birthData.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class dashaDisplay : ContentView
    {
        private string[] DashaplNames;
        private int[] DashaPlSeq;
        private string[] PlNames;

        public dashaDisplay(string[,] arrDasha,System.DateTime startingDate, string[]  DahsaPLnames, bool showtime =false)
        {
            InitializeComponent();
            PlNames = AstroClasses.clsAstroCalc.getPlanetNames(true);
            // Maps the number in arrDasha[i,0] to a planet number, which is then used as an index
            // into PlNames.
            DashaPlSeq = AstroClass.Dasavimyogini.PlanetSeq;
            int nos = arrDasha.GetLength(0);
            DashaplNames = DahsaPLnames;
            // DateTime.MinValue means there is no starting date, so sNow is empty, the heading
            // leaves out the year count, and the period line starts blank.
            string sNow =( startingDate == DateTime.MinValue ? "" :  ConvertDatetimetoString(startingDate));
            // Column 1 of the last row gives the end of the whole table, so arrDasha needs at
            // least one row whose column 1 parses as a date.
            DateTime finalDate = System.Convert.ToDateTime(arrDasha[nos - 1, 1]);
            // Only the calendar years are subtracted, so a start in November 2001 and an end in
            // March 2020 give 19.
            string sHeading = PlNames[getDashaPLName(System.Convert.ToInt16(arrDasha[0, 0]))] + " - "+ (string.IsNullOrEmpty(sNow) ? " " : (finalDate.Year - startingDate.Year).ToString() + " Year");
            string sPeriod = clsLanguage.getLanguageString("Period")+ ": " + sNow + " - " + ConvertDatetimetoString(finalDate);
            AddHeading(sHeading, sPeriod);
            loadControl(arrDasha, sNow, nos, showtime);
        }
        private int getDashaPLName(int index)
        {
            return DashaPlSeq [index];
        }
        /// <summary>
        /// When showtime is false, column 1 is a start date and column 2 is an end date, and each
        /// row's start is the previous row's end. When showtime is true, column 1 shows dasha[i,1]
        /// and column 2 shows the raw text in dasha[i,2].
        /// </summary>
        private void loadControl(string[,] dasha,string starting, int outerlength,bool showtime)
        {
            if (!showtime)
            {
                // The first data row has no previous row, so it starts at the overall starting
                // date.
                addTexBlock(2, 1, starting);
            }
            for (int i = 0; i < outerlength;i++)
            {
                // An int is passed here, so the overload that looks up the planet name in PlNames
                // is used.
                addTexBlock(i+2,0, getDashaPLName(System.Convert.ToInt16(dasha[i,0])));
                if (!showtime)
                {
                    addTexBlock(i + 2, 2, ConvertDatetimetoString(System.Convert.ToDateTime(dasha[i, 1])));
                    if (0 != i)
                    {
                        addTexBlock(i + 2, 1, ConvertDatetimetoString(System.Convert.ToDateTime(dasha[i - 1, 1])));
                    }
                } else
                {
                    addTexBlock(i + 2, 1, ConvertDatetimetoString(System.Convert.ToDateTime(dasha[i, 1])));
                    addTexBlock(i + 2, 2, dasha[i, 2]);
                }
            }
        }
        private void addTexBlock(int row, int col,int plno)
        {
            Label Ltemp = new Label
            {
                Text = PlNames[plno],
                Padding = new Thickness(5)
            };
            Grid.SetRow(Ltemp, row);
            Grid.SetColumn(Ltemp, col);
            maingrid.Children.Add(Ltemp);
        }
        private void addTexBlock(int row, int col,string text)
        {
            Label Ltemp = new Label
            {
                Text = text,
                Padding = new Thickness(5)
            };
            Grid.SetRow(Ltemp, row);
            Grid.SetColumn(Ltemp, col);
            maingrid.Children.Add(Ltemp);
        }
        private string ConvertDatetimetoString(System.DateTime dt)
        {
            // In a custom format, "/" is replaced by the current culture's date separator.
            return dt.ToString("dd/MM/yyyy");
        }
        private void AddHeading(string textheading, string textperiod)
        {
            // The negative bottom margin pulls the heading close to the period label below it.
            Label L = new Label
            {
                Background = Brush.AliceBlue,
                Text = textheading,
                FontSize = 20,
                Padding = new Thickness(5, 5, 5, 5),
                Margin = new Thickness(0, 0, 0, -5)

            };
            Grid.SetRow(L, 0);
            Grid.SetColumnSpan(L, 3);
            Grid.SetColumn(L, 0);
            maingrid.Children.Add(L);
            L = new Label
            {
                Background = Brush.AliceBlue,
                Text = textperiod,
                FontSize = 14,
                Padding = new Thickness(5)
            };
            Grid.SetRow(L, 1);
            Grid.SetColumnSpan(L, 3);
            Grid.SetColumn(L, 0);
            maingrid.Children.Add(L);
        }
    }
}
