namespace birthData.Models
{
    public class clsDeviceDetails
    {
    }
}
