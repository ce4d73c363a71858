/*
 * Pairs a correction kind, from NONE to BOTH, with latitude, longitude and zone strings and a
 * double crtime; being a struct, it is copied on assignment.
 */
namespace birthData.Gen_Classes
{
    public enum CorrectionType
    {
        NONE,
        WARTIME,
        DST,
        BOTH
    }

    public struct correction
    {
        public CorrectionType correctiontype;
        public string latt;
        public string longt;
        public string zone;

        public double crtime;
    }

}
