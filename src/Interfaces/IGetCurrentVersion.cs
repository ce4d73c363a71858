/*
 * Contract that returns the app's version as listed in the Android store, as a string.
 */
namespace birthData.Interfaces
{
    public interface IGetCurrentVersion
    {
        string GetAndroidStoreAppVersion();
    }
}
