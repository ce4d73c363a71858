/*
 * App-wide display settings. It holds thirteen colours, both as static Color fields pl1 to pl13
 * and as an instance array of hex strings. It also holds static options for language, chart style,
 * ayanamsa, Rahu/Ketu and planet display, and short names. Since nearly everything is static, all
 * instances and pages share one set of values. The static options carry JsonProperty attributes.
 */
using Newtonsoft.Json;
using Xamarin.Forms;

namespace birthData.Models
{
   public class clsAppSettings
    {

        /// <summary>
        /// Hex strings for the thirteen colours, in the same order as pl1 through pl13.
        /// </summary>
        public string[] arrcolor;

        /// <summary>
        /// Reassigns the static colours, so any change made elsewhere to pl1 through pl13 reverts
        /// to these defaults whenever an instance is created.
        /// </summary>
        public clsAppSettings()
        {
            pl1 = Color.Maroon;
            pl2 = Color.Orange;
            pl3 = Color.Blue;
            pl4 = Color.Red;
            pl5 = Color.DarkGreen;
            pl6 = Color.DarkGoldenrod;
            pl7 = Color.FromHex("#c4069b");
            pl8 = Color.MediumPurple;
            pl9 = Color.DarkBlue;
            pl10 = Color.Brown;
            pl11 = Color.Black;
            pl12 = Color.Black;
            pl13 = Color.Black;
            arrcolor = new string[13];
            arrcolor[0] = Color.Maroon.ToHex();
            arrcolor[1] = Color.Orange.ToHex();
            arrcolor[2] = Color.Blue.ToHex();
            arrcolor[3] = Color.Red.ToHex();
            arrcolor[4] = Color.DarkGreen.ToHex();
            arrcolor[5] = Color.DarkGoldenrod.ToHex();
            arrcolor[6] = Color.FromHex("#c4069b").ToHex();
            arrcolor[7] = Color.MediumPurple.ToHex();
            arrcolor[8] = Color.DarkBlue.ToHex();
            arrcolor[9] = Color.Brown.ToHex();
            arrcolor[10] = Color.Black.ToHex();
            arrcolor[11] = Color.Black.ToHex();
            arrcolor[12] = Color.Black.ToHex();
            // The array assigned here holds the same thirteen values, from Maroon at index 0 to
            // three blacks at indexes 10 to 12.
            arrcolor = new string[] { Color.Maroon.ToHex(), Color.Orange.ToHex(), Color.Blue.ToHex(), Color.Red.ToHex(),
            Color.DarkGreen.ToHex(), Color.DarkGoldenrod.ToHex(), Color.FromHex("#c4069b").ToHex(),Color.MediumPurple.ToHex(),
            Color.DarkBlue.ToHex(), Color.Brown.ToHex(), Color.Black.ToHex(),Color.Black.ToHex(),Color.Black.ToHex() };

        }

        public static Color[] arrColor = new Color[13];
        /// <summary>
        /// Static defaults matching the constructor; pl11, pl12 and pl13 are all black.
        /// </summary>
        public static Color pl1 = Color.Maroon;
        public static Color pl2 = Color.Orange;
        public static Color pl3 = Color.Blue;
        public static Color pl4 = Color.Red;
        public static Color pl5 = Color.DarkGreen;
        public static Color pl6 = Color.DarkGoldenrod;
        public static Color pl7 = Color.FromHex("#c4069b");
        public static Color pl8 = Color.MediumPurple;
        public static Color pl9 = Color.DarkBlue;
        public static Color pl10 = Color.Brown;
        public static Color pl11 = Color.Black;
        public static Color pl12 = Color.Black;
        public static  Color pl13 = Color.Black;

        public static bool showunicodetext = false;

        /// <summary>
        /// Defaults used until changed at runtime; being static, a change is seen by all code in
        /// the process.
        /// </summary>
        [JsonProperty]
        public static language DefaultLanguage = language.English;
        [JsonProperty]
        public static chartstyle ChartStyle = chartstyle.North;
        [JsonProperty]
        public static Ayanamsa Ayanamsha = Ayanamsa.ayanNCLahari;
        [JsonProperty]
        public static bool ShowRahuKetu = false;

        [JsonProperty]
        public static bool ShowAllPlanets = false;
        [JsonProperty]
        public static bool rahuketu = false;

        [JsonProperty]
        public static ShortName plShortname = ShortName.Short;
                                                               
    }
}
