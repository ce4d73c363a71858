/*
 * Shows thirteen colour swatches named rect1 to rect13 and lets the user recolour each one. The
 * page loads a string array of hex colours from the JSON stored under the "AppSettings"
 * preference, or from a new clsAppSettings when that key is absent. Tapping a colour image opens a
 * picker popup and waits for it to close. The handler then writes the chosen colour into the array
 * and its swatch, pushes every colour into the static clsAppSettings.arrColor, and saves the array
 * back as JSON.
 */
using birthData.Models;
using birthData.Popups;
using Supremes;
using Xamarin.Forms;
using Rg.Plugins.Popup.Services;
using birthData.Render;
using Plugin.Media;
using Plugin.Media.Abstractions;
using SkiaSharp;
using System;
using Newtonsoft.Json;
using Xamarin.Essentials;

namespace birthData.Pages
{
    public partial class settings : ContentPage
    {
        /// <summary>
        /// Hex colour strings shared by the constructor and the tap handler; entry i belongs to
        /// swatch rect(i+1).
        /// </summary>
        string[] arrcolor;

        public settings()
        {
            InitializeComponent();
            // The "" fallback is never used, because Get runs only after ContainsKey has confirmed
            // the key exists.
            clsAppSettings apsettings = Preferences.ContainsKey("AppSettings") ? JsonConvert.DeserializeObject<clsAppSettings>(Preferences.Get("AppSettings", "")) : new clsAppSettings();
            arrcolor = apsettings.arrcolor;
            // Needs arrcolor to hold at least 13 entries; FindByName resolves each swatch by its
            // name, so index 0 paints rect1.
            for (int i = 0; i < 13; i++)
                ((BoxView)FindByName("rect" + (i + 1))).BackgroundColor = Color.FromHex(arrcolor[i]);
        }

        private async void imgcolor_DownloadTapped(object sender, System.EventArgs e)
        {
            // The tapped image's ClassId, "1" to "13", picks which swatch and array entry change.
            string classid = ((Image)sender).ClassId;
            var ShowView = new ColorPickerPopup();

            await PopupNavigation.Instance.PushAsync(ShowView, true);

            // Waits until the popup closes; only the result "Saved" applies the colour, so any
            // other result changes nothing.
            string val = await ShowView.PopupClosedTask;

            if (val == "Saved")
            {
                // ClassId n maps to index n-1, so "3" updates arrcolor[2] and rect3; an unknown
                // ClassId falls through to default and changes nothing.
                switch (classid)
                {
                    case "1":
                        arrcolor[0] = ShowView.selectedColor.ToHex();
                        this.rect1.BackgroundColor = ShowView.selectedColor;
                        break;
                    case "2":
                        arrcolor[1] = ShowView.selectedColor.ToHex();
                        this.rect2.BackgroundColor = ShowView.selectedColor;
                        break;
                    case "3":
                        arrcolor[2] = ShowView.selectedColor.ToHex();
                        this.rect3.BackgroundColor = ShowView.selectedColor;
                        break;
                    case "4":
                        arrcolor[3] = ShowView.selectedColor.ToHex();
                        this.rect4.BackgroundColor = ShowView.selectedColor;
                        break;
                    case "5":
                        arrcolor[4] = ShowView.selectedColor.ToHex();
                        this.rect5.BackgroundColor = ShowView.selectedColor;
                        break;
                    case "6":
                        arrcolor[5] = ShowView.selectedColor.ToHex();
                        this.rect6.BackgroundColor = ShowView.selectedColor;
                        break;
                    case "7":
                        arrcolor[6] = ShowView.selectedColor.ToHex();
                        this.rect7.BackgroundColor = ShowView.selectedColor;
                        break;
                    case "8":
                        arrcolor[7] = ShowView.selectedColor.ToHex();
                        this.rect8.BackgroundColor = ShowView.selectedColor;
                        break;
                    case "9":
                        arrcolor[8] = ShowView.selectedColor.ToHex();
                        this.rect9.BackgroundColor = ShowView.selectedColor;
                        break;
                    case "10":
                        arrcolor[9] = ShowView.selectedColor.ToHex();
                        this.rect10.BackgroundColor = ShowView.selectedColor;
                        break;
                    case "11":
                        arrcolor[10] = ShowView.selectedColor.ToHex();
                        this.rect11.BackgroundColor = ShowView.selectedColor;
                        break;
                    case "12":
                        arrcolor[11] = ShowView.selectedColor.ToHex();
                        this.rect12.BackgroundColor = ShowView.selectedColor;
                        break;
                    case "13":
                        arrcolor[12] = ShowView.selectedColor.ToHex();
                        this.rect13.BackgroundColor = ShowView.selectedColor;
                        break;
                    default:
                        break;
                }

            }

            // Runs even when nothing was saved, so the static colours and the stored preference
            // are rewritten from the current array on every tap.
            for (int i = 0; i < 13; i++)
            {
                clsAppSettings.arrColor[i] = Color.FromHex(arrcolor[i]);
            }
            Preferences.Set("AppSettings", JsonConvert.SerializeObject(new clsAppSettings { arrcolor = arrcolor }));
        }
    }
}
