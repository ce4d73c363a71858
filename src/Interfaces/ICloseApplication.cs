/*
 * Contract with a single call that asks the platform to close the running application.
 */
namespace birthData.Interfaces
{
    public interface ICloseApplication
    {
        void closeApplication();
    }
}
