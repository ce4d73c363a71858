/*
 * Plain data holder whose five fields are all strings, including the numbered ones, so callers
 * must parse any numeric value.
 */
using birthData.Models;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace birthData.AstroClasses
{
    public class nakbyname
    {
        public string ID { get; set; }
        public string rashino { get; set; }
        public string gender { get; set; }
        public string nakshatrano { get; set; }
        public string engcharacter { get; set; }
    }
}
