/*
 * Plain data for one country row: name, time zone, zone and zone sign, all strings.
 */
using System;

namespace birthData.Models
{
    public class countryList
    {
        public string Country { get; set; }
        public string TimeZone { get; set; }
        public string Zone { get; set; }
        public string ZoneSign { get; set; }
    }
}
