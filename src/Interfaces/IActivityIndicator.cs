/*
 * Contract for a loading overlay that is set up with an optional page, then shown with text that
 * defaults to "Loading...", retitled and hidden.
 */
using Xamarin.Forms;

namespace birthData.Interfaces
{
    public interface IActivityIndicator
    {
        void InitLoadingPage(ContentPage loadingIndicatorPage = null);

        void ShowLoadingPage(string Text="Loading...");

        void HideLoadingPage();

        void UpdateText(string text);
    }
}
