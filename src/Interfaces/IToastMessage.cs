/*
 * Toast contract that shows a message, with an overload that uses a long display when showlong is
 * true.
 */
using Xamarin.Forms;

namespace birthData.Interfaces
{
    public interface IToastMessage
    {
        void Show(string message);

        void Show(string message, bool showlong);
    }
}
