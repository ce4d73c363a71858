/*
 * Page that shows a viewYogniDasha inside the scrlvwr scroll view. The first OnAppearing builds
 * the view through setData. setData shows the loading page, swaps in a new view, hides the loading
 * page and sets blnAppear. Quickshow_ChangeData rebuilds the view on demand.
 */
using System;
using System.Threading.Tasks;
using birthData.ContentViews;
using birthData.Gen_Classes;
using birthData.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace birthData.Pages.DashaPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgYoginiDasha : ContentPage
    {
        bool blnAppear = false;
       
        public pgYoginiDasha()
        {
            InitializeComponent();
            clsGen.CurrentPage = "pgYoginiDasha";
        }

        protected async override void OnAppearing()
        {
            // Later appearances, such as returning from another page, keep the existing view.
            if (!blnAppear)
            {
                setData();
            }
        }
        void setData()
        {
            startindicator();
            viewYogniDasha yvw = new ContentViews.viewYogniDasha() { Margin = 10 };
            scrlvwr.Content = yvw;
            stopindicator();
            blnAppear = true;         
        }

        private void Quickshow_ChangeData(object sender, EventArgs e)
        {
            setData();
        }

        /// <summary>
        /// async void and not awaited, so ShowLoadingPage runs before setData continues but the
        /// delay holds nothing up.
        /// </summary>
        async void startindicator()
        {
           
            DependencyService.Get<IActivityIndicator>().ShowLoadingPage("Loading...");

            await Task.Delay(20);
        }
        void stopindicator()
        {
            DependencyService.Get<IActivityIndicator>().HideLoadingPage();
        }
    }
}
