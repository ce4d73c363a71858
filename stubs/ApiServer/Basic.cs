// Stand-in for the calculation engine behind Horo/getbasicval (and the planet positions other
// astrology routes need): the engine can't be had, so this is a plain model. Planet longitudes come
// from mean elements at J2000 (Kepler orbits to first order in eccentricity, no inclinations; the
// Moon with its five largest terms; the mean lunar node for Rahu), the ascendant and house middles
// from local sidereal time and latitude, then an ayanamsa (Lahiri, ~23.85 degrees at 2000) is taken
// off. Everything else in the reply (signs, nakshatras, lords, divisional signs, tithi) is derived
// from those numbers by the usual rules, so two births give two charts; accuracy is a degree or so.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ApiServer
{
    public static class Astro
    {
        /// <summary>Positions for one moment and place. Index order is the app's ppraw order:
        /// 1 Asc, 2 Sun, 3 Moon, 4 Mars, 5 Mercury, 6 Jupiter, 7 Venus, 8 Saturn, 9 Rahu, 10 Ketu,
        /// 11 Uranus, 12 Neptune, 13 Pluto (sidereal degrees); index 0 holds the ayanamsa.</summary>
        public class Positions
        {
            public DateTime Local, Ut;
            public double Latitude, Longitude, Zone, Ayanamsa;
            public double[] Sid = new double[14];
            public double[] Next = new double[14];   // one day later, for the retrograde test
            public double[] Houses = new double[13]; // bhav middles 1..12, index 0 the ayanamsa

            /// <summary>The app's ppraw: [0] ayanamsa, [1..13] longitudes, [14..26] a day later.</summary>
            public double[] PpRaw()
            {
                var pp = new double[27];
                pp[0] = Ayanamsa;
                for (int i = 1; i <= 13; i++)
                {
                    pp[i] = Sid[i];
                    // kept in 0..360 while keeping the direction of motion
                    var moved = Sid[i] + Delta(Next[i], Sid[i]);
                    pp[i + 13] = moved >= 360 ? 359.9999 : moved < 0 ? 0 : moved;
                }
                return pp;
            }
        }

        private const double J2000 = 2451545.0;
        private static double Rad(double d) => d * Math.PI / 180;
        private static double Deg(double r) => r * 180 / Math.PI;
        public static double Norm(double d) { d %= 360; return d < 0 ? d + 360 : d; }
        private static double Delta(double a, double b) { var x = Norm(a - b); return x > 180 ? x - 360 : x; }

        // L0 (deg at J2000), daily motion (deg), a (AU), e, longitude of perihelion (deg)
        private static readonly double[,] Orbits =
        {
            { 252.2509, 4.0923344, 0.3871, 0.2056, 77.456 },   // Mercury
            { 181.9798, 1.6021302, 0.7233, 0.0068, 131.564 },  // Venus
            { 100.4645, 0.9856091, 1.0000, 0.0167, 102.937 },  // Earth
            { 355.4330, 0.5240208, 1.5237, 0.0934, 336.060 },  // Mars
            { 34.3515, 0.0830853, 5.2026, 0.0485, 14.331 },    // Jupiter
            { 50.0774, 0.0334442, 9.5549, 0.0555, 93.057 },    // Saturn
            { 314.0550, 0.0117308, 19.2184, 0.0463, 173.005 }, // Uranus
            { 304.3487, 0.0059810, 30.1104, 0.0090, 48.124 },  // Neptune
            { 238.9288, 0.0039757, 39.4821, 0.2488, 224.067 }, // Pluto
        };
        // ppraw slot of each orbit row (Earth gives the Sun)
        private static readonly int[] Slot = { 5, 7, 2, 4, 6, 8, 11, 12, 13 };

        private static void Helio(int k, double d, out double x, out double y)
        {
            var m = Rad(Norm(Orbits[k, 0] + Orbits[k, 1] * d - Orbits[k, 4]));
            var e = Orbits[k, 3];
            var v = m + 2 * e * Math.Sin(m) + 1.25 * e * e * Math.Sin(2 * m);
            var r = Orbits[k, 2] * (1 - e * e) / (1 + e * Math.Cos(v));
            var l = v + Rad(Orbits[k, 4]);
            x = r * Math.Cos(l);
            y = r * Math.Sin(l);
        }

        /// <summary>Tropical longitudes (ppraw slots 2..13) d days after J2000.</summary>
        private static double[] Tropical(double d)
        {
            var t = new double[14];
            Helio(2, d, out var ex, out var ey);
            for (int k = 0; k < 9; k++)
            {
                if (k == 2) { t[2] = Norm(Deg(Math.Atan2(-ey, -ex))); continue; }
                Helio(k, d, out var x, out var y);
                t[Slot[k]] = Norm(Deg(Math.Atan2(y - ey, x - ex)));
            }
            double L = 218.316 + 13.176396 * d, M = Rad(134.963 + 13.064993 * d),
                   D = Rad(297.850 + 12.190749 * d), Ms = Rad(357.529 + 0.98560028 * d);
            t[3] = Norm(L + 6.289 * Math.Sin(M) + 1.274 * Math.Sin(2 * D - M) + 0.658 * Math.Sin(2 * D)
                        + 0.214 * Math.Sin(2 * M) - 0.186 * Math.Sin(Ms));
            t[9] = Norm(125.0445 - 0.0529538 * d);
            t[10] = Norm(t[9] + 180);
            return t;
        }

        /// <summary>Ayanamsa in degrees for the app's Ayanamsa enum (256 Lahiri, 257 B.V. Raman,
        /// 258/259 KP, 260 Sayan = none; the others as Lahiri).</summary>
        public static double AyanamsaFor(string code, double d)
        {
            var lahiri = 23.853 + 0.0139693 * d / 365.25;
            switch ((code ?? "").Trim())
            {
                case "257": case "ayanBVRaman": return lahiri - 1.446;
                case "258": case "ayanKP": return lahiri - 0.096;
                case "259": case "ayanKP2": return lahiri - 0.09;
                case "260": case "ayanSayan": return 0;
                default: return lahiri;
            }
        }

        /// <summary>Longitudes for a birth (or, with transit, the Transit* fields) in the request.</summary>
        public static Positions Longitudes(Request r, bool transit = false) => Longitudes(r.Obj, transit);

        /// <summary>Same from a birthdata object: Date, Month, Year, Hour, Minutes, Seconds,
        /// Lattitude "28.40N", Longitude "77.13E", TimeZone "5.30" (else from Zone "82.30E" or the
        /// longitude), war time (WartimeSign, WarTimeHour, WarTimeMin) and ayanmasa.</summary>
        public static Positions Longitudes(JObject bd, bool transit = false)
        {
            string p = transit ? "Transit" : "", w = transit ? "t" : "";
            string S(string k) => bd.Properties().FirstOrDefaultIgnoreCase(k);
            var now = DateTime.Now;
            int I(string k, int fallback) => int.TryParse(S(k), NumberStyles.Integer, CultureInfo.InvariantCulture, out var v) ? v : fallback;
            var local = new DateTime(I(p + "Year", now.Year), I(p + "Month", now.Month), I(p + "Date", now.Day),
                                     I(p + "Hour", now.Hour), I(p + "Minutes", now.Minute), I(p + "Seconds", now.Second));
            var lat = Angle(S(p + "Lattitude") ?? S(p + "Latitude"), 28 + 40 / 60.0);
            var lon = Angle(S(p + "Longitude"), 77 + 13 / 60.0);
            var zone = Hours(S(p + "TimeZone"));
            if (double.IsNaN(zone)) { var z = Angle(S(p + "Zone"), double.NaN); zone = double.IsNaN(z) ? Math.Round(lon / 15 * 2) / 2 : z / 15; }
            var war = (I(w + "WarTimeHour", 0) + I(w + "WarTimeMin", 0) / 60.0) * ((S(w + "WartimeSign") ?? "").Trim() == "-" ? -1 : 1);
            return Compute(local, zone - war, lat, lon, S("ayanmasa"));   // a "-" correction takes the hours off the clock time
        }

        /// <summary>Positions for a local clock time, its offset from UT in hours (war time
        /// included), latitude and longitude (north and east positive).</summary>
        public static Positions Compute(DateTime local, double zoneHours, double lat, double lon, string ayanamsa = null)
        {
            var ut = local.AddHours(-zoneHours);
            var d = (ut - new DateTime(2000, 1, 1, 12, 0, 0)).TotalDays;
            var ps = new Positions { Local = local, Ut = ut, Latitude = lat, Longitude = lon, Zone = zoneHours };
            ps.Ayanamsa = AyanamsaFor(ayanamsa, d);
            var now = Tropical(d);
            var next = Tropical(d + 1);

            // ascendant and MC from the local sidereal time
            var ramc = Rad(Norm(280.46061837 + 360.98564736629 * d + lon));
            var eps = Rad(23.4393 - 0.013 * d / 36525);
            var phi = Rad(Math.Max(-66, Math.Min(66, lat)));
            var asc = Norm(Deg(Math.Atan2(Math.Cos(ramc), -(Math.Sin(ramc) * Math.Cos(eps) + Math.Tan(phi) * Math.Sin(eps)))));
            var mc = Norm(Deg(Math.Atan2(Math.Sin(ramc), Math.Cos(ramc) * Math.Cos(eps))));
            now[1] = next[1] = asc;

            for (int i = 1; i <= 13; i++)
            {
                ps.Sid[i] = Norm(now[i] - ps.Ayanamsa);
                ps.Next[i] = Norm(next[i] - ps.Ayanamsa);
            }
            // bhav middles: the quadrants between Asc, IC, Desc and MC trisected
            var corners = new[] { asc, mc + 180, asc + 180, mc };
            for (int q = 0; q < 4; q++)
            {
                var arc = Norm(corners[(q + 1) % 4] - corners[q]);
                for (int k = 0; k < 3; k++) ps.Houses[q * 3 + k + 1] = Norm(corners[q] + arc * k / 3 - ps.Ayanamsa);
            }
            ps.Houses[0] = ps.Ayanamsa;
            return ps;
        }

        /// <summary>"28.40N" is 28 degrees 40 minutes north; S and W are negative; without a
        /// letter the number is decimal degrees.</summary>
        public static double Angle(string text, double fallback)
        {
            text = (text ?? "").Trim().ToUpperInvariant();
            if (text == "") return fallback;
            var letter = char.IsLetter(text[text.Length - 1]) ? text[text.Length - 1] : ' ';
            var number = letter == ' ' ? text : text.Substring(0, text.Length - 1).Trim();
            if (!double.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out var value)) return fallback;
            if (letter != ' ')
            {
                var parts = number.TrimStart('-', '+').Split('.');
                value = int.Parse(parts[0], CultureInfo.InvariantCulture)
                        + (parts.Length > 1 && parts[1] != "" ? int.Parse(parts[1], CultureInfo.InvariantCulture) / 60.0 : 0);
                if (letter == 'S' || letter == 'W' || number.StartsWith("-")) value = -value;
            }
            return value;
        }

        /// <summary>"5.30" (or "5:30") is 5 h 30 min, "-3.0" is -3 h; NaN when missing.</summary>
        public static double Hours(string text)
        {
            text = (text ?? "").Trim().Replace(':', '.');
            if (text == "") return double.NaN;
            var negative = text.StartsWith("-");
            var parts = text.TrimStart('-', '+').Split('.');
            if (!int.TryParse(parts[0], out var h)) return double.NaN;
            var m = parts.Length > 1 && int.TryParse(parts[1], out var mm) ? mm : 0;
            return (negative ? -1 : 1) * (h + m / 60.0);
        }

        // ---- rules on a longitude (the app's own numbering: planets 0 Asc, 1 Sun .. 9 Ketu .. 12 Pluto)
        public static int Sign(double deg) => (int)(Norm(deg) / 30) + 1;                  // 1..12
        public static int Nakshatra(double deg) => (int)(Norm(deg) * 3 / 40) + 1;         // 1..27
        public static int Pad(double deg) { var t = Norm(deg) * 3 / 40; return (int)(4 * (t - Math.Floor(t))) + 1; }
        public static readonly int[] SignLords = { 3, 6, 4, 2, 1, 4, 6, 3, 5, 7, 7, 5 };
        /// <summary>Vimshottari lords from Ashwini's (Ketu, Venus, Sun, Moon, Mars, Rahu, Jupiter, Saturn, Mercury) and their years.</summary>
        public static readonly int[] DashaLords = { 9, 6, 1, 2, 3, 8, 5, 7, 4 };
        public static readonly int[] DashaYears = { 7, 20, 6, 10, 7, 18, 16, 19, 17 };
        public static int NakshatraLord(double deg) => DashaLords[(Nakshatra(deg) - 1) % 9];

        /// <summary>Sub lord (level 1) and sub-sub lord (level 2): the nakshatra divided in the
        /// proportion of the dasha years, starting from its own lord.</summary>
        public static int SubLord(double deg, int level = 1)
        {
            var span = 40.0 / 3;
            var into = Norm(deg) % span;
            var start = (Nakshatra(deg) - 1) % 9;
            int lord = start;
            for (int l = 0; l < level; l++)
            {
                for (int k = 0; k < 9; k++)
                {
                    lord = (start + k) % 9;
                    var part = span * DashaYears[lord] / 120;
                    if (into < part || k == 8) { span = part; break; }
                    into -= part;
                }
                start = lord;
            }
            return DashaLords[lord];
        }

        /// <summary>"DD:MM:SS" inside the sign, as the app's toDegMt writes it.</summary>
        public static string DegMinSec(double deg)
        {
            var s = (long)Math.Round((Norm(deg) % 30) * 3600) % 108000;
            return (s / 3600).ToString("00") + ":" + (s / 60 % 60).ToString("00") + ":" + (s % 60).ToString("00");
        }

        private static readonly int[] Exaltation = { 0, 1, 2, 10, 6, 4, 12, 7 };       // by planet 1..7, sign 1..12
        private static readonly double[] CombustLimit = { 0, 0, 12, 17, 14, 11, 10, 15 };

        /// <summary>The lagna chart rows the app draws from: one per planet 0..12, keyed as the
        /// app's getpp keys them, with the planet under "Planets".</summary>
        public static List<Dictionary<string, string>> ChartRows(Positions ps)
        {
            var rows = new List<Dictionary<string, string>>();
            var ascSign = Sign(ps.Sid[1]);
            for (int pl = 0; pl <= 12; pl++)
            {
                var deg = ps.Sid[pl + 1];
                var sign = Sign(deg);
                var row = new Dictionary<string, string>
                {
                    ["Planets"] = pl.ToString(),
                    ["Rashi"] = (sign - 1).ToString(),
                    ["SignLord"] = SignLords[sign - 1].ToString(),
                    ["RL"] = SignLords[sign - 1].ToString(), // pgSudarshanChakra reads the rashi lord as RL
                    ["Nakshatra"] = (Nakshatra(deg) - 1).ToString(),
                    ["NakshatraLord"] = NakshatraLord(deg).ToString(),
                    ["SubLord"] = SubLord(deg).ToString(),
                    ["SubSubLord"] = SubLord(deg, 2).ToString(),
                    ["House"] = ((sign - ascSign + 12) % 12 + 1).ToString(),
                    ["Degree"] = DegMinSec(deg),
                    ["Pad"] = Pad(deg).ToString(),
                    ["Deblitated"] = pl >= 1 && pl <= 7 && sign == (Exaltation[pl] + 5) % 12 + 1 ? "DEB" : "",
                    ["Exalted"] = pl >= 1 && pl <= 7 && sign == Exaltation[pl] ? "EXL" : "",
                    ["Retrograde"] = pl == 8 || pl == 9 || (pl > 2 && Delta(ps.Next[pl + 1], deg) < 0) ? "RET" : "",
                };
                if (pl >= 2)
                    row["Combust"] = pl <= 7 && Math.Abs(Delta(deg, ps.Sid[2])) <= CombustLimit[pl] ? "COM" : "";
                rows.Add(row);
            }
            return rows;
        }

        // Divisional charts: D1 D2 D3 D4 D7 D9 D10 D12 D16 D20 D24 D27 D30 D40 D45 D60
        public static readonly int[] Divisions = { 1, 2, 3, 4, 7, 9, 10, 12, 16, 20, 24, 27, 30, 40, 45, 60 };

        /// <summary>Sign (1..12) of a longitude in the divisional chart D<paramref name="n"/>.</summary>
        public static int VargaSign(double deg, int n)
        {
            int sign = Sign(deg), part = (int)(Norm(deg) % 30 * n / 30);
            bool odd = sign % 2 == 1;
            int mode = (sign - 1) % 3; // 0 movable, 1 fixed, 2 dual
            int start;
            switch (n)
            {
                case 1: return sign;
                case 2: return odd == (part == 0) ? 5 : 4;                     // Leo (Sun) / Cancer (Moon)
                case 3: start = sign; part *= 4; break;
                case 4: start = sign; part *= 3; break;
                case 7: start = odd ? sign : sign + 6; break;
                case 9: case 27: start = 1; part += (sign - 1) * n; break;      // continuous from Aries
                case 10: start = odd ? sign : sign + 8; break;
                case 16: case 45: start = new[] { 1, 5, 9 }[mode]; break;
                case 20: start = new[] { 1, 9, 5 }[mode]; break;
                case 24: start = odd ? 5 : 4; break;
                case 30:
                    var d = Norm(deg) % 30;
                    return odd ? (d < 5 ? 1 : d < 10 ? 11 : d < 18 ? 9 : d < 25 ? 3 : 7)
                               : (d < 5 ? 2 : d < 12 ? 6 : d < 20 ? 12 : d < 25 ? 10 : 8);
                case 40: start = odd ? 1 : 7; break;
                default: start = sign; break;                                  // D12, D60
            }
            return (start - 1 + part) % 12 + 1;
        }

        /// <summary>varga[planet 0..12, division index of Divisions] = sign 1..12.</summary>
        public static int[,] Varga(Positions ps)
        {
            var v = new int[13, Divisions.Length];
            for (int pl = 0; pl <= 12; pl++)
                for (int k = 0; k < Divisions.Length; k++) v[pl, k] = VargaSign(ps.Sid[pl + 1], Divisions[k]);
            return v;
        }

        private static readonly string[] TithiNames = { "Pratipada", "Dwitiya", "Tritiya", "Chaturthi", "Panchami", "Shashthi",
            "Saptami", "Ashtami", "Navami", "Dashami", "Ekadashi", "Dwadashi", "Trayodashi", "Chaturdashi", "Purnima" };

        /// <summary>Tithi 1..30 from the Moon's elongation (1..15 bright half, 16..30 dark half).</summary>
        public static int Tithi(Positions ps) => (int)(Norm(ps.Sid[3] - ps.Sid[2]) / 12) + 1;

        public static string TithiName(int tithi) =>
            tithi == 30 ? "Amavasya" : (tithi <= 15 ? "Shukla " : "Krishna ") + TithiNames[(tithi - 1) % 15];

        /// <summary>Horo/getbasicval: a birthdata in, a dictionary of JSON strings out, as PopupBD,
        /// bdnew, popQuickKundli(LK), Testpage and SwipePageDetail read it.</summary>
        public static string BasicValues(Request r)
        {
            var ps = Longitudes(r);
            var tithi = Tithi(ps);
            return new JObject
            {
                ["ppraw"] = JsonConvert.SerializeObject(ps.PpRaw()),
                ["ppF2"] = JsonConvert.SerializeObject(ps.Houses),
                ["varga"] = JsonConvert.SerializeObject(Varga(ps)),
                ["lagnachartdetailed"] = JsonConvert.SerializeObject(ChartRows(ps)),
                ["Tithi"] = tithi.ToString(),
                ["TithiName"] = TithiName(tithi),
                ["Nakshatra"] = Nakshatra(ps.Sid[3]).ToString(),
            }.ToString(Formatting.None);
        }
    }
}
