/*
 * A tabbed numerology result page that reads a bdshort from Application.Current.Properties, lets
 * the user edit it in a popup, and reloads the tab pages afterwards. It can also read the current
 * tab's text aloud with Xamarin.Essentials text-to-speech. Playback, tab changes, the stop button
 * and the page disappearing all share one CancellationTokenSource in cts. lastplayedindex records
 * the sentence that the next play press resumes from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using birthData.Gen_Classes;
using birthData.Models;
using birthData.Popups;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace birthData.Pages.Numerology
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NumerologyTabPage : TabbedPage
    {
        /// <summary>
        /// Parsed from the selected child page's ClassId. reloadCurrentPage maps 0 to pg1 and 3
        /// through 9 to pg4 through pg10, and ignores any other value.
        /// </summary>
        int currentpageindex;
        bdshort numero;
        private ActivityIndicator activity = new ActivityIndicator();
        /// <summary>
        /// Position in the sentence list built by playText_Clicked. A tab change or stop resets it
        /// to 0, so the next play starts at the first sentence.
        /// </summary>
        int lastplayedindex = 0;
        /// <summary>
        /// Null while nothing is playing. A cancelled source makes the speech loop return at its
        /// next check.
        /// </summary>
        CancellationTokenSource cts;
        
        public NumerologyTabPage()
        {
            InitializeComponent();

            lblheading.Text = clsLanguage.getLanguageString("Numerology")+" " + clsLanguage.getLanguageString("Result");
            CurrentPageChanged += CurrentPageHasChanged;

            // The cast throws if the key is missing or holds another type, so a bdshort must be
            // stored under "NumerologyInput" before this page is created.
            numero = (bdshort)Application.Current.Properties["NumerologyInput"];

            clsGen.CurrentPage = "NumerologyTabPage";
        }

        private void CurrentPageHasChanged(object sender, EventArgs e)
        {
            var page = (TabbedPage)sender;


            // ClassId must hold an integer string, or Convert throws.
            currentpageindex = Convert.ToInt32(page.CurrentPage.ClassId.ToString());
            lastplayedindex = 0;
            // Stops speech belonging to the tab just left. The play button itself is refreshed by
            // visiblePlayButton.
            if (cts != null)
            {
                cts.Cancel();

            }

            visiblePlayButton();
        }

        private void imgHome_Tapped(object sender, EventArgs e)
        {
           
                Navigation.PopToRootAsync();
        }

        private async void btnEditBirthData_Clicked(object sender, EventArgs e)
        {
            bdShortInput popup = new bdShortInput();
            popup.dd = numero.Date;
            popup.mm = numero.Month;
            popup.yy = numero.Year;
            popup.name = numero.Name;
            popup.gender = numero.gender;
            await PopupNavigation.Instance.PushAsync(popup);
           // Only a "save" result copies the popup's fields back into numero. Any other result
           // leaves the current data unchanged.
           var result= await popup.PopupClosedTask;
            if (result == "save")
            {
                numero.Date = popup.dd;
                numero.Month = popup.mm;
                numero.Year = popup.yy;
                numero.Name = popup.name;
                numero.gender = popup.gender;
                Application.Current.Properties["NumerologyInput"] = numero;
                reloadCurrentPage();

            }
        }

        private void reloadCurrentPage()
        {
         

            // Drops the cached Prediction and DailyPrediction entries before
            // clsNumerology.getnumPRedictionres runs and the tabs call appearPage again.
            Application.Current.Properties.Remove("Prediction");
            Application.Current.Properties.Remove("DailyPrediction");
            clsNumerology.getnumPRedictionres();
            // the tabs shown before loaded once, for the old person: they load again too
            pg1.appearPage(); pg4.appearPage(); pg5.appearPage(); pg6.appearPage(); pg7.appearPage(); pg8.appearPage(); pg9.appearPage(); pg10.appearPage();
            // After all tabs are reloaded, the visible tab gets a second appearPage call chosen by
            // currentpageindex.
            if (currentpageindex == 0)
            {
                pg1.appearPage();
            }
            else
            {
                if (currentpageindex == 3)
                {
                    pg4.appearPage();
                }
                else if (currentpageindex == 4)
                {

                    pg5.appearPage();

                }
                else if (currentpageindex == 5)
                {
                   
                    pg6.appearPage();

                }
                else if (currentpageindex == 6)
                {
             
                    pg7.appearPage();

                }
                else if (currentpageindex == 7)
                {
                    

                    pg8.appearPage();

                }
                else if (currentpageindex == 8)
                {
                 
                    pg9.appearPage();

                }
                else if (currentpageindex == 9)
                {

                    pg10.appearPage();



                }
            }
        }


        /// <summary>
        /// Centres the activity indicator, sets it running, then waits 200 ms before the method
        /// returns.
        /// </summary>
        public async void startindicator()
        {
            activity.HorizontalOptions = LayoutOptions.Center;
            activity.VerticalOptions = LayoutOptions.Center;
            activity.IsRunning = true;
            await Task.Delay(200);

        }

        private async void playText_Clicked(object sender, EventArgs e)
        {

            // A new source is made only when none exists or the old one is cancelled. This lets a
            // pause press reach and cancel the source a running loop uses.
            if (cts == null || cts.IsCancellationRequested)
            {
                cts = new CancellationTokenSource();

            }
            // The image source decides the mode. A source containing "play" starts or resumes
            // playback. Any other source means pause: the image switches back to play and the
            // token is cancelled, so the loop below returns at its first check.
            if (playText.Source.ToString().Contains("play"))
            {
                playText.Source = "pause.png";
            }
            else
            {
                playText.Source = "play.png";
                cts.Cancel();
            }

            try
            {
                stopText.IsVisible = true;
                List<string> Playtext = new List<string>();
                string[] text = null;
                int index = (int)clsAppSettings.DefaultLanguage;
                // Each speakable tab type selects its pg field's text. On any other page, text
                // stays null, and the foreach throws into the catch, which restores the play
                // image.
                if (this.CurrentPage is Character)
                {
                    text = pg4.text;
                }
                else if (this.CurrentPage is pgHealth)
                {
                    text = pg5.text;
                }
                else if (this.CurrentPage is pgvocation)
                {
                    text = pg6.text;
                }
                else if (this.CurrentPage is pgmarragenadfriends)
                {
                    text = pg7.text;
                }
                else if (this.CurrentPage is pgmarriedlife)
                {
                    text = pg8.text;
                }
                else if (this.CurrentPage is pgfortunatedays)
                {
                    text = pg9.text;
                }
                else if (this.CurrentPage is pgGoodqualities)
                {
                    text = pg10.text;
                }
                foreach (var para in text)
                {
                    if (!string.IsNullOrEmpty(para))
                    {

                        // Splitting on '.' makes each sentence one utterance, so pausing works per
                        // sentence. For example, "A. B." yields "A", " B" and "".
                        Playtext.AddRange(para.Split('.'));
                    }
                }

                var locales = await TextToSpeech.GetLocalesAsync();

                // Grab the first matching locale
                var locale = locales.FirstOrDefault(x => x.Country == clsGen.countryCode[index] && x.Language == clsGen.languageCode[index]);

                var options = new SpeechOptions()
                {
                    Locale = locale
                };


                if (Playtext != null && Playtext.Count > 0)
                {
                    // A finished run left the index at Count, so the next press starts over from
                    // sentence 0.
                    if (lastplayedindex == Playtext.Count)
                    {
                        lastplayedindex = 0;
                    }
                    for (int i = lastplayedindex; i < Playtext.Count; i++)
                    {
                        if (cts?.IsCancellationRequested ?? true)
                        {
                            return;
                        }
                        await TextToSpeech.SpeakAsync(Playtext[i], options, cancelToken: cts.Token);
                            // If the token was cancelled during sentence i, the index stays at i,
                            // so the next play repeats that sentence. For example, pausing during
                            // sentence 3 resumes at 3; finishing sentence 3 moves the index to 4.
                            lastplayedindex = (cts?.IsCancellationRequested ?? true) ? i : i + 1;
                    }
                    playText.Source = "play.png";
                }

            }
            catch (Exception ex)
            {
                // Unable to start text to speech.
                playText.Source = "play.png";
            }
            // Reached after a full run or an exception, but not after the early return. The next
            // press then creates a fresh source.
            cts = null;

        }

        private void stopText_Clicked(object sender, EventArgs e)
        {
            stopSpeech();

        }



        /// <summary>
        /// Resets the position and the buttons before any cancel. If cts is null or already
        /// cancelled, it returns and leaves cts untouched.
        /// </summary>
        void stopSpeech()
        {
            lastplayedindex = 0;
            playText.IsVisible = true;

            playText.Source = "play.png";

            stopText.IsVisible = false;

            if (cts?.IsCancellationRequested ?? true)
            {
                return;
            }

            cts.Cancel();
            cts = null;

        }

        void visiblePlayButton()
        {
            // The numres tab has no speech text, so both buttons are hidden there.
            if (this.CurrentPage is numres)
            {
                playText.IsVisible = false;
                stopText.IsVisible = false;

            }
            else
            {
                playText.IsVisible = true;
            }
           
        }
      

        private void TabbedPage_Disappearing(object sender, EventArgs e)
        {
            // Cancels running speech when the page goes away. lastplayedindex is not reset here.
            if(cts != null)
            {
                cts.Cancel();
            }
        }
    }
}
