/*
 * Contract with one call that asks the platform to hide the on-screen keyboard.
 */
namespace birthData.Interfaces
{
    public interface IKeyboardHelper
    {
        void HideKeyboard();
    }
}
