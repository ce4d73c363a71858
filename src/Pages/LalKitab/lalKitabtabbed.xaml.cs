/*
 * Hosts the Lal Kitab tabs, titles them from planet names, and reads the active tab's prediction
 * text aloud with Xamarin.Essentials text-to-speech. A tab change records the tab index from the
 * page's ClassId, resets the reading position, cancels any speech and shows or hides the play and
 * stop buttons. The play and stop buttons share one CancellationTokenSource and a resume index.
 * The edit button pushes a birth-data popup and sets blnOpen when that popup closes with "Ok".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Services;
using birthData.Popups;
using birthData.AstroClasses;
using System.Threading;
using Xamarin.Essentials;

namespace birthData.Pages.LalKitab
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class lalKitabtabbed : TabbedPage
    {
        PopupBD popupBd;
        bool appear;
        bool blnOpen;
        /// <summary>
        /// Tab index parsed from ClassId. It picks the page that reloadCurrentPage refreshes (0 to
        /// 3) and is handed to the popup as horoscopeIndex.
        /// </summary>
        public int selectedpage;
        /// <summary>
        /// Position in the sentence list where the next playback starts.
        /// </summary>
        int lastplayedindex;
        /// <summary>
        /// Shared by play, stop and tab change. A null or cancelled source means nothing is
        /// playing.
        /// </summary>
        private CancellationTokenSource cts;

        public lalKitabtabbed()
        {
            // Indices 1 to 9 fill three tab titles, three names each. For example, pg2 is titled
            // with names 1, 2 and 3 joined by hyphens.
            string[] objPlanetNames = clsAstroCalc.getPlanetNamesFull();
            InitializeComponent();
            lblheading.Text = birthData.Gen_Classes.clsLanguage.getLanguageString("Lal Kitab");
            pg1.Title = lblheading.Text + " " + birthData.Gen_Classes.clsLanguage.getLanguageString("Kundli");
            pg2.Title = objPlanetNames[1] + "-" + objPlanetNames[2] + "-" + objPlanetNames[3];
            pg2_1.Title = objPlanetNames[4] + "-" + objPlanetNames[5] + "-" + objPlanetNames[6];
            pg2_2.Title = objPlanetNames[7] + "-" + objPlanetNames[8] + "-" + objPlanetNames[9];
            Gen_Classes.clsGen.CurrentPage = "lalKitabtabbed";
        }

        void CurrentPageHasChanged(object sender, EventArgs e)
        {

            var page = (TabbedPage)sender;
            
            // Each child page's ClassId must hold a number. Any other value makes Convert.ToInt32
            // throw.
            selectedpage = Convert.ToInt32(page.CurrentPage.ClassId.ToString());
            lastplayedindex = 0;

            if (cts != null)
            {
                // The playback loop sees this at its next check, and SpeakAsync gets the same
                // token.
                cts.Cancel();
            }
            visiblePlayButton();
        }

        void imgHome_Tapped(object sender, System.EventArgs e)
        {
            Navigation.PopToRootAsync();

        }

        private async void btnEditBirthData_Clicked(object sender, EventArgs e) // for Edit Birth Datails
        {
            // Reset here and set true only when the popup closes with "Ok".
            blnOpen = false;
            // Pop it
            if (popupBd == null || !Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Any(x => x == popupBd))
            {
                // A new popup is built only when the old one is not on the popup stack, so the
                // same popup is never pushed twice.
                popupBd = new PopupBD(5);
                // This call is not awaited. horoscopeIndex below is assigned while the popup is
                // being pushed.
                chkPopResult();
            }

            popupBd.horoscopeIndex = selectedpage;
        }

        public void setPage()
        {
            pg1.appear = false;
            pg2.appear = false;

            if (this.CurrentPage is birthData.Pages.LalKitab.Lalkitab)
            { pg1.appearPage(); }

            else if (this.CurrentPage is birthData.Pages.LalKitab.pgLalkitabPred)
            { pg2.appearPage(); }
        }

        private async void chkPopResult()
        {
            await PopupNavigation.Instance.PushAsync(popupBd);
            // Wait result
            await popupBd.PopupClosedTask;

            // Result is read only after the awaited task has completed, so it does not block.
            if (popupBd.PopupClosedTask.Result == "Ok")
            {
                blnOpen = true;
            }
        }

        private void reloadCurrentPage()
        {

            // Drops these cached entries from the application properties before the selected tab's
            // appearPage runs.
            Application.Current.Properties.Remove("Prediction");
            Application.Current.Properties.Remove("DailyPrediction");

            // Values outside 0 to 3 reload nothing.
            if (selectedpage == 0)
                pg1.appearPage();
            else if (selectedpage == 1)
                pg2.appearPage();
            else if (selectedpage == 2)
                pg2_1.appearPage();
            else if (selectedpage == 3)
                pg2_2.appearPage();
        }

        private async void playText_Clicked(object sender, EventArgs e)
        {

            // A fresh source is made only when none exists or the last one was cancelled.
            if (cts == null || cts.IsCancellationRequested)
            {
                cts = new CancellationTokenSource();
            }
            // An icon name containing "play" means idle. Pressing again swaps the icon back and
            // cancels, and the loop below then exits.
            if (playText.Source.ToString().Contains("play"))
                playText.Source = "pause.png";
            else
            {
                playText.Source = "play.png";
                cts.Cancel();
            }

            try
            {
                stopText.IsVisible = true;
                var Playtext = new List<string>();

                string[] text = null;
                int lang = (int)Models.clsAppSettings.DefaultLanguage;

                if (CurrentPage is birthData.Pages.LalKitab.pgLalkitabPred)
                {
                    text = pg2.text;

                }
                else if (CurrentPage is birthData.Pages.LalKitab.pgGrahphal2)
                {
                    text = pg2_1.text;

                }
                else if (CurrentPage is birthData.Pages.LalKitab.pgGrahphal3)
                {
                    text = pg2_2.text;

                }


                // Each block is split on '.', so "A. B." gives "A", " B" and "", all queued for
                // speech.
                foreach (var item in text)
                {
                    if (!string.IsNullOrEmpty(item))
                        Playtext.AddRange(item.Split('.'));
                }
                var locales = await TextToSpeech.GetLocalesAsync();
                if (Playtext == null || Playtext.Count <= 0)
                    return;

                // Matches the device locale to the country and language codes at the
                // default-language index. This gives null when none matches.
                var locale = locales.FirstOrDefault(x => x.Country == Gen_Classes.clsGen.countryCode[lang] && x.Language == Gen_Classes.clsGen.languageCode[lang]);



                var options = new SpeechOptions
                {
                    Locale = locale
                };

                if (text == null)
                    return;

                // After a sentence finishes, its index is stored. A cancelled run therefore
                // resumes by speaking that last finished sentence again.
                for (int i = lastplayedindex; i < Playtext.Count; i++)
                {
                    if (cts?.IsCancellationRequested ?? true)
                    {
                        return;
                    }

                    await TextToSpeech.SpeakAsync(Playtext[i], options, cancelToken: cts.Token);
                    lastplayedindex = i;
                }
                // A full run resets the position and icon for the next play.
                lastplayedindex = 0;
                playText.Source = "play.png";
            }
            catch (Exception)
            {
                playText.Source = "play.png";
            }
            cts = null;
        }

        private void stopText_Clicked(object sender, EventArgs e)
        {
            stopSpeech();

        }

        private void stopSpeech()
        {
            lastplayedindex = 0;
            playText.IsVisible = true;
            playText.Source = "play.png";
            // With no source or one already cancelled there is nothing to stop, and cts is left as
            // it is.
            if (cts?.IsCancellationRequested ?? true)
            {

                return;
            }
            cts.Cancel();
            cts = null;
        }

        private void visiblePlayButton()
        {
            // The reader buttons appear only on these four tab types.
            if (CurrentPage is pgLalkitabPred || CurrentPage is pgGrahphal2
                || CurrentPage is pgGrahphal3 || CurrentPage is lalkitabCombinationGrahphal)
            {
                playText.IsVisible = true;
                stopText.IsVisible = true;
            }
            else
            {
                playText.IsVisible = false;
                stopText.IsVisible = false;
            }
        }
    }
}
