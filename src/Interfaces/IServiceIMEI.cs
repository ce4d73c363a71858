/*
 * Contract with one call that returns the device's IMEI from the platform as a string.
 */
namespace birthData.Interfaces
{
    public interface IServiceIMEI
    {
        string getImei();
    }
}
