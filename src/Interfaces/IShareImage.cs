/*
 * Contract for passing a Xamarin.Forms ImageSource to the platform's share feature.
 */
using Xamarin.Forms;

namespace birthData.Interfaces
{
    public interface IShareImage
    {
        void share(ImageSource imgsource);
    }
}
