using System;
using System.Globalization;

namespace AstroClass
{
    /// <summary>
    /// Vimshottari and Yogini dasha periods from the Moon's nakshatra at birth.
    /// Lords are stored as their index in the dasha sequence (PlanetSeq for Vimshottari, Mangala..Sankata
    /// for Yogini); dates are stored as "yyyy-MM-dd" text.
    /// </summary>
    public partial class Dasavimyogini
    {
        // Vimshottari order from Ashwini's lord: Ketu, Venus, Sun, Moon, Mars, Rahu, Jupiter, Saturn, Mercury,
        // as planet numbers of clsAstroCalc.getPlanetNames.
        public static int[] PlanetSeq = { 9, 6, 1, 2, 3, 8, 5, 7, 4 };
        public static string[] DashaSPlanet = { "Ketu", "Venus", "Sun", "Moon", "Mars", "Rahu", "Jupiter", "Saturn", "Mercury" };
        static readonly int[] VimYears = { 7, 20, 6, 10, 7, 18, 16, 19, 17 };
        const double NakSpan = 40.0 / 3.0;
        const string DateFormat = "yyyy-MM-dd";

        public string[] DashaPlanets = (string[])DashaSPlanet.Clone();

        public string[,] kd_Maha;
        public string[,,] kd_ANTAR;
        public string[,,,] kd_Pratya;
        public string[,,,,] kd_Sooksh;

        public string[,] KD_yMaha;
        public string[,,] KD_yANTAR;
        public string[,,,] KD_yPAnatar;

        double[] pp, ppF2;
        int[,] varga;
        DateTime birth;
        double moon;

        public Dasavimyogini(double[] pp, double[] ppF2, int[,] varga, string d, string m, string y, double moon)
        {
            this.pp = pp;
            this.ppF2 = ppF2;
            this.varga = varga;
            birth = new DateTime(Convert.ToInt32(y), Convert.ToInt32(m), Convert.ToInt32(d));
            this.moon = moon;
        }

        // 0-based nakshatra of the Moon and the part of it already passed (0..1).
        void moonNakshatra(out int nak, out double passed)
        {
            double lon = moon % 360;
            if (lon < 0) lon += 360;
            nak = (int)(lon / NakSpan);
            passed = (lon - nak * NakSpan) / NakSpan;
        }

        static string toStr(DateTime dt)
        {
            return dt.ToString(DateFormat, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The start ("dd-MM-yyyy") of pratyantar pd of antar ad of maha dasha md in these tables: the end of
        /// the period before it at the deepest level where it is not the first, since a first sub-period starts
        /// with its parent. "-" for a period that starts with the first maha dasha, whose start is not stored.
        /// </summary>
        public static string PeriodStart(string[,] maha, string[,,] antar, string[,,,] pratya, int md, int ad, int pd = 0)
        {
            string end = pd > 0 ? pratya[md, ad, pd - 1, 1] : ad > 0 ? antar[md, ad - 1, 1] : md > 0 ? maha[md - 1, 1] : null;
            return end == null ? "-" : Convert.ToDateTime(end).ToString("dd-MM-yyyy");
        }

        /// <summary>
        /// Fills kd_Maha [10,2], kd_ANTAR [10,9,2], kd_Pratya [10,9,9,2], kd_Sooksh [10,9,9,9,2]: column 0 the
        /// lord's index in PlanetSeq, column 1 the period's end date. The first maha dasha is the Moon's
        /// nakshatra lord, running the part of the nakshatra left; the tenth is that lord again.
        /// blnSavanYear counts years of 360 days instead of 365.25; blnFromBirth splits the first maha dasha's
        /// balance among its sub-periods from birth instead of counting them from the maha dasha's own start.
        /// </summary>
        public void KD_Vimshottari(bool blnSavanYear, bool blnFromBirth)
        {
            double yearDays = blnSavanYear ? 360 : 365.25;
            moonNakshatra(out int nak, out double passed);
            int first = nak % 9;

            kd_Maha = new string[10, 2];
            kd_ANTAR = new string[10, 9, 2];
            kd_Pratya = new string[10, 9, 9, 2];
            kd_Sooksh = new string[10, 9, 9, 9, 2];

            double start = -passed * VimYears[first] * yearDays; // days from birth
            for (int i = 0; i < 10; i++)
            {
                int md = (first + i) % 9;
                double mdDays = VimYears[md] * yearDays;
                double scale = 1;
                if (i == 0 && blnFromBirth)
                {
                    scale = 1 - passed;
                    start = 0;
                }
                double t = start;
                for (int j = 0; j < 9; j++)
                {
                    int ad = (md + j) % 9;
                    double adDays = mdDays * VimYears[ad] / 120 * scale;
                    double tp = t;
                    for (int k = 0; k < 9; k++)
                    {
                        int pd = (ad + k) % 9;
                        double pdDays = adDays * VimYears[pd] / 120;
                        double ts = tp;
                        for (int l = 0; l < 9; l++)
                        {
                            int sd = (pd + l) % 9;
                            ts += pdDays * VimYears[sd] / 120;
                            kd_Sooksh[i, j, k, l, 0] = sd.ToString();
                            kd_Sooksh[i, j, k, l, 1] = toStr(birth.AddDays(ts));
                        }
                        tp += pdDays;
                        kd_Pratya[i, j, k, 0] = pd.ToString();
                        kd_Pratya[i, j, k, 1] = toStr(birth.AddDays(tp));
                    }
                    t += adDays;
                    kd_ANTAR[i, j, 0] = ad.ToString();
                    kd_ANTAR[i, j, 1] = toStr(birth.AddDays(t));
                }
                start += mdDays * scale;
                kd_Maha[i, 0] = md.ToString();
                kd_Maha[i, 1] = toStr(birth.AddDays(start));
            }
        }

        /// <summary>
        /// Yogini dasha (36 years: Mangala 1, Pingala 2, Dhanya 3, Bhramari 4, Bhadrika 5, Ulka 6, Siddha 7,
        /// Sankata 8 years), lords as index 0..7 in that order. The first yogini is (nakshatra number + 3)
        /// mod 8 (remainder 0 is Sankata), running the part of the nakshatra left.
        /// KD_yMaha [31,2]: row k holds the k-th maha dasha's yogini and its start date; row 0's date is the
        /// birth date, so row k+1's date is where row k ends. KD_yANTAR [31,8,2] and (when intPratyantar is
        /// not negative) KD_yPAnatar [31,8,8,2]: yogini and end date of each sub-period.
        /// </summary>
        public void KD_YoginiDasa(int intPratyantar)
        {
            const double yearDays = 365.25;
            moonNakshatra(out int nak, out double passed);
            int first = (nak + 3) % 8; // (nakshatra number + 3) mod 8, remainder 1 = Mangala

            KD_yMaha = new string[31, 2];
            KD_yANTAR = new string[31, 8, 2];
            if (intPratyantar >= 0)
            {
                KD_yPAnatar = new string[31, 8, 8, 2];
            }

            double start = -passed * (first + 1) * yearDays;
            for (int i = 0; i < 31; i++)
            {
                int md = (first + i) % 8;
                double mdDays = (md + 1) * yearDays;
                KD_yMaha[i, 0] = md.ToString();
                KD_yMaha[i, 1] = toStr(i == 0 ? birth : birth.AddDays(start));
                double t = start;
                for (int j = 0; j < 8; j++)
                {
                    int ad = (md + j) % 8;
                    double adDays = mdDays * (ad + 1) / 36;
                    if (intPratyantar >= 0)
                    {
                        double tp = t;
                        for (int k = 0; k < 8; k++)
                        {
                            int pd = (ad + k) % 8;
                            tp += adDays * (pd + 1) / 36;
                            KD_yPAnatar[i, j, k, 0] = pd.ToString();
                            KD_yPAnatar[i, j, k, 1] = toStr(birth.AddDays(tp));
                        }
                    }
                    t += adDays;
                    KD_yANTAR[i, j, 0] = ad.ToString();
                    KD_yANTAR[i, j, 1] = toStr(birth.AddDays(t));
                }
                start += mdDays;
            }
        }
    }
}
