/*
 * Binds the named elements of DashaView's loaded markup to the view's fields, and declares
 * dashaFound, the record that dasha search results travel in. __InitComponentRuntime must run
 * before any plot or tap method, because those read the fields it sets, such as mainGrid, colAD
 * and the lblH headers. They also build element names like "stakMD" plus a row number. The grid
 * has nine numbered rows of lord cells and date labels, so every row number the plot code builds
 * must lie between 1 and 9.
 */
using Rg.Plugins.Popup.Services;
using Supremes.Nodes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.ContentViews {
    public partial class DashaView : ContentView {

        /// <summary>
        /// LoadFromXaml must come first: it creates the elements and their name scope, and each
        /// FindByName lookup after it reads from that scope. Every string passed below must equal
        /// an element name in the loaded markup.
        /// </summary>
        private void __InitComponentRuntime() {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(global::birthData.ContentViews.DashaView));
            tb = this.FindByName<global::Xamarin.Forms.Label>("tb");
            FeatureStack = this.FindByName<global::Xamarin.Forms.StackLayout>("FeatureStack");
            // chkboxsign's CheckedChanged handler in the plot code redraws through
            // PlotCurrentDasha; the other check box and the two radio buttons are only bound here.
            chkboxsign = this.FindByName<global::Xamarin.Forms.CheckBox>("chkboxsign");
            chkboxSPS = this.FindByName<global::Xamarin.Forms.CheckBox>("chkboxSPS");
            rbtnSPS = this.FindByName<global::Xamarin.Forms.RadioButton>("rbtnSPS");
            rbtnKP = this.FindByName<global::Xamarin.Forms.RadioButton>("rbtnKP");
            // btnPrevious is wired to btnPrevious_Clicked, which steps one period back at the
            // level currently shown.
            btnPrevious = this.FindByName<global::Xamarin.Forms.ImageButton>("btnPrevious");
            btnNext = this.FindByName<global::Xamarin.Forms.ImageButton>("btnNext");
            // mainGrid receives the row-highlight BoxViews added by highlightRow; colAD, colPD and
            // colSD are set to width 65 by the methods that show antar, pratyantar and sookshma
            // columns.
            mainGrid = this.FindByName<global::Xamarin.Forms.Grid>("mainGrid");
            colAD = this.FindByName<global::Xamarin.Forms.ColumnDefinition>("colAD");
            colPD = this.FindByName<global::Xamarin.Forms.ColumnDefinition>("colPD");
            colSD = this.FindByName<global::Xamarin.Forms.ColumnDefinition>("colSD");
            // Header labels for the four lord columns; the plot methods make lblHAD, lblHPD and
            // lblHSD visible as the deeper columns come into use.
            lblHMD = this.FindByName<global::Xamarin.Forms.Label>("lblHMD");
            lblHAD = this.FindByName<global::Xamarin.Forms.Label>("lblHAD");
            lblHPD = this.FindByName<global::Xamarin.Forms.Label>("lblHPD");
            lblHSD = this.FindByName<global::Xamarin.Forms.Label>("lblHSD");
            // The plot code passes "MD" plus the row number to FindtbAndSetText and "stakMD" plus
            // the row number to GetPlnameWithSignification, so these paired names are what it
            // reaches, for rows 1 to 9.
            stakMD1 = this.FindByName<global::Xamarin.Forms.StackLayout>("stakMD1");
            lblMD1 = this.FindByName<global::Xamarin.Forms.Label>("lblMD1");
            stakMD2 = this.FindByName<global::Xamarin.Forms.StackLayout>("stakMD2");
            lblMD2 = this.FindByName<global::Xamarin.Forms.Label>("lblMD2");
            stakMD3 = this.FindByName<global::Xamarin.Forms.StackLayout>("stakMD3");
            lblMD3 = this.FindByName<global::Xamarin.Forms.Label>("lblMD3");
            stakMD4 = this.FindByName<global::Xamarin.Forms.StackLayout>("stakMD4");
            lblMD4 = this.FindByName<global::Xamarin.Forms.Label>("lblMD4");
            stakMD5 = this.FindByName<global::Xamarin.Forms.StackLayout>("stakMD5");
            lblMD5 = this.FindByName<global::Xamarin.Forms.Label>("lblMD5");
            stakMD6 = this.FindByName<global::Xamarin.Forms.StackLayout>("stakMD6");
            lblMD6 = this.FindByName<global::Xamarin.Forms.Label>("lblMD6");
            stakMD7 = this.FindByName<global::Xamarin.Forms.StackLayout>("stakMD7");
            lblMD7 = this.FindByName<global::Xamarin.Forms.Label>("lblMD7");
            stakMD8 = this.FindByName<global::Xamarin.Forms.StackLayout>("stakMD8");
            lblMD8 = this.FindByName<global::Xamarin.Forms.Label>("lblMD8");
            stakMD9 = this.FindByName<global::Xamarin.Forms.StackLayout>("stakMD9");
            lblMD9 = this.FindByName<global::Xamarin.Forms.Label>("lblMD9");
            // Antar cells follow the same pairing; the plot code fills them from the antar table
            // once a maha dasha is chosen.
            stakAD1 = this.FindByName<global::Xamarin.Forms.StackLayout>("stakAD1");
            lblAD1 = this.FindByName<global::Xamarin.Forms.Label>("lblAD1");
            stakAD2 = this.FindByName<global::Xamarin.Forms.StackLayout>("stakAD2");
            lblAD2 = this.FindByName<global::Xamarin.Forms.Label>("lblAD2");
            stakAD3 = this.FindByName<global::Xamarin.Forms.StackLayout>("stakAD3");
            lblAD3 = this.FindByName<global::Xamarin.Forms.Label>("lblAD3");
            stakAD4 = this.FindByName<global::Xamarin.Forms.StackLayout>("stakAD4");
            lblAD4 = this.FindByName<global::Xamarin.Forms.Label>("lblAD4");
            stakAD5 = this.FindByName<global::Xamarin.Forms.StackLayout>("stakAD5");
            lblAD5 = this.FindByName<global::Xamarin.Forms.Label>("lblAD5");
            stakAD6 = this.FindByName<global::Xamarin.Forms.StackLayout>("stakAD6");
            lblAD6 = this.FindByName<global::Xamarin.Forms.Label>("lblAD6");
            stakAD7 = this.FindByName<global::Xamarin.Forms.StackLayout>("stakAD7");
            lblAD7 = this.FindByName<global::Xamarin.Forms.Label>("lblAD7");
            stakAD8 = this.FindByName<global::Xamarin.Forms.StackLayout>("stakAD8");
            lblAD8 = this.FindByName<global::Xamarin.Forms.Label>("lblAD8");
            stakAD9 = this.FindByName<global::Xamarin.Forms.StackLayout>("stakAD9");
            lblAD9 = this.FindByName<global::Xamarin.Forms.Label>("lblAD9");
            // Pratyantar cells, filled by the methods that draw the third level.
            stakPD1 = this.FindByName<global::Xamarin.Forms.StackLayout>("stakPD1");
            lblPD1 = this.FindByName<global::Xamarin.Forms.Label>("lblPD1");
            stakPD2 = this.FindByName<global::Xamarin.Forms.StackLayout>("stakPD2");
            lblPD2 = this.FindByName<global::Xamarin.Forms.Label>("lblPD2");
            stakPD3 = this.FindByName<global::Xamarin.Forms.StackLayout>("stakPD3");
            lblPD3 = this.FindByName<global::Xamarin.Forms.Label>("lblPD3");
            stakPD4 = this.FindByName<global::Xamarin.Forms.StackLayout>("stakPD4");
            lblPD4 = this.FindByName<global::Xamarin.Forms.Label>("lblPD4");
            stakPD5 = this.FindByName<global::Xamarin.Forms.StackLayout>("stakPD5");
            lblPD5 = this.FindByName<global::Xamarin.Forms.Label>("lblPD5");
            stakPD6 = this.FindByName<global::Xamarin.Forms.StackLayout>("stakPD6");
            lblPD6 = this.FindByName<global::Xamarin.Forms.Label>("lblPD6");
            stakPD7 = this.FindByName<global::Xamarin.Forms.StackLayout>("stakPD7");
            lblPD7 = this.FindByName<global::Xamarin.Forms.Label>("lblPD7");
            stakPD8 = this.FindByName<global::Xamarin.Forms.StackLayout>("stakPD8");
            lblPD8 = this.FindByName<global::Xamarin.Forms.Label>("lblPD8");
            stakPD9 = this.FindByName<global::Xamarin.Forms.StackLayout>("stakPD9");
            lblPD9 = this.FindByName<global::Xamarin.Forms.Label>("lblPD9");
            // Sookshma cells, filled only by findSooksham and PlotSooksham.
            stakSD1 = this.FindByName<global::Xamarin.Forms.StackLayout>("stakSD1");
            lblSD1 = this.FindByName<global::Xamarin.Forms.Label>("lblSD1");
            stakSD2 = this.FindByName<global::Xamarin.Forms.StackLayout>("stakSD2");
            lblSD2 = this.FindByName<global::Xamarin.Forms.Label>("lblSD2");
            stakSD3 = this.FindByName<global::Xamarin.Forms.StackLayout>("stakSD3");
            lblSD3 = this.FindByName<global::Xamarin.Forms.Label>("lblSD3");
            stakSD4 = this.FindByName<global::Xamarin.Forms.StackLayout>("stakSD4");
            lblSD4 = this.FindByName<global::Xamarin.Forms.Label>("lblSD4");
            stakSD5 = this.FindByName<global::Xamarin.Forms.StackLayout>("stakSD5");
            lblSD5 = this.FindByName<global::Xamarin.Forms.Label>("lblSD5");
            stakSD6 = this.FindByName<global::Xamarin.Forms.StackLayout>("stakSD6");
            lblSD6 = this.FindByName<global::Xamarin.Forms.Label>("lblSD6");
            stakSD7 = this.FindByName<global::Xamarin.Forms.StackLayout>("stakSD7");
            lblSD7 = this.FindByName<global::Xamarin.Forms.Label>("lblSD7");
            stakSD8 = this.FindByName<global::Xamarin.Forms.StackLayout>("stakSD8");
            lblSD8 = this.FindByName<global::Xamarin.Forms.Label>("lblSD8");
            stakSD9 = this.FindByName<global::Xamarin.Forms.StackLayout>("stakSD9");
            lblSD9 = this.FindByName<global::Xamarin.Forms.Label>("lblSD9");
            // Each row's End text is also written as the next row's Start, or "-" when the period
            // starts with the first maha dasha, whose start is not stored.
            lblStart1 = this.FindByName<global::Xamarin.Forms.Label>("lblStart1");
            lblEnd1 = this.FindByName<global::Xamarin.Forms.Label>("lblEnd1");
            lblStart2 = this.FindByName<global::Xamarin.Forms.Label>("lblStart2");
            lblEnd2 = this.FindByName<global::Xamarin.Forms.Label>("lblEnd2");
            lblStart3 = this.FindByName<global::Xamarin.Forms.Label>("lblStart3");
            lblEnd3 = this.FindByName<global::Xamarin.Forms.Label>("lblEnd3");
            lblStart4 = this.FindByName<global::Xamarin.Forms.Label>("lblStart4");
            lblEnd4 = this.FindByName<global::Xamarin.Forms.Label>("lblEnd4");
            lblStart5 = this.FindByName<global::Xamarin.Forms.Label>("lblStart5");
            lblEnd5 = this.FindByName<global::Xamarin.Forms.Label>("lblEnd5");
            lblStart6 = this.FindByName<global::Xamarin.Forms.Label>("lblStart6");
            lblEnd6 = this.FindByName<global::Xamarin.Forms.Label>("lblEnd6");
            lblStart7 = this.FindByName<global::Xamarin.Forms.Label>("lblStart7");
            lblEnd7 = this.FindByName<global::Xamarin.Forms.Label>("lblEnd7");
            lblStart8 = this.FindByName<global::Xamarin.Forms.Label>("lblStart8");
            lblEnd8 = this.FindByName<global::Xamarin.Forms.Label>("lblEnd8");
            lblStart9 = this.FindByName<global::Xamarin.Forms.Label>("lblStart9");
            lblEnd9 = this.FindByName<global::Xamarin.Forms.Label>("lblEnd9");
        }
    }
    /// <summary>
    /// One search result. Plname holds the lord names of a period joined by "-", two to four names,
    /// one per level. StartDt is the period's start as dd-MM-yyyy or "-", and endDt is its end. The
    /// Comb methods fill it, and Popup_SearchTappedDasha counts the names in Plname to pick the
    /// level to show. Results are copied through JSON into the popup's collection, so only these
    /// public properties survive the copy.
    /// </summary>
    public class dashaFound {
        public string Plname { get; set; }
        public string StartDt { get; set; }
        public string endDt { get; set; }
    }
}
