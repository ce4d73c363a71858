/*
 * Keeps a carousel of prediction pages and a picker in step, so that picking an entry moves the
 * carousel and swiping moves the picker. It also opens a birth-data popup and reads some pages'
 * text aloud with text-to-speech. The shared cancellation source cts and the resume position
 * lastplayedindex link playText_Clicked, stopSpeech, page changes and page disappearance.
 */
using birthData.Pages.Numerology;
using birthData.Pages.Predictions;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
using System.Threading;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.StyleSheets;
using Xamarin.Forms.Xaml;

namespace birthData.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PredictionCarosl : CarouselPage
    {
        Popups.PopupBD popupBd;
        /// <summary>
        /// Set after the first OnAppearing, so picker items are added only once; later appearances
        /// take the popup branch instead.
        /// </summary>
        bool appear = false;
        /// <summary>
        /// Becomes true when the popup closes with "Ok", which stops OnAppearing from showing the
        /// popup again; the edit button resets it.
        /// </summary>
        bool blnOpen = false;
        Gen_Classes.clsLanguage lang = new Gen_Classes.clsLanguage();
        /// <summary>
        /// Picker index applied on first appearance; being public, it can be set before the page is
        /// shown.
        /// </summary>
        public int selectedpage = 0;
        /// <summary>
        /// Index of the last line spoken; page changes and stopping reset it to 0.
        /// </summary>
        int lastplayedindex = 0;
        /// <summary>
        /// Null when no reading has started or after a run ends; cancelling it ends the current
        /// SpeakAsync call.
        /// </summary>
        CancellationTokenSource cts;

        public PredictionCarosl()
        {
            InitializeComponent();
            Gen_Classes.clsGen.CurrentPage = "PredictionCarosl";
        }

        private void imgHome_Tapped(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private void Picker_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (pkrPage.SelectedIndex >= 0)
            {
                // The picker index is used directly as a child index, so the order of items added
                // in OnAppearing must match the order of Children.
                CurrentPage = Children[pkrPage.SelectedIndex];
                selectedpage = pkrPage.SelectedIndex;
            }
        }

        private void carosulepage_CurrentPageChanged(object sender, EventArgs e)
        {
            var pageindex = carosulepagePred.Children.IndexOf(carosulepagePred.CurrentPage);
            // Setting the picker fires Picker_SelectedIndexChanged, which sets CurrentPage to the
            // same page and updates selectedpage.
            pkrPage.SelectedIndex = pageindex;
            // Any page change restarts reading from the first line, stops current speech and shows
            // the play button only for pages that have text.
            lastplayedindex = 0;
            stopSpeech();
            visiblePlayButton();
        }


        protected override void OnAppearing()
        {
            if (!appear)
            {
                // Eight entries, in the same order as the carousel children.
                pkrPage.Items.Add(Gen_Classes.clsLanguage.getLanguageString("Nakshatra Phal"));
                pkrPage.Items.Add(Gen_Classes.clsLanguage.getLanguageString("Rashi Phal"));
                pkrPage.Items.Add(Gen_Classes.clsLanguage.getLanguageString("Grah Phal"));
                pkrPage.Items.Add(Gen_Classes.clsLanguage.getLanguageString("Gem Suggestions"));
                pkrPage.Items.Add(Gen_Classes.clsLanguage.getLanguageString("Manglik") + " " + Gen_Classes.clsLanguage.getLanguageString("Dosha"));
                pkrPage.Items.Add(Gen_Classes.clsLanguage.getLanguageString("Manglik") + " " + Gen_Classes.clsLanguage.getLanguageString("Dosha") + " " + Gen_Classes.clsLanguage.getLanguageString("Parihar"));
                pkrPage.Items.Add(Gen_Classes.clsLanguage.getLanguageString("Kaalsarp") + " " + Gen_Classes.clsLanguage.getLanguageString("Dosha"));
                pkrPage.Items.Add(Gen_Classes.clsLanguage.getLanguageString("Sadesati Upaay"));

                // Fires Picker_SelectedIndexChanged, which moves the carousel to selectedpage.
                pkrPage.SelectedIndex = selectedpage;
                appear = true;
            }
            else
            {
                // Shows the same popup instance again through chkPopResult when it last closed
                // with "Open", "Save" or "Place". Nothing happens after "Ok" or when no popup was
                // ever created.
                if (!blnOpen && popupBd != null)
                {
                    if ((popupBd.PopupClosedTask != null) && popupBd.PopupClosedTask.IsCompleted && popupBd.PopupClosedTask.Result == "Open")
                    {
                        chkPopResult();
                    }
                    else if ((popupBd.PopupClosedTask != null) && popupBd.PopupClosedTask.IsCompleted && popupBd.PopupClosedTask.Result == "Save")
                    {
                        chkPopResult();
                    }
                    else if ((popupBd.PopupClosedTask != null) && popupBd.PopupClosedTask.IsCompleted && popupBd.PopupClosedTask.Result == "Place")
                    {
                        chkPopResult();
                    }
                }
            }
        }

        public void setPage()
        {
            // Clears the appear flag on every child page, then reloads data only for the page now
            // shown.
            pageManglikDosh.appear = false;
            pageKaalsarp.appear = false;
            pageGems.appear = false;
            pageGrahPhal.appear = false;
            pageNakPhal.appear = false;
            pageRashiPhal.appear = false;
            pagesadesati.appear = false;

            if (CurrentPage is pgManglikDosh)
                pageManglikDosh.setData();
            else if (CurrentPage is pgKaalsarp)
                pageKaalsarp.setData();
            else if (CurrentPage is pgGems)
                pageGems.setData();
            else if (CurrentPage is pgGrahPhal)
                pageGrahPhal.setData();
            else if (CurrentPage is pgNakPhal)
                pageNakPhal.setData();
            else if (CurrentPage is pgRashiPhal)
                pageRashiPhal.setData();
            else if (CurrentPage is pgSadeSati)
                pagesadesati.setData();
        }

        private void carosulepage_Disappearing(object sender, EventArgs e)
        {
            // Stops any reading when the carousel leaves the screen.
            if (cts != null)
                cts.Cancel();
        }

       

        private async void btnEditBirthData_Clicked(object sender, EventArgs e)
        {
            int index = pkrPage.SelectedIndex;
            blnOpen = false;
            // Builds a new popup only when none exists or the existing one is not on the popup
            // stack.
            if (popupBd == null || !PopupNavigation.Instance.PopupStack.Any(x => x == popupBd))
            {
                popupBd = new Popups.PopupBD(3);
                chkPopResult();
            }
            // chkPopResult is not awaited, so this runs once the push has started, before the
            // popup closes.
            popupBd.horoscopeIndex = index;
        }

        private async void chkPopResult()
        {
            await PopupNavigation.Instance.PushAsync(popupBd);
            // Waits until the popup closes; only an "Ok" result marks it as done.
            var result = await popupBd.PopupClosedTask;
            if (popupBd.PopupClosedTask.Result == "Ok")
            {
                blnOpen = true;
            }
        }

        private void previous_Clicked(Object sender, EventArgs e)
        {
            if (pkrPage.SelectedIndex > 0)
                pkrPage.SelectedIndex -= 1;
        }
        private void next_Clicked(Object sender, EventArgs e)
        {
            if (pkrPage.Items.Count == (pkrPage.SelectedIndex -1))
                return;
            pkrPage.SelectedIndex += 1;
        }

        protected override bool OnBackButtonPressed()
        {
            // The back button closes the top popup first and leaves the page only when no popup is
            // open.
            if (PopupNavigation.PopupStack.Count > 0)
            {
                PopupNavigation.Instance.PopAsync(true);
                return true;
            }
            else
                return base.OnBackButtonPressed();
        }

        private async void playText_Clicked(object sender, EventArgs e)
        {
            // Each reading run needs a fresh source once the previous one has been cancelled or
            // cleared.
            if (cts == null || cts.IsCancellationRequested) {
                cts = new CancellationTokenSource();
            }
            
            // The icon acts as the toggle. Pressing while "pause" is shown cancels the source,
            // which ends the current SpeakAsync and makes the loop return at its next check.
            if (playText.Source.ToString().Contains("play")) {
                playText.Source = "pause.png";
            }
            else {
                playText.Source = "play.png";
                cts.Cancel();
            }
            try
            {
                stopText.IsVisible = true;
                Locale locale = null;
                // The DefaultLanguage value indexes the parallel countryCode and languageCode
                // arrays.
                int index = (int)Models.clsAppSettings.DefaultLanguage;
                string[] text = null;
                if (CurrentPage is pgNakPhal)
                    text = pageNakPhal.getText;
                else if (CurrentPage is pgGrahPhal)
                    text = pageGrahPhal.text;
                else if (CurrentPage is pgRashiPhal)
                    text = pageRashiPhal.text;

                // FirstOrDefault gives null when no installed locale matches, so the options then
                // carry a null Locale.
                locale = (await TextToSpeech.GetLocalesAsync()).FirstOrDefault(x => x.Country == Gen_Classes.clsGen.countryCode[index] 
                    && x.Language == Gen_Classes.clsGen.languageCode[index]);
                var options = new SpeechOptions()
                {
                    Locale = locale,
                };
                if (text == null)
                    return;

                if (lastplayedindex == (text.Length - 1))
                    lastplayedindex = 0;

                
                for (int i = lastplayedindex; i < text.Length; i++)
                {
                    // A null cts, cleared by stopSpeech, counts as cancelled.
                    if (cts?.IsCancellationRequested ?? true)
                    {
                        return;
                    }
                    // Cancelling the token ends speech mid-line, and the catch block restores the
                    // play icon.
                    await TextToSpeech.SpeakAsync(text[i], options, cancelToken: cts.Token);
                    lastplayedindex = i;
                }
                playText.Source = "play.png";
            }
            catch (Exception)
            { 
                playText.Source = "play.png";
            }
            // Cleared after a full run or a failure, so the next press creates a new source.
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
            stopText.IsVisible = false;
            // When cts is null or already cancelled, the buttons are reset but cts is left as it
            // is.
            if (cts?.IsCancellationRequested ?? true)
            {
                return;
            }
            cts.Cancel();
            cts = null;
        }

        private void visiblePlayButton()
        {
            // Only these three page types supply text to read.
            if (CurrentPage is pgNakPhal || CurrentPage is pgGrahPhal || CurrentPage is pgRashiPhal)
            {
                playText.IsVisible = true;
            }
            else
            {
                playText.IsVisible = false;
                stopText.IsVisible = false;
            }
        }
    }
}
