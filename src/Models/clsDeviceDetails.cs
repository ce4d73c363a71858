using System;

namespace birthData.Models
{
    /// <summary>
    /// The device, as clsGen.getDeviceDetails reads it, and the exception reported with it.
    /// </summary>
    public class clsDeviceDetails
    {
        public string Name { get; set; }
        public string Model { get; set; }
        public string Manufacturer { get; set; }
        public string Version { get; set; }
        public string Platform { get; set; }
        public string Idiom { get; set; }
        public string DeviceType { get; set; }

        public string ExceptionMsg { get; set; }
        public string appKey { get; set; }
        public string exceptionPage { get; set; }
        public DateTime errorDate { get; set; }
    }
}
