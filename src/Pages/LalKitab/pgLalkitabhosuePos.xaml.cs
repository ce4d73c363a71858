/*
 * Shows the house-position chart: the constructor sets a localized title in the heading colour,
 * and on first appearance appearPage replaces the chart view in stkmain with a new
 * pphouseLalkitab.
 */
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages.LalKitab
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgLalkitabhosuePos : ContentPage
    {
        /// <summary>
        /// Becomes true after the first OnAppearing, so the chart is not rebuilt when the page is
        /// shown again.
        /// </summary>
        public bool appear = false;
        public pgLalkitabhosuePos()
        {
            InitializeComponent();
            lblName.Text = Gen_Classes.clsLanguage.getLanguageString("Lal Kitab") +" "+ Gen_Classes.clsLanguage.getLanguageString("House Positions");
            lblName.TextColor = Gen_Classes.clsGen.headingColor;
            var chart = AstroClasses.clsAstroCalc.lagnachart;
            Gen_Classes.clsGen.CurrentPage = "pgLalkitabhosuePos";
            
        }
        protected override void OnAppearing()
        {
            if (!appear)
            {
                appearPage();
                appear = true;
            }
        }
        public void appearPage()
        {
            // Only the first ContentView child is removed, so an earlier chart is replaced rather
            // than stacked, and other children stay.
            var lastC = stkmain.Children.OfType<ContentView>().FirstOrDefault();
            if (lastC != null)
            {
                stkmain.Children.Remove(lastC);
            }

            stkmain.Children.Add(new ContentViews.LalKitab.pphouseLalkitab());
        }
    }
}
