// Stand-in for the chart, panchang and home-panel routes of the app's calculation service
// (panchang/*, AvakhdaChakra, GhatChakra, Horo/* charts, Common/getHouseSig and
// getPanchangandPrediciton, wt/chkwt, atlas/getall). The engine can't be had: every answer is
// worked out here from the request's own date, time and place through Astro (Basic.cs) and the
// usual rules (tithi from the Moon's elongation, nakshatra and yoga in 13°20' parts, karana in
// half tithis, hora lords in Chaldean order from the weekday lord at sunrise, sunrise from the
// Sun's declination), in the shape each caller parses.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ApiServer
{
    public static partial class Routes
    {
        static partial void AddChartRoutes()
        {
            Table["panchang/getPanchangDetails"] = r => Charts.PanchangDetails(r.Obj);
            Table["panchang/hora"] = r => JsonConvert.SerializeObject(Charts.Hora(r.Obj));
            Table["AvakhdaChakra/getAvakhda"] = r => Charts.Avakhda(r.Obj);
            Table["GhatChakra/getGhat"] = r => Charts.Ghat(r.Obj);
            Table["Horo/plntseq"] = r => JsonConvert.SerializeObject(Astro.Longitudes(r).PpRaw());
            Table["Horo/getchart"] = r => JsonConvert.SerializeObject(Astro.ChartRows(Astro.Longitudes(r)));
            Table["Horo/getPP"] = r => Charts.PlanetTable(r.Obj);
            Table["Horo/getMaitri"] = r => JsonConvert.SerializeObject(Charts.Maitri(Astro.Longitudes(r)));
            Table["Horo/getTransitPage"] = r => Charts.Transit(r.Obj);
            Table["Horo/getDailyLagnaRashi"] = r => Charts.DailyLagna(r.Obj, r.Query.TryGetValue("date", out var range) ? range : null);
            Table["Common/getHouseSig"] = r => Charts.HouseSignifications();
            Table["Common/getPanchangandPrediciton"] = r => Charts.TodayPanel(r.Json as JArray);
            Table["wt/chkwt"] = Charts.WarTime;
            Table["atlas/getall"] = r => "[]"; // bdnew stores it and nothing reads it back; places come from the app's assets
        }
    }

    public static class Charts
    {
        public static readonly string[] Planets = { "Asc", "Sun", "Moon", "Mars", "Mercury", "Jupiter", "Venus", "Saturn", "Rahu", "Ketu", "Uranus", "Neptune", "Pluto" };
        public static readonly string[] Rashis = { "Aries", "Taurus", "Gemini", "Cancer", "Leo", "Virgo", "Libra", "Scorpio", "Sagittarius", "Capricorn", "Aquarius", "Pisces" };
        public static readonly string[] Naks = { "Ashvini", "Bharani", "Krittika", "Rohini", "Mrigashīrsha", "Ardra", "Punarvasu", "Pushya", "Ashlesha", "Magha", "P.Phalguni", "U.Phalguni", "Hasta", "Chitra", "Swati", "Vishakha", "Anuradha", "Jyeshtha", "Mula", "P.Ashadha", "U.Ashadha", "Sravana", "Dhanishta", "Shatabhisha", "P.Bhadrapada", "U.Bhādrapadā", "Revati" };
        static readonly string[] Yogas = { "Vishkumbha", "Priti", "Ayushman", "Saubhagya", "Shobhana", "Atiganda", "Sukarma", "Dhriti", "Shula", "Ganda", "Vriddhi", "Dhruva", "Vyaghata", "Harshana", "Vajra", "Siddhi", "Vyatipata", "Variyan", "Parigha", "Shiva", "Siddha", "Sadhya", "Shubha", "Shukla", "Brahma", "Indra", "Vaidhriti" };
        static readonly string[] Karans = { "Bava", "Balava", "Kaulava", "Taitila", "Garaja", "Vanija", "Vishti" };
        static readonly string[] Months = { "Chaitra", "Vaishakha", "Jyeshtha", "Ashadha", "Shravana", "Bhadrapada", "Ashwin", "Kartika", "Margashirsha", "Pausha", "Magha", "Phalguna" };

        // ---- a moment at the request's place ----
        static Astro.Positions At(Astro.Positions place, DateTime local, string ayan) =>
            Astro.Compute(local, place.Zone, place.Latitude, place.Longitude, ayan);

        static string Ayan(JObject o) => o.Properties().FirstOrDefaultIgnoreCase("ayanmasa");

        static int TithiOf(Astro.Positions p) => Astro.Tithi(p);                                   // 1..30
        static int NakOf(Astro.Positions p) => Astro.Nakshatra(p.Sid[3]);                          // 1..27
        static int YogaOf(Astro.Positions p) => (int)(Astro.Norm(p.Sid[2] + p.Sid[3]) * 27 / 360) + 1; // 1..27
        static int KaranOf(Astro.Positions p) => (int)(Astro.Norm(p.Sid[3] - p.Sid[2]) / 6);      // 0..59

        static string KaranName(int k) =>
            k == 0 ? "Kimstughna" : k >= 57 ? new[] { "Shakuni", "Chatushpada", "Naga" }[k - 57] : Karans[(k - 1) % 7];

        /// <summary>When the value f has at local time t next changes (searched over three days).</summary>
        static DateTime EndOf(Func<Astro.Positions, int> f, Astro.Positions place, DateTime t, string ayan)
        {
            var v = f(At(place, t, ayan));
            DateTime lo = t, hi = t;
            for (int i = 0; i < 144; i++)
            {
                hi = lo.AddMinutes(30);
                if (f(At(place, hi, ayan)) != v) break;
                lo = hi;
            }
            while ((hi - lo).TotalSeconds > 30)
            {
                var mid = lo.AddTicks((hi - lo).Ticks / 2);
                if (f(At(place, mid, ayan)) == v) lo = mid; else hi = mid;
            }
            return hi;
        }

        /// <summary>Sunrise and sunset (local clock) of a local date, from the Sun's declination
        /// and the equation of time; polar days and nights are clamped to noon ± 12 h / ± 0 h.</summary>
        public static (DateTime rise, DateTime set) SunRiseSet(DateTime date, Astro.Positions place)
        {
            var n = (date.Date.AddHours(12) - new DateTime(2000, 1, 1, 12, 0, 0)).TotalDays;
            var js = n - place.Longitude / 360;
            double rad = Math.PI / 180;
            var m = Astro.Norm(357.5291 + 0.98560028 * js);
            var c = 1.9148 * Math.Sin(m * rad) + 0.02 * Math.Sin(2 * m * rad) + 0.0003 * Math.Sin(3 * m * rad);
            var lambda = Astro.Norm(m + c + 180 + 102.9372);
            var transit = js + 0.0053 * Math.Sin(m * rad) - 0.0069 * Math.Sin(2 * lambda * rad);
            var dec = Math.Asin(Math.Sin(lambda * rad) * Math.Sin(23.4397 * rad));
            var phi = place.Latitude * rad;
            var cosw = (Math.Sin(-0.833 * rad) - Math.Sin(phi) * Math.Sin(dec)) / (Math.Cos(phi) * Math.Cos(dec));
            var w = Math.Acos(Math.Max(-1, Math.Min(1, cosw))) / rad;
            var noonUt = new DateTime(2000, 1, 1, 12, 0, 0).AddDays(transit);
            var noon = noonUt.AddHours(place.Zone);
            return (noon.AddDays(-w / 360), noon.AddDays(w / 360));
        }

        static string Sign(double deg) => Rashis[Astro.Sign(deg) - 1];
        static string Clock(DateTime t, DateTime day) =>
            t.ToString("HH:mm:ss", CultureInfo.InvariantCulture) + (t.Date == day.Date ? "" : " (" + t.ToString("dd-MMM", CultureInfo.InvariantCulture) + ")");

        /// <summary>Lunar month (amanta) 0 Chaitra..11 Phalguna: the month after the Sun's sign at the last new moon.</summary>
        static int LunarMonth(Astro.Positions p)
        {
            var daysSinceNewMoon = Astro.Norm(p.Sid[3] - p.Sid[2]) / 12.19;
            return Astro.Sign(p.Sid[2] - daysSinceNewMoon * 0.9856) % 12;
        }

        // ---- panchang/getPanchangDetails: one object of texts (PanchangDetails, horoscopePage, PopupShare) ----
        public static string PanchangDetails(JObject o)
        {
            var birth = Astro.Longitudes(o);
            var ayan = Ayan(o);
            var (rise, _) = SunRiseSet(birth.Local, birth);
            var atRise = At(birth, rise, ayan);
            var month = LunarMonth(birth);
            // the Vikram year turns at Chaitra: Pausha, Magha and Phalguna early in the year still belong to the last one
            var vikram = birth.Local.Year + (birth.Local.Month <= 4 && month >= 9 ? 56 : 57);
            var tithi = TithiOf(birth);
            return new JObject
            {
                ["Vikram_Samvat"] = vikram.ToString(),
                ["Saka_Samvat"] = (vikram - 135).ToString(),
                ["Month"] = Months[month],
                ["Paksha"] = tithi <= 15 ? "Shukla" : "Krishna",
                ["Sunrise_Time"] = rise.ToString("HH:mm:ss", CultureInfo.InvariantCulture),
                ["Sun_At_Sunrise"] = Sign(atRise.Sid[2]),
                ["Moon_At_Sunrise"] = Sign(atRise.Sid[3]),
                ["Sun_At_Birth"] = Sign(birth.Sid[2]),
                ["Moon_At_Birth"] = Sign(birth.Sid[3]),
                ["Tithi_At_Sunrise"] = Astro.TithiName(TithiOf(atRise)),
                ["Titi_Endign_Time"] = Clock(EndOf(TithiOf, birth, rise, ayan), rise),
                ["Tithi_At_Birth"] = Astro.TithiName(tithi),
                ["Nak_At_Sunrise"] = Naks[NakOf(atRise) - 1],
                ["Nak_Ending_Time"] = Clock(EndOf(NakOf, birth, rise, ayan), rise),
                ["Nak_At_Birth"] = Naks[NakOf(birth) - 1],
                ["Yoga_At_Sunrise"] = Yogas[YogaOf(atRise) - 1],
                ["Yoga_Ending_Time"] = Clock(EndOf(YogaOf, birth, rise, ayan), rise),
                ["Yoga_At_Birth"] = Yogas[YogaOf(birth) - 1],
                ["Karan_At_Sunrise"] = KaranName(KaranOf(atRise)),
                ["Karan_Ending_Time"] = Clock(EndOf(KaranOf, birth, rise, ayan), rise),
                ["Karan_At_Birth"] = KaranName(KaranOf(birth)),
            }.ToString(Formatting.None);
        }

        // ---- panchang/hora: string[25,2], row 0 the heading, rows 1-12 day and 13-24 night horas:
        // [planet index as getPlanetNames counts (1 Sun .. 7 Saturn), "start - end"] ----
        static readonly int[] Chaldean = { 1, 6, 4, 2, 7, 5, 3 }; // Sun, Venus, Mercury, Moon, Saturn, Jupiter, Mars
        static readonly int[] DayLord = { 1, 2, 3, 4, 5, 6, 7 };  // Sunday's lord the Sun .. Saturday's Saturn

        public static string[,] Hora(JObject o)
        {
            var place = Astro.Longitudes(o);
            var (rise, set) = SunRiseSet(place.Local, place);
            var (nextRise, _) = SunRiseSet(place.Local.AddDays(1), place);
            var hora = new string[25, 2];
            hora[0, 0] = "Planet";
            hora[0, 1] = "Time";
            var lord = Array.IndexOf(Chaldean, DayLord[(int)place.Local.DayOfWeek]);
            for (int i = 0; i < 24; i++)
            {
                var (from, to) = i < 12 ? (rise, set) : (set, nextRise);
                var len = (to - from).Ticks / 12;
                var start = from.AddTicks(len * (i % 12));
                hora[i + 1, 0] = Chaldean[(lord + i) % 7].ToString();
                hora[i + 1, 1] = start.ToString("HH:mm", CultureInfo.InvariantCulture) + " - " + start.AddTicks(len).ToString("HH:mm", CultureInfo.InvariantCulture);
            }
            return hora;
        }

        // ---- AvakhdaChakra/getAvakhda: the birth Moon's attributes (pgAvkahda, horoscopePage, PopupShare) ----
        static readonly string[] Yonis = { "Ashwa", "Gaja", "Mesha", "Sarpa", "Sarpa", "Shwan", "Marjar", "Mesha", "Marjar", "Mushak", "Mushak", "Gau", "Mahish", "Vyaghra", "Mahish", "Vyaghra", "Mriga", "Mriga", "Shwan", "Vanar", "Nakul", "Vanar", "Simha", "Ashwa", "Simha", "Gau", "Gaja" };
        const string GanaOfNak = "DMRMDMDDRRMMDRDRDRRMMDRRMMD";
        static readonly string[] Syllables = ("Chu Che Cho La Li Lu Le Lo A I U E O Va Vi Vu Ve Vo Ka Ki Ku Gha Ng Chha Ke Ko Ha Hi Hu He Ho Da Di Du De Do " +
            "Ma Mi Mu Me Mo Ta Ti Tu Te To Pa Pi Pu Sha Na Tha Pe Po Ra Ri Ru Re Ro Ta Ti Tu Te To Na Ni Nu Ne No Ya Yi Yu Ye Yo Bha Bhi " +
            "Bhu Dha Pha Dha Bhe Bho Ja Ji Khi Khu Khe Kho Ga Gi Gu Ge Go Sa Si Su Se So Da Di Du Tha Jha Na De Do Cha Chi").Split(' ');

        static string Varga(string syllable)
        {
            var s = syllable.ToUpperInvariant();
            if ("AEIOU".IndexOf(s[0]) >= 0) return "Garuda";
            if (s.StartsWith("K") || s.StartsWith("G") || s.StartsWith("N") && s.Length == 2 && s[1] == 'G') return "Marjar";
            if (s.StartsWith("C") || s.StartsWith("J")) return "Simha";
            if (s.StartsWith("T") || s.StartsWith("D") || s.StartsWith("N")) return "Sarpa";
            if (s.StartsWith("P") || s.StartsWith("B") || s.StartsWith("M")) return "Mushak";
            if (s.StartsWith("Y") || s.StartsWith("R") || s.StartsWith("L") || s.StartsWith("V")) return "Mriga";
            return "Mesha";
        }

        public static string Avakhda(JObject o)
        {
            var ps = Astro.Longitudes(o);
            double moon = ps.Sid[3];
            int sign = Astro.Sign(moon) - 1, nak = Astro.Nakshatra(moon) - 1, pad = Astro.Pad(moon);
            var house = (sign - (Astro.Sign(ps.Sid[1]) - 1) + 12) % 12 + 1;
            var syllable = Syllables[nak * 4 + pad - 1];
            return new JObject
            {
                ["Varna"] = new[] { "Kshatriya", "Vaishya", "Shudra", "Brahmin" }[sign % 4],
                ["Vashya"] = new[] { "Chatushpad", "Chatushpad", "Manav", "Jalchar", "Vanchar", "Manav", "Manav", "Keet", "Manav", "Jalchar", "Manav", "Jalchar" }[sign],
                ["Tara"] = new[] { "Janma", "Sampat", "Vipat", "Kshema", "Pratyari", "Sadhaka", "Vadha", "Mitra", "Ati-Mitra" }[nak % 9],
                ["Yoni"] = Yonis[nak],
                ["Graha_Maitri"] = Planets[Astro.SignLords[sign]],
                ["Graha_Gana"] = GanaOfNak[nak] == 'D' ? "Deva" : GanaOfNak[nak] == 'M' ? "Manushya" : "Rakshasa",
                ["Bhakoot"] = Rashis[sign],
                ["Nadi"] = new[] { "Adi", "Madhya", "Antya", "Antya", "Madhya", "Adi" }[nak % 6],
                ["Yunja"] = nak < 6 ? "Poorva" : nak < 18 ? "Madhya" : "Para",
                ["Hansak"] = new[] { "Agni", "Bhumi", "Vayu", "Jal" }[sign % 4],
                ["Janam_Alphabet"] = syllable,
                ["Namakshar_Varga"] = Varga(syllable),
                ["Janam_Rashi_paya"] = new[] { "", "Swarna", "Rajat", "Tamra", "Loha", "Rajat", "Swarna", "Tamra", "Loha", "Rajat", "Tamra", "Swarna", "Loha" }[house],
                ["Janam_Nak_Paya"] = nak == 26 || nak <= 1 ? "Swarna" : nak <= 9 ? "Rajat" : nak <= 17 ? "Tamra" : "Loha",
                ["Janam_Rashi_Lord"] = Planets[Astro.SignLords[sign]],
                ["Janam_Nak_Charan"] = pad.ToString(),
                ["Janam_Nak_Lord"] = Planets[Astro.NakshatraLord(moon)],
            }.ToString(Formatting.None);
        }

        // ---- GhatChakra/getGhat: the ghat (unlucky) month, tithi, day, nakshatra, yoga, karana,
        // prahar and Moon for the birth Moon's sign (pgAvkahda, PopupShare list every pair) ----
        static readonly string[,] GhatTable =
        {
            { "Kartika", "Pratipada, Shashthi, Ekadashi", "Sunday", "Magha", "Vishkumbha", "Bava", "1", "Aries" },
            { "Margashirsha", "Panchami, Dashami, Purnima", "Saturday", "Hasta", "Shula", "Shakuni", "4", "Virgo" },
            { "Ashadha", "Dwitiya, Saptami, Dwadashi", "Monday", "Swati", "Parigha", "Kaulava", "3", "Aquarius" },
            { "Pausha", "Dwitiya, Saptami, Dwadashi", "Wednesday", "Anuradha", "Vyaghata", "Naga", "1", "Leo" },
            { "Jyeshtha", "Tritiya, Ashtami, Trayodashi", "Saturday", "Mula", "Dhriti", "Bava", "1", "Capricorn" },
            { "Bhadrapada", "Panchami, Dashami, Purnima", "Saturday", "Sravana", "Shula", "Kaulava", "1", "Gemini" },
            { "Magha", "Chaturthi, Navami, Chaturdashi", "Thursday", "Shatabhisha", "Shukla", "Taitila", "4", "Sagittarius" },
            { "Ashwin", "Pratipada, Shashthi, Ekadashi", "Friday", "Revati", "Vyatipata", "Garaja", "1", "Taurus" },
            { "Shravana", "Tritiya, Ashtami, Trayodashi", "Friday", "Bharani", "Vajra", "Taitila", "1", "Pisces" },
            { "Vaishakha", "Chaturthi, Navami, Chaturdashi", "Tuesday", "Rohini", "Vaidhriti", "Shakuni", "4", "Leo" },
            { "Chaitra", "Tritiya, Ashtami, Trayodashi", "Thursday", "Ardra", "Ganda", "Kimstughna", "3", "Sagittarius" },
            { "Phalguna", "Panchami, Dashami, Purnima", "Friday", "Ashlesha", "Vajra", "Chatushpada", "4", "Aquarius" },
        };
        static readonly string[] GhatKeys = { "Month", "Tithi", "Day", "Nakshatra", "Yoga", "Karan", "Prahar", "Moon" };

        public static string Ghat(JObject o)
        {
            var sign = Astro.Sign(Astro.Longitudes(o).Sid[3]) - 1;
            var ghat = new JObject { ["Rashi"] = Rashis[sign] };
            for (int k = 0; k < GhatKeys.Length; k++) ghat[GhatKeys[k]] = GhatTable[sign, k];
            return ghat.ToString(Formatting.None);
        }

        // ---- Horo/getPP: [{Rashi, Degree, SignLord, Nakshatra}] for Asc..Pluto (ppres1) ----
        public static string PlanetTable(JObject o)
        {
            var ps = Astro.Longitudes(o);
            var rows = new JArray();
            for (int i = 1; i <= 13; i++)
            {
                var deg = ps.Sid[i];
                rows.Add(new JObject
                {
                    ["Planet"] = Planets[i - 1],
                    ["Rashi"] = Sign(deg),
                    ["Degree"] = Astro.DegMinSec(deg),
                    ["SignLord"] = Planets[Astro.SignLords[Astro.Sign(deg) - 1]],
                    ["Nakshatra"] = Naks[Astro.Nakshatra(deg) - 1],
                });
            }
            return rows.ToString(Formatting.None);
        }

        // ---- Horo/getMaitri: three string[10,10] grids (natural, temporal, compound), cell [j,k]
        // the relation of planet k (row) to planet j (column), 1 Sun .. 9 Ketu (Maitri) ----
        static readonly string[] Natural =
        {
            "-FFNFEEEE", "F-NFNNNEE", "FF-EFNNEE", "FEN-NFNFF", "FFFE-ENNN", "EENFN-FFF", "EEEFNF-FF", "EEEFNFF-N", "EEEFNFFN-",
        };

        public static List<string[,]> Maitri(Astro.Positions ps)
        {
            var grids = new List<string[,]> { new string[10, 10], new string[10, 10], new string[10, 10] };
            for (int k = 1; k <= 9; k++)
                for (int j = 1; j <= 9; j++)
                {
                    if (j == k) { grids[0][j, k] = grids[1][j, k] = grids[2][j, k] = ""; continue; }
                    var nat = Natural[k - 1][j - 1];
                    var house = (Astro.Sign(ps.Sid[j + 1]) - Astro.Sign(ps.Sid[k + 1]) + 12) % 12 + 1;
                    var temporal = new[] { 2, 3, 4, 10, 11, 12 }.Contains(house) ? 'F' : 'E';
                    grids[0][j, k] = nat == 'F' ? "Mitra" : nat == 'E' ? "Shatru" : "Sam";
                    grids[1][j, k] = temporal == 'F' ? "Mitra" : "Shatru";
                    var score = (nat == 'F' ? 1 : nat == 'E' ? -1 : 0) + (temporal == 'F' ? 1 : -1);
                    grids[2][j, k] = nat == 'N' ? (score > 0 ? "Mitra" : "Shatru")
                                   : score == 2 ? "Ati-Mitra" : score == -2 ? "Ati-Shatru" : "Sam";
                }
            return grids;
        }

        // ---- Horo/getTransitPage: {TransitLagnaChart, lagnachartdetailed, TransitPlanetPostitions}
        // as JSON strings: the transit moment's chart rows, the birth's, and the transit ppraw (TransitPage) ----
        public static string Transit(JObject o)
        {
            var birth = Astro.Longitudes(o);
            var transit = Astro.Longitudes(o, true);
            return new JObject
            {
                ["TransitLagnaChart"] = JsonConvert.SerializeObject(Astro.ChartRows(transit)),
                ["lagnachartdetailed"] = JsonConvert.SerializeObject(Astro.ChartRows(birth)),
                ["TransitPlanetPostitions"] = JsonConvert.SerializeObject(transit.PpRaw()),
            }.ToString(Formatting.None);
        }

        // ---- Horo/getDailyLagnaRashi?date=["d","m","y","d2","m2","y2"]: for each day of the range
        // twelve {rashi, dt, monthno}: the time each sign rises that day, in sign order from the
        // sign rising at the month's first sunrise (rashi 1..12, the same for the whole month) ----
        public static string DailyLagna(JObject o, string range)
        {
            var d = JsonConvert.DeserializeObject<string[]>(range ?? "[]");
            int P(int i) => d.Length > i && int.TryParse(d[i], out var v) ? v : 0;
            var from = new DateTime(P(2), P(1), P(0));
            var to = new DateTime(P(5), P(4), P(3));
            var place = Astro.Longitudes(o);
            var ayan = Ayan(o);
            int AscSign(DateTime t) => Astro.Sign(At(place, t, ayan).Sid[1]);
            var rows = new JArray();
            int first = 1;
            for (var day = from; day <= to; day = day.AddDays(1))
            {
                if (day == from || day.Day == 1) first = AscSign(SunRiseSet(day, place).rise);
                // the sign at every 10 minutes of the day, then each entry found to the second
                var signs = new int[145];
                for (int i = 0; i <= 144; i++) signs[i] = AscSign(day.AddMinutes(10 * i));
                for (int k = 0; k < 12; k++)
                {
                    var sign = (first - 1 + k) % 12 + 1;
                    var when = day;
                    for (int i = 1; i <= 144; i++)
                        if (signs[i] == sign && signs[i - 1] != sign)
                        {
                            DateTime lo = day.AddMinutes(10 * (i - 1)), hi = day.AddMinutes(10 * i);
                            while ((hi - lo).TotalSeconds > 20)
                            {
                                var mid = lo.AddTicks((hi - lo).Ticks / 2);
                                if (AscSign(mid) == sign) hi = mid; else lo = mid;
                            }
                            when = hi;
                            break;
                        }
                    rows.Add(new JObject { ["rashi"] = first, ["dt"] = when.AddTicks(-(when.Ticks % TimeSpan.TicksPerSecond)), ["monthno"] = day.Month });
                }
            }
            return rows.ToString(Formatting.None);
        }

        // ---- Common/getHouseSig?lang=: per house 1..12 four texts, ctype 0 the opening line,
        // 1 karmic, 2 physical, 3 mental (comma-separated), as popupHouseSignification splits them ----
        static readonly string[,] Houses =
        {
            { "Tanu", "self, personality, fame, beginnings", "head, brain, complexion, vitality", "temperament, self-confidence, outlook" },
            { "Dhana", "wealth, family, speech, food", "face, right eye, teeth, tongue", "values, truthfulness, sense of security" },
            { "Sahaja", "siblings, courage, short journeys, communication", "arms, shoulders, hands, ears", "initiative, willpower, curiosity" },
            { "Sukha", "mother, home, land, vehicles", "chest, heart, lungs", "happiness, peace of mind, feelings" },
            { "Putra", "children, education, intelligence, speculation", "stomach, upper abdomen", "creativity, memory, devotion" },
            { "Ari", "enemies, debts, disease, service", "intestines, digestion, navel", "worry, competition, discipline" },
            { "Kalatra", "spouse, partnership, trade, travel abroad", "lower abdomen, kidneys", "desire, cooperation, diplomacy" },
            { "Ayu", "longevity, inheritance, obstacles, occult", "reproductive organs, chronic illness", "fear, secrecy, transformation" },
            { "Dharma", "fortune, father, religion, long journeys, teacher", "hips, thighs", "faith, ethics, higher learning" },
            { "Karma", "career, status, authority, deeds", "knees, back", "ambition, sense of duty" },
            { "Labha", "gains, income, elder siblings, friends", "calves, ankles, left ear", "hopes, wishes, sociability" },
            { "Vyaya", "expenses, losses, foreign lands, liberation", "feet, left eye, sleep", "solitude, spirituality, imagination" },
        };

        public static string HouseSignifications()
        {
            var list = new JArray();
            for (int h = 1; h <= 12; h++)
            {
                list.Add(new JObject { ["houseno"] = h, ["ctype"] = 0, ["text"] = $"House {h} ({Houses[h - 1, 0]} Bhava) signifies:" });
                for (int c = 1; c <= 3; c++)
                    list.Add(new JObject { ["houseno"] = h, ["ctype"] = c, ["text"] = Houses[h - 1, c] });
            }
            return list.ToString(Formatting.None);
        }

        // ---- Common/getPanchangandPrediciton: posted [now-at-place birthdata JSON, bdshort JSON
        // (the user's birth date), DateTime JSON]; answers the today panel's dictionary (SwipePageDetail) ----
        static readonly string[] DayTexts =
        {
            "", "A day to start things and to lead", "A day for partnership, patience and tact", "A day for expression, friends and creative work",
            "A day for steady work, order and plans", "A day of change, travel and new contacts", "A day for home, family and duties",
            "A day for study, reflection and rest", "A day for money matters, authority and effort", "A day to finish tasks, to give and to let go",
        };
        static readonly string[] Colours = { "", "Orange", "White", "Yellow", "Blue", "Green", "Pink", "Grey", "Dark Blue", "Red" };

        static int Digits(int n) { n = Math.Abs(n); while (n > 9) n = n.ToString().Sum(ch => ch - '0'); return n == 0 ? 9 : n; }

        public static string TodayPanel(JArray posted)
        {
            JObject Part(int i) => posted != null && posted.Count > i && posted[i].Type == JTokenType.String
                ? JObject.Parse((string)posted[i]) : posted != null && posted.Count > i ? posted[i] as JObject ?? new JObject() : new JObject();
            var now = Part(0);
            var birth = Part(1);
            var ps = Astro.Longitudes(now);
            var (rise, _) = SunRiseSet(ps.Local, ps);
            var vaar = ps.Local < rise ? ps.Local.AddDays(-1) : ps.Local;
            var tithi = TithiOf(ps);
            int B(string k) => int.TryParse(birth.Properties().FirstOrDefaultIgnoreCase(k), out var v) ? v : 0;
            string Day(DateTime day, out int number)
            {
                number = Digits(B("Date") + B("Month") + day.Day + day.Month + Digits(day.Year));
                var moon = At(ps, day.Date.AddHours(12), Ayan(now)).Sid[3];
                return $"Personal day number {number} for {day.ToString("dd MMM yyyy", CultureInfo.InvariantCulture)}. {DayTexts[number]}. Moon in {Sign(moon)}";
            }
            var today = Day(ps.Local, out var n1);
            var tomorrow = Day(ps.Local.AddDays(1), out var n2);
            var prediction = new[] { today, n1.ToString(), Colours[n1], tomorrow, n2.ToString(), Colours[n2] };
            return new JObject
            {
                ["DailyPrediction"] = JsonConvert.SerializeObject(prediction),
                ["ppraw"] = JsonConvert.SerializeObject(ps.PpRaw()),
                ["C_TithiName"] = Astro.TithiName(tithi),
                ["C_Tithi"] = tithi.ToString(),
                ["C_Vaar"] = vaar.DayOfWeek.ToString(),
                ["C_Nakshatra"] = NakOf(ps).ToString(),
                ["C_Karan"] = KaranName(KaranOf(ps)),
                ["C_Yog"] = Yogas[YogaOf(ps) - 1],
                ["C_Paksh"] = tithi <= 15 ? "Shukla" : "Krishna",
                ["C_Maas"] = Months[LunarMonth(ps)],
            }.ToString(Formatting.None);
        }

        // ---- wt/chkwt?dd=&mm=&yy=&hh=&min=&ss=&Countryname=&place=: {War_Hour, War_Minute, war_Sign}
        // (bdnew). The clocks of the second world war: India (and the places in this rule) ran one
        // hour ahead from 1 Sep 1942 to 14 Oct 1945, so the correction takes an hour off ("-", as
        // clsWartime gives it); other dates have no correction. ----
        public static string WarTime(Request r)
        {
            int Q(string k) => int.TryParse(r.Str(k), out var v) ? v : 0;
            var war = false;
            try
            {
                var when = new DateTime(Q("yy"), Q("mm"), Q("dd"));
                war = when >= new DateTime(1942, 9, 1) && when < new DateTime(1945, 10, 15);
            }
            catch (ArgumentOutOfRangeException) { }
            return new JObject { ["War_Hour"] = war ? "1" : "0", ["War_Minute"] = "0", ["war_Sign"] = war ? "-" : "+" }.ToString(Formatting.None);
        }
    }
}
