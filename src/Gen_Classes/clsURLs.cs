/*
 * Holds fixed relative request paths, each two slash-separated segments, and local file locations
 * built under clsGen.appStoragePath, as shared static members with no behaviour.
 */
namespace birthData.Gen_Classes
{
    class clsURLs
    {
        //Functions name
        public const string Kaalsarp = "Pred/Kaalsarp";
        public const string Gems = "Pred/getGems";
        public const string YoginiDasha = "Common/getYoginiDasha";
        public const string getbasicval = "Horo/getbasicval";
        public const string getPlanetseqRaw = "Horo/plntseq";
        public const string hora = "panchang/hora";
        public const string sarvarthasiddhi = "Muhurta/sarvarthasiddhi";
        public const string amratsiddhi = "Muhurta/amratsiddhi";
        public const string hinduparv = "Muhurta/hinduparv";

        public const string dailyLagnaRashi = "Horo/getDailyLagnaRashi";
        public const string getTransitPage = "Horo/getTransitPage";
        public const string lalKitabPred = "Pred/getLalkitabPred";

        public const string Names = "Common/getNames";
        public const string suggestedNames = "Common/getSuggestedNames";

        public const string savebd = "bd/saveupdate";

        public const string getbdandGroup = "bd/getAllBdandGroup";

        public const string delete = "bd/confirmDelete";

        public const string restore = "bd/restoreBD";

        public const string lastsynced = "bd/lastsynceddate";

        public const string synclocal = "bd/synclocalData";
        public const string getbd = "bd/getAllBd";
        public const string EditStatus = "bd/editStatus";

        /// <summary>
        /// Static initializers run in declaration order, so directorypath must stay above
        /// langfilepath and Wartimefile; moved below, it would still be null when they are built.
        /// All three are computed once at type initialisation, so a later change to
        /// clsGen.appStoragePath does not reach them.
        /// </summary>
        public static string directorypath = clsGen.appStoragePath + "/Files";
        public static string langfilepath = directorypath + "/" + "language.lang";
        public static string Wartimefile = directorypath + "/" + "Wartime.WT";

        public const string getLKplparibhasha = "Lalkitab/getParibhasha";
    }
}
