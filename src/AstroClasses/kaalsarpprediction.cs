/*
 * Plain data holder that pairs two integer house numbers with a name and three description
 * strings, and carries no logic of its own.
 */
using birthData.Models;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace birthData.AstroClasses
{
    public class kaalsarpprediction
    {
        public int rahuhosue { get; set; }
        public int ketuhouse { get; set; }

        public string kaalsarpname { get; set; }

        public string descriptioengn { get; set; }
        public string descriptiohin { get; set; }
        public string descriptioemar { get; set; }
    }
}
