/*
 * Data record that Newtonsoft.Json fills from a JSON list of prediction entries, with each JSON
 * key mapped to the property of the same name.
 */
using Newtonsoft.Json;

namespace birthData.Models
{
    public class clsnumprediction
    {
        [JsonProperty("birthfactid")]
        public int birthfactid { get; set; }
        [JsonProperty("alphabet")]
        public string alphabet { get; set; }
        [JsonProperty("category")]
        public string category { get; set; }
        [JsonProperty("heading")]
        public string heading { get; set; }
        [JsonProperty("id")]
        public string id { get; set; }
        [JsonProperty("number")]
        public string number { get; set; }
        [JsonProperty("ordid")]
        public int ordid { get; set; }
        [JsonProperty("prediction")]
        public string prediction { get; set; }
        /// <summary>
        /// short is a C# keyword, so the property is written with @ while its JSON key stays
        /// "short".
        /// </summary>
        [JsonProperty("short")]
        public string @short { get; set; }
    }
}
