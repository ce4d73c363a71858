/*
 * Enumerations for settings chosen in the app: ayanamsa, short-name length, chart style and
 * language. The language order matters, because clsNumerology sends its integer as the lang
 * parameter and Language.getText switches on it.
 */
using birthData.Models;
using birthData_Lordenex.Models;
using birthData.AstroClasses;

namespace birthData.Models
{
    public enum Ayan
    {
        /// <summary>
        /// Each Ayan member takes its number from Ayanamsa, so casting one enum to the other keeps
        /// the same value.
        /// </summary>
        NC_Lahari = Ayanamsa.ayanNCLahari,
        BV_Raman = Ayanamsa.ayanBVRaman,
        KP_ = Ayanamsa.ayanKP,
        KP_2 = Ayanamsa.ayanKP2,
        Sayan_ = Ayanamsa.ayanSayan,
        Sri_Sanatan = Ayanamsa.ayanSriSanatan,
        Manu_ = Ayanamsa.ayanManu,
        SPS_ = Ayanamsa.ayanSPS
    }

    public enum Ayanamsa
    {
        ayanNCLahari = 256,
        ayanSriSanatan = 261,
        ayanKP = 258,
        ayanKP2 = 259,
        ayanBVRaman = 257,
        ayanManu = 262,
        ayanSayan = 260,
        ayanSPS = 263
    }

    public enum ShortName
    {
        Short,
        VeryShort,
    }
    public enum chartstyle
    {
        North,
        South,
        Bangla
    }
    public enum language
    {
        English,
        Hindi,
        Punjabi,
        Gujarati,
        Marathi,
        Bengali,
        Oriya,
        Kannad,
        Malayalam,
        Tamil,
        Telgu,
        French,
        German,
        Dutch,
        Spanish
    }

}
