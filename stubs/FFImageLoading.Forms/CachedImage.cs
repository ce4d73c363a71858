// Stand-in for the unserved package FFImageLoading.Forms: CachedImage shows an image as the
// Xamarin.Forms Image does (no cache on the stand-in phone).
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class CachedImage : Image
    {
    }
}
