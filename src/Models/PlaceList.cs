/*
 * Plain data models that store place details as strings, including coordinates with separate sign
 * fields and time-zone parts, plus a one-field model for a state name. Nothing here parses or
 * checks values; serializers or callers fill and read them.
 */
namespace birthData.Models
{
    public class placeList
    {  
        public string id { get; set; }
        public string placename { get; set; }
        public string cityname { get; set; }
        public string statename { get; set; }
        public string country { get; set; }
        public string latitude { get; set; }
        public string longitude { get; set; }
        public string latsign { get; set; }
        public string longsign { get; set; }
        public string Timezone { get; set; }
        public string zone { get; set; }
        public string zonesign { get; set; }
        public string apisecretkey { get; set; }
        public string clientid { get; set; }
        public string wtSign { get; set; }
        public string wtHour { get; set; }
        public string wtMinute { get; set; }
	
    }
    public class stateList
    {
        public string State { get; set; }   
    }
}
