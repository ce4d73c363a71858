/*
 * Acts as a tappable view that spins its icon, switches it to a close image and opens one of two
 * quick popups chosen by islalkitab. When the popup closes, the icon and its state are restored.
 * Only the first popup's data-change event is passed outward through ChangeData.
 */
using birthData.Popups;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.WindowsSpecific;
using Xamarin.Forms.Xaml;

namespace birthData.ContentViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QuickShow : ContentView
    {
        public event EventHandler ChangeData;
        /// <summary>
        /// Read on each tap, so changing it affects only the next popup opened.
        /// </summary>
        public bool islalkitab;
        public QuickShow()
        {
            InitializeComponent();
        }
        private async void QuickKundli_Tapped(object sender, EventArgs e)
        {
            // Rotation goes back to 0 after the 360-degree turn so the next RotateTo(360) animates
            // again. ClassId "true" marks the popup as open.
            imgicon.Source = "close.png"; await this.imgicon.RotateTo(360, 150); this.imgicon.Rotation = 0; imgicon.ClassId = "true";

            if (!islalkitab)
            {
                popQuickKundli popKnd = new popQuickKundli();
                popKnd.closePopup += ClosePopup;
                popKnd.changedata += Kund_changedata;
                await PopupNavigation.Instance.PushAsync(popKnd);
            }
            else
            {
                // No data-change handler is attached here, so ChangeData is never raised from this
                // popup.
                popQuickKundliLK popKnd = new popQuickKundliLK();
                popKnd.closePopup += ClosePopup;
                await PopupNavigation.Instance.PushAsync(popKnd);
            }
        }
        private void Kund_changedata(object sender, EventArgs e)
        {
            // The null check skips raising the event when nothing has subscribed.
            if (ChangeData != null)
            {
                this.ChangeData(sender, e);
            }
        }
        private async void ClosePopup(object sender, EventArgs e)
        {
            // Undoes the tap handler's changes: the idle icon comes back, ClassId becomes "false",
            // and the same spin-and-reset runs.
            imgicon.Source = "appiconkc.png"; imgicon.ClassId = "false"; await this.imgicon.RotateTo(360, 150); this.imgicon.Rotation = 0;
        }
    }
}
