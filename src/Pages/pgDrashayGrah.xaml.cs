/*
 * Shows a viewDrishayGrah built from clsAstroCalc.lagnachart, creating it on first appearance and
 * recreating it when the quick-show control changes data.
 */
using System;
using birthData.AstroClasses;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class pgDrashayGrah : ContentPage
	{
        public bool appear;
		public pgDrashayGrah ()
		{
			InitializeComponent();
        }
        protected override void OnAppearing()
        {
            if (!appear)
            {
                setData();
                appear = true;
            }
        }

        public void setData()
        {
            // Clearing first keeps a single chart view in the grid on each rebuild.
            gridPos.Children.Clear();
            gridPos.Children.Add(new ContentViews.viewDrishayGrah(clsAstroCalc.lagnachart));
        }

        private void Quickshow_ChangeData(object sender, EventArgs e)
        {
            setData();
        }
    }
}
