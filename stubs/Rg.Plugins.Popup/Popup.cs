// Stand-in for the unserved package Rg.Plugins.Popup: a popup page is pushed and popped
// as a modal page of the current application. Only the members the app calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://rotorgames.com", "Rg.Plugins.Popup.Pages")]
[assembly: XmlnsDefinition("http://rotorgames.com", "Rg.Plugins.Popup.Animations")]

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        public static readonly BindableProperty CloseWhenBackgroundIsClickedProperty =
            BindableProperty.Create(nameof(CloseWhenBackgroundIsClicked), typeof(bool), typeof(PopupPage), true);

        public bool CloseWhenBackgroundIsClicked
        {
            get => (bool)GetValue(CloseWhenBackgroundIsClickedProperty);
            set => SetValue(CloseWhenBackgroundIsClickedProperty, value);
        }

        public Animations.IPopupAnimation Animation { get; set; }

        /// <summary>Whether touches outside the content pass to the page beneath.</summary>
        public bool BackgroundInputTransparent { get; set; }

        public event EventHandler BackgroundClicked;

        /// <summary>The platform calls this when the user taps outside the popup's content.</summary>
        public async Task SendBackgroundClick()
        {
            BackgroundClicked?.Invoke(this, EventArgs.Empty);
            if (CloseWhenBackgroundIsClicked)
                await Services.PopupNavigation.Instance.RemovePageAsync(this);
        }

    }
}

namespace Rg.Plugins.Popup.Animations
{
    public interface IPopupAnimation { }

    public enum MoveAnimationOptions { Center, Left, Right, Top, Bottom }

    public class MoveAnimation : IPopupAnimation
    {
        public MoveAnimationOptions PositionIn { get; set; }
        public MoveAnimationOptions PositionOut { get; set; }
        public uint DurationIn { get; set; }
        public uint DurationOut { get; set; }
    }
}

namespace Rg.Plugins.Popup.Contracts
{
    using Rg.Plugins.Popup.Pages;

    public interface IPopupNavigation
    {
        IReadOnlyList<PopupPage> PopupStack { get; }
        Task PushAsync(PopupPage page, bool animate = true);
        Task PopAsync(bool animate = true);
        Task PopAllAsync(bool animate = true);
        Task RemovePageAsync(PopupPage page, bool animate = true);
    }
}

namespace Rg.Plugins.Popup.Services
{
    using Rg.Plugins.Popup.Contracts;
    using Rg.Plugins.Popup.Pages;

    public static class PopupNavigation
    {
        public static IPopupNavigation Instance { get; } = new ModalPopupNavigation();

        public static IReadOnlyList<PopupPage> PopupStack => Instance.PopupStack;
        public static Task PushAsync(PopupPage page, bool animate = true) => Instance.PushAsync(page, animate);
        public static Task PopAsync(bool animate = true) => Instance.PopAsync(animate);
        public static Task PopAllAsync(bool animate = true) => Instance.PopAllAsync(animate);

        private class ModalPopupNavigation : IPopupNavigation
        {
            private static INavigation Navigation => Application.Current.MainPage.Navigation;

            public IReadOnlyList<PopupPage> PopupStack =>
                Application.Current?.MainPage == null ? new List<PopupPage>() : Navigation.ModalStack.OfType<PopupPage>().ToList();

            /// <summary>A popup navigates through the main page: a page it pushes opens behind it.</summary>
            public async Task PushAsync(PopupPage page, bool animate = true)
            {
                await Navigation.PushModalAsync(page, animate);
                ((Xamarin.Forms.Internals.NavigationProxy)page.Navigation).Inner = Navigation;
                // as on a phone, the popup has appeared when PushAsync completes
                page.SendAppearing();
            }

            public Task PopAsync(bool animate = true) => Remove(PopupStack.LastOrDefault());

            public Task PopAllAsync(bool animate = true) => Remove(PopupStack.ToArray());

            public Task RemovePageAsync(PopupPage page, bool animate = true) => Remove(page);

            /// <summary>
            /// Takes popups off the modal stack wherever they stand (popups stay above the app's pages,
            /// so a page the app pushed meanwhile stays), and tells each it has disappeared.
            /// </summary>
            private static async Task Remove(params PopupPage[] popups)
            {
                var stack = Navigation.ModalStack.ToList();
                var first = stack.FindIndex(p => popups.Contains(p));
                if (first < 0) return;
                var above = stack.Skip(first).ToList();
                foreach (var _ in above)
                    await Navigation.PopModalAsync(false);
                foreach (var page in above)
                {
                    if (popups.Contains(page)) ((PopupPage)page).SendDisappearing();
                    else await Navigation.PushModalAsync(page, false);
                }
            }
        }
    }
}

namespace Rg.Plugins.Popup.Extensions
{
    public static class PopupExtension { }
}

namespace Rg.Plugins.Popup.Events { }
