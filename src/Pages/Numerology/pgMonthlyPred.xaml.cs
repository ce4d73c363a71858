/*
 * Shows this month's prediction, taken from the second entry of a JSON string array stored in
 * application properties, with one sentence per line; loading repeats on each appearance until it
 * succeeds while connected.
 */
using System;
using System.Linq;
using birthData.Gen_Classes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace birthData.Pages.Numerology

{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pgMonthlyPred : ContentPage
    {
        /// <summary>
        /// Set only after a successful load, so an offline or failed appearance retries next time.
        /// </summary>
        private bool appear = false;
        public pgMonthlyPred()
        {
            InitializeComponent();
        }
        protected override void OnAppearing()
        {
            if (!appear)
            {
                if (!clsGen.NetConnected) { DisplayAlert(clsGen.appname, "Internet Required to Continue", "Ok"); }
                else
                {
                    appearPage();
                }
            }
        }
        public string[] text => new string[] { lblthisMonth.Text, lblthiosmonthres.Text };
        public void appearPage()
        {
            DateTime dt = DateTime.Now;
            string dataof = "";
            try
            {
                // A missing key leaves dataof empty, so the next block fails and shows the alert.
                dataof = Xamarin.Forms.Application.Current.Properties["DailyPrediction"].ToString();
            }
            catch (Exception ex) { }
            try
            {
                // For example "A. B." splits into "A", " B" and "", so a trailing period yields an
                // empty last line.
                var res = Newtonsoft.Json.JsonConvert.DeserializeObject<string[]>(dataof)[1].Split('.');
                // Month runs 1 to 12, so subtracting one indexes monthname from zero.
                lblthisMonth.Text = clsLanguage.getLanguageString("This Month ")+ clsGen.monthname[dt.Month-1] + clsLanguage.getLanguageString(" for You");
                lblthiosmonthres.Text = string.Join("\n", res);
                appear = true;
            }
            catch (Exception ex)
            {
                DisplayAlert(clsGen.appname, "Unable to load the prediction", "Ok");
            }
        }
    }
}
