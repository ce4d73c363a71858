/*
 * Shows match-making results between one fixed person and a second person chosen from a list,
 * spread over four child pages of a carousel. One picker chooses the second person and another
 * chooses which child page to show, and that second picker is kept in step with swipes. Choosing a
 * person merges both people's birth data into one record, serializes it, posts it to a match
 * service on a background thread, and stores the request and the reply in
 * Application.Current.Properties. On success the visible child page is told to redraw; on failure
 * the stored reply is removed and an alert is shown.
 */
using birthData.Gen_Classes;
using birthData.Interfaces;
using birthData.Models;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace birthData.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MatchMakingcarousel : CarouselPage
    {
        /// <summary>
        /// First person of every match, set once in the constructor; getbdMM copies its fields into
        /// the M-prefixed fields.
        /// </summary>
        public birthdata bd1;
        clsLanguage lang = new clsLanguage();
        ActivityIndicator activity = new ActivityIndicator();
        /// <summary>
        /// The constructor replaces this with the caller's list itself, so later changes to that
        /// list show up in pkrBd.
        /// </summary>
        public List<birthdata> secondPerson = new List<birthdata>();
        public MatchMakingcarousel(List<birthdata> birthDataValls, birthdata bd)
        {
            bd1 = bd;
            secondPerson = birthDataValls;
            InitializeComponent();
            pkrBd.ItemsSource = secondPerson;
            pkrBd.SelectedIndex = 0;
            // These four entries must stay in the same order as the carousel's Children, because
            // Picker_SelectedIndexChanged uses the picker index directly as a Children index.
            pkrPage.Items.Add(clsLanguage.getLanguageString("Lagna Chart and Planet Position"));
            pkrPage.Items.Add(clsLanguage.getLanguageString("Birth Details"));
            pkrPage.Items.Add(clsLanguage.getLanguageString("Manglik Result"));
            pkrPage.Items.Add(clsLanguage.getLanguageString("Compatibility Result"));
            clsGen.CurrentPage = "MatchMakingcarousel";
        }
        private void imgHome_Tapped(object sender, EventArgs e)
        {
            Application.Current.MainPage = new NavigationPage(new HomePage());
        }
        protected override async void OnAppearing()
        {
            // Each time the page appears, the view goes back to the first child page.
            pkrPage.SelectedIndex = 0;
        }
        private void Picker_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.CurrentPage = Children[pkrPage.SelectedIndex];
        }
        private void carosulepage_CurrentPageChanged(object sender, EventArgs e)
        {
            // Reads the page the user swiped to and moves pkrPage to it; the picker's own handler
            // then sets the same page again.
            int selectedIndex = carosulepageManglik.Children.IndexOf(carosulepageManglik.CurrentPage);
            pkrPage.SelectedIndex = selectedIndex;
        }

        private async void pkrBd_SelectedIndexChanged(object sender, EventArgs e)
        {
            var params1 = pkrBd.SelectedItem as birthdata;
            // Starts as success ("1", no message); a "0" in the first slot marks failure and the
            // second slot holds the message.
            string[] status = { "1", "" };
            try
            {
                DependencyService.Get<IActivityIndicator>().ShowLoadingPage("Loading...");
                // The merged record is built on the UI thread, before the background task starts.
                clsBirthdataMM bdMM = getbdMM(bd1, params1);
                // Serializing and posting run off the UI thread; status is reassigned inside the
                // lambda and read again after the await.
                await Task.Run(() =>
                {
                    string json = JsonConvert.SerializeObject(bdMM);
                    // The request JSON is stored alongside the reply under its own key.
                    Application.Current.Properties["bdMM"] = json;
                    string result = clsApi.PostApijson("match/getMatchpg", json, "http://matchservice.example/");
                    Application.Current.Properties["MatchMakinResult"] = result;
                    status = clsApi.chkErrstatus(result);
                });
            }
            catch (Exception ex)
            {
                // Any exception from building or posting becomes a failure, and its message is
                // shown in the alert.
                status = new[] { "0", ex.Message };
            }
            finally
            {
                // a failed call (no reply, an error reply or an error here) leaves no result for the pages to draw, and says so
                if (status[0] == "0")
                {
                    Application.Current.Properties.Remove("MatchMakinResult");
                    await DisplayAlert(clsGen.appname, "Match result not loaded\n" + status[1], "Ok");
                }
                else if (CurrentPage is Matchmakingres1)
                {
                    ((Matchmakingres1)CurrentPage).setData();
                }
                else if (CurrentPage is MMBirthdetails)
                {
                    ((MMBirthdetails)CurrentPage).setData();
                }
                else if (CurrentPage is ManglikRes)
                {
                    ((ManglikRes)CurrentPage).setData();
                }
                else if (CurrentPage is matchCompatible)
                {
                    ((matchCompatible)CurrentPage).setData();
                }
                // Runs on both paths, after the alert is dismissed or the page has redrawn.
                DependencyService.Get<IActivityIndicator>().HideLoadingPage();

            }
        }
        /// <summary>
        /// Both people go into one record: bdfirst fills the M-prefixed fields and bdSecond fills
        /// the F-prefixed ones.
        /// </summary>
        private clsBirthdataMM getbdMM(birthdata bdfirst, birthdata bdSecond)
        {
            // transitTime is the current local time cut to whole seconds: 10:15:42.678 becomes
            // 10:15:42, with Kind Unspecified.
            DateTime localDate = DateTime.Now;
            return new clsBirthdataMM
            {
                MName = bdfirst.Name,
                MDate = bdfirst.Date,
                MMonth = bdfirst.Month,
                MYear = bdfirst.Year,
                MHour = bdfirst.Hour,
                MMinutes = bdfirst.Minutes,
                MSeconds = bdfirst.Seconds,
                MTimeZone = bdfirst.TimeZone,
                MLattitude = bdfirst.Lattitude,
                MLongitude = bdfirst.Longitude,
                MPlace = bdfirst.Place,
                MWarTimeHour = bdfirst.WarTimeHour,
                MWarTimeMin = bdfirst.WarTimeMin,
                MWartimeSign = bdfirst.WartimeSign,
                Mayanmasa = bdfirst.ayanmasa,
                Mtruerahuketu = bdfirst.truerahuketu,
                FName = bdSecond.Name,
                FDate = bdSecond.Date,
                FMonth = bdSecond.Month,
                FYear = bdSecond.Year,
                FHour = bdSecond.Hour,
                FMinutes = bdSecond.Minutes,
                FSeconds = bdSecond.Seconds,
                FTimeZone = bdSecond.TimeZone,
                FLattitude = bdSecond.Lattitude,
                FLongitude = bdSecond.Longitude,
                FPlace = bdSecond.Place,
                FWarTimeHour = bdSecond.WarTimeHour,
                FWarTimeMin = bdSecond.WarTimeMin,
                FWartimeSign = bdSecond.WartimeSign,
                Fayanmasa = bdSecond.ayanmasa,
                Ftruerahuketu = bdSecond.truerahuketu,
                transitTime = new DateTime(localDate.Year, localDate.Month, localDate.Day, localDate.Hour, localDate.Minute, localDate.Second)
            };
        }
    }
}
