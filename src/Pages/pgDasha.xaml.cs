/*
 * Hosts a page that builds a DashaView inside a scroll viewer the first time it appears, with a
 * busy indicator shown during construction. The view is rebuilt whenever the quick-show control
 * reports changed data. A small holder for a day's rashi, date and month sits alongside it.
 */
using System;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace birthData.Pages
{
    public class clsDailyPanchang
    {
        public int rashi { get; set; } // rashi of panchang day
        public DateTime dt { get; set; } // panchang date time
        public int monthno { get; set; } // monthno of calender selection
        
    }
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgDasha : ContentPage
    {
        /// <summary>
        /// Set after the first build, so later appearances reuse the existing view instead of
        /// rebuilding it.
        /// </summary>
        public bool appear;
        public pgDasha()
        {
            InitializeComponent();
            Gen_Classes.clsGen.CurrentPage = "pgDasha";
        }

        protected async override void OnAppearing()
        {
            if (!appear)
            {
                
                await startindicator();
                // Yields after the indicator delay so the indicator can show before the view is
                // built.
                await Task.Yield();
                setData();
                
                stopindicator();
                appear = true;
            }
        }
        public void setData()
        {
            scrlvwr.Content = null;

            scrlvwr.Content = new ContentViews.DashaView() { Margin = new Thickness(10) };
        }
        async Task startindicator()
        {
            activity.IsRunning = true;
            activity.IsEnabled = true;
            activity.IsVisible = true;
            await Task.Delay(200);
        }
        void stopindicator()
        {
            activity.IsEnabled = false;
            activity.IsVisible = false;
            activity.IsRunning = false;
        }

        private void Quickshow_ChangeData(object sender, EventArgs e)
        {
            setData();
        }
    }
}
