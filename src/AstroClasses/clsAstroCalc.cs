/*
 * Helpers here turn ecliptic longitudes in degrees, from 0 up to 360, into chart facts: the 30°
 * sign, the 13°20′ nakshatra and its quarter, and the whole-sign house counted from the Asc slot.
 * They also give sign and nakshatra lords, and a sub-lord and sub-sub-lord found in lookup tables
 * kept in arcseconds. getpp and getBhavMiddle call most of these helpers while walking a 1-based
 * longitude array, and store each result as a string in one dictionary per planet or cusp, which
 * callers read by key. Name getters read clsAppSettings on every call and return one of the shared
 * static arrays. SubLORD and SubSUbLord refill the static tables arrnakshatr and arrsubload
 * through subsubinitizer before reading them. Other members build aspect matrices, labels and
 * colours from rounded degree gaps, tag exaltation, debilitation and combustion, convert between
 * longitude and time-zone strings, and return fixed table rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using birthData.Models;

namespace birthData.AstroClasses
{
    public class clsAstroCalc
    {
        /// <summary>
        /// These fields are static, so there is one copy per process. Every instance of
        /// clsAstroCalc and every caller reads and writes the same values.
        /// </summary>
        public static birthdata currentBirthdta;
        /// <summary>
        /// getBhavMiddle has a parameter named ppF2 and a local named pp, and getpp has a local
        /// named pp. Inside those methods the names refer to the parameter or local, not to these
        /// static fields.
        /// </summary>
        public static double[] pp;
        public static double[] ppF2;
        public static int[,] varga;
        public static List<Dictionary<string, string>> lagnachart;
        /// <summary>
        /// getPlanetType takes a parameter also named Tithi, which hides this static field inside
        /// that method, so that method never reads this field.
        /// </summary>
        public static int Tithi;

        /// <summary>
        /// Ordinal words indexed by house number minus one. getManglikRes reads unitsMap[house -
        /// 1], so a House value of "7" produces "Seventh". The array has exactly twelve entries, so
        /// house 0 or 13 would index outside it.
        /// </summary>
        public static String[] unitsMap = { "First", "Second", "Third", "Forth", "Fifth", "Sixth", "Seventh", "Eighth", "Nineth", "Tenth", "Eleventh", "Twelfth" };
        /// <summary>
        /// Each planet-name array holds thirteen entries in one order: index 0 is Asc, then Sun,
        /// Moon, Mars, Mercury, Jupiter, Venus, Saturn, Rahu, Ketu, Uranus, Neptune and Pluto.
        /// getpp's "Planet" value (p - 1), getindexofPlanet, RashilordNumFromNdeg and NakshatraLord
        /// minus one all produce indexes in this order, so reordering any array changes what those
        /// numbers name.
        /// </summary>
        public static String[] planetLongEng = { "Asc","Sun", "Moon", "Mars", "Mercury", "Jupiter", "Venus", "Saturn", "Rahu", "Ketu", "Uranus", "Neptune", "Pluto" };
        /// <summary>
        /// getindexofPlanet matches the first three letters of a name against these entries,
        /// case-insensitively. Every entry must therefore stay exactly three letters, or the
        /// SubLord and SubSubLord indexes written by getpp and getBhavMiddle change or become -1.
        /// </summary>
        public static String[] planetShortEng = { "Asc","Sun", "Moo", "Mar", "Mer", "Jup", "Ven", "Sat", "Rah", "Ket", "Ura", "Nep", "Plu" };
        /// <summary>
        /// Two-letter forms. The name getters return them when a short name is requested for
        /// English.
        /// </summary>
        public static String[] planetVShortEng = { "As","Su", "Mo", "Ma", "Me", "Ju", "Ve", "Sa", "Ra", "Ke", "Ur", "Ne", "Pl" };

        public static String[] planetLongHin = { "लग्\u200Dन", "सूर्य", "चंद्रमा", "मंगल", "बुध", "गुरू", "शुक्र", "शनि", "राहु", "केतु", "अरुण", "वरूण", "यम" };
        public static String[] planetShortHin = { "लग्\u200Dन", "सूर्य", "चन्द्र", "मंग", "बुध", "गुरू", "शुक्र", "शनि", "राहु", "केतु", "अरु", "वरू", "यम" };
        public static String[] planetVShortHin = { "लग्\u200Dन", "सू", "चं", "मं", "बु", "गुरू", "शु", "श", "रा", "के", "अ", "व", "य" };
        /// <summary>
        /// getPlanetNames, getPlanetNamesFull and the other getters in this class never return the
        /// Marathi planet arrays. With a Marathi setting they take their default branches instead.
        /// </summary>
        public static String[] planetLongMar = {  "लग्\u200Dन", "सूर्य", "चंद्रमा", "मंगळ", "बुध", "गुरू", "शुक्र", "शनी", "राहु", "केतु", "अरुण", "वरूण", "यम" };
        public static String[] planetShortMar = { "ल", "सूर्य", "चन्द्र", "मंग", "बुध", "गुरू", "शुक्र", "शनी", "राहु", "केतु", "अरु", "वरू", "यम" };
        public static String[] planetVShortMar = {"ल", "सू", "चं", "मं", "बु", "गुरू", "शु", "श", "रा", "के", "अ", "व", "य" };
         /// <summary>
         /// This array holds twelve entries, against thirteen in the other planet-name arrays. An
         /// index that is valid for those arrays can run past its end at 12.
         /// </summary>
         public static String[] planetLongPun = {"ਸੂਰਯਾ" , "ਚੰਦ੍ਰ" , "ਮੰਗ੍ਲ" , "ਬੁਧ" , "ਗੁਰੂ" , "ਸ਼ੁਕੜ" , "ਸ਼ਨੀ" , "ਰਹੁ" , "ਕੇਤੂ" , "ਅਰੁਣ" , "ਵਰੁਣ" , "ਪ੍ਲੂਟੋ"};
        /// <summary>
        /// Symbol forms. Index 0 stays the text "Asc". Every planet-name getter returns this array
        /// whenever clsAppSettings.showunicodetext is set, whatever language is chosen.
        /// </summary>
        public static String[] unicodePlanets = { "Asc","☉", "☽", "♂", "☿", "♃", "♀", "♄", "☊", "☋\t", "♅", "♆", "♇" };
        /// <summary>
        /// Returns the static array itself, not a copy. Writing into the result changes the names
        /// that every later caller of getPlanetNames or getPlanetNamesFull receives while symbols
        /// are enabled.
        /// </summary>
        public static String[] getPlGlipse(){
            return unicodePlanets;
        }

        /// <summary>
        /// A call with no arguments binds to the parameterless getPlanetNames() below, because C#
        /// prefers the candidate that needs no default values. This overload therefore runs only
        /// when a bool is passed explicitly. The symbol setting is checked first and overrides
        /// language.
        /// </summary>
        public static String[] getPlanetNames(bool retshort = true)
        {
            String[] retlst = null;
            if (clsAppSettings.showunicodetext)
            {
                retlst = unicodePlanets;
            }
            else
            {
                switch (clsAppSettings.DefaultLanguage)
                {
                    case language.English:
                        // For English, retshort true gives the two-letter names ("Su", "Mo") and
                        // false gives the three-letter ones ("Sun", "Moo").
                        if (retshort) { retlst = planetVShortEng; } else { retlst = planetShortEng; }
                        break;
                    case language.Hindi:
                        // Hindi returns planetShortHin whichever way retshort is set.
                        if (retshort) { retlst = planetShortHin; } else { retlst = planetShortHin; }

                        break;
                    default:
                        // Any language other than English or Hindi, Marathi included, receives the
                        // three-letter English names.
                        retlst = planetShortEng;

                        break;
                }
            }
            return retlst;
        }

        /// <summary>
        /// Chooses the name length from clsAppSettings.plShortname rather than from an argument.
        /// ShortName.Short selects the two-letter arrays; any other value selects the three-letter
        /// arrays. Like the overload above, it returns the shared static arrays, and symbols
        /// override language.
        /// </summary>
        public static String[] getPlanetNames()
        {
            String[] retlst = null;
            if (clsAppSettings.showunicodetext)
            {
                retlst = unicodePlanets;
            }
            else
            {
                switch (clsAppSettings.DefaultLanguage)
                {
                    case language.English:
                        if (clsAppSettings.plShortname == ShortName.Short) { retlst = planetVShortEng; } else { retlst = planetShortEng; }
                        break;
                    case language.Hindi:
                        // For Hindi the two lengths are planetVShortHin and planetShortHin; every
                        // other language apart from English falls to planetShortEng below.
                        if (clsAppSettings.plShortname == ShortName.Short) { retlst = planetVShortHin; } else { retlst = planetShortHin; }
                        break;
                    default:
                        retlst = planetShortEng;
                        break;
                }
            }
            return retlst;
        }

        /// <summary>
        /// Returns the long names. English gets planetLongEng, and every other language, Marathi
        /// included, gets planetLongHin. The symbol setting overrides both.
        /// </summary>
        public static String[] getPlanetNamesFull()
        {
            String[] retlst = null;
            if (clsAppSettings.showunicodetext)
            {
                retlst = unicodePlanets;
            }
            else
            {
                switch (clsAppSettings.DefaultLanguage)
                {
                    case language.English:
                        retlst = planetLongEng;
                        break;
                    default:
                        retlst = planetLongHin;
                        break;
                }
            }
            return retlst;
        }

        /// <summary>
        /// A call with no arguments binds to this overload. English gets three-letter sign names
        /// and every other language gets the long Hindi names. Each sign array has twelve entries
        /// indexed by GetRashiNum(x) - 1, so 45° is sign 2, index 1, "Tau".
        /// </summary>
        public static String[] getRashiNames()
        {
            String[] retlst = null;
            if (clsAppSettings.showunicodetext)
            {
                retlst = unicodeRashi;
            }
            else
            {
                switch (clsAppSettings.DefaultLanguage)
                {
                    case language.English:
                        retlst = rashishortEng;
                        break;
                    default:
                        retlst = rashiLongHin;
                        break;
                }
            }
            return retlst;
        }

        /// <summary>
        /// Runs only when a bool is passed. English and Hindi each pick their short or long array
        /// from retshort. Any other language gets rashiShortHin whatever retshort says. Symbols
        /// override language here too.
        /// </summary>
        public static String[] getRashiNames(bool retshort = true)
        {
            String[] retlst = null;
            if (clsAppSettings.showunicodetext)
            {
                retlst = unicodeRashi;
            }
            else
            {
                switch (clsAppSettings.DefaultLanguage)
                {
                    case language.English:
                        if (retshort) { retlst = rashishortEng; } else { retlst = rashiLongEng; }
                        break;
                    case language.Hindi:
                        if (retshort) { retlst = rashiShortHin; } else { retlst = rashiLongHin; }
                        break;
                    default:
                        retlst = rashiShortHin;
                        break;
                }
            }
            return retlst;
        }

        public static String[] unicodeRashi = { "♈\uFE0E", "♉\uFE0E", "♊\uFE0E", "♋\uFE0E", "♌\uFE0E", "♍\uFE0E", "♎\uFE0E", "♏\uFE0E", "♐\uFE0E", "♑\uFE0E", "♒\uFE0E", "♓\uFE0E" };
        /// <summary>
        /// All sign-name arrays run from the sign starting at 0° (index 0) to the sign ending at
        /// 360° (index 11).
        /// </summary>
        public static String[] rashiLongHin = { "मेष", "वृषभ", "मिथुन", "कर्क", "सिंह", "कन्या", "तुला", "वृश्चिक", "धनु", "मकर", "कुंभ", "मीन" };
        public static String[] rashiShortHin = { "मेष", "वृष", "मिथु", "कर्क", "सिंह", "कन", "तुला", "वृश्चि", "धनु", "मक", "कुंभ", "मीन" };
        public static String[] rashishortEng = { "Ari", "Tau", "Gem", "Can", "Leo", "Vir", "Lib", "Sco", "Sag", "Cap", "Aqu", "Pis" };
        public static String[] rashiLongEng = { "Aries", "Taurus", "Gemini", "Cancer", "Leo", "Virgo", "Libra", "Scorpio", "Sagittarius", "Capricorn", "Aquarius", "Pisces" };

        /// <summary>
        /// getRashiNames never selects these Marathi arrays.
        /// </summary>
        public static String[] rashiLongMar = { "मेष", "वृषभ", "मिथुन", "कर्क", "सिंह", "कन्या", "तुला", "वृश्चिक", "धनु", "मकर", "कुंभ", "मीन" };
        public static String[] rashiShortMar = { "मेष", "वृष", "मिथु", "कर्क", "सिंह", "कन", "तुला", "वृश्चि", "धनु", "मक", "कुंभ", "मीन" };

        /// <summary>
        /// Nakshatra arrays hold 27 entries indexed by GetNakNum(x) - 1. For example 20° gives 20 ×
        /// 3 / 40 = 1.5, so nakshatra 2 and index 1, "Bharani".
        /// </summary>
        public static String[] nakLongEng = { "Ashvini", "Bharani", "Krittika", "Rohini", "Mrigashīrsha", "Ardra", "Punarvasu", "Pushya", "Ashlesha", "Magha", "P.Phalguni", "U.Phalguni", "Hasta", "Chitra", "Swati", "Vishakha", "Anuradha", "Jyeshtha", "Mula", "P.Ashadha", "U.Ashadha", "Sravana", "Dhanishta", "Shatabhisha", "P.Bhadrapada", "U.Bhādrapadā", "Revati" };
        public static String[] nakShortEng = { "Ashvi", "Bharn", "Kritt", "Rohin", "Mriga", "Ardra", "Punar", "Pushy", "Ashle", "Magha", "P.Phal", "U.Phal", "Hasta", "Chitr", "Swati", "Visha", "Anura", "Jyesh", "Mula", "P.Asha", "U.Asha", "Srava", "Dhani", "Shata", "P.Bhad", "U.Bhad", "Revat" };

        public static String[] nakLongHindi = {"अश्विनि", "भरणी", "कृत्तिका", "रोहिणी", "मृगशीर्ष", "आर्द्रा", "पुनर्वसु", "पुष्य", "अश्लेषा", "मघा", "पू० फ़ा०", "उ० फ़ा०", "हस्त", "चित्रा", "स्वाति", "विशाखा", "अनुराधा", "ज्येष्ठा", "मूल", "पू० षा०", "उ० षा०", "श्र\u200Cावण", "धनिष्ता", "शतभिषा", "पू० भाद्रपद", "उ० भाद्रपद", "रेवती" };
        public static String[] nakShortHindi = { "अश्विनि", "भरणी", "कृत्तिका", "रोहिणी", "मृगशीर्ष", "आर्द्रा", "पुनर्वसु", "पुष्य", "अश्लेषा", "मघा", "पू० फ़ा०", "उ० फ़ा०", "हस्त", "चित्रा", "स्वाति", "विशाखा", "अनुराधा", "ज्येष्ठा", "मूल", "पू० षा०", "उ० षा०", "श्र\u200Cावण", "धनिष्ता", "शतभिषा", "पू० भाद्रपद", "उ० भाद्रपद", "रेवती" };

        /// <summary>
        /// Hindi and Marathi both get nakShortHindi and every other language gets nakShortEng. The
        /// assignment before the switch is replaced in every branch. Unlike the planet and sign
        /// getters, the symbol setting is not consulted.
        /// </summary>
        public static String[] getNakNames()
        {
            String[] retlst;
            retlst = nakShortEng;
            switch (clsAppSettings.DefaultLanguage)
            {
                case language.Hindi:
                    retlst = nakShortHindi;
                    break;
                case language.Marathi:
                    retlst = nakShortHindi;
                    break;
                default:
                    retlst = nakShortEng;
                    break;
            }
            return retlst;
        }
        /// <summary>
        /// Hindi gets nakLongHindi. Every other language, Marathi included, gets nakLongEng.
        /// </summary>
        public static String[] getNakNamesFull()
        {
            String[] retlst;
            retlst = nakLongEng;
            switch (clsAppSettings.DefaultLanguage)
            {
                case language.Hindi:
                    retlst = nakLongHindi;
                    break;
                default:
                    retlst = nakLongEng;
                    break;
            }
            return retlst;
        }

        /// <summary>
        /// Makes the same choice as getNakNames: Hindi and Marathi get nakShortHindi and every
        /// other language gets nakShortEng.
        /// </summary>
        public static String[] getNakNamesR()
        {
            String[] retlst;
            retlst = nakShortEng;
            switch (clsAppSettings.DefaultLanguage)
            {
                case language.Hindi:
                    retlst = nakShortHindi;
                    break;
                case language.Marathi:
                    retlst = nakShortHindi;
                    break;
                default:
                    retlst = nakShortEng;
                    break;
            }
            return retlst;
        }

        /// <summary>
        /// Formats the numbers returned by clsSignificators.getSignificationPL for one planet.
        /// Elements from index 1 on are each written followed by ", ", and element 0 comes last
        /// after a "+". For example {5, 2, 7, 11} becomes "2, 7, 11, +5". With addNewline the text
        /// starts with "\n". An empty result array makes the read of sigpl[0] throw
        /// IndexOutOfRangeException.
        /// </summary>
        public string getsignificationandPlanetforDasha(int indexofpl, List<Dictionary<string, string>> lst, bool addNewline = false, int rotate = 0)
        {
            String retstr = "";
            if (addNewline)
            {
                retstr = "\n";
            }
            // indexofpl, lst and rotate are passed through unchanged, with false as the last
            // argument. This method only depends on the result being a non-empty int array.
            int[] sigpl = Gen_Classes.clsSignificators.getSignificationPL(indexofpl, lst, rotate, false);
            for (int i = 1; i < sigpl.Count(); i++)
            {
                retstr = retstr + (sigpl[i]).ToString() + ", ";
            }
            retstr = retstr + "+" + (sigpl[0]).ToString();
            return retstr;
        }

        /// <summary>
        /// Returns the planetShortEng index of a name from its first three letters, ignoring case.
        /// "Venus" becomes "VEN" and gives 6, "Ketu" gives 9, and a name with no match gives -1. A
        /// name shorter than three characters makes Substring throw ArgumentOutOfRangeException.
        /// SubLORD and SubSUbLord results are fed through here to become numbers.
        /// </summary>
        public static int getindexofPlanet(string plname)
        {
            plname = plname.ToUpper().Substring(0, 3);
            // Each array entry is upper-cased before IndexOf, so the comparison matches whatever
            // case the array holds. The array itself is not modified.
            return clsAstroCalc.planetShortEng.ToList().ToArray().Select(x => x.ToUpper()).ToList().IndexOf(plname);
        }

        #region Manglik



        /// <summary>
        /// Reports whether Mars sits in one of a set of houses in the given chart. It returns a
        /// list holding exactly one dictionary with the keys "chart", "Position" and "Result". Each
        /// row of lstpp needs a "Planets" value, a comma-separated list of planet numbers, and a
        /// "House" value. The house is taken from the first row whose list has an item containing
        /// "3", which is the planetShortEng index of "Mar".
        /// </summary>
        public  List<Dictionary<string, string>> getManglikRes(List<Dictionary<string, string>> lstpp, String chartname, int moonHousesub)
        {
            List<Dictionary<string, string>> list1 = new List<Dictionary<string, string>>();
            Dictionary<string, string> manglikDosh = new Dictionary<string, string>();
            manglikDosh.Add("chart","In the "+chartname+" Chart,");
            // Rows that are null or have an empty "Planets" value are skipped. If no row matches,
            // FirstOrDefault yields null and reading ["House"] throws NullReferenceException. A
            // row without a "Planets" key throws KeyNotFoundException.
            String MarsHousenum = lstpp.Where(x =>x != null && !string.IsNullOrEmpty(x["Planets"]) && x["Planets"].Split(',').ToList().Any(y => y != null && y.ToUpper().Contains("3"))).FirstOrDefault()["House"];
            // The house text is converted to a number to pick the ordinal word, so "10" gives
            // "Tenth". Non-numeric text throws FormatException, and a number outside 1 to 12
            // throws IndexOutOfRangeException.
            manglikDosh.Add("Position","Mars is Placed in "+unitsMap[Convert.ToInt32(MarsHousenum)-1]+" House.");
            String Res1Advice = "";
            // Houses 1, 2, 4, 7, 8 and 12 count as present. The test compares strings exactly, so
            // the House value must be written without padding or spaces.
            if ((MarsHousenum == "1" || MarsHousenum == "2" || MarsHousenum == "4" || MarsHousenum == "7" || MarsHousenum == "8" || MarsHousenum == "12"))
            {
                Res1Advice = "Hence Manglik Dosha is Present from " + chartname;
            }
            else
            {
                Res1Advice ="Hence Manglik Dosha is Not Present from " + chartname;
            }
            manglikDosh.Add("Result",Res1Advice);
            list1.Add(manglikDosh);
            return list1;
        }
        #endregion
        #region ASpects
        /// <summary>
        /// Builds a 13 × 13 table of gaps between every pair of longitudes PlntSeq[1] to
        /// PlntSeq[13]. Cell [x, y] compares PlntSeq[x + 1] with PlntSeq[y + 1], so row and column
        /// 0 are the Asc slot, in the same order as the name arrays. PlntSeq needs at least
        /// fourteen entries. The table is symmetric, and the diagonal and any pair at the same
        /// rounded degree hold "".
        /// </summary>
        public string[,] GetAspect(double[] PlntSeq)
        {
            double pl1;
            double pl2;
            int MXasp;
            int rvx;
            int rvy;
            string[,] PlantAspect = new string[13, 13];

            for (rvx = 0; rvx <= PlantAspect.GetUpperBound(0); rvx++)
            {
                 pl1 = PlntSeq[(rvx + 1)];
                for (rvy = 0; rvy <= PlantAspect.GetUpperBound(1); rvy++)
                {
                     pl2 = PlntSeq[(rvy + 1)];
                     // Convert.ToInt32 rounds to the nearest whole degree, with halves going to
                     // the even neighbour. A gap of 44.5 becomes 44 and 45.5 becomes 46, which can
                     // move a pair across a band edge in getaspectname.
                     MXasp = (pl2 > pl1) ? Convert.ToInt32(pl2 - pl1) : Convert.ToInt32(pl1 - pl2);
                    // Folds the gap onto the short way round the circle, giving 0 to 180. For
                    // example, planets at 350° and 10° differ by 340, which becomes 20.
                    MXasp = (MXasp > 180) ? (360 - MXasp) : MXasp;
                    if (MXasp == 0)
                    {
                        PlantAspect[rvx, rvy] = "";
                    }
                    else
                    {
                        // The cell holds the aspect abbreviation, a newline, then the gap in
                        // degrees. Sun at 10° and Moon at 100° give 90, so "SQUR\n90" in English.
                        // A gap outside every named band, such as 30, gives "\n30" with an empty
                        // first line.
                        PlantAspect[rvx, rvy] = (getaspectname((int)MXasp) + ("\n"+("" + (MXasp))));
                    }
                }
            }
            return PlantAspect;
        }


        /// <summary>
        /// Same rounding, folding and labels as GetAspect, but rows are the twelve house positions
        /// pphouse[0] to pphouse[11], which are 0-based. Columns are the thirteen planets
        /// PlntSeq[1] to PlntSeq[13]. pphouse needs twelve entries and PlntSeq fourteen, and the
        /// table is not symmetric.
        /// </summary>
        public string[,] GetHosueAspect(double[] PlntSeq, double[] pphouse)
        {
            double pl1;
            double pl2;
            int MXasp;
            int rvx;
            int rvy;
            string[,] PlantAspect = new string[12, 13];
            for (rvx = 0; rvx <= PlantAspect.GetUpperBound(0); rvx++)
            {
                pl1 = pphouse[rvx];
                for (rvy = 0; rvy <= PlantAspect.GetUpperBound(1); rvy++)
                {
                    pl2 = PlntSeq[(rvy + 1)];
                    MXasp = (pl2 > pl1) ? Convert.ToInt32(pl2 - pl1) : Convert.ToInt32(pl1 - pl2);
                    MXasp = (MXasp > 180) ? (360 - MXasp) : MXasp;
                    if (MXasp == 0)
                    {
                        PlantAspect[rvx, rvy] = "";
                    }
                    else
                    {
                        PlantAspect[rvx, rvy] = (getaspectname((int)MXasp) + ("\n" + ("" + (MXasp))));
                    }
                }
            }
            return PlantAspect;
        }
        /// <summary>
        /// Chooses a cell colour from the same degree bands that getaspectname uses. Light red
        /// covers the bands labelled PARL, CONJ, SEXT, QUIN, SESQ and QUQU (1, 0–8, 52–68, 70–74,
        /// 132–138, 147–153). Light green covers SSQR, SQUR, TRIN and OPPO (41–49, 82–98, 112–128,
        /// 172–188). Any other gap, such as 30, 69 or 100, stays white.
        /// </summary>
        public static Color getaspectColor(int difference_indeg)
        {
            Color line1color = Color.FromHex("#ffb3b3");
            Color line2color = Color.FromHex("#b3ffb3");

            Color rescolor = Color.White;
            if (difference_indeg == 1)
            {
                rescolor = line1color;
            }
            else if (difference_indeg == 0)//CONJ
            {
                rescolor = line1color;
            }
            else if (difference_indeg <= 8 && difference_indeg != 1)
            {
                rescolor = line1color;
            }
            else if (difference_indeg <= 49 && difference_indeg >= 41)
            {
                rescolor = line2color;
            }
            else if (difference_indeg <= 68 && difference_indeg >= 52)
            {
                rescolor = line1color;
            }
            else if (difference_indeg <= 74 && difference_indeg >= 70)
            {
                rescolor = line1color;
            }
            else if (difference_indeg <= 98 && difference_indeg >= 82)
            {
                rescolor = line2color;
            }
            else if (difference_indeg <= 128 && difference_indeg >= 112)
            {
                rescolor = line2color;
            }
            else if (difference_indeg <= 138 && difference_indeg >= 132)
            {
                rescolor = line1color;
            }
            else if (difference_indeg <= 153 && difference_indeg >= 147)
            {
                rescolor = line1color;
            }
            else if (difference_indeg <= 188 && difference_indeg >= 172)
            {
                rescolor = line2color;
            }
            return rescolor;

        }
        #endregion

        /// <summary>
        /// Returns an English or Hindi planet name for P from 1 to 13: 1 is Asc, 2 Sun, 3 Moon and
        /// so on to 13 Pluto, one higher than the name-array indexes. With Ret3 and English the
        /// name is cut to three letters, so "Mercury" becomes "Mer". The fourteen-slot array is
        /// rebuilt on every call.
        /// </summary>
        public static string GetPlanetName(int P, bool Ret3, language lang)
        {
            string temp = null;
            String[] StrPL = new String[14];
            switch (lang)
            {
                case language.English:
                    {
                        StrPL[1] = "Asc";
                        StrPL[2] = "Sun";
                        StrPL[3] = "Moon";
                        StrPL[4] = "Mars";
                        StrPL[5] = "Mercury";
                        StrPL[6] = "Jupiter";
                        StrPL[7] = "Venus";
                        StrPL[8] = "Saturn";
                        StrPL[9] = "Rahu";
                        StrPL[10] = "Ketu";
                        StrPL[11] = "Uranus";
                        StrPL[12] = "Neptune";
                        StrPL[13] = "Pluto";
                        break;
                    }

                case language.Hindi:
                    {
                        // The Hindi case fills the same slots with its own strings, which are
                        // returned untouched because trimming applies only to English.
                        StrPL[1] = "YkXu";
                        StrPL[2] = "lw;Z";
                        StrPL[3] = "pUnz";
                        StrPL[4] = "eaxy";
                        StrPL[5] = "cq/k";
                        StrPL[6] = "xq:";
                        StrPL[7] = "'kqØ";
                        StrPL[8] = "'kfu";
                        StrPL[9] = "jkgq";
                        StrPL[10] = "dsrq";
                        StrPL[11] = ";wjsul";
                        StrPL[12] = "usiV~;wu";
                        StrPL[13] = "IywVks";
                        break;
                    }
            }
            // Slot 0 is never filled, and a language other than English or Hindi fills no slots,
            // so either case returns null. A P outside 0 to 13 throws IndexOutOfRangeException.
            temp = StrPL[P];
            // Trimming applies only to English. With P = 0 the slot is null, so Remove throws
            // NullReferenceException.
            if (Ret3 & lang == language.English)
            {
                temp = StrPL[P].Remove(3, (StrPL[P].Length - 3));
            }
            return temp;
        }
        /// <summary>
        /// Builds one dictionary per house cusp from ppF2[1] to ppF2[12]; index 0 is ignored. Every
        /// dictionary gets "Degree" and "Pad". With blnretnum it also gets 0-based "Rashi" and
        /// "Nakshatra" numbers, "Planet" holding the cusp number 1 to 12, "House", and the sign,
        /// nakshatra and sub-lords as planetShortEng indexes. "Planet" here is not reduced by one
        /// as it is in getpp.
        /// </summary>
        public List<Dictionary<string, string>> getBhavMiddle(double[] ppF2, bool blnretnum = false)
        {
            List<Dictionary<string, string>> ppretchartF = new List<Dictionary<string, string>>();
            double Pldeg;
            int Rashi;
            int Nakshatra;
            Dictionary<string, string> pp;
            // The loop reads indexes 1 to 12, so ppF2 needs at least thirteen entries.
            for (int p = 1; p < 13; p++)
            {
                Pldeg = ppF2[p];
                pp = new Dictionary<string, string>();
                Rashi = GetRashiNum(Pldeg);
                Nakshatra = GetNakNum(Pldeg);


                // toDegMt gives the position inside its sign, not the full longitude. For example
                // 45.5° becomes "15:30:00".
                pp.Add("Degree", toDegMt(Pldeg));
                if (blnretnum)
                {
                    pp.Add("Planet", p.ToString());
                    // Sign and nakshatra numbers are stored 0-based so they can index the name
                    // arrays directly: 45° is sign 2, stored as "1".
                    pp.Add("Rashi", (Rashi - 1).ToString());
                    pp.Add("SignLord", RashilordNumFromNdeg(Pldeg).ToString());
                    pp.Add("Nakshatra", (Nakshatra - 1).ToString());
                    // Houses are counted by whole signs from the sign of ppF2[1]. The first cusp
                    // is therefore house 1, and any cusp in the same sign as the first is also
                    // house 1.
                    pp.Add("House", GetHouseOfPlanet(ppF2[1], Pldeg).ToString());
                    // NakshatraLord returns planetShortEng index plus one, so subtracting one puts
                    // it in the same numbering as SignLord and SubLord.
                    pp.Add("NakshatraLord", (NakshatraLord(Pldeg) - 1).ToString());
                    // SubLORD works in arcseconds, so degrees are multiplied by 3600. Its
                    // full-name result, such as "Venus", is turned into a planetShortEng index.
                    pp.Add("SubLord", getindexofPlanet(SubLORD(Pldeg * 3600)).ToString());
                }

                pp.Add("Pad", GetPad(Pldeg).ToString());
                ppretchartF.Add(pp);
            }
            return ppretchartF;
        }
        /// <summary>
        /// Builds one dictionary per longitude plntseq[1] to plntseq[13], in GetPlanetName order: 1
        /// Asc, 2 Sun, 3 Moon up to 13 Pluto. The list keeps that order, so entry 0 is Asc. Indexes
        /// 14 to 26 are read for the retrograde test, so plntseq needs at least 27 entries. House,
        /// Degree, Pad, Deblitated, Exalted and Retrograde are added for every row.
        /// </summary>
        public List<Dictionary<string, string>> getpp(double[] plntseq, bool retnum)
        {
            List<Dictionary<string, string>> ppretchart = new List<Dictionary<string, string>>();
            for (int p = 1; p <= 13; p++)
            {
                
                double Pldeg = plntseq[p];
                Dictionary<string, string> pp = new Dictionary<string, string>();
                int Rashi = GetRashiNum(Pldeg);
                int Nakshatra = GetNakNum(Pldeg);
                
                if (retnum)
                {
                    // The stored number is p - 1, which is the planetShortEng index: Sun is 1 and
                    // Mars is 3.
                    pp.Add("Planet", (p-1).ToString());
                    // Rashi and Nakshatra are stored 0-based; NakshatraLord is reduced by one to
                    // match planetShortEng numbering, as in getBhavMiddle.
                    pp.Add("Rashi", (Rashi - 1).ToString());                    
                   pp.Add("SignLord", RashilordNumFromNdeg(Pldeg).ToString());
                    pp.Add("Nakshatra", (Nakshatra - 1).ToString());                    
                   pp.Add("NakshatraLord", (NakshatraLord(Pldeg) - 1).ToString());
                   pp.Add("SubLord", getindexofPlanet(SubLORD(Pldeg * 3600)).ToString());
                   // SubSUbLord returns a three-letter code such as "VEN", and getindexofPlanet
                   // maps it to 6.
                   pp.Add("SubSubLord", getindexofPlanet(SubSUbLord(Pldeg * 3600)).ToString());
                }
                // The house comes from whole signs counted from the sign of plntseq[1], the Asc
                // slot, so Asc itself is always house 1.
                pp.Add("House", GetHouseOfPlanet(plntseq[1], Pldeg).ToString());
                pp.Add("Degree", toDegMt(Pldeg));
                pp.Add("Pad", GetPad(Pldeg).ToString());
                                        
                         // getDEB and getEXL receive the full English name and keep its first
                         // three letters. Asc, Rahu, Ketu and the outer planets match none of
                         // their cases and store "".
                         pp.Add("Deblitated", getDEB(GetPlanetName(p,false,language.English),Pldeg).ToString());
                         pp.Add("Exalted", getEXL(GetPlanetName(p,false,language.English),Pldeg).ToString());
                String plret;
                // p 9 and 10, which GetPlanetName maps to Rahu and Ketu, are always marked "RET".
                // For other rows the value at p + 13 is compared with the value at p. Because of
                // the p > 3 test, Asc, Sun and Moon never get "RET". For example, Mars with
                // plntseq[4] = 100.2 and plntseq[17] = 100.1 gets "RET".
                if (p==9 || p==10)
                {
                plret = "RET";
                }else
                {
                plret = (plntseq[p +13] < plntseq[p] && p > 3) ? "RET" : "";   
                }
                
                pp.Add("Retrograde", plret);
                // The Combust key exists only from the Moon row on, so rows 0 and 1 (Asc and Sun)
                // lack it, and reading it there throws KeyNotFoundException. The Sun's longitude
                // plntseq[2] is the reference point.
                if (p >= 3)
                {
                    pp.Add("Combust", getCOM(GetPlanetName(p, false,language.English), Pldeg, plntseq[2]).ToString());
                }
                ppretchart.Add(pp);
            }
            return ppretchart;
        }

        /// <summary>
        /// Returns the three-letter lord of the sign holding ndeg, in the same sign order as
        /// RashilordNumFromNdeg. 45° is sign 2 and gives "VEN". ndeg of 360 or more gives sign 13,
        /// and ndeg below 0 gives sign 0; both index outside the array and throw.
        /// </summary>
        public static string RashilordFromNdeg(double ndeg)
        {
            String[] arrRashilord = new String[] { "MAR", "VEN", "MER", "MOO", "SUN", "MER", "VEN", "MAR", "JUP", "SAT", "SAT", "JUP" };
            int Rashidx = GetRashiNum(ndeg);
            return (arrRashilord[(Rashidx - 1)]);
        }

        /// <summary>
        /// The cast truncates toward zero. So 0 to just under 30 gives 1, exactly 30 gives 2, and
        /// 359.9 gives 12. 360 gives 13, and any value in the open interval from -30 to 0 gives 0,
        /// so callers must pass 0 ≤ ndeg &lt; 360.
        /// </summary>
        public static int GetRashiNum(double ndeg)//1-12
        {
            return (int)((ndeg / 30d) + 1);
        }

        /// <summary>
        /// Splits an angle into sign index, whole degrees inside the sign, minutes and rounded
        /// seconds. It returns "dd:mm:ss" for the position inside the sign, or one two-digit part
        /// when retdec is 1, 2 or 3. For example 45.5° gives sign index 1, 15 degrees, 30 minutes
        /// and 0 seconds, so "15:30:00".
        /// </summary>
        public static string toDegMt(double ang, int retdec = 0)
        {
            long rdd = 0;
            long rdm = 0;
            long rds = 0;
            long rd = 0;
            // rdd is the 0-based sign and rdm the whole degrees inside it. Each next field
            // subtracts everything already counted, scaled to its unit.
            rdd = (int)(ang / 30);
            rdm = (int)(ang - (rdd * 30));
            rds = (int)((ang * 60) - (rdd * 30 * 60) - (rdm * 60));
            // Seconds are rounded by adding 0.5 before truncating, so 59.6 seconds becomes 60 and
            // the carries below handle it.
            rd = (int)((ang * 3600) - rdd * 30 * 3600 - rdm * 3600 - rds * 60 + 0.5);
            // The carries run from seconds up to signs in order, so one carry can cascade. For
            // example 29°59′59.7″ rounds to 60 seconds, then 60 minutes, then 30 degrees, and the
            // result becomes "00:00:00" at the start of the next sign.
            if ((rd == 60))
            {
                rds = (rds + 1);
                rd = 0;
            }
            if ((rds == 60))
            {
                rds = 0;
                rdm = (rdm + 1);
            }
            if ((rdm == 30))
            {
                rdm = 0;
                rdd = (rdd + 1);
            }
            // Wraps a carry past the twelfth sign back to the first, then makes rdd a 1-based sign
            // number.
            if ((rdd > 11))
            {
                rdd = (rdd - 12);
            }
            rdd = (rdd + 1);

            // retdec 1 returns only the degrees inside the sign, 2 only the minutes, and 3 only
            // the seconds. Any other value returns all three joined with colons.
            if (retdec == 1)
            {
                return rdm.ToString("00");
            }
            else if (retdec == 2)
            {
                return rds.ToString("00");
            }
            else if (retdec == 3)
            {
                return rd.ToString("00");
            }
            else
            {
                return rdm.ToString("00") + ":" + rds.ToString("00") + ":" + rd.ToString("00");
            }
        }

        /// <summary>
        /// Converts in two directions. With RET, a longitude written as degrees.minutes plus a
        /// letter, such as "82.45E", becomes a time offset written as hours.minutes. Without RET,
        /// an hours.minutes offset such as "5.30" becomes a longitude followed by E or W. Any
        /// exception returns null, so empty, null and non-numeric input all come back as null.
        /// </summary>
        public static string GetZoneConverted(string zonePar, bool RET)
        {
            try
            {
                string ret = null;
                string zone = null;
                zone = zonePar.ToUpper();

                double t;
                double bb;

                if (RET)
                {
                    // The last character is dropped without being read, so an input ending in W
                    // gives the same positive offset as one ending in E.
                    zone = zone.Remove((zone.Length - 1), 1);
                    double zfl = Convert.ToDouble(zone);
                    // The two digits after the point are read as minutes of arc: 82.45 gives 45.
                    double aa = (zfl - (int)zfl) * 100;
                    aa = Math.Round(aa);

                    // Arc minutes times 4 give seconds of time, and dividing by 3600 gives hours.
                    // For 82°45′: 82 × 60 + 45 = 4965, × 4 = 19860 seconds, which is 5.5167 hours.
                    t = (((((int)zfl * 60) + aa) * 4) / 60) / 60;
                    // Rounded as aa is: "82.45E" is 5 hours 31 minutes, not 30.999...
                    bb = Math.Round((t - System.Math.Truncate(t)) * 60, 9);
                    // Hours and whole minutes are joined with a dot, so the result reads as
                    // hours.minutes, not as decimal hours.
                    ret = ((int)t).ToString() + "." + ((int)bb).ToString();
                }
                else
                {
                    // The input is hours.minutes and may be negative, as in "-5.30". The sign is
                    // carried through Zr and t1 and decides the E or W suffix.
                    double Zn = Convert.ToDouble(zone);
                    // Rounded as aa is: "5.30" gives 30 minutes, not 29.999...
                    double Zr = Math.Round((Zn - System.Math.Truncate(Zn)) * 100);
                    // Minutes of time divided by 4 give degrees of longitude: (5 × 60 + 30) / 4 =
                    // 82.5.
                    double t1 = ((((int)Zn * 60) + Zr) / 4);

                    // The fraction of a degree times 60 gives arc minutes. 82.5 gives 30, so
                    // "82.30E", and "-5.30" gives -82.5, so "82.30W", since both parts are written
                    // as absolute values.
                    t = (t1 - System.Math.Truncate(t1)) * 60;
                    string myret = (Math.Abs((int)t1)).ToString() + "." + (Math.Abs((int)t)).ToString();
                    if ((int)t1 < 0)
                    {
                        ret = myret + "W";
                    }
                    else
                    {
                        ret = myret + "E";
                    }
                }

                return ret;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Uses whole-sign houses. hno[h] holds the sign number of house h, starting from the sign
        /// of asc and wrapping after 12. For example, with asc at 100° (sign 4), hno runs 4, 5, …,
        /// 12, 1, 2, 3, so a planet at 10° (sign 1) is in house 10. It returns 0 if the planet's
        /// sign is not 1 to 12, such as for ndeg of 360 or more.
        /// </summary>
        public static int GetHouseOfPlanet(double asc, double ndeg)
        {
            int[] hno = new int[13];
            int RashiAsc = 0;
            int rvas = 0;

            RashiAsc = GetRashiNum(asc);
            for (rvas = 1; rvas <= 12; rvas++)
            {
                hno[rvas] = RashiAsc;
                RashiAsc = RashiAsc + 1;
                if (RashiAsc > 12)
                {
                    RashiAsc = 1;
                }
            }

            int pl_rashi = GetRashiNum(ndeg);
            int H = 0;
            for (rvas = 1; rvas <= 12; rvas++)
            {
                if (pl_rashi == hno[rvas])
                {
                    H = rvas;
                    break;
                }
            }
            return H;
        }

        /// <summary>
        /// For a from 1 to 12, each value equals RashilordNumFromRashi(a) + 1, which is the planet
        /// numbering used by GetPlanetName, so sign 1 gives 4, "Mars". a = 0 returns 0, and
        /// anything outside 0 to 12 throws IndexOutOfRangeException.
        /// </summary>
        public static int RasLord(int a)
        {
            return (new int[] { 0, 4, 7, 5, 3, 2, 5, 7, 4, 6, 8, 8, 6 })[a];
        }

        /// <summary>
        /// Reduces the 1-based nakshatra number modulo 9, because the lords repeat in a nine-star
        /// cycle. naklord maps the 0 to 8 result to a number one above the planetShortEng index. 0°
        /// gives nakshatra 1, then 1, then 10 ("Ket" after getpp subtracts one). 13.5° gives
        /// 2.0125, then 2, then 7 ("Ven").
        /// </summary>
        public static int NakshatraLord(double ndeg)
        {
            // The cast drops the fraction left by modulus, so any position inside a nakshatra
            // gives the same lord.
            return naklord((int)(modulus((((ndeg * 3) / 40) + 1), 9)));
        }

        /// <summary>
        /// Returns the remainder after truncating division and keeps any fraction, so 20.5 mod 9 is
        /// 2.5. A negative xVar gives a negative remainder: -2 mod 9 is -2.
        /// </summary>
        public static double modulus( double xVar,int nDivisor)
        {
            return (xVar - (int)((xVar / nDivisor)) * nDivisor);
        }

        /// <summary>
        /// A fixed fourteen-entry lookup for a from 0 to 13. Any other value throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static int GPrinPos(int a)
        {
            return (new int[] { 0, 1, 2, 8, 5, 3, 6, 4, 7, 9, 10, 11, 12, 13 })[a];
        }
        /// <summary>
        /// The initializer's first element is replaced with 5, so the table is {5, 10, 7, 2, 3, 4,
        /// 9, 6, 8}. Input 0 stands for every ninth nakshatra (9, 18 and 27): 110° is nakshatra 9,
        /// which gives 0 and then 5, i.e. "Mer" after minus one. Input outside 0 to 8 throws.
        /// </summary>
        public static int naklord(int a)
        {
            int[] nn = new int[] { 0, 10, 7, 2, 3, 4, 9, 6, 8 };
            nn[0] = 5;
            return nn[a];
        }


        #region PD
        /// <summary>
        /// Returns the indexes in plant_gochar of the values in tempo, in ascending order of value,
        /// where tempo is a sorted copy of plant_gochar. Equal values all map to the first index
        /// holding them. Example: plant_gochar {3, 1, 2} with tempo {1, 2, 3} gives {1, 2, 0}.
        /// </summary>
        public static int[] GetposofGreatArr(double[] tempo, double[] plant_gochar)
        {
            int i = 0;
            // The result has the same length as tempo. i advances only when a match is stored, so
            // a tempo value missing from plant_gochar leaves the last entries at 0. plant_gochar
            // must be at least as long as tempo, because both loops index it up to tempo.Length -
            // 1.
            int[] FindMax = new int[tempo.Length];
            int j;
            for (j = 0; j <= tempo.Length - 1; j++)
            {
                if (tempo[j] == plant_gochar[j])
                {
                    FindMax[i] = j;
                    i = i + 1;
                }
                else
                {
                    int k;
                    // Otherwise searches plant_gochar for the value. With duplicates the first
                    // matching index is taken, so equal values all map to that same index.
                    for (k = 0; k <= tempo.Length - 1; k++)
                    {
                        if (tempo[j] == plant_gochar[k])
                        {
                            FindMax[i] = k;
                            i = i + 1;
                            break;
                        }
                    }
                }
            }
            return FindMax;
        }
        /// <summary>
        /// arrnakshatr rows 1 to 27 hold the 0-based nakshatra number as text in column 1, the name
        /// in column 2 and its lord's full name in column 3. arrsubload rows 1 to 9 hold a lord's
        /// name in column 1 and its span in arcseconds in column 2. Row 0 and column 0 of both stay
        /// null. The nine spans sum to 48000″, one nakshatra width of 13°20′.
        /// </summary>
        static string[,] arrnakshatr = new string[28, 4];
        static string[,] arrsubload = new string[10, 3];
        #region SUB-SUBLORD

        /// <summary>
        /// Writes the same constants on every call. SubLORD and SubSUbLord call it first, so the
        /// shared tables are filled before they read them; code reading the tables before any such
        /// call sees nulls.
        /// </summary>
        public static void subsubinitizer()
        {
            // The lords sit in cycle order, and SubLORD walks forward from the nakshatra lord's
            // row, wrapping from row 9 back to row 1.
            arrsubload[1, 1] = "Ketu";
            arrsubload[1, 2] = "2800";
            arrsubload[2, 1] = "Venus";
            arrsubload[2, 2] = "8000";
            arrsubload[3, 1] = "Sun";
            arrsubload[3, 2] = "2400";
            arrsubload[4, 1] = "Moon";
            arrsubload[4, 2] = "4000";
            arrsubload[5, 1] = "Mars";
            arrsubload[5, 2] = "2800";
            arrsubload[6, 1] = "Rahu";
            arrsubload[6, 2] = "7200";
            arrsubload[7, 1] = "Jupiter";
            arrsubload[7, 2] = "6400";
            arrsubload[8, 1] = "Saturn";
            arrsubload[8, 2] = "7600";
            arrsubload[9, 1] = "Mercury";
            arrsubload[9, 2] = "6800";
            // Column 1 must equal ((int)(arcseconds / 48000)).ToString(), because SubLORD and
            // SubSUbLord find a row by comparing with that text. The lord column repeats the nine
            // names of arrsubload three times across the 27 rows.
            arrnakshatr[1, 1] = "0";
            arrnakshatr[1, 2] = "Ashwini";
            arrnakshatr[1, 3] = "Ketu";
            arrnakshatr[2, 1] = "1";
            arrnakshatr[2, 2] = "Bharani";
            arrnakshatr[2, 3] = "Venus";
            arrnakshatr[3, 1] = "2";
            arrnakshatr[3, 2] = "Krittika";
            arrnakshatr[3, 3] = "Sun";
            arrnakshatr[4, 1] = "3";
            arrnakshatr[4, 2] = "Rohini";
            arrnakshatr[4, 3] = "Moon";
            arrnakshatr[5, 1] = "4";
            arrnakshatr[5, 2] = "Mrigasira";
            arrnakshatr[5, 3] = "Mars";
            arrnakshatr[6, 1] = "5";
            arrnakshatr[6, 2] = "Ardra";
            arrnakshatr[6, 3] = "Rahu";
            arrnakshatr[7, 1] = "6";
            arrnakshatr[7, 2] = "Punarva";
            arrnakshatr[7, 3] = "Jupiter";
            arrnakshatr[8, 1] = "7";
            arrnakshatr[8, 2] = "Pushya";
            arrnakshatr[8, 3] = "Saturn";
            arrnakshatr[9, 1] = "8";
            arrnakshatr[9, 2] = "Ashlesha";
            arrnakshatr[9, 3] = "Mercury";
            arrnakshatr[10, 1] = "9";
            arrnakshatr[10, 2] = "Magha";
            arrnakshatr[10, 3] = "Ketu";
            arrnakshatr[11, 1] = "10";
            arrnakshatr[11, 2] = "P.Phalg";
            arrnakshatr[11, 3] = "Venus";
            arrnakshatr[12, 1] = "11";
            arrnakshatr[12, 2] = "U.Phalg";
            arrnakshatr[12, 3] = "Sun";
            arrnakshatr[13, 1] = "12";
            arrnakshatr[13, 2] = "Hasta";
            arrnakshatr[13, 3] = "Moon";
            arrnakshatr[14, 1] = "13";
            arrnakshatr[14, 2] = "Chitra";
            arrnakshatr[14, 3] = "Mars";
            arrnakshatr[15, 1] = "14";
            arrnakshatr[15, 2] = "Swati";
            arrnakshatr[15, 3] = "Rahu";
            arrnakshatr[16, 1] = "15";
            arrnakshatr[16, 2] = "Vishakha";
            arrnakshatr[16, 3] = "Jupiter";
            arrnakshatr[17, 1] = "16";
            arrnakshatr[17, 2] = "Anuradha";
            arrnakshatr[17, 3] = "Saturn";
            arrnakshatr[18, 1] = "17";
            arrnakshatr[18, 2] = "Jyeshtha";
            arrnakshatr[18, 3] = "Mercury";
            arrnakshatr[19, 1] = "18";
            arrnakshatr[19, 2] = "Moola";
            arrnakshatr[19, 3] = "Ketu";
            arrnakshatr[20, 1] = "19";
            arrnakshatr[20, 2] = "P.Asadh";
            arrnakshatr[20, 3] = "Venus";
            arrnakshatr[21, 1] = "20";
            arrnakshatr[21, 2] = "U.Asadh";
            arrnakshatr[21, 3] = "Sun";
            arrnakshatr[22, 1] = "21";
            arrnakshatr[22, 2] = "Shravana";
            arrnakshatr[22, 3] = "Moon";
            arrnakshatr[23, 1] = "22";
            arrnakshatr[23, 2] = "Dhanista";
            arrnakshatr[23, 3] = "Mars";
            arrnakshatr[24, 1] = "23";
            arrnakshatr[24, 2] = "Shatabhi";
            arrnakshatr[24, 3] = "Rahu";
            arrnakshatr[25, 1] = "24";
            arrnakshatr[25, 2] = "P.Bhadra";
            arrnakshatr[25, 3] = "Jupiter";
            arrnakshatr[26, 1] = "25";
            arrnakshatr[26, 2] = "U.Bhadra";
            arrnakshatr[26, 3] = "Saturn";
            arrnakshatr[27, 1] = "26";
            arrnakshatr[27, 2] = "Revati";
            arrnakshatr[27, 3] = "Mercury";
        }
        #endregion
        /// <summary>
        /// Returns the lord of the sign holding ndeg as a planetShortEng index, using the same sign
        /// order as RashilordFromNdeg. 45° is sign 2, which gives 6, "Ven". Out-of-range degrees
        /// throw, as they do there.
        /// </summary>
        public static int RashilordNumFromNdeg(double ndeg)
        {
            int[] arrRashilord = new int[] { 3, 6, 4, 2, 1, 4, 6, 3, 5, 7, 7, 5 };
            int Rashidx = GetRashiNum(ndeg);
            return (arrRashilord[(Rashidx - 1)]);
        }

        /// <summary>
        /// Each nakshatra spans 40/3 ≈ 13.333°. So 13.33° gives 1, 13.34° gives 2 and 359.9° gives
        /// 27, while 360° gives 28, which fits none of the name arrays.
        /// </summary>
        public static int GetNakNum(double ndeg)//1-27
        {
            return (int)(((ndeg * 3) / 40) + 1);
        }

        /// <summary>
        /// Splits each nakshatra into four quarters of 3°20′ and returns 1 to 4. For 5°, t = 0.375,
        /// so 4 × 0.375 + 1 = 2.5, which truncates to 2.
        /// </summary>
        public static int GetPad(double ndeg)  //1-4
        {
            double t = (ndeg * 3) / 40;
            return (int)(4 * (t - System.Math.Truncate(t)) + 1);
        }

        /// <summary>
        /// PLpos is in arcseconds. The integer part of PLpos / 48000 is the 0-based nakshatra, and
        /// its lord is found in arrnakshatr. Starting at that lord's row in arrsubload, spans are
        /// added in cycle order until their total passes the offset into the nakshatra. For PLpos
        /// 10000 (2°46′40″), the nakshatra is 0 with lord Ketu: 2800 ≤ 10000, so Venus is added,
        /// making 10800 &gt; 10000, and the result is "Venus".
        /// </summary>
        public static string SubLORD(double PLpos)
        {
            double tt1;
            double lp = 0;

            int n;
            double a1;
            int i = 1;
            int f;
            string str = "";

            // Refills the shared lookup tables before they are read.
            subsubinitizer();
            // tt1 carries the nakshatra number in its integer part, and a1 is how far into that
            // nakshatra the position lies, in arcseconds (0 up to 48000).
            tt1 = PLpos / 48000;
            a1 = (tt1 - (int)tt1) * 48000;

            // The loop compares against the text stored in column 1 and has no break, so the last
            // match wins; each number appears once. If none matches, such as at 360° or more, str
            // stays "".
            for (f = 1; f <= 27; f++)
            {
                if (arrnakshatr[f, 1] == ((int)tt1).ToString())
                {
                    str = arrnakshatr[f, 3];
                }
            }

            // The walk starts with the nakshatra lord's own span, so the first part of every
            // nakshatra belongs to its own lord.
            for (n = 1; n <= 9; n++)
            {
                if (str.ToUpper() == arrsubload[n, 1].ToUpper())
                {
                    lp = Convert.ToDouble(arrsubload[n, 2]);
                    i = n;
                    break;
                }                
            }
            // The test is <=, so a position exactly on a boundary goes to the next lord. The nine
            // spans total 48000, which is more than any a1 below 48000, so the walk ends within
            // one cycle.
            while (lp <= a1)
            {
                //Once found, start adding subsequent values until we exceed a1
                i++;
                if (i == 10)
                {
                    i = 1;
                }
                lp = lp + Convert.ToDouble(arrsubload[i, 2]);
            }            
            // Returns the full name, such as "Venus". getpp and getBhavMiddle turn it into an
            // index through getindexofPlanet.
            return arrsubload[i, 1];
        }

        /// <summary>
        /// Finds the nakshatra lord as SubLORD does, reduces PLpos to the offset inside its 30°
        /// sign, and then takes the row of sl for that lord with the last start at or below the
        /// offset. It returns that row's column 3, a three-letter code such as "JUP".
        /// </summary>
        public static string SubSUbLord(double PLpos)
        {
            double tt;
            double tt1;
            int ij = 0;
            double ns;
            string SbLrd = "";
            string tSl = "";

            subsubinitizer();
            // Each of the 729 rows has a star-lord code in column 1, the returned code in column
            // 3, and a running start in arcseconds in column 4, covering the first 120°. Column 6
            // is that start reduced into its own 30° sign, restarting after a sign boundary:
            // 108380 becomes 380. Nine nakshatras fill 120°, the lord cycle repeats every nine,
            // and 120° is four whole signs, so star lord plus sign offset picks the right row in
            // all three repeats.
            string[,] sl = new string[,] {
{"1402", "KET", "KET", "KET", "0", "0 0 0", "0"},
{"1403", "KET", "KET", "VEN", "163", "0 2 43", "163"},
{"1404", "KET", "KET", "SUN", "630", "0 10 30", "630"},
{"1405", "KET", "KET", "MOO", "770", "0 12 50", "770"},
{"1406", "KET", "KET", "MAR", "1004", "0 16 44", "1004"},
{"1407", "KET", "KET", "RAH", "1167", "0 19 27", "1167"},
{"1408", "KET", "KET", "JUP", "1587", "0 26 27", "1587"},
{"1409", "KET", "KET", "SAT", "1960", "0 32 40", "1960"},
{"1410", "KET", "KET", "MER", "2403", "0 40 3", "2403"},
{"1411", "KET", "VEN", "VEN", "2800", "0 46 40", "2800"},
{"1412", "KET", "VEN", "SUN", "4132", "1 8 52", "4132"},
{"1413", "KET", "VEN", "MOO", "4532", "1 15 32", "4532"},
{"1414", "KET", "VEN", "MAR", "5199", "1 26 39", "5199"},
{"1415", "KET", "VEN", "RAH", "5666", "1 34 26", "5666"},
{"1416", "KET", "VEN", "JUP", "6866", "1 54 26", "6866"},
{"1417", "KET", "VEN", "SAT", "7933", "2 12 13", "7933"},
{"1418", "KET", "VEN", "MER", "9200", "2 33 20", "9200"},
{"1419", "KET", "VEN", "KET", "10333", "2 52 13", "10333"},
{"1420", "KET", "SUN", "SUN", "10800", "3 0 0", "10800"},
{"1421", "KET", "SUN", "MOO", "10920", "3 1 60", "10920"},
{"1422", "KET", "SUN", "MAR", "11120", "3 5 20", "11120"},
{"1423", "KET", "SUN", "RAH", "11260", "3 7 40", "11260"},
{"1424", "KET", "SUN", "JUP", "11620", "3 13 40", "11620"},
{"1425", "KET", "SUN", "SAT", "11940", "3 19 0", "11940"},
{"1426", "KET", "SUN", "MER", "12320", "3 25 20", "12320"},
{"1427", "KET", "SUN", "KET", "12660", "3 30 60", "12660"},
{"1428", "KET", "SUN", "VEN", "12800", "3 33 20", "12800"},
{"1429", "KET", "MOO", "MOO", "13200", "3 39 60", "13200"},
{"1430", "KET", "MOO", "MAR", "13533", "3 45 33", "13533"},
{"1431", "KET", "MOO", "RAH", "13767", "3 49 27", "13767"},
{"1432", "KET", "MOO", "JUP", "14367", "3 59 27", "14367"},
{"1433", "KET", "MOO", "SAT", "14900", "4 8 20", "14900"},
{"1434", "KET", "MOO", "MER", "15533", "4 18 53", "15533"},
{"1435", "KET", "MOO", "KET", "16099", "4 28 19", "16099"},
{"1436", "KET", "MOO", "VEN", "16333", "4 32 13", "16333"},
{"1437", "KET", "MOO", "SUN", "17000", "4 43 20", "17000"},
{"1438", "KET", "MAR", "MAR", "17200", "4 46 40", "17200"},
{"1439", "KET", "MAR", "RAH", "17363", "4 49 23", "17363"},
{"1440", "KET", "MAR", "JUP", "17783", "4 56 23", "17783"},
{"1441", "KET", "MAR", "SAT", "18156", "5 2 36", "18156"},
{"1442", "KET", "MAR", "MER", "18599", "5 9 59", "18599"},
{"1443", "KET", "MAR", "KET", "18996", "5 16 36", "18996"},
{"1444", "KET", "MAR", "VEN", "19159", "5 19 19", "19159"},
{"1445", "KET", "MAR", "SUN", "19626", "5 27 6", "19626"},
{"1446", "KET", "MAR", "MOO", "19766", "5 29 26", "19766"},
{"1447", "KET", "RAH", "RAH", "20000", "5 33 20", "20000"},
{"1448", "KET", "RAH", "JUP", "21080", "5 51 20", "21080"},
{"1449", "KET", "RAH", "SAT", "22040", "6 7 20", "22040"},
{"1450", "KET", "RAH", "MER", "23180", "6 26 20", "23180"},
{"1451", "KET", "RAH", "KET", "24200", "6 43 20", "24200"},
{"1452", "KET", "RAH", "VEN", "24620", "6 50 20", "24620"},
{"1453", "KET", "RAH", "SUN", "25820", "7 10 20", "25820"},
{"1454", "KET", "RAH", "MOO", "26180", "7 16 20", "26180"},
{"1455", "KET", "RAH", "MAR", "26780", "7 26 20", "26780"},
{"1456", "KET", "JUP", "JUP", "27200", "7 33 20", "27200"},
{"1457", "KET", "JUP", "SAT", "28054", "7 47 34", "28054"},
{"1458", "KET", "JUP", "MER", "29067", "8 4 27", "29067"},
{"1459", "KET", "JUP", "KET", "29974", "8 19 34", "29974"},
{"1460", "KET", "JUP", "VEN", "30347", "8 25 47", "30347"},
{"1461", "KET", "JUP", "SUN", "31414", "8 43 34", "31414"},
{"1462", "KET", "JUP", "MOO", "31734", "8 48 54", "31734"},
{"1463", "KET", "JUP", "MAR", "32267", "8 57 47", "32267"},
{"1464", "KET", "JUP", "RAH", "32640", "9 3 60", "32640"},
{"1465", "KET", "SAT", "SAT", "33600", "9 20 0", "33600"},
{"1466", "KET", "SAT", "MER", "34803", "9 40 3", "34803"},
{"1467", "KET", "SAT", "KET", "35881", "9 58 1", "35881"},
{"1468", "KET", "SAT", "VEN", "36324", "10 5 24", "36324"},
{"1469", "KET", "SAT", "SUN", "37591", "10 26 31", "37591"},
{"1470", "KET", "SAT", "MOO", "37971", "10 32 51", "37971"},
{"1471", "KET", "SAT", "MAR", "38604", "10 43 24", "38604"},
{"1472", "KET", "SAT", "RAH", "39047", "10 50 47", "39047"},
{"1473", "KET", "SAT", "JUP", "40187", "11 9 47", "40187"},
{"1474", "KET", "MER", "MER", "41200", "11 26 40", "41200"},
{"1475", "KET", "MER", "KET", "42162", "11 42 42", "42162"},
{"1476", "KET", "MER", "VEN", "42559", "11 49 19", "42559"},
{"1477", "KET", "MER", "SUN", "43692", "12 8 12", "43692"},
{"1478", "KET", "MER", "MOO", "44032", "12 13 52", "44032"},
{"1479", "KET", "MER", "MAR", "44598", "12 23 18", "44598"},
{"1480", "KET", "MER", "RAH", "44995", "12 29 55", "44995"},
{"1481", "KET", "MER", "JUP", "46015", "12 46 55", "46015"},
{"1482", "KET", "MER", "SAT", "46922", "13 2 2", "46922"},
{"1483", "VEN", "VEN", "VEN", "48000", "13 20 0", "48000"},
{"1484", "VEN", "VEN", "SUN", "49332", "13 42 12", "49332"},
{"1485", "VEN", "VEN", "MOO", "49732", "13 48 52", "49732"},
{"1486", "VEN", "VEN", "MAR", "50399", "13 59 59", "50399"},
{"1487", "VEN", "VEN", "RAH", "50866", "14 7 46", "50866"},
{"1488", "VEN", "VEN", "JUP", "52066", "14 27 46", "52066"},
{"1489", "VEN", "VEN", "SAT", "53133", "14 45 33", "53133"},
{"1490", "VEN", "VEN", "MER", "54400", "15 6 40", "54400"},
{"1491", "VEN", "VEN", "KET", "55533", "15 25 33", "55533"},
{"1492", "VEN", "SUN", "SUN", "56000", "15 33 20", "56000"},
{"1493", "VEN", "SUN", "MOO", "56120", "15 35 20", "56120"},
{"1494", "VEN", "SUN", "MAR", "56320", "15 38 40", "56320"},
{"1495", "VEN", "SUN", "RAH", "56460", "15 41 0", "56460"},
{"1496", "VEN", "SUN", "JUP", "56820", "15 46 60", "56820"},
{"1497", "VEN", "SUN", "SAT", "57140", "15 52 20", "57140"},
{"1498", "VEN", "SUN", "MER", "57520", "15 58 40", "57520"},
{"1499", "VEN", "SUN", "KET", "57860", "16 4 20", "57860"},
{"1500", "VEN", "SUN", "VEN", "58000", "16 6 40", "58000"},
{"1501", "VEN", "MOO", "MOO", "58400", "16 13 20", "58400"},
{"1502", "VEN", "MOO", "MAR", "58733", "16 18 53", "58733"},
{"1503", "VEN", "MOO", "RAH", "58967", "16 22 47", "58967"},
{"1504", "VEN", "MOO", "JUP", "59567", "16 32 47", "59567"},
{"1505", "VEN", "MOO", "SAT", "60100", "16 41 40", "60100"},
{"1506", "VEN", "MOO", "MER", "60733", "16 52 13", "60733"},
{"1507", "VEN", "MOO", "KET", "61299", "17 1 39", "61299"},
{"1508", "VEN", "MOO", "VEN", "61533", "17 5 33", "61533"},
{"1509", "VEN", "MOO", "SUN", "62200", "17 16 40", "62200"},
{"1510", "VEN", "MAR", "MAR", "62400", "17 19 60", "62400"},
{"1511", "VEN", "MAR", "RAH", "62563", "17 22 43", "62563"},
{"1512", "VEN", "MAR", "JUP", "62983", "17 29 43", "62983"},
{"1513", "VEN", "MAR", "SAT", "63356", "17 35 56", "63356"},
{"1514", "VEN", "MAR", "MER", "63799", "17 43 19", "63799"},
{"1515", "VEN", "MAR", "KET", "64196", "17 49 56", "64196"},
{"1516", "VEN", "MAR", "VEN", "64359", "17 52 39", "64359"},
{"1517", "VEN", "MAR", "SUN", "64826", "18 0 26", "64826"},
{"1518", "VEN", "MAR", "MOO", "64966", "18 2 46", "64966"},
{"1519", "VEN", "RAH", "RAH", "65200", "18 6 40", "65200"},
{"1520", "VEN", "RAH", "JUP", "66280", "18 24 40", "66280"},
{"1521", "VEN", "RAH", "SAT", "67240", "18 40 40", "67240"},
{"1522", "VEN", "RAH", "MER", "68380", "18 59 40", "68380"},
{"1523", "VEN", "RAH", "KET", "69400", "19 16 40", "69400"},
{"1524", "VEN", "RAH", "VEN", "69820", "19 23 40", "69820"},
{"1525", "VEN", "RAH", "SUN", "71020", "19 43 40", "71020"},
{"1526", "VEN", "RAH", "MOO", "71380", "19 49 40", "71380"},
{"1527", "VEN", "RAH", "MAR", "71980", "19 59 40", "71980"},
{"1528", "VEN", "JUP", "JUP", "72400", "20 6 40", "72400"},
{"1529", "VEN", "JUP", "SAT", "73254", "20 20 54", "73254"},
{"1530", "VEN", "JUP", "MER", "74267", "20 37 47", "74267"},
{"1531", "VEN", "JUP", "KET", "75174", "20 52 54", "75174"},
{"1532", "VEN", "JUP", "VEN", "75547", "20 59 7", "75547"},
{"1533", "VEN", "JUP", "SUN", "76614", "21 16 54", "76614"},
{"1534", "VEN", "JUP", "MOO", "76934", "21 22 14", "76934"},
{"1535", "VEN", "JUP", "MAR", "77467", "21 31 7", "77467"},
{"1536", "VEN", "JUP", "RAH", "77840", "21 37 20", "77840"},
{"1537", "VEN", "SAT", "SAT", "78800", "21 53 20", "78800"},
{"1538", "VEN", "SAT", "MER", "80003", "22 13 23", "80003"},
{"1539", "VEN", "SAT", "KET", "81081", "22 31 21", "81081"},
{"1540", "VEN", "SAT", "VEN", "81524", "22 38 44", "81524"},
{"1541", "VEN", "SAT", "SUN", "82791", "22 59 51", "82791"},
{"1542", "VEN", "SAT", "MOO", "83171", "23 6 11", "83171"},
{"1543", "VEN", "SAT", "MAR", "83804", "23 16 44", "83804"},
{"1544", "VEN", "SAT", "RAH", "84247", "23 24 7", "84247"},
{"1545", "VEN", "SAT", "JUP", "85387", "23 43 7", "85387"},
{"1546", "VEN", "MER", "MER", "86400", "24 0 0", "86400"},
{"1547", "VEN", "MER", "KET", "87362", "24 16 2", "87362"},
{"1548", "VEN", "MER", "VEN", "87759", "24 22 39", "87759"},
{"1549", "VEN", "MER", "SUN", "88892", "24 41 32", "88892"},
{"1550", "VEN", "MER", "MOO", "89232", "24 47 12", "89232"},
{"1551", "VEN", "MER", "MAR", "89798", "24 56 38", "89798"},
{"1552", "VEN", "MER", "RAH", "90195", "25 3 15", "90195"},
{"1553", "VEN", "MER", "JUP", "91215", "25 20 15", "91215"},
{"1554", "VEN", "MER", "SAT", "92122", "25 35 22", "92122"},
{"1555", "VEN", "KET", "KET", "93200", "25 53 20", "93200"},
{"1556", "VEN", "KET", "VEN", "93363", "25 56 3", "93363"},
{"1557", "VEN", "KET", "SUN", "93830", "26 3 50", "93830"},
{"1558", "VEN", "KET", "MOO", "93970", "26 6 10", "93970"},
{"1559", "VEN", "KET", "MAR", "94204", "26 10 4", "94204"},
{"1560", "VEN", "KET", "RAH", "94367", "26 12 47", "94367"},
{"1561", "VEN", "KET", "JUP", "94787", "26 19 47", "94787"},
{"1562", "VEN", "KET", "SAT", "95160", "26 26 0", "95160"},
{"1563", "VEN", "KET", "MER", "95603", "26 33 23", "95603"},
{"1564", "SUN", "SUN", "SUN", "96000", "26 40 0", "96000"},
{"1565", "SUN", "SUN", "MOO", "96120", "26 41 60", "96120"},
{"1566", "SUN", "SUN", "MAR", "96320", "26 45 20", "96320"},
{"1567", "SUN", "SUN", "RAH", "96460", "26 47 40", "96460"},
{"1568", "SUN", "SUN", "JUP", "96820", "26 53 40", "96820"},
{"1569", "SUN", "SUN", "SAT", "97140", "26 59 0", "97140"},
{"1570", "SUN", "SUN", "MER", "97520", "27 5 20", "97520"},
{"1571", "SUN", "SUN", "KET", "97860", "27 11 0", "97860"},
{"1572", "SUN", "SUN", "VEN", "98000", "27 13 20", "98000"},
{"1573", "SUN", "MOO", "MOO", "98400", "27 19 60", "98400"},
{"1574", "SUN", "MOO", "MAR", "98733", "27 25 33", "98733"},
{"1575", "SUN", "MOO", "RAH", "98967", "27 29 27", "98967"},
{"1576", "SUN", "MOO", "JUP", "99567", "27 39 27", "99567"},
{"1577", "SUN", "MOO", "SAT", "100100", "27 48 20", "100100"},
{"1578", "SUN", "MOO", "MER", "100733", "27 58 53", "100733"},
{"1579", "SUN", "MOO", "KET", "101299", "28 8 19", "101299"},
{"1580", "SUN", "MOO", "VEN", "101533", "28 12 13", "101533"},
{"1581", "SUN", "MOO", "SUN", "102200", "28 23 20", "102200"},
{"1582", "SUN", "MAR", "MAR", "102400", "28 26 40", "102400"},
{"1583", "SUN", "MAR", "RAH", "102563", "28 29 23", "102563"},
{"1584", "SUN", "MAR", "JUP", "102983", "28 36 23", "102983"},
{"1585", "SUN", "MAR", "SAT", "103356", "28 42 36", "103356"},
{"1586", "SUN", "MAR", "MER", "103799", "28 49 59", "103799"},
{"1587", "SUN", "MAR", "KET", "104196", "28 56 36", "104196"},
{"1588", "SUN", "MAR", "VEN", "104359", "28 59 19", "104359"},
{"1589", "SUN", "MAR", "SUN", "104826", "29 7 6", "104826"},
{"1590", "SUN", "MAR", "MOO", "104966", "29 9 26", "104966"},
{"1591", "SUN", "RAH", "RAH", "105200", "29 13 20", "105200"},
{"1592", "SUN", "RAH", "JUP", "106280", "29 31 20", "106280"},
{"1593", "SUN", "RAH", "SAT", "107240", "29 47 20", "107240"},
{"1594", "SUN", "RAH", "MER", "108380", "0 6 20", "380"},
{"1595", "SUN", "RAH", "KET", "109400", "0 23 20", "1400"},
{"1596", "SUN", "RAH", "VEN", "109820", "0 30 20", "1820"},
{"1597", "SUN", "RAH", "SUN", "111020", "0 50 20", "3020"},
{"1598", "SUN", "RAH", "MOO", "111380", "0 56 20", "3380"},
{"1599", "SUN", "RAH", "MAR", "111980", "1 6 20", "3980"},
{"1600", "SUN", "JUP", "JUP", "112400", "1 13 20", "4400"},
{"1601", "SUN", "JUP", "SAT", "113254", "1 27 34", "5254"},
{"1602", "SUN", "JUP", "MER", "114267", "1 44 27", "6267"},
{"1603", "SUN", "JUP", "KET", "115174", "1 59 34", "7174"},
{"1604", "SUN", "JUP", "VEN", "115547", "2 5 47", "7547"},
{"1605", "SUN", "JUP", "SUN", "116614", "2 23 34", "8614"},
{"1606", "SUN", "JUP", "MOO", "116934", "2 28 54", "8934"},
{"1607", "SUN", "JUP", "MAR", "117467", "2 37 47", "9467"},
{"1608", "SUN", "JUP", "RAH", "117840", "2 44 0", "9840"},
{"1609", "SUN", "SAT", "SAT", "118800", "3 0 0", "10800"},
{"1610", "SUN", "SAT", "MER", "120003", "3 20 3", "12003"},
{"1611", "SUN", "SAT", "KET", "121081", "3 38 1", "13081"},
{"1612", "SUN", "SAT", "VEN", "121524", "3 45 24", "13524"},
{"1613", "SUN", "SAT", "SUN", "122791", "4 6 31", "14791"},
{"1614", "SUN", "SAT", "MOO", "123171", "4 12 51", "15171"},
{"1615", "SUN", "SAT", "MAR", "123804", "4 23 24", "15804"},
{"1616", "SUN", "SAT", "RAH", "124247", "4 30 47", "16247"},
{"1617", "SUN", "SAT", "JUP", "125387", "4 49 47", "17387"},
{"1618", "SUN", "MER", "MER", "126400", "5 6 40", "18400"},
{"1619", "SUN", "MER", "KET", "127362", "5 22 42", "19362"},
{"1620", "SUN", "MER", "VEN", "127759", "5 29 19", "19759"},
{"1621", "SUN", "MER", "SUN", "128892", "5 48 12", "20892"},
{"1622", "SUN", "MER", "MOO", "129232", "5 53 52", "21232"},
{"1623", "SUN", "MER", "MAR", "129798", "6 3 18", "21798"},
{"1624", "SUN", "MER", "RAH", "130195", "6 9 55", "22195"},
{"1625", "SUN", "MER", "JUP", "131215", "6 26 55", "23215"},
{"1626", "SUN", "MER", "SAT", "132122", "6 42 2", "24122"},
{"1627", "SUN", "KET", "KET", "133200", "7 0 0", "25200"},
{"1628", "SUN", "KET", "VEN", "133363", "7 2 43", "25363"},
{"1629", "SUN", "KET", "SUN", "133830", "7 10 30", "25830"},
{"1630", "SUN", "KET", "MOO", "133970", "7 12 50", "25970"},
{"1631", "SUN", "KET", "MAR", "134204", "7 16 44", "26204"},
{"1632", "SUN", "KET", "RAH", "134367", "7 19 27", "26367"},
{"1633", "SUN", "KET", "JUP", "134787", "7 26 27", "26787"},
{"1634", "SUN", "KET", "SAT", "135160", "7 32 40", "27160"},
{"1635", "SUN", "KET", "MER", "135603", "7 40 3", "27603"},
{"1636", "SUN", "VEN", "VEN", "136000", "7 46 40", "28000"},
{"1637", "SUN", "VEN", "SUN", "137332", "8 8 52", "29332"},
{"1638", "SUN", "VEN", "MOO", "137732", "8 15 32", "29732"},
{"1639", "SUN", "VEN", "MAR", "138399", "8 26 39", "30399"},
{"1640", "SUN", "VEN", "RAH", "138866", "8 34 26", "30866"},
{"1641", "SUN", "VEN", "JUP", "140066", "8 54 26", "32066"},
{"1642", "SUN", "VEN", "SAT", "141133", "9 12 13", "33133"},
{"1643", "SUN", "VEN", "MER", "142400", "9 33 20", "34400"},
{"1644", "SUN", "VEN", "KET", "143533", "9 52 13", "35533"},
{"1645", "MOO", "MOO", "MOO", "144000", "10 0 0", "36000"},
{"1646", "MOO", "MOO", "MAR", "144333", "10 5 33", "36333"},
{"1647", "MOO", "MOO", "RAH", "144567", "10 9 27", "36567"},
{"1648", "MOO", "MOO", "JUP", "145167", "10 19 27", "37167"},
{"1649", "MOO", "MOO", "SAT", "145700", "10 28 20", "37700"},
{"1650", "MOO", "MOO", "MER", "146333", "10 38 53", "38333"},
{"1651", "MOO", "MOO", "KET", "146899", "10 48 19", "38899"},
{"1652", "MOO", "MOO", "VEN", "147133", "10 52 13", "39133"},
{"1653", "MOO", "MOO", "SUN", "147800", "11 3 20", "39800"},
{"1654", "MOO", "MAR", "MAR", "148000", "11 6 40", "40000"},
{"1655", "MOO", "MAR", "RAH", "148163", "11 9 23", "40163"},
{"1656", "MOO", "MAR", "JUP", "148583", "11 16 23", "40583"},
{"1657", "MOO", "MAR", "SAT", "148956", "11 22 36", "40956"},
{"1658", "MOO", "MAR", "MER", "149399", "11 29 59", "41399"},
{"1659", "MOO", "MAR", "KET", "149796", "11 36 36", "41796"},
{"1660", "MOO", "MAR", "VEN", "149959", "11 39 19", "41959"},
{"1661", "MOO", "MAR", "SUN", "150426", "11 47 6", "42426"},
{"1662", "MOO", "MAR", "MOO", "150566", "11 49 26", "42566"},
{"1663", "MOO", "RAH", "RAH", "150800", "11 53 20", "42800"},
{"1664", "MOO", "RAH", "JUP", "151880", "12 11 20", "43880"},
{"1665", "MOO", "RAH", "SAT", "152840", "12 27 20", "44840"},
{"1666", "MOO", "RAH", "MER", "153980", "12 46 20", "45980"},
{"1667", "MOO", "RAH", "KET", "155000", "13 3 20", "47000"},
{"1668", "MOO", "RAH", "VEN", "155420", "13 10 20", "47420"},
{"1669", "MOO", "RAH", "SUN", "156620", "13 30 20", "48620"},
{"1670", "MOO", "RAH", "MOO", "156980", "13 36 20", "48980"},
{"1671", "MOO", "RAH", "MAR", "157580", "13 46 20", "49580"},
{"1672", "MOO", "JUP", "JUP", "158000", "13 53 20", "50000"},
{"1673", "MOO", "JUP", "SAT", "158854", "14 7 34", "50854"},
{"1674", "MOO", "JUP", "MER", "159867", "14 24 27", "51867"},
{"1675", "MOO", "JUP", "KET", "160774", "14 39 34", "52774"},
{"1676", "MOO", "JUP", "VEN", "161147", "14 45 47", "53147"},
{"1677", "MOO", "JUP", "SUN", "162214", "15 3 34", "54214"},
{"1678", "MOO", "JUP", "MOO", "162534", "15 8 54", "54534"},
{"1679", "MOO", "JUP", "MAR", "163067", "15 17 47", "55067"},
{"1680", "MOO", "JUP", "RAH", "163440", "15 24 0", "55440"},
{"1681", "MOO", "SAT", "SAT", "164400", "15 39 60", "56400"},
{"1682", "MOO", "SAT", "MER", "165603", "16 0 3", "57603"},
{"1683", "MOO", "SAT", "KET", "166681", "16 18 1", "58681"},
{"1684", "MOO", "SAT", "VEN", "167124", "16 25 24", "59124"},
{"1685", "MOO", "SAT", "SUN", "168391", "16 46 31", "60391"},
{"1686", "MOO", "SAT", "MOO", "168771", "16 52 51", "60771"},
{"1687", "MOO", "SAT", "MAR", "169404", "17 3 24", "61404"},
{"1688", "MOO", "SAT", "RAH", "169847", "17 10 47", "61847"},
{"1689", "MOO", "SAT", "JUP", "170987", "17 29 47", "62987"},
{"1690", "MOO", "MER", "MER", "172000", "17 46 40", "64000"},
{"1691", "MOO", "MER", "KET", "172962", "18 2 42", "64962"},
{"1692", "MOO", "MER", "VEN", "173359", "18 9 19", "65359"},
{"1693", "MOO", "MER", "SUN", "174492", "18 28 12", "66492"},
{"1694", "MOO", "MER", "MOO", "174832", "18 33 52", "66832"},
{"1695", "MOO", "MER", "MAR", "175398", "18 43 18", "67398"},
{"1696", "MOO", "MER", "RAH", "175795", "18 49 55", "67795"},
{"1697", "MOO", "MER", "JUP", "176815", "19 6 55", "68815"},
{"1698", "MOO", "MER", "SAT", "177722", "19 22 2", "69722"},
{"1699", "MOO", "KET", "KET", "178800", "19 40 0", "70800"},
{"1700", "MOO", "KET", "VEN", "178963", "19 42 43", "70963"},
{"1701", "MOO", "KET", "SUN", "179430", "19 50 30", "71430"},
{"1702", "MOO", "KET", "MOO", "179570", "19 52 50", "71570"},
{"1703", "MOO", "KET", "MAR", "179804", "19 56 44", "71804"},
{"1704", "MOO", "KET", "RAH", "179967", "19 59 27", "71967"},
{"1705", "MOO", "KET", "JUP", "180387", "20 6 27", "72387"},
{"1706", "MOO", "KET", "SAT", "180760", "20 12 40", "72760"},
{"1707", "MOO", "KET", "MER", "181203", "20 20 3", "73203"},
{"1708", "MOO", "VEN", "VEN", "181600", "20 26 40", "73600"},
{"1709", "MOO", "VEN", "SUN", "182932", "20 48 52", "74932"},
{"1710", "MOO", "VEN", "MOO", "183332", "20 55 32", "75332"},
{"1711", "MOO", "VEN", "MAR", "183999", "21 6 39", "75999"},
{"1712", "MOO", "VEN", "RAH", "184466", "21 14 26", "76466"},
{"1713", "MOO", "VEN", "JUP", "185666", "21 34 26", "77666"},
{"1714", "MOO", "VEN", "SAT", "186733", "21 52 13", "78733"},
{"1715", "MOO", "VEN", "MER", "188000", "22 13 20", "80000"},
{"1716", "MOO", "VEN", "KET", "189133", "22 32 13", "81133"},
{"1717", "MOO", "SUN", "SUN", "189600", "22 40 0", "81600"},
{"1718", "MOO", "SUN", "MOO", "189720", "22 41 60", "81720"},
{"1719", "MOO", "SUN", "MAR", "189920", "22 45 20", "81920"},
{"1720", "MOO", "SUN", "RAH", "190060", "22 47 40", "82060"},
{"1721", "MOO", "SUN", "JUP", "190420", "22 53 40", "82420"},
{"1722", "MOO", "SUN", "SAT", "190740", "22 59 0", "82740"},
{"1723", "MOO", "SUN", "MER", "191120", "23 5 20", "83120"},
{"1724", "MOO", "SUN", "KET", "191460", "23 11 0", "83460"},
{"1725", "MOO", "SUN", "VEN", "191600", "23 13 20", "83600"},
{"1726", "MAR", "MAR", "MAR", "192000", "23 19 60", "84000"},
{"1727", "MAR", "MAR", "RAH", "192163", "23 22 43", "84163"},
{"1728", "MAR", "MAR", "JUP", "192583", "23 29 43", "84583"},
{"1729", "MAR", "MAR", "SAT", "192956", "23 35 56", "84956"},
{"1730", "MAR", "MAR", "MER", "193399", "23 43 19", "85399"},
{"1731", "MAR", "MAR", "KET", "193796", "23 49 56", "85796"},
{"1732", "MAR", "MAR", "VEN", "193959", "23 52 39", "85959"},
{"1733", "MAR", "MAR", "SUN", "194426", "24 0 26", "86426"},
{"1734", "MAR", "MAR", "MOO", "194566", "24 2 46", "86566"},
{"1735", "MAR", "RAH", "RAH", "194800", "24 6 40", "86800"},
{"1736", "MAR", "RAH", "JUP", "195880", "24 24 40", "87880"},
{"1737", "MAR", "RAH", "SAT", "196840", "24 40 40", "88840"},
{"1738", "MAR", "RAH", "MER", "197980", "24 59 40", "89980"},
{"1739", "MAR", "RAH", "KET", "199000", "25 16 40", "91000"},
{"1740", "MAR", "RAH", "VEN", "199420", "25 23 40", "91420"},
{"1741", "MAR", "RAH", "SUN", "200620", "25 43 40", "92620"},
{"1742", "MAR", "RAH", "MOO", "200980", "25 49 40", "92980"},
{"1743", "MAR", "RAH", "MAR", "201580", "25 59 40", "93580"},
{"1744", "MAR", "JUP", "JUP", "202000", "26 6 40", "94000"},
{"1745", "MAR", "JUP", "SAT", "202854", "26 20 54", "94854"},
{"1746", "MAR", "JUP", "MER", "203867", "26 37 47", "95867"},
{"1747", "MAR", "JUP", "KET", "204774", "26 52 54", "96774"},
{"1748", "MAR", "JUP", "VEN", "205147", "26 59 7", "97147"},
{"1749", "MAR", "JUP", "SUN", "206214", "27 16 54", "98214"},
{"1750", "MAR", "JUP", "MOO", "206534", "27 22 14", "98534"},
{"1751", "MAR", "JUP", "MAR", "207067", "27 31 7", "99067"},
{"1752", "MAR", "JUP", "RAH", "207440", "27 37 20", "99440"},
{"1753", "MAR", "SAT", "SAT", "208400", "27 53 20", "100400"},
{"1754", "MAR", "SAT", "MER", "209603", "28 13 23", "101603"},
{"1755", "MAR", "SAT", "KET", "210681", "28 31 21", "102681"},
{"1756", "MAR", "SAT", "VEN", "211124", "28 38 44", "103124"},
{"1757", "MAR", "SAT", "SUN", "212391", "28 59 51", "104391"},
{"1758", "MAR", "SAT", "MOO", "212771", "29 6 11", "104771"},
{"1759", "MAR", "SAT", "MAR", "213404", "29 16 44", "105404"},
{"1760", "MAR", "SAT", "RAH", "213847", "29 24 7", "105847"},
{"1761", "MAR", "SAT", "JUP", "214987", "29 43 7", "106987"},
{"1762", "MAR", "MER", "MER", "216000", "30 0 0", "108000"},
{"1763", "MAR", "MER", "KET", "216962", "0 16 2", "962"},
{"1764", "MAR", "MER", "VEN", "217359", "0 22 39", "1359"},
{"1765", "MAR", "MER", "SUN", "218492", "0 41 32", "2492"},
{"1766", "MAR", "MER", "MOO", "218832", "0 47 12", "2832"},
{"1767", "MAR", "MER", "MAR", "219398", "0 56 38", "3398"},
{"1768", "MAR", "MER", "RAH", "219795", "1 3 15", "3795"},
{"1769", "MAR", "MER", "JUP", "220815", "1 20 15", "4815"},
{"1770", "MAR", "MER", "SAT", "221722", "1 35 22", "5722"},
{"1771", "MAR", "KET", "KET", "222800", "1 53 20", "6800"},
{"1772", "MAR", "KET", "VEN", "222963", "1 56 3", "6963"},
{"1773", "MAR", "KET", "SUN", "223430", "2 3 50", "7430"},
{"1774", "MAR", "KET", "MOO", "223570", "2 6 10", "7570"},
{"1775", "MAR", "KET", "MAR", "223804", "2 10 4", "7804"},
{"1776", "MAR", "KET", "RAH", "223967", "2 12 47", "7967"},
{"1777", "MAR", "KET", "JUP", "224387", "2 19 47", "8387"},
{"1778", "MAR", "KET", "SAT", "224760", "2 25 60", "8760"},
{"1779", "MAR", "KET", "MER", "225203", "2 33 23", "9203"},
{"1780", "MAR", "VEN", "VEN", "225600", "2 39 60", "9600"},
{"1781", "MAR", "VEN", "SUN", "226932", "3 2 12", "10932"},
{"1782", "MAR", "VEN", "MOO", "227332", "3 8 52", "11332"},
{"1783", "MAR", "VEN", "MAR", "227999", "3 19 59", "11999"},
{"1784", "MAR", "VEN", "RAH", "228466", "3 27 46", "12466"},
{"1785", "MAR", "VEN", "JUP", "229666", "3 47 46", "13666"},
{"1786", "MAR", "VEN", "SAT", "230733", "4 5 33", "14733"},
{"1787", "MAR", "VEN", "MER", "232000", "4 26 40", "16000"},
{"1788", "MAR", "VEN", "KET", "233133", "4 45 33", "17133"},
{"1789", "MAR", "SUN", "SUN", "233600", "4 53 20", "17600"},
{"1790", "MAR", "SUN", "MOO", "233720", "4 55 20", "17720"},
{"1791", "MAR", "SUN", "MAR", "233920", "4 58 40", "17920"},
{"1792", "MAR", "SUN", "RAH", "234060", "5 0 60", "18060"},
{"1793", "MAR", "SUN", "JUP", "234420", "5 6 60", "18420"},
{"1794", "MAR", "SUN", "SAT", "234740", "5 12 20", "18740"},
{"1795", "MAR", "SUN", "MER", "235120", "5 18 40", "19120"},
{"1796", "MAR", "SUN", "KET", "235460", "5 24 20", "19460"},
{"1797", "MAR", "SUN", "VEN", "235600", "5 26 40", "19600"},
{"1798", "MAR", "MOO", "MOO", "236000", "5 33 20", "20000"},
{"1799", "MAR", "MOO", "MAR", "236333", "5 38 53", "20333"},
{"1800", "MAR", "MOO", "RAH", "236567", "5 42 47", "20567"},
{"1801", "MAR", "MOO", "JUP", "237167", "5 52 47", "21167"},
{"1802", "MAR", "MOO", "SAT", "237700", "6 1 40", "21700"},
{"1803", "MAR", "MOO", "MER", "238333", "6 12 13", "22333"},
{"1804", "MAR", "MOO", "KET", "238899", "6 21 39", "22899"},
{"1805", "MAR", "MOO", "VEN", "239133", "6 25 33", "23133"},
{"1806", "MAR", "MOO", "SUN", "239800", "6 36 40", "23800"},
{"1807", "RAH", "RAH", "RAH", "240000", "6 40 0", "24000"},
{"1808", "RAH", "RAH", "JUP", "241080", "6 58 0", "25080"},
{"1809", "RAH", "RAH", "SAT", "242040", "7 14 0", "26040"},
{"1810", "RAH", "RAH", "MER", "243180", "7 32 60", "27180"},
{"1811", "RAH", "RAH", "KET", "244200", "7 49 60", "28200"},
{"1812", "RAH", "RAH", "VEN", "244620", "7 57 0", "28620"},
{"1813", "RAH", "RAH", "SUN", "245820", "8 16 60", "29820"},
{"1814", "RAH", "RAH", "MOO", "246180", "8 22 60", "30180"},
{"1815", "RAH", "RAH", "MAR", "246780", "8 33 0", "30780"},
{"1816", "RAH", "JUP", "JUP", "247200", "8 39 60", "31200"},
{"1817", "RAH", "JUP", "SAT", "248054", "8 54 14", "32054"},
{"1818", "RAH", "JUP", "MER", "249067", "9 11 7", "33067"},
{"1819", "RAH", "JUP", "KET", "249974", "9 26 14", "33974"},
{"1820", "RAH", "JUP", "VEN", "250347", "9 32 27", "34347"},
{"1821", "RAH", "JUP", "SUN", "251414", "9 50 14", "35414"},
{"1822", "RAH", "JUP", "MOO", "251734", "9 55 34", "35734"},
{"1823", "RAH", "JUP", "MAR", "252267", "10 4 27", "36267"},
{"1824", "RAH", "JUP", "RAH", "252640", "10 10 40", "36640"},
{"1825", "RAH", "SAT", "SAT", "253600", "10 26 40", "37600"},
{"1826", "RAH", "SAT", "MER", "254803", "10 46 43", "38803"},
{"1827", "RAH", "SAT", "KET", "255881", "11 4 41", "39881"},
{"1828", "RAH", "SAT", "VEN", "256324", "11 12 4", "40324"},
{"1829", "RAH", "SAT", "SUN", "257591", "11 33 11", "41591"},
{"1830", "RAH", "SAT", "MOO", "257971", "11 39 31", "41971"},
{"1831", "RAH", "SAT", "MAR", "258604", "11 50 4", "42604"},
{"1832", "RAH", "SAT", "RAH", "259047", "11 57 27", "43047"},
{"1833", "RAH", "SAT", "JUP", "260187", "12 16 27", "44187"},
{"1834", "RAH", "MER", "MER", "261200", "12 33 20", "45200"},
{"1835", "RAH", "MER", "KET", "262162", "12 49 22", "46162"},
{"1836", "RAH", "MER", "VEN", "262559", "12 55 59", "46559"},
{"1837", "RAH", "MER", "SUN", "263692", "13 14 52", "47692"},
{"1838", "RAH", "MER", "MOO", "264032", "13 20 32", "48032"},
{"1839", "RAH", "MER", "MAR", "264598", "13 29 58", "48598"},
{"1840", "RAH", "MER", "RAH", "264995", "13 36 35", "48995"},
{"1841", "RAH", "MER", "JUP", "266015", "13 53 35", "50015"},
{"1842", "RAH", "MER", "SAT", "266922", "14 8 42", "50922"},
{"1843", "RAH", "KET", "KET", "268000", "14 26 40", "52000"},
{"1844", "RAH", "KET", "VEN", "268163", "14 29 23", "52163"},
{"1845", "RAH", "KET", "SUN", "268630", "14 37 10", "52630"},
{"1846", "RAH", "KET", "MOO", "268770", "14 39 30", "52770"},
{"1847", "RAH", "KET", "MAR", "269004", "14 43 24", "53004"},
{"1848", "RAH", "KET", "RAH", "269167", "14 46 7", "53167"},
{"1849", "RAH", "KET", "JUP", "269587", "14 53 7", "53587"},
{"1850", "RAH", "KET", "SAT", "269960", "14 59 20", "53960"},
{"1851", "RAH", "KET", "MER", "270403", "15 6 43", "54403"},
{"1852", "RAH", "VEN", "VEN", "270800", "15 13 20", "54800"},
{"1853", "RAH", "VEN", "SUN", "272132", "15 35 32", "56132"},
{"1854", "RAH", "VEN", "MOO", "272532", "15 42 12", "56532"},
{"1855", "RAH", "VEN", "MAR", "273199", "15 53 19", "57199"},
{"1856", "RAH", "VEN", "RAH", "273666", "16 1 6", "57666"},
{"1857", "RAH", "VEN", "JUP", "274866", "16 21 6", "58866"},
{"1858", "RAH", "VEN", "SAT", "275933", "16 38 53", "59933"},
{"1859", "RAH", "VEN", "MER", "277200", "17 0 0", "61200"},
{"1860", "RAH", "VEN", "KET", "278333", "17 18 53", "62333"},
{"1861", "RAH", "SUN", "SUN", "278800", "17 26 40", "62800"},
{"1862", "RAH", "SUN", "MOO", "278920", "17 28 40", "62920"},
{"1863", "RAH", "SUN", "MAR", "279120", "17 32 0", "63120"},
{"1864", "RAH", "SUN", "RAH", "279260", "17 34 20", "63260"},
{"1865", "RAH", "SUN", "JUP", "279620", "17 40 20", "63620"},
{"1866", "RAH", "SUN", "SAT", "279940", "17 45 40", "63940"},
{"1867", "RAH", "SUN", "MER", "280320", "17 52 0", "64320"},
{"1868", "RAH", "SUN", "KET", "280660", "17 57 40", "64660"},
{"1869", "RAH", "SUN", "VEN", "280800", "18 0 0", "64800"},
{"1870", "RAH", "MOO", "MOO", "281200", "18 6 40", "65200"},
{"1871", "RAH", "MOO", "MAR", "281533", "18 12 13", "65533"},
{"1872", "RAH", "MOO", "RAH", "281767", "18 16 7", "65767"},
{"1873", "RAH", "MOO", "JUP", "282367", "18 26 7", "66367"},
{"1874", "RAH", "MOO", "SAT", "282900", "18 34 60", "66900"},
{"1875", "RAH", "MOO", "MER", "283533", "18 45 33", "67533"},
{"1876", "RAH", "MOO", "KET", "284099", "18 54 59", "68099"},
{"1877", "RAH", "MOO", "VEN", "284333", "18 58 53", "68333"},
{"1878", "RAH", "MOO", "SUN", "285000", "19 10 0", "69000"},
{"1879", "RAH", "MAR", "MAR", "285200", "19 13 20", "69200"},
{"1880", "RAH", "MAR", "RAH", "285363", "19 16 3", "69363"},
{"1881", "RAH", "MAR", "JUP", "285783", "19 23 3", "69783"},
{"1882", "RAH", "MAR", "SAT", "286156", "19 29 16", "70156"},
{"1883", "RAH", "MAR", "MER", "286599", "19 36 39", "70599"},
{"1884", "RAH", "MAR", "KET", "286996", "19 43 16", "70996"},
{"1885", "RAH", "MAR", "VEN", "287159", "19 45 59", "71159"},
{"1886", "RAH", "MAR", "SUN", "287626", "19 53 46", "71626"},
{"1887", "RAH", "MAR", "MOO", "287766", "19 56 6", "71766"},
{"1888", "JUP", "JUP", "JUP", "288000", "20 0 0", "72000"},
{"1889", "JUP", "JUP", "SAT", "288854", "20 14 14", "72854"},
{"1890", "JUP", "JUP", "MER", "289867", "20 31 7", "73867"},
{"1891", "JUP", "JUP", "KET", "290774", "20 46 14", "74774"},
{"1892", "JUP", "JUP", "VEN", "291147", "20 52 27", "75147"},
{"1893", "JUP", "JUP", "SUN", "292214", "21 10 14", "76214"},
{"1894", "JUP", "JUP", "MOO", "292534", "21 15 34", "76534"},
{"1895", "JUP", "JUP", "MAR", "293067", "21 24 27", "77067"},
{"1896", "JUP", "JUP", "RAH", "293440", "21 30 40", "77440"},
{"1897", "JUP", "SAT", "SAT", "294400", "21 46 40", "78400"},
{"1898", "JUP", "SAT", "MER", "295603", "22 6 43", "79603"},
{"1899", "JUP", "SAT", "KET", "296681", "22 24 41", "80681"},
{"1900", "JUP", "SAT", "VEN", "297124", "22 32 4", "81124"},
{"1901", "JUP", "SAT", "SUN", "298391", "22 53 11", "82391"},
{"1902", "JUP", "SAT", "MOO", "298771", "22 59 31", "82771"},
{"1903", "JUP", "SAT", "MAR", "299404", "23 10 4", "83404"},
{"1904", "JUP", "SAT", "RAH", "299847", "23 17 27", "83847"},
{"1905", "JUP", "SAT", "JUP", "300987", "23 36 27", "84987"},
{"1906", "JUP", "MER", "MER", "302000", "23 53 20", "86000"},
{"1907", "JUP", "MER", "KET", "302962", "24 9 22", "86962"},
{"1908", "JUP", "MER", "VEN", "303359", "24 15 59", "87359"},
{"1909", "JUP", "MER", "SUN", "304492", "24 34 52", "88492"},
{"1910", "JUP", "MER", "MOO", "304832", "24 40 32", "88832"},
{"1911", "JUP", "MER", "MAR", "305398", "24 49 58", "89398"},
{"1912", "JUP", "MER", "RAH", "305795", "24 56 35", "89795"},
{"1913", "JUP", "MER", "JUP", "306815", "25 13 35", "90815"},
{"1914", "JUP", "MER", "SAT", "307722", "25 28 42", "91722"},
{"1915", "JUP", "KET", "KET", "308800", "25 46 40", "92800"},
{"1916", "JUP", "KET", "VEN", "308963", "25 49 23", "92963"},
{"1917", "JUP", "KET", "SUN", "309430", "25 57 10", "93430"},
{"1918", "JUP", "KET", "MOO", "309570", "25 59 30", "93570"},
{"1919", "JUP", "KET", "MAR", "309804", "26 3 24", "93804"},
{"1920", "JUP", "KET", "RAH", "309967", "26 6 7", "93967"},
{"1921", "JUP", "KET", "JUP", "310387", "26 13 7", "94387"},
{"1922", "JUP", "KET", "SAT", "310760", "26 19 20", "94760"},
{"1923", "JUP", "KET", "MER", "311203", "26 26 43", "95203"},
{"1924", "JUP", "VEN", "VEN", "311600", "26 33 20", "95600"},
{"1925", "JUP", "VEN", "SUN", "312932", "26 55 32", "96932"},
{"1926", "JUP", "VEN", "MOO", "313332", "27 2 12", "97332"},
{"1927", "JUP", "VEN", "MAR", "313999", "27 13 19", "97999"},
{"1928", "JUP", "VEN", "RAH", "314466", "27 21 6", "98466"},
{"1929", "JUP", "VEN", "JUP", "315666", "27 41 6", "99666"},
{"1930", "JUP", "VEN", "SAT", "316733", "27 58 53", "100733"},
{"1931", "JUP", "VEN", "MER", "318000", "28 19 60", "102000"},
{"1932", "JUP", "VEN", "KET", "319133", "28 38 53", "103133"},
{"1933", "JUP", "SUN", "SUN", "319600", "28 46 40", "103600"},
{"1934", "JUP", "SUN", "MOO", "319720", "28 48 40", "103720"},
{"1935", "JUP", "SUN", "MAR", "319920", "28 52 0", "103920"},
{"1936", "JUP", "SUN", "RAH", "320060", "28 54 20", "104060"},
{"1937", "JUP", "SUN", "JUP", "320420", "29 0 20", "104420"},
{"1938", "JUP", "SUN", "SAT", "320740", "29 5 40", "104740"},
{"1939", "JUP", "SUN", "MER", "321120", "29 11 60", "105120"},
{"1940", "JUP", "SUN", "KET", "321460", "29 17 40", "105460"},
{"1941", "JUP", "SUN", "VEN", "321600", "29 19 60", "105600"},
{"1942", "JUP", "MOO", "MOO", "322000", "29 26 40", "106000"},
{"1943", "JUP", "MOO", "MAR", "322333", "29 32 13", "106333"},
{"1944", "JUP", "MOO", "RAH", "322567", "29 36 7", "106567"},
{"1945", "JUP", "MOO", "JUP", "323167", "29 46 7", "107167"},
{"1946", "JUP", "MOO", "SAT", "323700", "29 55 0", "107700"},
{"1947", "JUP", "MOO", "MER", "324333", "0 5 33", "333"},
{"1948", "JUP", "MOO", "KET", "324899", "0 14 59", "899"},
{"1949", "JUP", "MOO", "VEN", "325133", "0 18 53", "1133"},
{"1950", "JUP", "MOO", "SUN", "325800", "0 30 0", "1800"},
{"1951", "JUP", "MAR", "MAR", "326000", "0 33 20", "2000"},
{"1952", "JUP", "MAR", "RAH", "326163", "0 36 3", "2163"},
{"1953", "JUP", "MAR", "JUP", "326583", "0 43 3", "2583"},
{"1954", "JUP", "MAR", "SAT", "326956", "0 49 16", "2956"},
{"1955", "JUP", "MAR", "MER", "327399", "0 56 39", "3399"},
{"1956", "JUP", "MAR", "KET", "327796", "1 3 16", "3796"},
{"1957", "JUP", "MAR", "VEN", "327959", "1 5 59", "3959"},
{"1958", "JUP", "MAR", "SUN", "328426", "1 13 46", "4426"},
{"1959", "JUP", "MAR", "MOO", "328566", "1 16 6", "4566"},
{"1960", "JUP", "RAH", "RAH", "328800", "1 19 60", "4800"},
{"1961", "JUP", "RAH", "JUP", "329880", "1 38 0", "5880"},
{"1962", "JUP", "RAH", "SAT", "330840", "1 53 60", "6840"},
{"1963", "JUP", "RAH", "MER", "331980", "2 13 0", "7980"},
{"1964", "JUP", "RAH", "KET", "333000", "2 30 0", "9000"},
{"1965", "JUP", "RAH", "VEN", "333420", "2 37 0", "9420"},
{"1966", "JUP", "RAH", "SUN", "334620", "2 57 0", "10620"},
{"1967", "JUP", "RAH", "MOO", "334980", "3 2 60", "10980"},
{"1968", "JUP", "RAH", "MAR", "335580", "3 13 0", "11580"},
{"1969", "SAT", "SAT", "SAT", "336000", "3 20 0", "12000"},
{"1970", "SAT", "SAT", "MER", "337203", "3 40 3", "13203"},
{"1971", "SAT", "SAT", "KET", "338281", "3 58 1", "14281"},
{"1972", "SAT", "SAT", "VEN", "338724", "4 5 24", "14724"},
{"1973", "SAT", "SAT", "SUN", "339991", "4 26 31", "15991"},
{"1974", "SAT", "SAT", "MOO", "340371", "4 32 51", "16371"},
{"1975", "SAT", "SAT", "MAR", "341004", "4 43 24", "17004"},
{"1976", "SAT", "SAT", "RAH", "341447", "4 50 47", "17447"},
{"1977", "SAT", "SAT", "JUP", "342587", "5 9 47", "18587"},
{"1978", "SAT", "MER", "MER", "343600", "5 26 40", "19600"},
{"1979", "SAT", "MER", "KET", "344562", "5 42 42", "20562"},
{"1980", "SAT", "MER", "VEN", "344959", "5 49 19", "20959"},
{"1981", "SAT", "MER", "SUN", "346092", "6 8 12", "22092"},
{"1982", "SAT", "MER", "MOO", "346432", "6 13 52", "22432"},
{"1983", "SAT", "MER", "MAR", "346998", "6 23 18", "22998"},
{"1984", "SAT", "MER", "RAH", "347395", "6 29 55", "23395"},
{"1985", "SAT", "MER", "JUP", "348415", "6 46 55", "24415"},
{"1986", "SAT", "MER", "SAT", "349322", "7 2 2", "25322"},
{"1987", "SAT", "KET", "KET", "350400", "7 19 60", "26400"},
{"1988", "SAT", "KET", "VEN", "350563", "7 22 43", "26563"},
{"1989", "SAT", "KET", "SUN", "351030", "7 30 30", "27030"},
{"1990", "SAT", "KET", "MOO", "351170", "7 32 50", "27170"},
{"1991", "SAT", "KET", "MAR", "351404", "7 36 44", "27404"},
{"1992", "SAT", "KET", "RAH", "351567", "7 39 27", "27567"},
{"1993", "SAT", "KET", "JUP", "351987", "7 46 27", "27987"},
{"1994", "SAT", "KET", "SAT", "352360", "7 52 40", "28360"},
{"1995", "SAT", "KET", "MER", "352803", "8 0 3", "28803"},
{"1996", "SAT", "VEN", "VEN", "353200", "8 6 40", "29200"},
{"1997", "SAT", "VEN", "SUN", "354532", "8 28 52", "30532"},
{"1998", "SAT", "VEN", "MOO", "354932", "8 35 32", "30932"},
{"1999", "SAT", "VEN", "MAR", "355599", "8 46 39", "31599"},
{"2000", "SAT", "VEN", "RAH", "356066", "8 54 26", "32066"},
{"2001", "SAT", "VEN", "JUP", "357266", "9 14 26", "33266"},
{"2002", "SAT", "VEN", "SAT", "358333", "9 32 13", "34333"},
{"2003", "SAT", "VEN", "MER", "359600", "9 53 20", "35600"},
{"2004", "SAT", "VEN", "KET", "360733", "10 12 13", "36733"},
{"2005", "SAT", "SUN", "SUN", "361200", "10 20 0", "37200"},
{"2006", "SAT", "SUN", "MOO", "361320", "10 22 0", "37320"},
{"2007", "SAT", "SUN", "MAR", "361520", "10 25 20", "37520"},
{"2008", "SAT", "SUN", "RAH", "361660", "10 27 40", "37660"},
{"2009", "SAT", "SUN", "JUP", "362020", "10 33 40", "38020"},
{"2010", "SAT", "SUN", "SAT", "362340", "10 39 0", "38340"},
{"2011", "SAT", "SUN", "MER", "362720", "10 45 20", "38720"},
{"2012", "SAT", "SUN", "KET", "363060", "10 50 60", "39060"},
{"2013", "SAT", "SUN", "VEN", "363200", "10 53 20", "39200"},
{"2014", "SAT", "MOO", "MOO", "363600", "11 0 0", "39600"},
{"2015", "SAT", "MOO", "MAR", "363933", "11 5 33", "39933"},
{"2016", "SAT", "MOO", "RAH", "364167", "11 9 27", "40167"},
{"2017", "SAT", "MOO", "JUP", "364767", "11 19 27", "40767"},
{"2018", "SAT", "MOO", "SAT", "365300", "11 28 20", "41300"},
{"2019", "SAT", "MOO", "MER", "365933", "11 38 53", "41933"},
{"2020", "SAT", "MOO", "KET", "366499", "11 48 19", "42499"},
{"2021", "SAT", "MOO", "VEN", "366733", "11 52 13", "42733"},
{"2022", "SAT", "MOO", "SUN", "367400", "12 3 20", "43400"},
{"2023", "SAT", "MAR", "MAR", "367600", "12 6 40", "43600"},
{"2024", "SAT", "MAR", "RAH", "367763", "12 9 23", "43763"},
{"2025", "SAT", "MAR", "JUP", "368183", "12 16 23", "44183"},
{"2026", "SAT", "MAR", "SAT", "368556", "12 22 36", "44556"},
{"2027", "SAT", "MAR", "MER", "368999", "12 29 59", "44999"},
{"2028", "SAT", "MAR", "KET", "369396", "12 36 36", "45396"},
{"2029", "SAT", "MAR", "VEN", "369559", "12 39 19", "45559"},
{"2030", "SAT", "MAR", "SUN", "370026", "12 47 6", "46026"},
{"2031", "SAT", "MAR", "MOO", "370166", "12 49 26", "46166"},
{"2032", "SAT", "RAH", "RAH", "370400", "12 53 20", "46400"},
{"2033", "SAT", "RAH", "JUP", "371480", "13 11 20", "47480"},
{"2034", "SAT", "RAH", "SAT", "372440", "13 27 20", "48440"},
{"2035", "SAT", "RAH", "MER", "373580", "13 46 20", "49580"},
{"2036", "SAT", "RAH", "KET", "374600", "14 3 20", "50600"},
{"2037", "SAT", "RAH", "VEN", "375020", "14 10 20", "51020"},
{"2038", "SAT", "RAH", "SUN", "376220", "14 30 20", "52220"},
{"2039", "SAT", "RAH", "MOO", "376580", "14 36 20", "52580"},
{"2040", "SAT", "RAH", "MAR", "377180", "14 46 20", "53180"},
{"2041", "SAT", "JUP", "JUP", "377600", "14 53 20", "53600"},
{"2042", "SAT", "JUP", "SAT", "378454", "15 7 34", "54454"},
{"2043", "SAT", "JUP", "MER", "379467", "15 24 27", "55467"},
{"2044", "SAT", "JUP", "KET", "380374", "15 39 34", "56374"},
{"2045", "SAT", "JUP", "VEN", "380747", "15 45 47", "56747"},
{"2046", "SAT", "JUP", "SUN", "381814", "16 3 34", "57814"},
{"2047", "SAT", "JUP", "MOO", "382134", "16 8 54", "58134"},
{"2048", "SAT", "JUP", "MAR", "382667", "16 17 47", "58667"},
{"2049", "SAT", "JUP", "RAH", "383040", "16 23 60", "59040"},
{"2050", "MER", "MER", "MER", "384000", "16 40 0", "60000"},
{"2051", "MER", "MER", "KET", "384962", "16 56 2", "60962"},
{"2052", "MER", "MER", "VEN", "385359", "17 2 39", "61359"},
{"2053", "MER", "MER", "SUN", "386492", "17 21 32", "62492"},
{"2054", "MER", "MER", "MOO", "386832", "17 27 12", "62832"},
{"2055", "MER", "MER", "MAR", "387398", "17 36 38", "63398"},
{"2056", "MER", "MER", "RAH", "387795", "17 43 15", "63795"},
{"2057", "MER", "MER", "JUP", "388815", "18 0 15", "64815"},
{"2058", "MER", "MER", "SAT", "389722", "18 15 22", "65722"},
{"2059", "MER", "KET", "KET", "390800", "18 33 20", "66800"},
{"2060", "MER", "KET", "VEN", "390963", "18 36 3", "66963"},
{"2061", "MER", "KET", "SUN", "391430", "18 43 50", "67430"},
{"2062", "MER", "KET", "MOO", "391570", "18 46 10", "67570"},
{"2063", "MER", "KET", "MAR", "391804", "18 50 4", "67804"},
{"2064", "MER", "KET", "RAH", "391967", "18 52 47", "67967"},
{"2065", "MER", "KET", "JUP", "392387", "18 59 47", "68387"},
{"2066", "MER", "KET", "SAT", "392760", "19 6 0", "68760"},
{"2067", "MER", "KET", "MER", "393203", "19 13 23", "69203"},
{"2068", "MER", "VEN", "VEN", "393600", "19 19 60", "69600"},
{"2069", "MER", "VEN", "SUN", "394932", "19 42 12", "70932"},
{"2070", "MER", "VEN", "MOO", "395332", "19 48 52", "71332"},
{"2071", "MER", "VEN", "MAR", "395999", "19 59 59", "71999"},
{"2072", "MER", "VEN", "RAH", "396466", "20 7 46", "72466"},
{"2073", "MER", "VEN", "JUP", "397666", "20 27 46", "73666"},
{"2074", "MER", "VEN", "SAT", "398733", "20 45 33", "74733"},
{"2075", "MER", "VEN", "MER", "400000", "21 6 40", "76000"},
{"2076", "MER", "VEN", "KET", "401133", "21 25 33", "77133"},
{"2077", "MER", "SUN", "SUN", "401600", "21 33 20", "77600"},
{"2078", "MER", "SUN", "MOO", "401720", "21 35 20", "77720"},
{"2079", "MER", "SUN", "MAR", "401920", "21 38 40", "77920"},
{"2080", "MER", "SUN", "RAH", "402060", "21 41 0", "78060"},
{"2081", "MER", "SUN", "JUP", "402420", "21 47 0", "78420"},
{"2082", "MER", "SUN", "SAT", "402740", "21 52 20", "78740"},
{"2083", "MER", "SUN", "MER", "403120", "21 58 40", "79120"},
{"2084", "MER", "SUN", "KET", "403460", "22 4 20", "79460"},
{"2085", "MER", "SUN", "VEN", "403600", "22 6 40", "79600"},
{"2086", "MER", "MOO", "MOO", "404000", "22 13 20", "80000"},
{"2087", "MER", "MOO", "MAR", "404333", "22 18 53", "80333"},
{"2088", "MER", "MOO", "RAH", "404567", "22 22 47", "80567"},
{"2089", "MER", "MOO", "JUP", "405167", "22 32 47", "81167"},
{"2090", "MER", "MOO", "SAT", "405700", "22 41 40", "81700"},
{"2091", "MER", "MOO", "MER", "406333", "22 52 13", "82333"},
{"2092", "MER", "MOO", "KET", "406899", "23 1 39", "82899"},
{"2093", "MER", "MOO", "VEN", "407133", "23 5 33", "83133"},
{"2094", "MER", "MOO", "SUN", "407800", "23 16 40", "83800"},
{"2095", "MER", "MAR", "MAR", "408000", "23 19 60", "84000"},
{"2096", "MER", "MAR", "RAH", "408163", "23 22 43", "84163"},
{"2097", "MER", "MAR", "JUP", "408583", "23 29 43", "84583"},
{"2098", "MER", "MAR", "SAT", "408956", "23 35 56", "84956"},
{"2099", "MER", "MAR", "MER", "409399", "23 43 19", "85399"},
{"2100", "MER", "MAR", "KET", "409796", "23 49 56", "85796"},
{"2101", "MER", "MAR", "VEN", "409959", "23 52 39", "85959"},
{"2102", "MER", "MAR", "SUN", "410426", "24 0 26", "86426"},
{"2103", "MER", "MAR", "MOO", "410566", "24 2 46", "86566"},
{"2104", "MER", "RAH", "RAH", "410800", "24 6 40", "86800"},
{"2105", "MER", "RAH", "JUP", "411880", "24 24 40", "87880"},
{"2106", "MER", "RAH", "SAT", "412840", "24 40 40", "88840"},
{"2107", "MER", "RAH", "MER", "413980", "24 59 40", "89980"},
{"2108", "MER", "RAH", "KET", "415000", "25 16 40", "91000"},
{"2109", "MER", "RAH", "VEN", "415420", "25 23 40", "91420"},
{"2110", "MER", "RAH", "SUN", "416620", "25 43 40", "92620"},
{"2111", "MER", "RAH", "MOO", "416980", "25 49 40", "92980"},
{"2112", "MER", "RAH", "MAR", "417580", "25 59 40", "93580"},
{"2113", "MER", "JUP", "JUP", "418000", "26 6 40", "94000"},
{"2114", "MER", "JUP", "SAT", "418854", "26 20 54", "94854"},
{"2115", "MER", "JUP", "MER", "419867", "26 37 47", "95867"},
{"2116", "MER", "JUP", "KET", "420774", "26 52 54", "96774"},
{"2117", "MER", "JUP", "VEN", "421147", "26 59 7", "97147"},
{"2118", "MER", "JUP", "SUN", "422214", "27 16 54", "98214"},
{"2119", "MER", "JUP", "MOO", "422534", "27 22 14", "98534"},
{"2120", "MER", "JUP", "MAR", "423067", "27 31 7", "99067"},
{"2121", "MER", "JUP", "RAH", "423440", "27 37 20", "99440"},
{"2122", "MER", "SAT", "SAT", "424400", "27 53 20", "100400"},
{"2123", "MER", "SAT", "MER", "425603", "28 13 23", "101603"},
{"2124", "MER", "SAT", "KET", "426681", "28 31 21", "102681"},
{"2125", "MER", "SAT", "VEN", "427124", "28 38 44", "103124"},
{"2126", "MER", "SAT", "SUN", "428391", "28 59 51", "104391"},
{"2127", "MER", "SAT", "MOO", "428771", "29 6 11", "104771"},
{"2128", "MER", "SAT", "MAR", "429404", "29 16 44", "105404"},
{"2129", "MER", "SAT", "RAH", "429847", "29 24 7", "105847"},
{"2130", "MER", "SAT", "JUP", "430987", "29 43 7", "106987"},
};
            // tt is the nakshatra position as a fraction; its integer part is the 0-based
            // nakshatra number.
            ns = PLpos;
            tt = ns / 48000;

            for (ij = 1; ij <= 27; ij++)
            {
                if (arrnakshatr[ij, 1] == ((int)tt).ToString())
                {
                    SbLrd = arrnakshatr[ij, 3].ToString();
                    // Lord names are cut to three upper-case letters to match column 1 of sl:
                    // "Mercury" becomes "MER", and "Ketu" and "Sun" become "KET" and "SUN".
                    if (SbLrd.Length > 3)
                    {
                        tSl = SbLrd.Remove(3).ToUpper();
                    }
                    else
                    {
                        tSl = SbLrd.ToUpper();
                    }
                }
            }
            tt = PLpos;
            tt1 = tt;
            // Reduces the position to its offset inside the current 30° sign (108000″). For
            // example, 130° = 468000″ becomes 36000″, which is 10°. The test is >, so a value of
            // exactly 108000 stays 108000.
            while (tt1 > 108000)
            {
                tt1 = (tt1 - 108000);
            }
            int exn = 0;
            int fRow = 0;
            string allstrmatch = "";
            string[] allCode = new string[1];
            string[] allNaksh = new string[1];
            string[] allDegNak = new string[1];
            string[] allDegSignLord = new string[1];
            string[] allcdI = new string[1];
            string[] allStrSubLord = new string[1];
            double[] allEg = new double[1];
            double[] tallEg = new double[1];
            // Scans all 729 rows, from index 0 to 728, and copies the rows whose star lord is tSl
            // into parallel arrays. The arrays start with one slot and grow by one for each
            // further match. Each lord owns 81 rows, nine sub-lords times nine sub-sub-lords.
            // Columns 0, 2, 4 and 5 are copied aside, but only columns 3 and 6 affect the result.
            for (exn = 0; exn <= 728; exn++)
            {
                if (sl[exn, 1] == tSl)
                {
                    if (fRow > 0)
                    {
                        Array.Resize(ref allCode, fRow + 1);
                        Array.Resize(ref allNaksh, fRow + 1);
                        Array.Resize(ref allDegNak, fRow + 1);
                        Array.Resize(ref allDegSignLord, fRow + 1);
                        Array.Resize(ref allcdI, fRow + 1);
                        Array.Resize(ref allStrSubLord, fRow + 1);
                        Array.Resize(ref allEg, fRow + 1);
                    }
                    allCode[fRow] = sl[exn, 0];
                    allNaksh[fRow] = sl[exn, 1];
                    allDegNak[fRow] = sl[exn, 2];
                    allDegSignLord[fRow] = sl[exn, 3];
                    allcdI[fRow] = sl[exn, 4];
                    allStrSubLord[fRow] = sl[exn, 5];
                    allEg[fRow] = Convert.ToDouble(sl[exn, 6]);
                    fRow = fRow + 1;
                }
            }

            // Sorts a copy of the starts, because rows that cross a sign boundary restart at small
            // offsets. For the Sun-lord rows, the starts run 96000 to 107240 and then 380 to
            // 35533; sorted, they become 380 … 35533, 96000 … 107240.
            Array.Resize(ref tallEg, allEg.Length);
            Array.Copy(allEg, tallEg, allEg.Length);
            Array.Sort(tallEg);
            int[] FindMax2 = new int[tallEg.Length];
            // FindMax2 lists allEg indexes in ascending order of start point.
            FindMax2 = GetposofGreatArr(tallEg, allEg);
            exn = 0;
            // Picks the row with the last start at or below tt1. A planet at 31° with Sun as star
            // lord has tt1 = 3600; the last start at or below it is 3380, whose code is "MOO". At
            // 27°40′, tt1 = 99600 selects start 99567 and "JUP". When the first sorted start
            // already exceeds tt1, the first sorted row is used.
            for (exn = 0; exn <= FindMax2.Length - 1; exn++)
            {
                ns = Convert.ToDouble(allEg[FindMax2[exn]]);
                if (ns > tt1)
                {
                    if (exn == 0)
                    {
                        allstrmatch = allDegSignLord[FindMax2[exn]];
                        break;
                    }
                    else
                    {
                        allstrmatch = allDegSignLord[FindMax2[exn - 1]];
                        break;
                    }
                }
                else
                {
                    // The row starts at or before tt1: it holds tt1 unless a later start does too.
                    allstrmatch = allDegSignLord[FindMax2[exn]];
                }
            }
            // Returns "" when no row matched, for example when tSl stayed empty because the
            // position was 360° or more.
            return allstrmatch;
        }


        #endregion
        #region DebEXL
        /// <summary>
        /// Returns "DEB" when ndeg, converted to arcseconds, falls inside the planet's 30° span,
        /// and "" otherwise. The spans are Sun 180–210°, Moon 210–240°, Mars 90–120°, Mercury
        /// 330–360°, Jupiter 270–300°, Venus 150–180° and Saturn 0–30°. Each starts 1″ past its
        /// sign edge, except Venus, which starts exactly at 150°. Each span lies 180° from the same
        /// planet's span in getEXL.
        /// </summary>
        public static string getDEB(string PlanetName, double ndeg)
        {
            double spos = 0;
            string atondeg = null;
            string PLnm = PlanetName;
            // Only the first three letters, upper-cased, are compared, so "Moon", "MON" and "moo"
            // all match the Moon case. A name shorter than three characters makes Remove throw
            // ArgumentOutOfRangeException.
            PLnm = PLnm.Remove(3, PLnm.Length - 3).ToUpper();
            spos = ndeg * 3600;
            atondeg = "";
            // The single & and | operators evaluate both sides, which is harmless here because
            // neither side has side effects.
            if (PLnm == "SUN" & (spos >= 648001 & spos <= 756000))
            {
                atondeg = "DEB";
            }
            else if ((PLnm == "MOO" | PLnm == "MON") & (spos >= 756001 & spos <= 864000))
            {
                atondeg = "DEB";
            }
            else if (PLnm == "MAR" & (spos >= 324001 & spos <= 432000))
            {
                atondeg = "DEB";
            }
            else if (PLnm == "MER" & (spos >= 1188001 & spos <= 1296000))
            {
                atondeg = "DEB";
            }
            else if (PLnm == "JUP" & (spos >= 972001 & spos <= 1080000))
            {
                atondeg = "DEB";
            }
            else if (PLnm == "VEN" & (spos >= 540000 & spos <= 648000))
            {
                atondeg = "DEB";
            }
            else if (PLnm == "SAT" & (spos >= 1 & spos <= 108000))
            {
                atondeg = "DEB";
            }
            return atondeg;
        }


        /// <summary>
        /// Returns "EXL" for the planet's 30° span, and "" otherwise. The spans are Sun 0–30°, Moon
        /// 30–60°, Mars 270–300°, Mercury 150–180°, Jupiter 90–120°, Venus 330–360° and Saturn
        /// 180–210°. Each is 180° from the span getDEB uses for the same planet. The same 1″ offset
        /// applies, except for Mercury, which starts exactly at 150°.
        /// </summary>
        public static string getEXL(string PlanetName, double ndeg)
        {
            double spos = 0;
            string atondeg = null;
            string PLnm = PlanetName;
            PLnm = PLnm.Remove(3, PLnm.Length - 3).ToUpper();
            spos = ndeg * 3600;
            atondeg = "";
            if (PLnm == "SUN" & 1 <= spos & spos <= 108000)
            {
                atondeg = "EXL";
            }
            else if ((PLnm == "MOO" | PLnm == "MON") & (spos >= 108001 & spos <= 216000))
            {
                atondeg = "EXL";
            }
            else if (PLnm == "MAR" & (spos >= 972001 & spos <= 1080000))
            {
                atondeg = "EXL";
            }
            else if (PLnm == "MER" & (spos >= 540000 & spos <= 648000))
            {
                atondeg = "EXL";
            }
            else if (PLnm == "JUP" & (spos >= 324001 & spos <= 432000))
            {
                atondeg = "EXL";
            }
            else if (PLnm == "VEN" & (spos >= 1188001 & spos <= 1296000))
            {
                atondeg = "EXL";
            }
            else if (PLnm == "SAT" & (spos >= 648001 & spos <= 756000))
            {
                atondeg = "EXL";
            }
            return atondeg;
        }

        /// <summary>
        /// Compares the gap in degrees between the planet and Sunpos with an inclusive limit per
        /// planet: Moon 12, Mars 17, Mercury 14, Jupiter 11, Venus 10 and Saturn 15. Example: Sun
        /// at 100° and Mercury at 110° are 10 apart, within 14, so "COM"; the gap is taken the short
        /// way round, so Sun at 359° and Mercury at 5° are 6 apart. Other planets return "".
        /// PlanetName needs at least three characters or Substring throws.
        /// </summary>
        public static string getCOM(string PlanetName, double ndeg, double Sunpos)
        {
            double Gcm = 0;
            string atondeg = null;
            string PLnm = PlanetName;
            // Unlike getDEB and getEXL, this uses Substring rather than Remove for the
            // three-letter cut; both throw on shorter names.
            PLnm = PLnm.Substring(0, 3).ToUpper();
            Gcm = System.Math.Abs(Sunpos - ndeg);
            if (Gcm > 180) Gcm = 360 - Gcm;
            atondeg = "";
            if ((PLnm == "MOO" | PLnm == "MON") & Gcm <= 12)
            {
                atondeg = "COM";
            }
            else if (PLnm == "MAR" & Gcm <= 17)
            {
                atondeg = "COM";
            }
            else if (PLnm == "MER" & Gcm <= 14)
            {
                atondeg = "COM";
            }
            else if (PLnm == "JUP" & Gcm <= 11)
            {
                atondeg = "COM";
            }
            else if (PLnm == "VEN" & Gcm <= 10)
            {
                atondeg = "COM";
            }
            else if (PLnm == "SAT" & Gcm <= 15)
            {
                atondeg = "COM";
            }
            return atondeg;
        }
        #endregion

        #region ASPECT
        /// <summary>
        /// Takes a 1-based sign number and returns its lord as a planetShortEng index. It uses the
        /// same table as RashilordNumFromNdeg, so RashilordNumFromRashi(GetRashiNum(x)) equals
        /// RashilordNumFromNdeg(x). A value outside 1 to 12 throws IndexOutOfRangeException.
        /// </summary>
        public static int RashilordNumFromRashi(int a)
        {
            int[] arrRashilord = new int[] { 3, 6, 4, 2, 1, 4, 6, 3, 5, 7, 7, 5 };
            return (arrRashilord[a - 1]);
        }

        /// <summary>
        /// Maps a whole-degree gap to a label index. Exactly 1 gives 0, and 0 or 2 to 8 give 1. The
        /// bands 41–49, 52–68, 70–74, 82–98, 112–128, 132–138, 147–153 and 172–188 give 2 to 9 in
        /// turn. Any other gap returns "", so 120 gives "TRIN" and 30 gives "". Negative gaps fall
        /// into the 0-to-8 branch.
        /// </summary>
        public static string getaspectname(int difference_indeg)
        {
            string strge;
            strge = "";
            if (difference_indeg == 1)
            {
                strge = GetLangAspectName(0);
            }
            else if (difference_indeg == 0)
            {
                strge = GetLangAspectName(1);
            }
            else if (difference_indeg <= 8 && difference_indeg != 1)
            {
                strge = GetLangAspectName(1);
            }
            else if (difference_indeg <= 49 && difference_indeg >= 41)
            {
                strge = GetLangAspectName(2);
            }
            else if (difference_indeg <= 68 && difference_indeg >= 52)
            {
                strge = GetLangAspectName(3);
            }
            else if (difference_indeg <= 74 && difference_indeg >= 70)
            {
                strge = GetLangAspectName(4);
            }
            else if (difference_indeg <= 98 && difference_indeg >= 82)
            {
                strge = GetLangAspectName(5);
            }
            else if (difference_indeg <= 128 && difference_indeg >= 112)
            {
                strge = GetLangAspectName(6);
            }
            else if (difference_indeg <= 138 && difference_indeg >= 132)
            {
                strge = GetLangAspectName(7);
            }
            else if (difference_indeg <= 153 && difference_indeg >= 147)
            {
                strge = GetLangAspectName(8);
            }
            else if (difference_indeg <= 188 && difference_indeg >= 172)
            {
                strge = GetLangAspectName(9);
            }
            return strge;
        }

        /// <summary>
        /// index must be 0 to 9. English and Hindi each read their own ten-entry array; in the
        /// Hindi array, entries 0 and 7 keep the English letters. Any other language returns "".
        /// </summary>
        private static string GetLangAspectName(int index)
        {
            string retstr = "";
            string[] rastrlong = new string[] { "PARL", "CONJ", "SSQR", "SEXT", "QUIN", "SQUR", "TRIN", "SESQ", "QUQU", "OPPO" };
            string[] rastrlongHindi = new string[] { "PARL", "युति", "अष्ट", "तृती", "पंचा", "चतु", "पंच", "SESQ", "षष्ठ", "सप्त" };
            switch (clsAppSettings.DefaultLanguage)
            {
                case language.English:
                    retstr = rastrlong[index];
                    break;
                case language.Hindi:
                    retstr = rastrlongHindi[index];
                    break;
            }
            return retstr;
        }
        #endregion

        #region PD_MD
        /// <summary>
        /// Rebuilds a 120 × 12 table on every call and returns row AGE as twelve values, with
        /// column 1 in element 0. AGE must be 1 to 120. Row 0 is never filled, so AGE 0 returns
        /// twelve zeros, and a negative AGE or one above 120 throws IndexOutOfRangeException.
        /// </summary>
        public static int[] getLalVarsh(int AGE)
        {
            // Sized 121 × 13 so that ages 1 to 120 and positions 1 to 12 index it directly; row 0
            // and column 0 stay 0.
            int[,] dasalg = new int[121, 13];
            int[] dasl = new int[12];
            dasalg[1, 1] = 1;
            dasalg[1, 2] = 9;
            dasalg[1, 3] = 10;
            dasalg[1, 4] = 3;
            dasalg[1, 5] = 5;
            dasalg[1, 6] = 2;
            dasalg[1, 7] = 11;
            dasalg[1, 8] = 7;
            dasalg[1, 9] = 6;
            dasalg[1, 10] = 12;
            dasalg[1, 11] = 4;
            dasalg[1, 12] = 8;
            dasalg[2, 1] = 4;
            dasalg[2, 2] = 1;
            dasalg[2, 3] = 12;
            dasalg[2, 4] = 9;
            dasalg[2, 5] = 3;
            dasalg[2, 6] = 7;
            dasalg[2, 7] = 5;
            dasalg[2, 8] = 6;
            dasalg[2, 9] = 2;
            dasalg[2, 10] = 8;
            dasalg[2, 11] = 10;
            dasalg[2, 12] = 11;
            dasalg[3, 1] = 9;
            dasalg[3, 2] = 4;
            dasalg[3, 3] = 1;
            dasalg[3, 4] = 2;
            dasalg[3, 5] = 8;
            dasalg[3, 6] = 3;
            dasalg[3, 7] = 10;
            dasalg[3, 8] = 5;
            dasalg[3, 9] = 7;
            dasalg[3, 10] = 11;
            dasalg[3, 11] = 12;
            dasalg[3, 12] = 6;
            dasalg[4, 1] = 3;
            dasalg[4, 2] = 8;
            dasalg[4, 3] = 4;
            dasalg[4, 4] = 1;
            dasalg[4, 5] = 10;
            dasalg[4, 6] = 9;
            dasalg[4, 7] = 6;
            dasalg[4, 8] = 11;
            dasalg[4, 9] = 5;
            dasalg[4, 10] = 7;
            dasalg[4, 11] = 2;
            dasalg[4, 12] = 12;
            dasalg[5, 1] = 11;
            dasalg[5, 2] = 3;
            dasalg[5, 3] = 8;
            dasalg[5, 4] = 4;
            dasalg[5, 5] = 1;
            dasalg[5, 6] = 5;
            dasalg[5, 7] = 9;
            dasalg[5, 8] = 2;
            dasalg[5, 9] = 12;
            dasalg[5, 10] = 6;
            dasalg[5, 11] = 7;
            dasalg[5, 12] = 10;
            dasalg[6, 1] = 5;
            dasalg[6, 2] = 12;
            dasalg[6, 3] = 3;
            dasalg[6, 4] = 8;
            dasalg[6, 5] = 4;
            dasalg[6, 6] = 11;
            dasalg[6, 7] = 2;
            dasalg[6, 8] = 9;
            dasalg[6, 9] = 1;
            dasalg[6, 10] = 10;
            dasalg[6, 11] = 6;
            dasalg[6, 12] = 7;
            dasalg[7, 1] = 7;
            dasalg[7, 2] = 6;
            dasalg[7, 3] = 9;
            dasalg[7, 4] = 5;
            dasalg[7, 5] = 12;
            dasalg[7, 6] = 4;
            dasalg[7, 7] = 1;
            dasalg[7, 8] = 10;
            dasalg[7, 9] = 11;
            dasalg[7, 10] = 2;
            dasalg[7, 11] = 8;
            dasalg[7, 12] = 3;
            dasalg[8, 1] = 2;
            dasalg[8, 2] = 7;
            dasalg[8, 3] = 6;
            dasalg[8, 4] = 12;
            dasalg[8, 5] = 9;
            dasalg[8, 6] = 10;
            dasalg[8, 7] = 3;
            dasalg[8, 8] = 1;
            dasalg[8, 9] = 8;
            dasalg[8, 10] = 5;
            dasalg[8, 11] = 11;
            dasalg[8, 12] = 4;
            dasalg[9, 1] = 12;
            dasalg[9, 2] = 2;
            dasalg[9, 3] = 7;
            dasalg[9, 4] = 6;
            dasalg[9, 5] = 11;
            dasalg[9, 6] = 1;
            dasalg[9, 7] = 8;
            dasalg[9, 8] = 4;
            dasalg[9, 9] = 10;
            dasalg[9, 10] = 3;
            dasalg[9, 11] = 5;
            dasalg[9, 12] = 9;
            dasalg[10, 1] = 10;
            dasalg[10, 2] = 11;
            dasalg[10, 3] = 2;
            dasalg[10, 4] = 7;
            dasalg[10, 5] = 6;
            dasalg[10, 6] = 12;
            dasalg[10, 7] = 4;
            dasalg[10, 8] = 8;
            dasalg[10, 9] = 3;
            dasalg[10, 10] = 1;
            dasalg[10, 11] = 9;
            dasalg[10, 12] = 5;
            dasalg[11, 1] = 8;
            dasalg[11, 2] = 5;
            dasalg[11, 3] = 11;
            dasalg[11, 4] = 10;
            dasalg[11, 5] = 7;
            dasalg[11, 6] = 6;
            dasalg[11, 7] = 12;
            dasalg[11, 8] = 3;
            dasalg[11, 9] = 9;
            dasalg[11, 10] = 4;
            dasalg[11, 11] = 1;
            dasalg[11, 12] = 2;
            dasalg[12, 1] = 6;
            dasalg[12, 2] = 10;
            dasalg[12, 3] = 5;
            dasalg[12, 4] = 11;
            dasalg[12, 5] = 2;
            dasalg[12, 6] = 8;
            dasalg[12, 7] = 7;
            dasalg[12, 8] = 12;
            dasalg[12, 9] = 4;
            dasalg[12, 10] = 9;
            dasalg[12, 11] = 3;
            dasalg[12, 12] = 1;
            dasalg[13, 1] = 1;
            dasalg[13, 2] = 5;
            dasalg[13, 3] = 10;
            dasalg[13, 4] = 8;
            dasalg[13, 5] = 11;
            dasalg[13, 6] = 6;
            dasalg[13, 7] = 7;
            dasalg[13, 8] = 2;
            dasalg[13, 9] = 12;
            dasalg[13, 10] = 3;
            dasalg[13, 11] = 9;
            dasalg[13, 12] = 4;
            dasalg[14, 1] = 4;
            dasalg[14, 2] = 1;
            dasalg[14, 3] = 3;
            dasalg[14, 4] = 2;
            dasalg[14, 5] = 5;
            dasalg[14, 6] = 7;
            dasalg[14, 7] = 8;
            dasalg[14, 8] = 11;
            dasalg[14, 9] = 6;
            dasalg[14, 10] = 12;
            dasalg[14, 11] = 10;
            dasalg[14, 12] = 9;
            dasalg[15, 1] = 9;
            dasalg[15, 2] = 4;
            dasalg[15, 3] = 1;
            dasalg[15, 4] = 6;
            dasalg[15, 5] = 8;
            dasalg[15, 6] = 5;
            dasalg[15, 7] = 2;
            dasalg[15, 8] = 7;
            dasalg[15, 9] = 11;
            dasalg[15, 10] = 10;
            dasalg[15, 11] = 12;
            dasalg[15, 12] = 3;
            dasalg[16, 1] = 3;
            dasalg[16, 2] = 9;
            dasalg[16, 3] = 4;
            dasalg[16, 4] = 1;
            dasalg[16, 5] = 12;
            dasalg[16, 6] = 8;
            dasalg[16, 7] = 6;
            dasalg[16, 8] = 5;
            dasalg[16, 9] = 2;
            dasalg[16, 10] = 7;
            dasalg[16, 11] = 11;
            dasalg[16, 12] = 10;
            dasalg[17, 1] = 11;
            dasalg[17, 2] = 3;
            dasalg[17, 3] = 9;
            dasalg[17, 4] = 4;
            dasalg[17, 5] = 1;
            dasalg[17, 6] = 10;
            dasalg[17, 7] = 5;
            dasalg[17, 8] = 6;
            dasalg[17, 9] = 7;
            dasalg[17, 10] = 8;
            dasalg[17, 11] = 2;
            dasalg[17, 12] = 12;
            dasalg[18, 1] = 5;
            dasalg[18, 2] = 11;
            dasalg[18, 3] = 6;
            dasalg[18, 4] = 9;
            dasalg[18, 5] = 4;
            dasalg[18, 6] = 1;
            dasalg[18, 7] = 12;
            dasalg[18, 8] = 8;
            dasalg[18, 9] = 10;
            dasalg[18, 10] = 2;
            dasalg[18, 11] = 3;
            dasalg[18, 12] = 7;
            dasalg[19, 1] = 7;
            dasalg[19, 2] = 10;
            dasalg[19, 3] = 11;
            dasalg[19, 4] = 3;
            dasalg[19, 5] = 9;
            dasalg[19, 6] = 4;
            dasalg[19, 7] = 1;
            dasalg[19, 8] = 12;
            dasalg[19, 9] = 8;
            dasalg[19, 10] = 5;
            dasalg[19, 11] = 6;
            dasalg[19, 12] = 2;
            dasalg[20, 1] = 2;
            dasalg[20, 2] = 7;
            dasalg[20, 3] = 5;
            dasalg[20, 4] = 12;
            dasalg[20, 5] = 3;
            dasalg[20, 6] = 9;
            dasalg[20, 7] = 10;
            dasalg[20, 8] = 1;
            dasalg[20, 9] = 4;
            dasalg[20, 10] = 6;
            dasalg[20, 11] = 8;
            dasalg[20, 12] = 11;
            dasalg[21, 1] = 12;
            dasalg[21, 2] = 2;
            dasalg[21, 3] = 8;
            dasalg[21, 4] = 5;
            dasalg[21, 5] = 10;
            dasalg[21, 6] = 3;
            dasalg[21, 7] = 9;
            dasalg[21, 8] = 4;
            dasalg[21, 9] = 1;
            dasalg[21, 10] = 11;
            dasalg[21, 11] = 7;
            dasalg[21, 12] = 6;
            dasalg[22, 1] = 10;
            dasalg[22, 2] = 12;
            dasalg[22, 3] = 2;
            dasalg[22, 4] = 7;
            dasalg[22, 5] = 6;
            dasalg[22, 6] = 11;
            dasalg[22, 7] = 3;
            dasalg[22, 8] = 9;
            dasalg[22, 9] = 5;
            dasalg[22, 10] = 1;
            dasalg[22, 11] = 4;
            dasalg[22, 12] = 8;
            dasalg[23, 1] = 8;
            dasalg[23, 2] = 6;
            dasalg[23, 3] = 12;
            dasalg[23, 4] = 10;
            dasalg[23, 5] = 7;
            dasalg[23, 6] = 2;
            dasalg[23, 7] = 11;
            dasalg[23, 8] = 3;
            dasalg[23, 9] = 9;
            dasalg[23, 10] = 4;
            dasalg[23, 11] = 1;
            dasalg[23, 12] = 5;
            dasalg[24, 1] = 6;
            dasalg[24, 2] = 8;
            dasalg[24, 3] = 7;
            dasalg[24, 4] = 11;
            dasalg[24, 5] = 2;
            dasalg[24, 6] = 12;
            dasalg[24, 7] = 4;
            dasalg[24, 8] = 10;
            dasalg[24, 9] = 3;
            dasalg[24, 10] = 9;
            dasalg[24, 11] = 5;
            dasalg[24, 12] = 1;
            dasalg[25, 1] = 1;
            dasalg[25, 2] = 6;
            dasalg[25, 3] = 10;
            dasalg[25, 4] = 3;
            dasalg[25, 5] = 2;
            dasalg[25, 6] = 8;
            dasalg[25, 7] = 7;
            dasalg[25, 8] = 4;
            dasalg[25, 9] = 11;
            dasalg[25, 10] = 5;
            dasalg[25, 11] = 12;
            dasalg[25, 12] = 9;
            dasalg[26, 1] = 4;
            dasalg[26, 2] = 1;
            dasalg[26, 3] = 3;
            dasalg[26, 4] = 8;
            dasalg[26, 5] = 6;
            dasalg[26, 6] = 7;
            dasalg[26, 7] = 2;
            dasalg[26, 8] = 11;
            dasalg[26, 9] = 12;
            dasalg[26, 10] = 9;
            dasalg[26, 11] = 5;
            dasalg[26, 12] = 10;
            dasalg[27, 1] = 9;
            dasalg[27, 2] = 4;
            dasalg[27, 3] = 1;
            dasalg[27, 4] = 5;
            dasalg[27, 5] = 10;
            dasalg[27, 6] = 11;
            dasalg[27, 7] = 12;
            dasalg[27, 8] = 7;
            dasalg[27, 9] = 6;
            dasalg[27, 10] = 8;
            dasalg[27, 11] = 2;
            dasalg[27, 12] = 3;
            dasalg[28, 1] = 3;
            dasalg[28, 2] = 9;
            dasalg[28, 3] = 4;
            dasalg[28, 4] = 1;
            dasalg[28, 5] = 11;
            dasalg[28, 6] = 5;
            dasalg[28, 7] = 6;
            dasalg[28, 8] = 8;
            dasalg[28, 9] = 7;
            dasalg[28, 10] = 2;
            dasalg[28, 11] = 10;
            dasalg[28, 12] = 12;
            dasalg[29, 1] = 11;
            dasalg[29, 2] = 3;
            dasalg[29, 3] = 9;
            dasalg[29, 4] = 4;
            dasalg[29, 5] = 1;
            dasalg[29, 6] = 6;
            dasalg[29, 7] = 8;
            dasalg[29, 8] = 2;
            dasalg[29, 9] = 10;
            dasalg[29, 10] = 12;
            dasalg[29, 11] = 7;
            dasalg[29, 12] = 5;
            dasalg[30, 1] = 5;
            dasalg[30, 2] = 11;
            dasalg[30, 3] = 8;
            dasalg[30, 4] = 9;
            dasalg[30, 5] = 4;
            dasalg[30, 6] = 1;
            dasalg[30, 7] = 3;
            dasalg[30, 8] = 12;
            dasalg[30, 9] = 2;
            dasalg[30, 10] = 10;
            dasalg[30, 11] = 6;
            dasalg[30, 12] = 7;
            dasalg[31, 1] = 7;
            dasalg[31, 2] = 5;
            dasalg[31, 3] = 11;
            dasalg[31, 4] = 12;
            dasalg[31, 5] = 9;
            dasalg[31, 6] = 4;
            dasalg[31, 7] = 1;
            dasalg[31, 8] = 10;
            dasalg[31, 9] = 8;
            dasalg[31, 10] = 6;
            dasalg[31, 11] = 3;
            dasalg[31, 12] = 2;
            dasalg[32, 1] = 2;
            dasalg[32, 2] = 7;
            dasalg[32, 3] = 5;
            dasalg[32, 4] = 11;
            dasalg[32, 5] = 3;
            dasalg[32, 6] = 12;
            dasalg[32, 7] = 10;
            dasalg[32, 8] = 6;
            dasalg[32, 9] = 4;
            dasalg[32, 10] = 1;
            dasalg[32, 11] = 9;
            dasalg[32, 12] = 8;
            dasalg[33, 1] = 12;
            dasalg[33, 2] = 2;
            dasalg[33, 3] = 6;
            dasalg[33, 4] = 10;
            dasalg[33, 5] = 8;
            dasalg[33, 6] = 3;
            dasalg[33, 7] = 9;
            dasalg[33, 8] = 1;
            dasalg[33, 9] = 5;
            dasalg[33, 10] = 7;
            dasalg[33, 11] = 4;
            dasalg[33, 12] = 11;
            dasalg[34, 1] = 10;
            dasalg[34, 2] = 12;
            dasalg[34, 3] = 2;
            dasalg[34, 4] = 7;
            dasalg[34, 5] = 5;
            dasalg[34, 6] = 9;
            dasalg[34, 7] = 11;
            dasalg[34, 8] = 3;
            dasalg[34, 9] = 1;
            dasalg[34, 10] = 4;
            dasalg[34, 11] = 8;
            dasalg[34, 12] = 6;
            dasalg[35, 1] = 8;
            dasalg[35, 2] = 10;
            dasalg[35, 3] = 12;
            dasalg[35, 4] = 6;
            dasalg[35, 5] = 7;
            dasalg[35, 6] = 2;
            dasalg[35, 7] = 4;
            dasalg[35, 8] = 5;
            dasalg[35, 9] = 9;
            dasalg[35, 10] = 3;
            dasalg[35, 11] = 11;
            dasalg[35, 12] = 1;
            dasalg[36, 1] = 6;
            dasalg[36, 2] = 8;
            dasalg[36, 3] = 7;
            dasalg[36, 4] = 2;
            dasalg[36, 5] = 12;
            dasalg[36, 6] = 10;
            dasalg[36, 7] = 5;
            dasalg[36, 8] = 9;
            dasalg[36, 9] = 3;
            dasalg[36, 10] = 11;
            dasalg[36, 11] = 1;
            dasalg[36, 12] = 4;
            dasalg[37, 1] = 1;
            dasalg[37, 2] = 3;
            dasalg[37, 3] = 10;
            dasalg[37, 4] = 6;
            dasalg[37, 5] = 9;
            dasalg[37, 6] = 12;
            dasalg[37, 7] = 7;
            dasalg[37, 8] = 5;
            dasalg[37, 9] = 11;
            dasalg[37, 10] = 2;
            dasalg[37, 11] = 4;
            dasalg[37, 12] = 8;
            dasalg[38, 1] = 4;
            dasalg[38, 2] = 1;
            dasalg[38, 3] = 3;
            dasalg[38, 4] = 8;
            dasalg[38, 5] = 6;
            dasalg[38, 6] = 5;
            dasalg[38, 7] = 2;
            dasalg[38, 8] = 7;
            dasalg[38, 9] = 12;
            dasalg[38, 10] = 10;
            dasalg[38, 11] = 11;
            dasalg[38, 12] = 9;
            dasalg[39, 1] = 9;
            dasalg[39, 2] = 4;
            dasalg[39, 3] = 1;
            dasalg[39, 4] = 12;
            dasalg[39, 5] = 8;
            dasalg[39, 6] = 2;
            dasalg[39, 7] = 10;
            dasalg[39, 8] = 11;
            dasalg[39, 9] = 6;
            dasalg[39, 10] = 3;
            dasalg[39, 11] = 5;
            dasalg[39, 12] = 7;
            dasalg[40, 1] = 3;
            dasalg[40, 2] = 9;
            dasalg[40, 3] = 4;
            dasalg[40, 4] = 1;
            dasalg[40, 5] = 11;
            dasalg[40, 6] = 8;
            dasalg[40, 7] = 6;
            dasalg[40, 8] = 12;
            dasalg[40, 9] = 2;
            dasalg[40, 10] = 5;
            dasalg[40, 11] = 7;
            dasalg[40, 12] = 10;
            dasalg[41, 1] = 11;
            dasalg[41, 2] = 7;
            dasalg[41, 3] = 9;
            dasalg[41, 4] = 4;
            dasalg[41, 5] = 1;
            dasalg[41, 6] = 6;
            dasalg[41, 7] = 8;
            dasalg[41, 8] = 2;
            dasalg[41, 9] = 10;
            dasalg[41, 10] = 12;
            dasalg[41, 11] = 3;
            dasalg[41, 12] = 5;
            dasalg[42, 1] = 5;
            dasalg[42, 2] = 11;
            dasalg[42, 3] = 8;
            dasalg[42, 4] = 9;
            dasalg[42, 5] = 12;
            dasalg[42, 6] = 1;
            dasalg[42, 7] = 3;
            dasalg[42, 8] = 4;
            dasalg[42, 9] = 7;
            dasalg[42, 10] = 6;
            dasalg[42, 11] = 10;
            dasalg[42, 12] = 2;
            dasalg[43, 1] = 7;
            dasalg[43, 2] = 5;
            dasalg[43, 3] = 11;
            dasalg[43, 4] = 2;
            dasalg[43, 5] = 3;
            dasalg[43, 6] = 4;
            dasalg[43, 7] = 1;
            dasalg[43, 8] = 10;
            dasalg[43, 9] = 8;
            dasalg[43, 10] = 9;
            dasalg[43, 11] = 12;
            dasalg[43, 12] = 6;
            dasalg[44, 1] = 2;
            dasalg[44, 2] = 10;
            dasalg[44, 3] = 5;
            dasalg[44, 4] = 3;
            dasalg[44, 5] = 4;
            dasalg[44, 6] = 9;
            dasalg[44, 7] = 12;
            dasalg[44, 8] = 8;
            dasalg[44, 9] = 1;
            dasalg[44, 10] = 7;
            dasalg[44, 11] = 6;
            dasalg[44, 12] = 11;
            dasalg[45, 1] = 12;
            dasalg[45, 2] = 2;
            dasalg[45, 3] = 6;
            dasalg[45, 4] = 5;
            dasalg[45, 5] = 10;
            dasalg[45, 6] = 7;
            dasalg[45, 7] = 9;
            dasalg[45, 8] = 1;
            dasalg[45, 9] = 3;
            dasalg[45, 10] = 11;
            dasalg[45, 11] = 8;
            dasalg[45, 12] = 4;
            dasalg[46, 1] = 10;
            dasalg[46, 2] = 12;
            dasalg[46, 3] = 2;
            dasalg[46, 4] = 7;
            dasalg[46, 5] = 5;
            dasalg[46, 6] = 3;
            dasalg[46, 7] = 11;
            dasalg[46, 8] = 6;
            dasalg[46, 9] = 4;
            dasalg[46, 10] = 8;
            dasalg[46, 11] = 9;
            dasalg[46, 12] = 1;
            dasalg[47, 1] = 8;
            dasalg[47, 2] = 6;
            dasalg[47, 3] = 12;
            dasalg[47, 4] = 10;
            dasalg[47, 5] = 7;
            dasalg[47, 6] = 11;
            dasalg[47, 7] = 4;
            dasalg[47, 8] = 9;
            dasalg[47, 9] = 5;
            dasalg[47, 10] = 1;
            dasalg[47, 11] = 2;
            dasalg[47, 12] = 3;
            dasalg[48, 1] = 6;
            dasalg[48, 2] = 8;
            dasalg[48, 3] = 7;
            dasalg[48, 4] = 11;
            dasalg[48, 5] = 2;
            dasalg[48, 6] = 10;
            dasalg[48, 7] = 5;
            dasalg[48, 8] = 3;
            dasalg[48, 9] = 9;
            dasalg[48, 10] = 4;
            dasalg[48, 11] = 1;
            dasalg[48, 12] = 12;
            dasalg[49, 1] = 1;
            dasalg[49, 2] = 7;
            dasalg[49, 3] = 10;
            dasalg[49, 4] = 6;
            dasalg[49, 5] = 12;
            dasalg[49, 6] = 2;
            dasalg[49, 7] = 8;
            dasalg[49, 8] = 4;
            dasalg[49, 9] = 11;
            dasalg[49, 10] = 9;
            dasalg[49, 11] = 3;
            dasalg[49, 12] = 5;
            dasalg[50, 1] = 4;
            dasalg[50, 2] = 1;
            dasalg[50, 3] = 8;
            dasalg[50, 4] = 3;
            dasalg[50, 5] = 6;
            dasalg[50, 6] = 12;
            dasalg[50, 7] = 5;
            dasalg[50, 8] = 11;
            dasalg[50, 9] = 2;
            dasalg[50, 10] = 7;
            dasalg[50, 11] = 10;
            dasalg[50, 12] = 9;
            dasalg[51, 1] = 9;
            dasalg[51, 2] = 4;
            dasalg[51, 3] = 1;
            dasalg[51, 4] = 2;
            dasalg[51, 5] = 8;
            dasalg[51, 6] = 3;
            dasalg[51, 7] = 12;
            dasalg[51, 8] = 6;
            dasalg[51, 9] = 7;
            dasalg[51, 10] = 10;
            dasalg[51, 11] = 5;
            dasalg[51, 12] = 11;
            dasalg[52, 1] = 3;
            dasalg[52, 2] = 9;
            dasalg[52, 3] = 4;
            dasalg[52, 4] = 1;
            dasalg[52, 5] = 11;
            dasalg[52, 6] = 7;
            dasalg[52, 7] = 2;
            dasalg[52, 8] = 12;
            dasalg[52, 9] = 5;
            dasalg[52, 10] = 8;
            dasalg[52, 11] = 6;
            dasalg[52, 12] = 10;
            dasalg[53, 1] = 11;
            dasalg[53, 2] = 10;
            dasalg[53, 3] = 7;
            dasalg[53, 4] = 4;
            dasalg[53, 5] = 1;
            dasalg[53, 6] = 6;
            dasalg[53, 7] = 3;
            dasalg[53, 8] = 9;
            dasalg[53, 9] = 12;
            dasalg[53, 10] = 5;
            dasalg[53, 11] = 8;
            dasalg[53, 12] = 2;
            dasalg[54, 1] = 5;
            dasalg[54, 2] = 11;
            dasalg[54, 3] = 3;
            dasalg[54, 4] = 9;
            dasalg[54, 5] = 4;
            dasalg[54, 6] = 1;
            dasalg[54, 7] = 6;
            dasalg[54, 8] = 2;
            dasalg[54, 9] = 10;
            dasalg[54, 10] = 12;
            dasalg[54, 11] = 7;
            dasalg[54, 12] = 8;
            dasalg[55, 1] = 7;
            dasalg[55, 2] = 5;
            dasalg[55, 3] = 11;
            dasalg[55, 4] = 8;
            dasalg[55, 5] = 3;
            dasalg[55, 6] = 9;
            dasalg[55, 7] = 1;
            dasalg[55, 8] = 10;
            dasalg[55, 9] = 6;
            dasalg[55, 10] = 4;
            dasalg[55, 11] = 2;
            dasalg[55, 12] = 12;
            dasalg[56, 1] = 2;
            dasalg[56, 2] = 3;
            dasalg[56, 3] = 5;
            dasalg[56, 4] = 11;
            dasalg[56, 5] = 9;
            dasalg[56, 6] = 4;
            dasalg[56, 7] = 10;
            dasalg[56, 8] = 1;
            dasalg[56, 9] = 8;
            dasalg[56, 10] = 6;
            dasalg[56, 11] = 12;
            dasalg[56, 12] = 7;
            dasalg[57, 1] = 12;
            dasalg[57, 2] = 2;
            dasalg[57, 3] = 6;
            dasalg[57, 4] = 5;
            dasalg[57, 5] = 10;
            dasalg[57, 6] = 8;
            dasalg[57, 7] = 9;
            dasalg[57, 8] = 7;
            dasalg[57, 9] = 4;
            dasalg[57, 10] = 11;
            dasalg[57, 11] = 1;
            dasalg[57, 12] = 3;
            dasalg[58, 1] = 10;
            dasalg[58, 2] = 12;
            dasalg[58, 3] = 2;
            dasalg[58, 4] = 7;
            dasalg[58, 5] = 5;
            dasalg[58, 6] = 11;
            dasalg[58, 7] = 4;
            dasalg[58, 8] = 8;
            dasalg[58, 9] = 3;
            dasalg[58, 10] = 1;
            dasalg[58, 11] = 9;
            dasalg[58, 12] = 6;
            dasalg[59, 1] = 8;
            dasalg[59, 2] = 6;
            dasalg[59, 3] = 12;
            dasalg[59, 4] = 10;
            dasalg[59, 5] = 7;
            dasalg[59, 6] = 5;
            dasalg[59, 7] = 11;
            dasalg[59, 8] = 3;
            dasalg[59, 9] = 9;
            dasalg[59, 10] = 2;
            dasalg[59, 11] = 4;
            dasalg[59, 12] = 1;
            dasalg[60, 1] = 6;
            dasalg[60, 2] = 8;
            dasalg[60, 3] = 9;
            dasalg[60, 4] = 12;
            dasalg[60, 5] = 2;
            dasalg[60, 6] = 10;
            dasalg[60, 7] = 7;
            dasalg[60, 8] = 5;
            dasalg[60, 9] = 1;
            dasalg[60, 10] = 3;
            dasalg[60, 11] = 11;
            dasalg[60, 12] = 4;
            dasalg[61, 1] = 1;
            dasalg[61, 2] = 11;
            dasalg[61, 3] = 10;
            dasalg[61, 4] = 6;
            dasalg[61, 5] = 12;
            dasalg[61, 6] = 2;
            dasalg[61, 7] = 4;
            dasalg[61, 8] = 7;
            dasalg[61, 9] = 8;
            dasalg[61, 10] = 9;
            dasalg[61, 11] = 5;
            dasalg[61, 12] = 3;
            dasalg[62, 1] = 4;
            dasalg[62, 2] = 1;
            dasalg[62, 3] = 6;
            dasalg[62, 4] = 8;
            dasalg[62, 5] = 3;
            dasalg[62, 6] = 12;
            dasalg[62, 7] = 2;
            dasalg[62, 8] = 10;
            dasalg[62, 9] = 9;
            dasalg[62, 10] = 5;
            dasalg[62, 11] = 7;
            dasalg[62, 12] = 11;
            dasalg[63, 1] = 9;
            dasalg[63, 2] = 4;
            dasalg[63, 3] = 1;
            dasalg[63, 4] = 2;
            dasalg[63, 5] = 8;
            dasalg[63, 6] = 6;
            dasalg[63, 7] = 12;
            dasalg[63, 8] = 11;
            dasalg[63, 9] = 7;
            dasalg[63, 10] = 3;
            dasalg[63, 11] = 10;
            dasalg[63, 12] = 5;
            dasalg[64, 1] = 3;
            dasalg[64, 2] = 9;
            dasalg[64, 3] = 4;
            dasalg[64, 4] = 1;
            dasalg[64, 5] = 6;
            dasalg[64, 6] = 8;
            dasalg[64, 7] = 7;
            dasalg[64, 8] = 12;
            dasalg[64, 9] = 5;
            dasalg[64, 10] = 2;
            dasalg[64, 11] = 11;
            dasalg[64, 12] = 10;
            dasalg[65, 1] = 11;
            dasalg[65, 2] = 2;
            dasalg[65, 3] = 9;
            dasalg[65, 4] = 4;
            dasalg[65, 5] = 1;
            dasalg[65, 6] = 5;
            dasalg[65, 7] = 8;
            dasalg[65, 8] = 3;
            dasalg[65, 9] = 10;
            dasalg[65, 10] = 12;
            dasalg[65, 11] = 6;
            dasalg[65, 12] = 7;
            dasalg[66, 1] = 5;
            dasalg[66, 2] = 10;
            dasalg[66, 3] = 3;
            dasalg[66, 4] = 9;
            dasalg[66, 5] = 2;
            dasalg[66, 6] = 1;
            dasalg[66, 7] = 6;
            dasalg[66, 8] = 8;
            dasalg[66, 9] = 11;
            dasalg[66, 10] = 7;
            dasalg[66, 11] = 12;
            dasalg[66, 12] = 4;
            dasalg[67, 1] = 7;
            dasalg[67, 2] = 5;
            dasalg[67, 3] = 11;
            dasalg[67, 4] = 2;
            dasalg[67, 5] = 3;
            dasalg[67, 6] = 4;
            dasalg[67, 7] = 1;
            dasalg[67, 8] = 10;
            dasalg[67, 9] = 8;
            dasalg[67, 10] = 9;
            dasalg[67, 11] = 12;
            dasalg[67, 12] = 6;
            dasalg[68, 1] = 2;
            dasalg[68, 2] = 3;
            dasalg[68, 3] = 5;
            dasalg[68, 4] = 11;
            dasalg[68, 5] = 9;
            dasalg[68, 6] = 7;
            dasalg[68, 7] = 10;
            dasalg[68, 8] = 1;
            dasalg[68, 9] = 6;
            dasalg[68, 10] = 8;
            dasalg[68, 11] = 4;
            dasalg[68, 12] = 12;
            dasalg[69, 1] = 12;
            dasalg[69, 2] = 8;
            dasalg[69, 3] = 7;
            dasalg[69, 4] = 5;
            dasalg[69, 5] = 11;
            dasalg[69, 6] = 3;
            dasalg[69, 7] = 9;
            dasalg[69, 8] = 4;
            dasalg[69, 9] = 1;
            dasalg[69, 10] = 10;
            dasalg[69, 11] = 2;
            dasalg[69, 12] = 6;
            dasalg[70, 1] = 10;
            dasalg[70, 2] = 12;
            dasalg[70, 3] = 2;
            dasalg[70, 4] = 7;
            dasalg[70, 5] = 5;
            dasalg[70, 6] = 11;
            dasalg[70, 7] = 3;
            dasalg[70, 8] = 6;
            dasalg[70, 9] = 4;
            dasalg[70, 10] = 1;
            dasalg[70, 11] = 9;
            dasalg[70, 12] = 8;
            dasalg[71, 1] = 8;
            dasalg[71, 2] = 6;
            dasalg[71, 3] = 12;
            dasalg[71, 4] = 10;
            dasalg[71, 5] = 7;
            dasalg[71, 6] = 9;
            dasalg[71, 7] = 11;
            dasalg[71, 8] = 5;
            dasalg[71, 9] = 2;
            dasalg[71, 10] = 4;
            dasalg[71, 11] = 3;
            dasalg[71, 12] = 1;
            dasalg[72, 1] = 6;
            dasalg[72, 2] = 7;
            dasalg[72, 3] = 8;
            dasalg[72, 4] = 12;
            dasalg[72, 5] = 4;
            dasalg[72, 6] = 10;
            dasalg[72, 7] = 5;
            dasalg[72, 8] = 2;
            dasalg[72, 9] = 3;
            dasalg[72, 10] = 11;
            dasalg[72, 11] = 1;
            dasalg[72, 12] = 9;
            dasalg[73, 1] = 1;
            dasalg[73, 2] = 4;
            dasalg[73, 3] = 10;
            dasalg[73, 4] = 12;
            dasalg[73, 5] = 11;
            dasalg[73, 6] = 7;
            dasalg[73, 7] = 8;
            dasalg[73, 8] = 2;
            dasalg[73, 9] = 5;
            dasalg[73, 10] = 9;
            dasalg[73, 11] = 3;
            dasalg[73, 12] = 6;
            dasalg[74, 1] = 4;
            dasalg[74, 2] = 2;
            dasalg[74, 3] = 3;
            dasalg[74, 4] = 8;
            dasalg[74, 5] = 6;
            dasalg[74, 6] = 12;
            dasalg[74, 7] = 1;
            dasalg[74, 8] = 11;
            dasalg[74, 9] = 7;
            dasalg[74, 10] = 10;
            dasalg[74, 11] = 5;
            dasalg[74, 12] = 9;
            dasalg[75, 1] = 9;
            dasalg[75, 2] = 10;
            dasalg[75, 3] = 1;
            dasalg[75, 4] = 3;
            dasalg[75, 5] = 8;
            dasalg[75, 6] = 6;
            dasalg[75, 7] = 2;
            dasalg[75, 8] = 7;
            dasalg[75, 9] = 5;
            dasalg[75, 10] = 4;
            dasalg[75, 11] = 12;
            dasalg[75, 12] = 11;
            dasalg[76, 1] = 3;
            dasalg[76, 2] = 9;
            dasalg[76, 3] = 6;
            dasalg[76, 4] = 1;
            dasalg[76, 5] = 2;
            dasalg[76, 6] = 8;
            dasalg[76, 7] = 5;
            dasalg[76, 8] = 12;
            dasalg[76, 9] = 11;
            dasalg[76, 10] = 7;
            dasalg[76, 11] = 10;
            dasalg[76, 12] = 4;
            dasalg[77, 1] = 11;
            dasalg[77, 2] = 3;
            dasalg[77, 3] = 9;
            dasalg[77, 4] = 4;
            dasalg[77, 5] = 1;
            dasalg[77, 6] = 2;
            dasalg[77, 7] = 8;
            dasalg[77, 8] = 10;
            dasalg[77, 9] = 12;
            dasalg[77, 10] = 6;
            dasalg[77, 11] = 7;
            dasalg[77, 12] = 5;
            dasalg[78, 1] = 5;
            dasalg[78, 2] = 11;
            dasalg[78, 3] = 4;
            dasalg[78, 4] = 9;
            dasalg[78, 5] = 7;
            dasalg[78, 6] = 1;
            dasalg[78, 7] = 6;
            dasalg[78, 8] = 2;
            dasalg[78, 9] = 10;
            dasalg[78, 10] = 12;
            dasalg[78, 11] = 3;
            dasalg[78, 12] = 8;
            dasalg[79, 1] = 7;
            dasalg[79, 2] = 5;
            dasalg[79, 3] = 11;
            dasalg[79, 4] = 2;
            dasalg[79, 5] = 9;
            dasalg[79, 6] = 4;
            dasalg[79, 7] = 12;
            dasalg[79, 8] = 6;
            dasalg[79, 9] = 3;
            dasalg[79, 10] = 1;
            dasalg[79, 11] = 8;
            dasalg[79, 12] = 10;
            dasalg[80, 1] = 2;
            dasalg[80, 2] = 8;
            dasalg[80, 3] = 5;
            dasalg[80, 4] = 11;
            dasalg[80, 5] = 4;
            dasalg[80, 6] = 7;
            dasalg[80, 7] = 10;
            dasalg[80, 8] = 3;
            dasalg[80, 9] = 1;
            dasalg[80, 10] = 9;
            dasalg[80, 11] = 6;
            dasalg[80, 12] = 12;
            dasalg[81, 1] = 12;
            dasalg[81, 2] = 1;
            dasalg[81, 3] = 7;
            dasalg[81, 4] = 5;
            dasalg[81, 5] = 11;
            dasalg[81, 6] = 10;
            dasalg[81, 7] = 9;
            dasalg[81, 8] = 4;
            dasalg[81, 9] = 8;
            dasalg[81, 10] = 3;
            dasalg[81, 11] = 2;
            dasalg[81, 12] = 6;
            dasalg[82, 1] = 10;
            dasalg[82, 2] = 12;
            dasalg[82, 3] = 2;
            dasalg[82, 4] = 7;
            dasalg[82, 5] = 5;
            dasalg[82, 6] = 3;
            dasalg[82, 7] = 4;
            dasalg[82, 8] = 9;
            dasalg[82, 9] = 6;
            dasalg[82, 10] = 8;
            dasalg[82, 11] = 11;
            dasalg[82, 12] = 1;
            dasalg[83, 1] = 8;
            dasalg[83, 2] = 6;
            dasalg[83, 3] = 12;
            dasalg[83, 4] = 10;
            dasalg[83, 5] = 3;
            dasalg[83, 6] = 5;
            dasalg[83, 7] = 11;
            dasalg[83, 8] = 1;
            dasalg[83, 9] = 9;
            dasalg[83, 10] = 2;
            dasalg[83, 11] = 4;
            dasalg[83, 12] = 7;
            dasalg[84, 1] = 6;
            dasalg[84, 2] = 7;
            dasalg[84, 3] = 8;
            dasalg[84, 4] = 12;
            dasalg[84, 5] = 10;
            dasalg[84, 6] = 9;
            dasalg[84, 7] = 3;
            dasalg[84, 8] = 5;
            dasalg[84, 9] = 4;
            dasalg[84, 10] = 11;
            dasalg[84, 11] = 1;
            dasalg[84, 12] = 2;
            dasalg[85, 1] = 1;
            dasalg[85, 2] = 3;
            dasalg[85, 3] = 10;
            dasalg[85, 4] = 6;
            dasalg[85, 5] = 12;
            dasalg[85, 6] = 2;
            dasalg[85, 7] = 8;
            dasalg[85, 8] = 11;
            dasalg[85, 9] = 5;
            dasalg[85, 10] = 4;
            dasalg[85, 11] = 9;
            dasalg[85, 12] = 7;
            dasalg[86, 1] = 4;
            dasalg[86, 2] = 1;
            dasalg[86, 3] = 8;
            dasalg[86, 4] = 3;
            dasalg[86, 5] = 6;
            dasalg[86, 6] = 12;
            dasalg[86, 7] = 11;
            dasalg[86, 8] = 2;
            dasalg[86, 9] = 7;
            dasalg[86, 10] = 9;
            dasalg[86, 11] = 10;
            dasalg[86, 12] = 5;
            dasalg[87, 1] = 9;
            dasalg[87, 2] = 4;
            dasalg[87, 3] = 1;
            dasalg[87, 4] = 7;
            dasalg[87, 5] = 3;
            dasalg[87, 6] = 8;
            dasalg[87, 7] = 12;
            dasalg[87, 8] = 5;
            dasalg[87, 9] = 2;
            dasalg[87, 10] = 6;
            dasalg[87, 11] = 11;
            dasalg[87, 12] = 10;
            dasalg[88, 1] = 3;
            dasalg[88, 2] = 9;
            dasalg[88, 3] = 4;
            dasalg[88, 4] = 1;
            dasalg[88, 5] = 8;
            dasalg[88, 6] = 10;
            dasalg[88, 7] = 2;
            dasalg[88, 8] = 7;
            dasalg[88, 9] = 12;
            dasalg[88, 10] = 5;
            dasalg[88, 11] = 6;
            dasalg[88, 12] = 11;
            dasalg[89, 1] = 11;
            dasalg[89, 2] = 10;
            dasalg[89, 3] = 9;
            dasalg[89, 4] = 4;
            dasalg[89, 5] = 1;
            dasalg[89, 6] = 6;
            dasalg[89, 7] = 7;
            dasalg[89, 8] = 12;
            dasalg[89, 9] = 3;
            dasalg[89, 10] = 8;
            dasalg[89, 11] = 5;
                    dasalg[89, 12] = 2;
            dasalg[90, 1] = 5;
            dasalg[90, 2] = 11;
            dasalg[90, 3] = 6;
            dasalg[90, 4] = 9;
            dasalg[90, 5] = 4;
            dasalg[90, 6] = 1;
            dasalg[90, 7] = 3;
            dasalg[90, 8] = 8;
            dasalg[90, 9] = 10;
            dasalg[90, 10] = 2;
            dasalg[90, 11] = 7;
            dasalg[90, 12] = 12;
            dasalg[91, 1] = 7;
            dasalg[91, 2] = 5;
            dasalg[91, 3] = 11;
            dasalg[91, 4] = 2;
            dasalg[91, 5] = 10;
            dasalg[91, 6] = 4;
            dasalg[91, 7] = 6;
            dasalg[91, 8] = 9;
            dasalg[91, 9] = 8;
            dasalg[91, 10] = 3;
            dasalg[91, 11] = 12;
            dasalg[91, 12] = 1;
            dasalg[92, 1] = 2;
            dasalg[92, 2] = 7;
            dasalg[92, 3] = 5;
            dasalg[92, 4] = 11;
            dasalg[92, 5] = 9;
            dasalg[92, 6] = 3;
            dasalg[92, 7] = 10;
            dasalg[92, 8] = 4;
            dasalg[92, 9] = 1;
            dasalg[92, 10] = 12;
            dasalg[92, 11] = 8;
            dasalg[92, 12] = 6;
            dasalg[93, 1] = 12;
            dasalg[93, 2] = 8;
            dasalg[93, 3] = 7;
            dasalg[93, 4] = 5;
            dasalg[93, 5] = 2;
            dasalg[93, 6] = 11;
            dasalg[93, 7] = 9;
            dasalg[93, 8] = 1;
            dasalg[93, 9] = 6;
            dasalg[93, 10] = 10;
            dasalg[93, 11] = 3;
            dasalg[93, 12] = 4;
            dasalg[94, 1] = 10;
            dasalg[94, 2] = 12;
            dasalg[94, 3] = 2;
            dasalg[94, 4] = 8;
            dasalg[94, 5] = 11;
            dasalg[94, 6] = 5;
            dasalg[94, 7] = 4;
            dasalg[94, 8] = 6;
            dasalg[94, 9] = 9;
            dasalg[94, 10] = 7;
            dasalg[94, 11] = 1;
            dasalg[94, 12] = 3;
            dasalg[95, 1] = 8;
            dasalg[95, 2] = 6;
            dasalg[95, 3] = 12;
            dasalg[95, 4] = 10;
            dasalg[95, 5] = 5;
            dasalg[95, 6] = 7;
            dasalg[95, 7] = 1;
            dasalg[95, 8] = 3;
            dasalg[95, 9] = 4;
            dasalg[95, 10] = 11;
            dasalg[95, 11] = 2;
            dasalg[95, 12] = 9;
            dasalg[96, 1] = 6;
            dasalg[96, 2] = 2;
            dasalg[96, 3] = 3;
            dasalg[96, 4] = 12;
            dasalg[96, 5] = 7;
            dasalg[96, 6] = 9;
            dasalg[96, 7] = 5;
            dasalg[96, 8] = 10;
            dasalg[96, 9] = 11;
            dasalg[96, 10] = 1;
            dasalg[96, 11] = 4;
            dasalg[96, 12] = 8;
            dasalg[97, 1] = 1;
            dasalg[97, 2] = 9;
            dasalg[97, 3] = 10;
            dasalg[97, 4] = 6;
            dasalg[97, 5] = 12;
            dasalg[97, 6] = 2;
            dasalg[97, 7] = 7;
            dasalg[97, 8] = 5;
            dasalg[97, 9] = 3;
            dasalg[97, 10] = 4;
            dasalg[97, 11] = 8;
            dasalg[97, 12] = 11;
            dasalg[98, 1] = 4;
            dasalg[98, 2] = 1;
            dasalg[98, 3] = 6;
            dasalg[98, 4] = 8;
            dasalg[98, 5] = 10;
            dasalg[98, 6] = 12;
            dasalg[98, 7] = 11;
            dasalg[98, 8] = 2;
            dasalg[98, 9] = 9;
            dasalg[98, 10] = 7;
            dasalg[98, 11] = 3;
            dasalg[98, 12] = 5;
            dasalg[99, 1] = 9;
            dasalg[99, 2] = 4;
            dasalg[99, 3] = 1;
            dasalg[99, 4] = 2;
            dasalg[99, 5] = 6;
            dasalg[99, 6] = 8;
            dasalg[99, 7] = 12;
            dasalg[99, 8] = 11;
            dasalg[99, 9] = 5;
            dasalg[99, 10] = 3;
            dasalg[99, 11] = 10;
            dasalg[99, 12] = 7;
            dasalg[100, 1] = 3;
            dasalg[100, 2] = 10;
            dasalg[100, 3] = 8;
            dasalg[100, 4] = 1;
            dasalg[100, 5] = 5;
            dasalg[100, 6] = 7;
            dasalg[100, 7] = 6;
            dasalg[100, 8] = 12;
            dasalg[100, 9] = 2;
            dasalg[100, 10] = 9;
            dasalg[100, 11] = 11;
            dasalg[100, 12] = 4;
            dasalg[101, 1] = 11;
            dasalg[101, 2] = 3;
            dasalg[101, 3] = 9;
            dasalg[101, 4] = 4;
            dasalg[101, 5] = 1;
            dasalg[101, 6] = 6;
            dasalg[101, 7] = 8;
            dasalg[101, 8] = 10;
            dasalg[101, 9] = 7;
            dasalg[101, 10] = 5;
            dasalg[101, 11] = 12;
            dasalg[101, 12] = 2;
            dasalg[102, 1] = 5;
            dasalg[102, 2] = 11;
            dasalg[102, 3] = 3;
            dasalg[102, 4] = 9;
            dasalg[102, 5] = 4;
            dasalg[102, 6] = 1;
            dasalg[102, 7] = 2;
            dasalg[102, 8] = 6;
            dasalg[102, 9] = 8;
            dasalg[102, 10] = 12;
            dasalg[102, 11] = 7;
            dasalg[102, 12] = 10;
            dasalg[103, 1] = 7;
            dasalg[103, 2] = 5;
            dasalg[103, 3] = 11;
            dasalg[103, 4] = 3;
            dasalg[103, 5] = 9;
            dasalg[103, 6] = 4;
            dasalg[103, 7] = 1;
            dasalg[103, 8] = 8;
            dasalg[103, 9] = 12;
            dasalg[103, 10] = 10;
            dasalg[103, 11] = 2;
            dasalg[103, 12] = 6;
            dasalg[104, 1] = 2;
            dasalg[104, 2] = 7;
            dasalg[104, 3] = 5;
            dasalg[104, 4] = 11;
            dasalg[104, 5] = 3;
            dasalg[104, 6] = 9;
            dasalg[104, 7] = 10;
            dasalg[104, 8] = 1;
            dasalg[104, 9] = 6;
            dasalg[104, 10] = 8;
            dasalg[104, 11] = 4;
            dasalg[104, 12] = 12;
            dasalg[105, 1] = 12;
            dasalg[105, 2] = 2;
            dasalg[105, 3] = 4;
            dasalg[105, 4] = 5;
            dasalg[105, 5] = 11;
            dasalg[105, 6] = 3;
            dasalg[105, 7] = 9;
            dasalg[105, 8] = 7;
            dasalg[105, 9] = 10;
            dasalg[105, 10] = 6;
            dasalg[105, 11] = 1;
            dasalg[105, 12] = 8;
            dasalg[106, 1] = 10;
            dasalg[106, 2] = 12;
            dasalg[106, 3] = 2;
            dasalg[106, 4] = 7;
            dasalg[106, 5] = 8;
            dasalg[106, 6] = 5;
            dasalg[106, 7] = 3;
            dasalg[106, 8] = 9;
            dasalg[106, 9] = 4;
            dasalg[106, 10] = 11;
            dasalg[106, 11] = 6;
            dasalg[106, 12] = 1;
            dasalg[107, 1] = 8;
            dasalg[107, 2] = 6;
            dasalg[107, 3] = 12;
            dasalg[107, 4] = 10;
            dasalg[107, 5] = 7;
            dasalg[107, 6] = 11;
            dasalg[107, 7] = 4;
            dasalg[107, 8] = 3;
            dasalg[107, 9] = 1;
            dasalg[107, 10] = 2;
            dasalg[107, 11] = 5;
            dasalg[107, 12] = 9;
            dasalg[108, 1] = 6;
            dasalg[108, 2] = 8;
            dasalg[108, 3] = 7;
            dasalg[108, 4] = 12;
            dasalg[108, 5] = 2;
            dasalg[108, 6] = 10;
            dasalg[108, 7] = 5;
            dasalg[108, 8] = 4;
            dasalg[108, 9] = 11;
            dasalg[108, 10] = 1;
            dasalg[108, 11] = 9;
            dasalg[108, 12] = 3;
            dasalg[109, 1] = 1;
            dasalg[109, 2] = 9;
            dasalg[109, 3] = 10;
            dasalg[109, 4] = 6;
            dasalg[109, 5] = 12;
            dasalg[109, 6] = 2;
            dasalg[109, 7] = 7;
            dasalg[109, 8] = 11;
            dasalg[109, 9] = 5;
            dasalg[109, 10] = 3;
            dasalg[109, 11] = 4;
            dasalg[109, 12] = 8;
            dasalg[110, 1] = 4;
            dasalg[110, 2] = 1;
            dasalg[110, 3] = 6;
            dasalg[110, 4] = 8;
            dasalg[110, 5] = 10;
            dasalg[110, 6] = 12;
            dasalg[110, 7] = 3;
            dasalg[110, 8] = 5;
            dasalg[110, 9] = 7;
            dasalg[110, 10] = 2;
            dasalg[110, 11] = 11;
            dasalg[110, 12] = 9;
            dasalg[111, 1] = 9;
            dasalg[111, 2] = 4;
            dasalg[111, 3] = 1;
            dasalg[111, 4] = 2;
            dasalg[111, 5] = 5;
            dasalg[111, 6] = 8;
            dasalg[111, 7] = 12;
            dasalg[111, 8] = 10;
            dasalg[111, 9] = 6;
            dasalg[111, 10] = 7;
            dasalg[111, 11] = 3;
            dasalg[111, 12] = 11;
            dasalg[112, 1] = 3;
            dasalg[112, 2] = 10;
            dasalg[112, 3] = 8;
            dasalg[112, 4] = 9;
            dasalg[112, 5] = 11;
            dasalg[112, 6] = 7;
            dasalg[112, 7] = 4;
            dasalg[112, 8] = 1;
            dasalg[112, 9] = 2;
            dasalg[112, 10] = 12;
            dasalg[112, 11] = 6;
            dasalg[112, 12] = 5;
            dasalg[113, 1] = 11;
            dasalg[113, 2] = 3;
            dasalg[113, 3] = 9;
            dasalg[113, 4] = 4;
            dasalg[113, 5] = 1;
            dasalg[113, 6] = 6;
            dasalg[113, 7] = 2;
            dasalg[113, 8] = 7;
            dasalg[113, 9] = 10;
            dasalg[113, 10] = 5;
            dasalg[113, 11] = 8;
            dasalg[113, 12] = 12;
            dasalg[114, 1] = 5;
            dasalg[114, 2] = 11;
            dasalg[114, 3] = 3;
            dasalg[114, 4] = 1;
            dasalg[114, 5] = 4;
            dasalg[114, 6] = 10;
            dasalg[114, 7] = 6;
            dasalg[114, 8] = 8;
            dasalg[114, 9] = 12;
            dasalg[114, 10] = 9;
            dasalg[114, 11] = 7;
            dasalg[114, 12] = 2;
            dasalg[115, 1] = 7;
            dasalg[115, 2] = 5;
            dasalg[115, 3] = 11;
            dasalg[115, 4] = 3;
            dasalg[115, 5] = 9;
            dasalg[115, 6] = 4;
            dasalg[115, 7] = 1;
            dasalg[115, 8] = 12;
            dasalg[115, 9] = 8;
            dasalg[115, 10] = 10;
            dasalg[115, 11] = 2;
            dasalg[115, 12] = 6;
            dasalg[116, 1] = 2;
            dasalg[116, 2] = 7;
            dasalg[116, 3] = 5;
            dasalg[116, 4] = 11;
            dasalg[116, 5] = 3;
            dasalg[116, 6] = 9;
            dasalg[116, 7] = 10;
            dasalg[116, 8] = 6;
            dasalg[116, 9] = 4;
            dasalg[116, 10] = 8;
            dasalg[116, 11] = 12;
            dasalg[116, 12] = 1;
            dasalg[117, 1] = 12;
            dasalg[117, 2] = 2;
            dasalg[117, 3] = 4;
            dasalg[117, 4] = 5;
            dasalg[117, 5] = 6;
            dasalg[117, 6] = 1;
            dasalg[117, 7] = 8;
            dasalg[117, 8] = 9;
            dasalg[117, 9] = 3;
            dasalg[117, 10] = 11;
            dasalg[117, 11] = 10;
            dasalg[117, 12] = 7;
            dasalg[118, 1] = 10;
            dasalg[118, 2] = 12;
            dasalg[118, 3] = 2;
            dasalg[118, 4] = 7;
            dasalg[118, 5] = 8;
            dasalg[118, 6] = 11;
            dasalg[118, 7] = 9;
            dasalg[118, 8] = 3;
            dasalg[118, 9] = 1;
            dasalg[118, 10] = 6;
            dasalg[118, 11] = 5;
            dasalg[118, 12] = 4;
            dasalg[119, 1] = 8;
            dasalg[119, 2] = 6;
            dasalg[119, 3] = 12;
            dasalg[119, 4] = 10;
            dasalg[119, 5] = 7;
            dasalg[119, 6] = 5;
            dasalg[119, 7] = 11;
            dasalg[119, 8] = 2;
            dasalg[119, 9] = 9;
            dasalg[119, 10] = 4;
            dasalg[119, 11] = 1;
            dasalg[119, 12] = 3;
            dasalg[120, 1] = 6;
            dasalg[120, 2] = 8;
            dasalg[120, 3] = 7;
            dasalg[120, 4] = 12;
            dasalg[120, 5] = 2;
            dasalg[120, 6] = 3;
            dasalg[120, 7] = 5;
            dasalg[120, 8] = 4;
            dasalg[120, 9] = 11;
            dasalg[120, 10] = 1;
            dasalg[120, 11] = 9;
            dasalg[120, 12] = 10;
            // Copies columns 1 to 12 of the chosen row into dasl[0] to dasl[11].
            for (int jdx = 0; jdx < 12; jdx++)
            {
                dasl[jdx] = dasalg[AGE, jdx + 1];
            }
            return dasl;
        }

        /// <summary>
        /// Returns 0 for PL 5, 6, 7 or 10, and for PL 3 when Tithi is 6 to 20 inclusive; every
        /// other case returns 1. For example, PL 3 with Tithi 10 gives 0, and PL 3 with Tithi 21
        /// gives 1. The Tithi read here is the parameter, never the static field of the same name.
        /// </summary>
        public static int getPlanetType(int PL, int Tithi)
        {
            if (PL == 6 || PL == 5 || PL == 7 || PL == 10 || (PL == 3 && (Tithi >= 6 && Tithi <= 20) == true))
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }
        #endregion
    }
}
