using birthData.Interfaces;
using Xamarin.Forms;

namespace birthData
{
    /// <summary>
    /// Hands a text or a link to the platform's share sheet (IShare).
    /// </summary>
    public class ShareTest
    {
        public void ShareText(string text)
        {
            DependencyService.Get<IShare>().Share(text);
        }

        public void ShareUri(string uri)
        {
            DependencyService.Get<IShare>().ShareUri(uri);
        }
    }
}
