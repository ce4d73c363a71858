/*
 * Name registry contract: register an object under a name, find it again as an untyped object, and
 * unregister it.
 */
using Xamarin.Forms;

namespace birthData.Interfaces
{
    public interface IFindandRegister
    {
        object FindByName(string name);

        void registerControl(string name, object scopedElement);

        void UnregisterName(string name);
    }
}
