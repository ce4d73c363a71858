/*
 * Builds grid labels from a JSON array stored in application properties under "ppResult", only on
 * the page's first appearance. Each array element fills one grid row with four fields in columns 1
 * to 4.
 */
using birthData.Gen_Classes;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;

namespace birthData.Pages
{
    public partial class ppres2 : ContentPage
    {
        /// <summary>
        /// Set after the first fill so later appearances don't add duplicate labels.
        /// </summary>
        private bool appearing = false;

        public ppres2()
        {
            InitializeComponent();
            clsGen.CurrentPage = "ppres2";
        }

        private void ContentPage_Appearing(object sender, System.EventArgs e)
        {
            if (!appearing)
            {
                string str = Application.Current.Properties["ppResult"].ToString();
                JArray jsonResponse = null;

                jsonResponse = JArray.Parse(str);

                for (int i = 0; i < jsonResponse.Count; i++)
                {
                    JObject csResult = JObject.Parse(jsonResponse[i].ToString());

                    if (csResult == null) return;

                    // Rows start at 1, so element 0 lands in row 1; a three-element array fills
                    // rows 1 to 3.
                    setLabel((string)csResult.SelectToken("Pad"), i + 1, 1);

                    setLabel((string)csResult.SelectToken("NakshatraLord"), i + 1, 2);

                    setLabel((string)csResult.SelectToken("SubLord"), i + 1, 3);

                    setLabel((string)csResult.SelectToken("SubSubLord"), i + 1, 4);
                }
                appearing = true;
            }
        }

        /// <summary>
        /// Each call adds a new label and never removes old ones, so repeat calls stack labels in
        /// one cell.
        /// </summary>
        private void setLabel(string str, int row, int col)
        {
            Label lbl = new Label();
            lbl.Text = str;
            Grid.SetRow(lbl, row);
            Grid.SetColumn(lbl, col);

            grid.Children.Add(lbl);
        }

    }
}
