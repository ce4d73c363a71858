/*
 * Reads the current prediction tab's text aloud through Xamarin.Essentials text-to-speech, with
 * play/pause and stop buttons on a tabbed page. The play, stop and tab-change handlers share one
 * CancellationTokenSource. Play creates it when it is absent or already cancelled. Pause, stop and
 * a tab switch cancel it, which ends the awaited speech loop. The constructor builds the heading
 * from localized words.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using birthData.Models;
using Xamarin.Essentials;
using birthData.Gen_Classes;
namespace birthData.Pages.Predictions
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class tabPrediction : TabbedPage
    {
        public int selectedpage = 0; 
        int lastplayedindex = 0;

        CancellationTokenSource cts;
        public tabPrediction()
        {
            InitializeComponent();
            lblheading.Text = clsLanguage.getLanguageString("Daily") + ", " + clsLanguage.getLanguageString("Monthly") + " " + clsLanguage.getLanguageString("&") + " " + clsLanguage.getLanguageString("Yearly") + " " + clsLanguage.getLanguageString("Prediction");
            clsGen.CurrentPage = "tabPrediction";
        }

        private async  void btnEditBirthData_Clicked(object sender, EventArgs e)
        {

        }

        void CurrentPageHasChanged(object sender, EventArgs e)
        {
            TabbedPage tb = (TabbedPage)sender;
            // The selected tab's ClassId must be a numeric string, because Convert.ToInt32 throws
            // on any other text.
            selectedpage = Convert.ToInt32((((TabbedPage)sender).CurrentPage).ClassId.ToString());
            lastplayedindex = 0;
            // Cancelling on a tab switch stops speech from carrying on with the previous tab's
            // text.
            if (cts != null)
            {
                cts.Cancel();
            }
        }
        private async void playText_Clicked(object sender, EventArgs e)
        {
            // A source is kept only while it is uncancelled, so a tap during playback reuses the
            // running token.
            if (cts == null || cts.IsCancellationRequested)
            {
                cts = new CancellationTokenSource();
            }
            // The image name doubles as the state: a "play" source means idle, so the tap starts
            // speech, and any other source means a pause. The pause cancels the token, so the loop
            // below returns at its first check.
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
                string[] text=null;
                // The DefaultLanguage enum value indexes the parallel countryCode and languageCode
                // arrays, so both must stay in the same order as the enum.
                int index = (int)clsAppSettings.DefaultLanguage;
                if (((TabbedPage)this).CurrentPage is Pages.Numerology.pgDailyPred)
                {
                    text = pg2.text;

                }
                else if (((TabbedPage)this).CurrentPage is Pages.Numerology.pgMonthlyPred)
                {
                    text = pg4.text;

                }
                else if (((TabbedPage)this).CurrentPage is Pages.Numerology.pgYearlyPred)
                {
                    text = pg3.text;
                }

                foreach (var t in text)
                {
                    if (!string.IsNullOrEmpty(t))
                    {
                        if (t.Contains("."))
                        {
                            Playtext.AddRange(t.Split('.'));

                        }
                        else
                        {
                            Playtext.Add(t);
                        }
                    }
                }
                var locales = await TextToSpeech.GetLocalesAsync();
                if(Playtext == null || Playtext.Count==0) { return; }
                // Both country and language must match; with no match, locale is null and the
                // options carry no locale.
                var locale = locales.FirstOrDefault(x => x.Country == clsGen.countryCode[index] && x.Language == clsGen.languageCode[index]);
                var options = new SpeechOptions()
                {
                    Locale = locale
                };
                if(text == null) { return; }
                // Each entry of text is spoken whole and awaited before the next, and cancellation
                // is checked before each entry.
                for(int i = 0; i < text.Length; i++)
                {
                    if (cts?.IsCancellationRequested ?? true)
                    {
                        
                        return;
                    }
                    await TextToSpeech.SpeakAsync(text[i], options,cts.Token);
                    lastplayedindex = i;
                }
                
            }
            catch (Exception ex)
            {
                // Cancellation comes from pause, stop or a tab switch, which already set the
                // buttons, so only other errors reset them here.
                if (!(ex is OperationCanceledException))
                {
                    playText.Source = "play.png";
                    stopText.IsVisible = false;
                }
                
            }
            // Clearing the field makes the next play tap create a fresh source.
            cts = null;
            
        }
        private void stopText_Clicked(object sender, EventArgs e)
        {
            stopSpeech();

        }
        void stopSpeech()
        {
            playText.IsVisible = true;
            playText.Source = "play.png";
            stopText.IsVisible = false;
            // A missing or already cancelled source leaves nothing to cancel, though the buttons
            // are still reset above.
            if (cts?.IsCancellationRequested ?? true)
            {
                
                return;
            }
            cts.Cancel();
            cts = null;
        }
        private void imgHome_Tapped(object sender, EventArgs e)
        {
            this.Navigation.PopToRootAsync();
        }
    }
}
