/*
 * Builds the rows of a house (bhav) positions grid, one per entry of the cusp list, showing sign,
 * degree, nakshatra, pad and three lords (sign lord, nakshatra lord, sub lord) with their
 * signification numbers. The significations are computed first from the planet-position list into
 * a dictionary, then read while each row's labels are made. Signification labels are collected so
 * that one flag can show or hide them along with their columns. House signification texts are
 * fetched once and shown in a popup when a header button is tapped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using birthData.AstroClasses;
using birthData.Gen_Classes;
using birthData.Models;
using birthData.Popups;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HousePositions_sig : ContentView
    {
        /// <summary>
        /// Planet display names, filled in loadBhav; GetLable and setLabel index into it by planet
        /// number.
        /// </summary>
        private string[] plnames;
        /// <summary>
        /// Rotation offset passed to the signification calculation; set it and then call
        /// rotationPosition to rebuild.
        /// </summary>
        public int rotate;
        /// <summary>
        /// Set this and then call showSignifications to apply it to labels and column widths.
        /// </summary>
        public bool showsignifications;
        /// <summary>
        /// Maps planet number 0 to 12 to its signification array; entry 0 of each array is shown
        /// with a "+" prefix and the rest follow.
        /// </summary>
        public Dictionary<int, int[]> dictsignification;
        private List<Dictionary<string, string>> lst;
        private List<Dictionary<string, string>> lstpp;
        private List<housesignification> lsthousesig = null;
        /// <summary>
        /// Every signification label made by getsignificationandPlanet, kept so their visibility
        /// can be switched without rebuilding the grid.
        /// </summary>
        private List<Label> lstlblsignifications = new List<Label>();
        public double totalwidth;

        public HousePositions_sig(List<Dictionary<string, string>> lst,
            List<Dictionary<string, string>> lstpp, string heading = "")
        {
            InitializeComponent();
            // The field starts as null, so a new instance always fetches the house signification
            // texts here.
            if (lsthousesig == null)
                getHouseSignificaition();
            if (!string.IsNullOrEmpty(heading))
                lblhP.Text = heading;
            lblh0.Text = clsLanguage.getLanguageString("Bhav");
            lblh1.Text = clsLanguage.getLanguageString("Sign");
            lblh3.Text = clsLanguage.getLanguageString("D:M:S");
            lblh2.Text = clsLanguage.getLanguageString("Lord");
            lblh4.Text = clsLanguage.getLanguageString("Nak");
            lblh5.Text = clsLanguage.getLanguageString("Pad");
            lblh6.Text = clsLanguage.getLanguageString("NL");
            lblh7.Text = clsLanguage.getLanguageString("SL");
            this.lst = lst;
            this.lstpp = lstpp;
            if (string.IsNullOrEmpty(heading))
                lblhP.Text = clsLanguage.getLanguageString("House Positions") + " (" +
                             clsLanguage.getLanguageString("Chalit") + ")";
            // Must run before loadBhav, which reads dictsignification for every lord it shows.
            getSignifications(lstpp);
            loadBhav(lst);
        }

        public void rotationPosition()
        {
            // Same order as the constructor, using the stored lists with the current rotate value.
            getSignifications(lstpp);
            loadBhav(lst);
        }

        private void getSignifications(List<Dictionary<string, string>> lst)
        {
            dictsignification = new Dictionary<int, int[]>();
            // Thirteen keys, 0 through 12, so any planet number in that range has an entry.
            for (var a = 0; a < 13; a++)
                dictsignification.Add(a, clsSignificators.getSignificationPL(a, lst, rotate, false));
        }

        private void loadBhav(List<Dictionary<string, string>> lst)
        {
            // Removes labels and stacks added by an earlier load so a rebuild does not stack
            // duplicates; views whose ClassId is "NA" stay, and views added here never set
            // ClassId, so they are always removed.
            gridhousepos.Children.OfType<Label>().Where(x => x.ClassId != "NA").ToList().ForEach(x =>
                gridhousepos.Children.Remove(x));
            gridhousepos.Children.OfType<StackLayout>().Where(x => x.ClassId != "NA").ToList().ForEach(x =>
                gridhousepos.Children.Remove(x));
            // Old labels left the grid above, so the visibility list is emptied before refilling.
            lstlblsignifications.Clear();
            var naknames = clsAstroCalc.getNakNames();
            plnames = clsAstroCalc.getPlanetNames().ToArray();
            var rashinames = clsAstroCalc.getRashiNames();
            // Grid row a + 1 holds entry a, since row 0 is the header.
            for (var a = 0; a < lst.Count; a++)
            {
                var d = lst[a];
                var planame = d["SignLord"];
                var naklord = d["NakshatraLord"];
                var sublord = d["SubLord"];
                setLabel(rashinames[Convert.ToInt32(d["Rashi"])], a + 1, 1, gridhousepos);
                setLabel(d["Degree"], a + 1, 2, gridhousepos);
                setLabel(naknames[Convert.ToInt32(d["Nakshatra"])], a + 1, 3, gridhousepos);
                setLabel(d["Pad"], a + 1, 4, gridhousepos);
                setWidhtofColumns();
                // Each lord takes three columns via setStack (planet, "+" value, other values), so
                // the lords start at columns 5, 8 and 11.
                setStack(getsignificationandPlanet(planame, rotate), a + 1, 5);
                setStack(getsignificationandPlanet(naklord, rotate), a + 1, 8);
                setStack(getsignificationandPlanet(sublord, rotate), a + 1, 11);
            }

            // New labels are created visible, so the current flag is applied once all rows exist.
            lstlblsignifications.ForEach(x => x.IsVisible = showsignifications);
        }

        private void setWidhtofColumns()
        {
            // With significations on, each lord's two signification columns get widths 25 and 40
            // and the view requests 620; with them off, those columns collapse to 0 and the
            // request drops to 450.
            if (showsignifications)
            {
                collord1.Width = new GridLength(25);
                collord1_1.Width = new GridLength(40);
                colNL1.Width = new GridLength(25);
                colNL1_1.Width = new GridLength(40);
                colSL1.Width = new GridLength(25);
                colSL1_1.Width = new GridLength(40);
                bv1.IsVisible = true;
                bv3.IsVisible = true;
                bv2.IsVisible = true;
                WidthRequest = 620;
            }
            else
            {
                collord1.Width = new GridLength(0);
                collord1_1.Width = new GridLength(0);
                colNL1.Width = new GridLength(0);
                colNL1_1.Width = new GridLength(0);
                colSL1.Width = new GridLength(0);
                colSL1_1.Width = new GridLength(0);
                bv1.IsVisible = false;
                bv3.IsVisible = false;
                bv2.IsVisible = false;
                WidthRequest = 450;
            }
        }

        public void showSignifications()
        {
            lstlblsignifications.ForEach(x => x.IsVisible = showsignifications);
            setWidhtofColumns();
        }

        private void setStack(List<Label> lst, int row, int col, bool addplanet = true)
        {
            // lst[0] is the planet label and lst[1] the "+" label, matching the order
            // getsignificationandPlanet builds.
            if (addplanet)
                SetItemtoGrid(lst[0], row, col);
            SetItemtoGrid(lst[1], row, col + 1);
            var stk = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal
            };
            // Remaining labels sit side by side in one stack so any number of signification values
            // fits in a single cell.
            for (var a = 2; a < lst.Count(); a++) stk.Children.Add(lst[a]);
            SetItemtoGrid(stk, row, col + 2);
        }

        private void SetItemtoGrid(View element, int row, int col)
        {
            Grid.SetRow(element, row);
            Grid.SetColumn(element, col);
            gridhousepos.Children.Add(element);
        }


        private void setLabel(string str, int row, int col, Grid grid, bool addcolor = false)
        {
            var lbl = new Label {HorizontalTextAlignment = TextAlignment.Center, Text = clsLanguage.getLanguageString(str)};
            if (addcolor)
            {
                // With addcolor, str must be a planet number; the translated text set above is
                // replaced by the planet name and colour.
                lbl.Text = plnames[Convert.ToInt16(str)];
                lbl.TextColor = clsGen.getPlanetColor(str);
            }

            Grid.SetRow(lbl, row);
            Grid.SetColumn(lbl, col);
            grid.Children.Add(lbl);
        }

        private void setLabelC(string str, int row, int col, ColumnDefinition cd)
        {
            var lbl = new Label {HorizontalTextAlignment = TextAlignment.Center, Text = str};
            double newwidht = 50;
            // Widens the column to 50 only when it is narrower, adding 50 to the grid's requested
            // width.
            if (cd.Width.Value < newwidht)
            {
                cd.Width = new GridLength(newwidht);
                gridhousepos.WidthRequest += newwidht;
            }

            Grid.SetRow(lbl, row);
            Grid.SetColumn(lbl, col);
            gridhousepos.Children.Add(lbl);
        }

        public List<Label> getsignificationandPlanet(string planame, int rotate = 0, bool addrashi = false)
        {
            var stacks = new List<Label>();
            // planame is a planet number as a string; a value outside 0 to 12 finds no entry and
            // sig is null.
            var sig = dictsignification.FirstOrDefault(x => x.Key == Convert.ToInt32(planame)).Value;
            var lbl = GetLable(planame, Color.Black, true);
            stacks.Add(lbl);
            var lbl_p = GetLable("+" + sig[0], Color.Black);
            stacks.Add(lbl_p);
            lstlblsignifications.Add(lbl_p);
            var pm = "";
            // pm becomes "," after index 1 whether or not that value was shown, so only a nonzero
            // value at index 1 prints without a comma; for sig [3, 0, 5, 7] the labels are "+3",
            // ",5", ",7", and for [3, 4, 0, 9] they are "+3", "4", ",9".
            for (var a = 1; a < sig.Count(); a++)
                if (sig[a] != 0)
                {
                    var lbl_sig = GetLable(pm + sig[a], Color.Black);
                    stacks.Add(lbl_sig);
                    lstlblsignifications.Add(lbl_sig);
                    pm = ",";
                }
                else
                {
                    pm = ",";
                }

            return stacks;
        }

        private Label GetLable(string str, Color cl, bool addcolor = false)
        {
            var lbl = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                Text = clsLanguage.getLanguageString(str),
                VerticalOptions = LayoutOptions.Center,
                TextColor = cl
            };


            // Planet labels show the name from plnames in the planet colour; value labels instead
            // get negative side margins so neighbouring numbers sit close together.
            if (addcolor)
            {
                lbl.Text = plnames[Convert.ToInt32(str)];
                lbl.TextColor = clsGen.getPlanetColor(str);
            }
            else
            {
                lbl.Margin = new Thickness(-2, 0, -2, 0);
            }

            return lbl;
        }

        public void getHouseSignificaition()
        {
            // Synchronous call with the default language as an integer; the JSON reply is
            // deserialized into the list the popup filters.
            var response = clsApi.webResponseGet("http://houses.example/Common/getHouseSig?lang=" +
                                                 (int) clsAppSettings.DefaultLanguage);
            lsthousesig = JsonConvert.DeserializeObject<List<housesignification>>(response);
        }

        private async void Button_Clicked(object sender, EventArgs e)
        {
            var btn = (Button) sender;
            // The button's ClassId holds the house number used to pick the matching signification
            // rows.
            var id = Convert.ToInt32(btn.ClassId);
            var lst = lsthousesig.Where(x => x.houseno == id).ToList();
            var pop = new popupHouseSignification(btn.Text, lst);
            await PopupNavigation.Instance.PushAsync(pop);
        }
    }
}
