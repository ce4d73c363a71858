/*
 * One person's birth record. It inherits Token and Userid from clsValidateUser and adds client
 * credentials, birth date, time and place parts as strings, ayanamsa and Rahu/Ketu choices, family
 * and contact details, and notes and photo fields. It also holds a Transit-prefixed set of date
 * and place fields, plus file, category and status values. ShallowCopy duplicates the whole
 * object. MyAPIKey and appName are public fields with initial values rather than properties.
 */
using System;
using System.Net.Http;

namespace birthData.Models
{
   public  class birthdata : clsValidateUser
    {
        /// <summary>
        /// MemberwiseClone copies every field, including the inherited Token and Userid and the two
        /// public fields; reassigning a property on the copy leaves the original unchanged.
        /// </summary>
        public birthdata ShallowCopy()
        {
            return (birthdata)this.MemberwiseClone();
        }

        public string clientid { get; set; }
        public string apisecretkey { get; set; }

        public string Password { get; set; }

        public string birthdataId { get; set; }
        public string Name { get; set; }
        public string Date { get; set; }
        public string Month { get; set; }
        public string Year { get; set; }
        public string gender { get; set; }
        /// <summary>
        /// Time parts are separate strings, like the date parts above.
        /// </summary>
        public string Hour { get; set; }

        public string Minutes { get; set; }
        public string Seconds { get; set; }

        public string Rashi { get; set; }
        public string Ascendent { get; set; }
        public string Place { get; set; }
        public string Lattitude { get; set; }
        public string Longitude { get; set; }

        public string Zone { get; set; }
        public string TimeZone { get; set; }

        public string City { get; set; }

        public string Country { get; set; }

        /// <summary>
        /// War-time adjustment is held as a sign string plus hour and minute strings.
        /// </summary>
        public string WartimeSign { get; set; }
        public string WarTimeHour { get; set; }
        public string WarTimeMin { get; set; }
        /// <summary>
        /// Per-record ayanamsa, kept separately from the static clsAppSettings.Ayanamsha.
        /// </summary>
        public Ayanamsa ayanmasa { get; set; }

        public bool truerahuketu { get; set; }
        public string FatherName { get; set; }
        public string MotherName { get; set; }
        public string GrandFather { get; set; }
        public string GrandMother { get; set; }

        public string Cast { get; set; }
        public string Gotra { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string Notes { get; set; }
        public string NotesSize { get; set; }
        public string NotesFont { get; set; }
        public string PhotoUrl { get; set; }

         
        //Bday transit
        public string TransitDate { get; set; }
        /// <summary>
        /// The transit fields mirror the birth date, time and place fields, and the tWarTime fields
        /// below mirror the war-time ones.
        /// </summary>
        public string TransitMonth { get; set; }
        public string TransitYear { get; set; }
        public string TransitHour { get; set; }

        public string TransitMinutes { get; set; }
        public string TransitSeconds { get; set; }
        
        public string TransitPlace { get; set; }
        public string TransitLattitude { get; set; }
        public string TransitLongitude { get; set; }

        public string TransitZone { get; set; }
        public string TransitTimeZone { get; set; }
        public string TransitCity { get; set; }

        public string TransitCountry { get; set; }

        public string tWartimeSign { get; set; }
        public string tWarTimeHour { get; set; }
        public string tWarTimeMin { get; set; }

        public string catid { get; set; }

        public string fileId { get; set; }

        public string MyAPIKey = "YOUR_API_KEY";

        public string fileName { get; set; }

        public string appName = "Kundli Chakra Lite";

        /// <summary>
        /// DateTime and int values are DateTime.MinValue and 0 until set.
        /// </summary>
        public DateTime lastUpdatedt { get; set; }

        public int status { get; set; }
    }
}
