/*
 * Reduced birth-data record. It holds name, gender, date and time parts, place, coordinates, time
 * zone and an API key, all as strings. It also has two boolean flags, blnUseChaldean and
 * blnYasVowel, which are false until set.
 */
using System;

namespace birthData.Models
{
    public class bdshort
    {

        public string Name { get; set; }
        public string  Date { get; set; }
        public string Month { get; set; }
        public string gender { get; set; }
        public string Year { get; set; }
        public string Hour { get; set; }
        public string Minutes { get; set; }
        public string Seconds { get; set; }
        public string Place { get; set; }
        public string Lattitude { get; set; }
        public string Longitude { get; set; }
        public string TimeZone { get; set; }
        public string MyAPIKey { get; set; }

        public bool blnUseChaldean { get; set; }
        public bool blnYasVowel { get; set; }
    }
}
