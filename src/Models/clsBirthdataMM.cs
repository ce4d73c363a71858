/*
 * Carries two people's birth details in one object. M-prefixed fields hold one person's details
 * and F-prefixed fields the other's. Each set has a name, date and time parts, latitude and
 * longitude, time zone, place, city, country, a war-time sign with hour and minute, an Ayanamsa
 * value and a true Rahu/Ketu flag. An API key and a transit DateTime apply to the pair as a whole.
 */
using System;
using System.Net.Http;

namespace birthData.Models
{
    // Male -- Female
   public class clsBirthdataMM
    {
        public string MName { get; set; }
        public string MDate { get; set; }
        public string MMonth { get; set; }
        public string MYear { get; set; }
        public string MHour { get; set; }
        public string MMinutes { get; set; }
        public string MSeconds { get; set; }

        /// <summary>
        /// Coordinates are kept as strings, as are the date and time parts above.
        /// </summary>
        public string MLattitude { get; set; }
        public string MLongitude { get; set; }

        public string MTimeZone { get; set; }

        public string MPlace { get; set; }
        public string MCity { get; set; }

        public string MCountry { get; set; }

        public string MWartimeSign { get; set; }
        public string MWarTimeHour { get; set; }
        public string MWarTimeMin { get; set; }
        /// <summary>
        /// Holds the enum's zero value until set, never null.
        /// </summary>
        public Ayanamsa Mayanmasa { get; set; }

        public bool Mtruerahuketu { get; set; }


        //Female
        public string FName { get; set; }
        /// <summary>
        /// These fields mirror the M-prefixed set one for one.
        /// </summary>
        public string FDate { get; set; }
        public string FMonth { get; set; }
        public string FYear { get; set; }
        public string FHour { get; set; }
        public string FMinutes { get; set; }
        public string FSeconds { get; set; }

        public string FLattitude { get; set; }
        public string FLongitude { get; set; }

        public string FTimeZone { get; set; }

        public string FPlace { get; set; }
        public string FCity { get; set; }

        public string FCountry { get; set; }

        public string FWartimeSign { get; set; }
        public string FWarTimeHour { get; set; }
        public string FWarTimeMin { get; set; }
        public Ayanamsa Fayanmasa { get; set; }

        public bool Ftruerahuketu { get; set; }

        /// <summary>
        /// Shared by both people rather than stored per person.
        /// </summary>
        public string MyAPIKey { get; set; }

        //transit
        public DateTime transitTime { get; set; }
       
    }
}
