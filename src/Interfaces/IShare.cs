/*
 * Contract for handing either plain text or a URI string to the platform's share feature.
 */
using Xamarin.Forms;

namespace birthData.Interfaces
{
    public interface IShare
    {
        void Share(string text);

        void ShareUri(string uri);
    }
}
