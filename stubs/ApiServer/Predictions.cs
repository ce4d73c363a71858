// Stand-in for the app's prediction services: dasha phal, rashi phal, sade sati, Lal Kitab, grah
// phal, manglik and match-making, muhurta, numerology, names, remedies, ask-a-question prices and
// messages (Pred/*, match/*, Muhurta/*, Lalkitab/*, numero/*, Common/getGrahPhal|getNames|
// getSuggestedNames, remedies/*, askQuestion/AskAmt, message/send). The prediction engine and its
// text library can't be had, so each answer is worked out from the request by the usual rules
// (positions from Astro, Vimshottari periods, Saturn's transits, kootas, numerology numbers) and
// its texts name what was asked for, in the shape each caller parses.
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
        static partial void AddPredictionRoutes()
        {
            Table["Pred/getDashaPhal"] = Predict.DashaPhal;
            Table["Pred/getRashiPhal"] = Predict.RashiPhal;
            Table["Pred/getSadesati"] = Predict.SadeSati;
            Table["Pred/getLalkitabPred"] = Predict.LalkitabPred;
            Table["Lalkitab/getParibhasha"] = Predict.Paribhasha;
            Table["Common/getGrahPhal"] = Predict.GrahPhal;
            Table["match/getParihar"] = r => Predict.J(new Dictionary<string, string> { ["parihar"] = Predict.Manglik(Astro.Longitudes(r), true).parihar });
            Table["match/getMatchpp"] = r => Predict.J(Predict.ManglikLists(Astro.Longitudes(r)));
            Table["match/getMatchpg"] = Predict.MatchPg;
            Table["match/getCompatible"] = Predict.Compatible;
            Table["match/getMatchbyName"] = Predict.MatchByName;
            Table["Muhurta/hinduparv"] = Predict.HinduParv;
            Table["Muhurta/amratsiddhi"] = r => Predict.J(new[] { Predict.Yogs(r, Predict.AmritYog), Predict.Yogs(r, Predict.VishYog) });
            Table["Muhurta/sarvarthasiddhi"] = r => Predict.J(Predict.Yogs(r, Predict.SarvarthYog));
            Table["numero/getNumPrediction"] = Predict.NumPrediction;
            Table["numero/getDailypred"] = Predict.DailyPred;
            Table["numero/getNakphal"] = Predict.NakPhal;
            Table["Common/getNames"] = Predict.Names;
            Table["Common/getSuggestedNames"] = Predict.SuggestedNames;
            Table["remedies/getremCategories"] = r => Predict.J(new[] { Predict.RemedyCategories, Predict.RemedyTopics("1") });
            Table["remedies/getTopics"] = r => Predict.J(Predict.RemedyTopics(r.Str("catid")));
            Table["askQuestion/AskAmt"] = r => Predict.J(new Dictionary<string, string> { ["AskAmnt"] = "1100", ["DiscountAmnt"] = "550" });
            Table["message/send"] = Predict.SendMessage;
        }
    }

    public static class Predict
    {
        public static string J(object o) => JsonConvert.SerializeObject(o);
        static string[] Pl => Charts.Planets;
        static string[] Rs => Charts.Rashis;
        static string D(DateTime t) => t.ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture);
        static int House(Astro.Positions ps, int pl) => (Astro.Sign(ps.Sid[pl + 1]) - Astro.Sign(ps.Sid[1]) + 12) % 12 + 1;
        static int SignOf(Astro.Positions ps, int pl) => Astro.Sign(ps.Sid[pl + 1]);
        static string Name(JObject o) => o.Properties().FirstOrDefaultIgnoreCase("Name") is string n && n.Trim() != "" ? n.Trim() : "the native";
        static int Int(string s, int fallback) => int.TryParse((s ?? "").Trim(), out var v) ? v : fallback;

        static readonly string[] HouseTopics = { "", "self and health", "wealth and speech", "courage and siblings", "home and mother",
            "children and learning", "enemies and illness", "marriage and partners", "longevity and hidden matters",
            "fortune and dharma", "career and status", "gains and friends", "expenses and distant lands" };
        static readonly string[] Nature = { "the body", "authority, father and vitality", "the mind, mother and feelings", "energy, courage and property",
            "intellect, speech and trade", "wisdom, children and wealth", "love, comforts and the arts", "discipline, labour and delays",
            "ambition, foreign ties and confusion", "detachment, spirituality and sudden events", "sudden change", "imagination", "transformation" };
        static readonly string[] Days = { "", "Sunday", "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday", "Saturday", "Tuesday" };
        static readonly string[] Gems = { "", "ruby", "pearl", "red coral", "emerald", "yellow sapphire", "diamond", "blue sapphire", "hessonite", "cat's eye" };
        static readonly string[] Colours = { "", "orange", "white", "red", "green", "yellow", "cream", "dark blue", "grey", "brown" };
        static readonly string[] Gifts = { "", "wheat and jaggery", "rice and milk", "red lentils", "green gram", "gram lentils and turmeric",
            "curd and white clothes", "mustard oil and black sesame", "barley and coconut", "a blanket and food for dogs" };
        static readonly string[] Elements = { "fire", "earth", "air", "water" };
        static string Element(int sign) => ((sign - 1) % 4 == 1 || (sign - 1) % 4 == 2 ? "an " : "a ") + Elements[(sign - 1) % 4];
        static string SignText(int sign) => $"{Rs[sign - 1]}, {Element(sign)} sign ruled by {Pl[Astro.SignLords[sign - 1]]}";
        static string Remedy(int pl, string about) => pl >= 1 && pl <= 9
            ? $"For {Pl[pl]} ({about}) give {Gifts[pl]} on {Days[pl]}, wear {Colours[pl]}; the gem of {Pl[pl]} is {Gems[pl]}" : "";

        // ---- Pred/getDashaPhal?year=: {"AntarDashaPhal": JSON [{id, plnum "maha-antar", house, text, startdate, enddate}]}
        // for the antar dashas of the Vimshottari periods that fall in the year (pgAntarDashaPhal) ----
        public static string DashaPhal(Request r)
        {
            var ps = Astro.Longitudes(r);
            var year = Int(r.Query.TryGetValue("year", out var y) ? y : null, DateTime.Now.Year);
            DateTime from = new DateTime(year, 1, 1), to = from.AddYears(1);
            var span = 40.0 / 3;
            var moon = ps.Sid[3];
            var first = (Astro.Nakshatra(moon) - 1) % 9;
            var start = ps.Local.AddDays(-(moon % span) / span * Astro.DashaYears[first] * 365.25);
            var list = new List<object>();
            for (int k = 0; k < 18 && start < to; k++)
            {
                int m = (first + k) % 9;
                for (int j = 0; j < 9; j++)
                {
                    int a = (m + j) % 9;
                    var end = start.AddDays(Astro.DashaYears[m] * Astro.DashaYears[a] / 120.0 * 365.25);
                    if (end > from && start < to)
                    {
                        int maha = Astro.DashaLords[m], antar = Astro.DashaLords[a], h = House(ps, antar);
                        list.Add(new
                        {
                            id = list.Count + 1, plnum = maha + "-" + antar, house = h,
                            text = $"{Name(r.Obj)}: {Pl[antar]} antar dasha in the {Pl[maha]} maha dasha. {Pl[antar]} stands in house {h} ({Rs[SignOf(ps, antar) - 1]}), " +
                                   $"so {HouseTopics[h]} come forward, coloured by {Nature[antar]}."
                        , startdate = Trim(start), enddate = Trim(end) });
                    }
                    start = end;
                }
            }
            return J(new Dictionary<string, string> { ["AntarDashaPhal"] = J(list) });
        }

        // ---- Pred/getRashiPhal (the ppraw array): {"Sun_4": JSON [texts], ...} for Sun..Ketu, the key's
        // number the sign 0..11 (pgRashiPhal) ----
        public static string RashiPhal(Request r)
        {
            var pp = (r.Json as JArray)?.Select(t => (double)t).ToArray() ?? new double[0];
            var res = new Dictionary<string, string>();
            for (int i = 1; i <= 9 && i + 1 < pp.Length; i++)
            {
                int sign = Astro.Sign(pp[i + 1]);
                res[Pl[i] + "_" + (sign - 1)] = J(new[] {
                    $"{Pl[i]} in {SignText(sign)}, {Astro.DegMinSec(pp[i + 1]).Replace(':', ' ')} into the sign",
                    $"{Nature[i]} are shown in the {Elements[(sign - 1) % 4]} way of {Rs[sign - 1]}" });
            }
            return J(res);
        }

        // ---- Pred/getSadesati: {"sadesati_1".."sadesati_3": JSON [texts]}: Saturn's passages through the
        // 12th, 1st and 2nd signs from the natal Moon, searched from the birth (pgSadiSati) ----
        public static string SadeSati(Request r)
        {
            var ps = Astro.Longitudes(r);
            int moon = Astro.Sign(ps.Sid[3]);
            int Rel(DateTime t) => (Astro.Sign(Astro.Compute(t, ps.Zone, ps.Latitude, ps.Longitude, r.Str("ayanmasa")).Sid[8]) - moon + 12) % 12;
            var cycles = new List<DateTime[]>(); // start, over the Moon sign, into the 2nd sign, end
            DateTime[] cur = null;
            for (var t = ps.Local.AddYears(-8); t < ps.Local.AddYears(110); t = t.AddDays(5))
            {
                int rel = Rel(t);
                bool inside = rel == 11 || rel == 0 || rel == 1;
                if (inside && cur == null)
                {
                    var last = cycles.LastOrDefault();
                    if (last != null && (t - last[3]).TotalDays < 1000) { cur = last; cycles.Remove(last); }
                    else cur = new[] { t, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue };
                }
                if (inside && rel == 0 && cur[1] == DateTime.MinValue) cur[1] = t;
                if (inside && rel == 1 && cur[2] == DateTime.MinValue) cur[2] = t;
                if (!inside && cur != null) { cur[3] = t; cycles.Add(cur); cur = null; }
            }
            var res = new Dictionary<string, string>();
            var found = cycles.Where(c => c[3] > ps.Local).ToList();
            for (int i = 0; i < 3; i++)
            {
                if (i >= found.Count) { res["sadesati_" + (i + 1)] = J(new[] { $"No further sade sati of {Name(r.Obj)} within 110 years" }); continue; }
                var c = found[i];
                var moonName = Rs[moon - 1];
                res["sadesati_" + (i + 1)] = J(new[] {
                    $"Saturn enters {Rs[(moon + 10) % 12]}, the 12th sign from the Moon sign {moonName}, on {D(c[0])}" + (c[0] < ps.Local ? " (before birth)" : ""),
                    $"Saturn over the Moon sign {moonName} from {D(c[1])}: the peak of the cycle",
                    $"Saturn in {Rs[moon % 12]}, the 2nd sign from the Moon, from {D(c[2])}",
                    $"The cycle ends on {D(c[3])} when Saturn leaves {Rs[moon % 12]}",
                    Remedy(7, "sade sati") });
            }
            return J(res);
        }

        // ---- Pred/getLalkitabPred: {"allPrediction": JSON {"1".."9": JSON [texts], "upaay1".."upaay9": JSON [texts]},
        // "combinationPrediction": JSON {"p,q": JSON [texts]} for planets sharing a house} (pgLalkitabPred,
        // pgGrahphal2/3, lalkitabCombinationGrahphal) ----
        public static string LalkitabPred(Request r)
        {
            var ps = Astro.Longitudes(r);
            var all = new Dictionary<string, string>();
            for (int p = 1; p <= 9; p++)
            {
                int h = House(ps, p);
                all[p.ToString()] = J(new[] {
                    $"{Pl[p]} in house {h} of the Lal Kitab chart: {Nature[p]} work through {HouseTopics[h]}",
                    PakkaGhar[p] == h ? $"House {h} is the permanent house of {Pl[p]}, which keeps it strong" : $"The permanent house of {Pl[p]} is house {PakkaGhar[p]}" });
                all["upaay" + p] = J(new[] { Remedy(p, "house " + h), $"Keep the matters of house {h} ({HouseTopics[h]}) clean and honest" });
            }
            var comb = Enumerable.Range(1, 9).GroupBy(p => House(ps, p)).Where(g => g.Count() > 1)
                .ToDictionary(g => string.Join(",", g), g => J(new[] { $"{string.Join(", ", g.Select(p => Pl[p]))} together in house {g.Key}: their results join in {HouseTopics[g.Key]}" }));
            return J(new Dictionary<string, string> { ["allPrediction"] = J(all), ["combinationPrediction"] = J(comb) });
        }
        static readonly int[] PakkaGhar = { 0, 1, 4, 3, 7, 2, 7, 10, 12, 6 };

        // ---- Lalkitab/getParibhasha: the teva states, each a JSON string[1,4] {flag, planet, planet, text} (dharmigrah string[1,3])
        // (takravkegrah a JSON {planet: text}, soyahuagrah a JSON int[]) (Lalkitab, pgGrahParibhasha) ----
        public static string Paribhasha(Request r)
        {
            var ps = Astro.Longitudes(r);
            int[] h = Enumerable.Range(0, 10).Select(p => p == 0 ? 1 : House(ps, p)).ToArray();
            var planets = Enumerable.Range(1, 9).ToArray();
            string Row(bool flag, int a, int b, string text) => J(new string[,] { { flag ? "true" : "false", a.ToString(), b.ToString(), flag ? text : "" } });
            int In(int house) => planets.FirstOrDefault(p => h[p] == house);
            int a10 = In(10), a4 = In(4);
            var opposite = planets.SelectMany(p => planets.Where(q => q > p && !(p == 8 && q == 9) && (h[q] - h[p] + 12) % 12 == 6).Select(q => new[] { p, q })).FirstOrDefault();
            var takrav = planets.Where(p => h[p] == 8 && planets.Any(q => h[q] == 1)).ToDictionary(p => p, p => $"{Pl[p]} in house 8 strikes the planets of house 1");
            return J(new Dictionary<string, string>
            {
                ["andheGrah"] = Row(a10 > 0 && a4 > 0, a10, a4, $"{Pl[a10]} in house 10 and {Pl[a4]} in house 4 make the chart blind"),
                ["ratandhgrah"] = Row(h[1] == 4 && h[7] == 7, 1, 7, "Sun in house 4 and Saturn in house 7"),
                ["dharmigrah"] = J(new string[,] { { h[5] == h[7] ? "true" : "false", "5", h[5] == h[7] ? $"Jupiter and Saturn together in house {h[5]}" : "" } }),   // {flag, planet, text}: read so by pgGrahParibhasha and planetposLalkitab
                ["dharmiteva"] = Row(h[7] == 11, 7, 7, "Saturn in house 11"),
                ["muqablekgrah"] = Row(opposite != null, opposite?[0] ?? 0, opposite?[1] ?? 0, opposite == null ? "" : $"{Pl[opposite[0]]} and {Pl[opposite[1]]} face each other"),
                ["takravkegrah"] = J(takrav),
                ["soyahuagrah"] = J(planets.Where(p => !planets.Any(q => h[q] == (h[p] + 5) % 12 + 1)).ToArray()),
                ["nabalingteva"] = Row(planets.All(p => h[p] % 3 != 1), 0, 0, "Houses 1, 4, 7 and 10 are empty"),
            });
        }

        // ---- Common/getGrahPhal: {"1-Grahphal".."11-Grahphal": JSON [texts], "1-Upaay".."11-Upaay": JSON [texts]} (pgGrahPhal) ----
        public static string GrahPhal(Request r)
        {
            var ps = Astro.Longitudes(r);
            var rows = Astro.ChartRows(ps);
            var res = new Dictionary<string, string>();
            for (int p = 1; p <= 11; p++)
            {
                int h = House(ps, p);
                var state = string.Join("", new[] { ("Retrograde", " retrograde"), ("Exalted", " exalted"), ("Deblitated", " debilitated") }
                    .Where(k => rows[p][k.Item1] != "").Select(k => k.Item2));
                res[p + "-Grahphal"] = J(new[] { $"{Pl[p]}{state} in house {h}, in {SignText(SignOf(ps, p))}: {Nature[p]} shape {HouseTopics[h]}" });
                res[p + "-Upaay"] = J(new[] { Remedy(p, "house " + h) });
            }
            return J(res);
        }

        // ---- manglik: Mars in house 1, 2, 4, 7, 8 or 12 counted from the Lagna (or the Moon) ----
        static readonly int[] ManglikHouses = { 1, 2, 4, 7, 8, 12 };

        public static (bool yes, Dictionary<string, string> row, string parihar) Manglik(Astro.Positions ps, bool fromLagna)
        {
            int mars = SignOf(ps, 3), from = fromLagna ? Astro.Sign(ps.Sid[1]) : SignOf(ps, 2), h = (mars - from + 12) % 12 + 1;
            bool yes = ManglikHouses.Contains(h);
            var chart = fromLagna ? "Lagna Chart" : "Moon Chart";
            var row = new Dictionary<string, string>
            {
                ["chart"] = chart,
                ["Position"] = $"Mars in house {h} ({Rs[mars - 1]}) from the {(fromLagna ? "Lagna" : "Moon")}",
                ["Result"] = yes ? "Manglik Dosh is present" : "No Manglik Dosh",
            };
            if (yes && fromLagna) row["Prediction"] = J(new[] { $"Mars in house {h} presses on {HouseTopics[h]}", $"Mars brings {Nature[3]} into married life" });
            if (!yes) return (false, row, "");
            var rules = new List<string>();
            if (mars == 1 || mars == 8) rules.Add($"Mars is in its own sign {Rs[mars - 1]}");
            if (mars == 10) rules.Add("Mars is exalted in Capricorn");
            if (mars == 5 || mars == 11) rules.Add($"Mars in {Rs[mars - 1]} loses the dosh");
            if (new[] { 1, 5, 7, 9 }.Contains((mars - SignOf(ps, 5) + 12) % 12 + 1)) rules.Add("Jupiter joins or aspects Mars");
            if (h == 2 && (mars == 3 || mars == 6)) rules.Add("Mars in house 2 in a sign of Mercury");
            if (rules.Count == 0) rules.Add("None of the usual cancellations applies");
            return (true, row, $"Manglik Dosh from Mars in house {h} ({Rs[mars - 1]}) in the {chart}:{string.Join("\n", rules)}\n");
        }

        /// <summary>match/getMatchpp: [lagna chart rows, moon chart rows, planet rows, [lagna manglik, {parihar}], [moon manglik]].</summary>
        public static List<List<Dictionary<string, string>>> ManglikLists(Astro.Positions ps)
        {
            var rows = Astro.ChartRows(ps);
            var lagna = Manglik(ps, true);
            return new List<List<Dictionary<string, string>>>
            {
                rows, rows, rows,
                new List<Dictionary<string, string>> { lagna.row, new Dictionary<string, string> { ["parihar"] = lagna.parihar } },
                new List<Dictionary<string, string>> { Manglik(ps, false).row },
            };
        }

        /// <summary>One person of a clsBirthdataMM (fields M... or F...) as a birthdata object.</summary>
        static JObject Person(JObject mm, string prefix) => new JObject(mm.Properties()
            .Where(p => p.Name.StartsWith(prefix, StringComparison.Ordinal) && p.Name.Length > 1)
            .Select(p => new JProperty(p.Name.Substring(1), p.Value)));

        // ---- match/getMatchpg (clsBirthdataMM): the boy's five lists, the girl's five and the conclusion
        // [{"Lagna Chart", "Moon Chart"}] (Matchmakingres1, ManglikRes) ----
        public static string MatchPg(Request r)
        {
            JObject m = Person(r.Obj, "M"), f = Person(r.Obj, "F");
            Astro.Positions pm = Astro.Longitudes(m), pf = Astro.Longitudes(f);
            var lists = ManglikLists(pm).Concat(ManglikLists(pf)).ToList();
            string Conclude(bool lagna)
            {
                bool a = Manglik(pm, lagna).yes, b = Manglik(pf, lagna).yes;
                return $"{(lagna ? "Lagna" : "Moon")} chart: {Name(m)} {(a ? "is" : "is not")} manglik, {Name(f)} {(b ? "is" : "is not")} manglik, " +
                       (a == b ? "so the dosh is balanced" : "so the dosh is not balanced");
            }
            lists.Add(new List<Dictionary<string, string>> { new Dictionary<string, string> { ["Lagna Chart"] = Conclude(true), ["Moon Chart"] = Conclude(false) } });
            return J(lists);
        }

        // ---- kootas from the Moon's sign (1..12) and nakshatra (1..27) of boy and girl ----
        static readonly int[,] Friends = { { 1, 1, 1, 0, 1, -1, -1 }, { 1, 1, 0, 1, 0, 0, 0 }, { 1, 1, 1, -1, 1, 0, 0 }, { 1, -1, 0, 1, 0, 1, 0 },
                                           { 1, 1, 1, -1, 1, -1, 0 }, { -1, -1, 0, 1, 0, 1, 1 }, { -1, -1, -1, 1, 0, 1, 1 } };
        static int Gana(int nak) => new[] { 1, 5, 7, 8, 13, 15, 17, 22, 27 }.Contains(nak) ? 0 : new[] { 2, 4, 6, 11, 12, 20, 21, 25, 26 }.Contains(nak) ? 1 : 2;
        static int Nadi(int nak) { int i = nak - 1, pos = i % 3; return i / 3 % 2 == 0 ? pos : 2 - pos; }

        public static string Kootas(int r1, int n1, int r2, int n2)
        {
            int[] varnaOf = { 3, 2, 1, 4 }; // fire, earth, air, water
            double varna = varnaOf[(r1 - 1) % 4] >= varnaOf[(r2 - 1) % 4] ? 1 : 0;
            bool GoodTara(int from, int to) => !new[] { 3, 5, 7 }.Contains(((to - from + 27) % 27) % 9 + 1);
            double tara = (GoodTara(n2, n1) ? 1.5 : 0) + (GoodTara(n1, n2) ? 1.5 : 0);
            int g1 = Gana(n1), g2 = Gana(n2);
            double gana = g1 == g2 ? 6 : g1 + g2 == 1 ? 5 : g1 + g2 == 2 ? 1 : 0;
            int l1 = Astro.SignLords[r1 - 1], l2 = Astro.SignLords[r2 - 1], rel = Friends[l1 - 1, l2 - 1] + Friends[l2 - 1, l1 - 1];
            double maitri = l1 == l2 ? 5 : rel == 2 ? 5 : rel == 1 ? 4 : rel == 0 ? (Friends[l1 - 1, l2 - 1] == 0 ? 3 : 1) : rel == -1 ? 0.5 : 0;
            int dist = (r2 - r1 + 12) % 12 + 1;
            double bhakoot = new[] { 2, 12, 5, 9, 6, 8 }.Contains(dist) ? 0 : 7;
            double nadi = Nadi(n1) == Nadi(n2) ? 0 : 8;
            double total = varna + tara + gana + maitri + bhakoot + nadi;
            return $"Boy: Moon in {Rs[r1 - 1]}, {Charts.Naks[n1 - 1]}; girl: Moon in {Rs[r2 - 1]}, {Charts.Naks[n2 - 1]}\n" +
                   $"Varna {varna}/1, Tara {tara}/3, Gana {gana}/6, Graha Maitri {maitri}/5, Bhakoot {bhakoot}/7, Nadi {nadi}/8\n" +
                   $"Total {total} of 30 gunas: " + (total >= 21 ? "a very good match" : total >= 15 ? "an acceptable match" : "not recommended");
        }

        // ---- match/getCompatible (clsBirthdataMM): {"result": text} (matchCompatible) ----
        public static string Compatible(Request r)
        {
            JObject m = Person(r.Obj, "M"), f = Person(r.Obj, "F");
            double mm = Astro.Longitudes(m).Sid[3], fm = Astro.Longitudes(f).Sid[3];
            return J(new Dictionary<string, string> { ["result"] = $"{Name(m)} and {Name(f)}\n" + Kootas(Astro.Sign(mm), Astro.Nakshatra(mm), Astro.Sign(fm), Astro.Nakshatra(fm)) });
        }

        // ---- match/getMatchbyName?rashino1=&rashino2=&nakno1=&nakno2= (1-based): {"Compatibility": text} (pgMatchbyNak) ----
        public static string MatchByName(Request r)
        {
            int Q(string k, int max) => Math.Max(1, Math.Min(max, Int(r.Str(k), 1)));
            return J(new Dictionary<string, string> { ["Compatibility"] = Kootas(Q("rashino1", 12), Q("nakno1", 27), Q("rashino2", 12), Q("nakno2", 27)) });
        }

        // ---- muhurta: the month of the posted date at the posted place ----
        /// <summary>Hourly Sun and Moon (unwrapped sidereal degrees) from two days before the month to three after.</summary>
        class Month
        {
            public Astro.Positions Place;
            public DateTime First, T0;
            public double[] Sun, Moon;
            public Month(Request r)
            {
                Place = Astro.Longitudes(r);
                First = new DateTime(Place.Local.Year, Place.Local.Month, 1);
                T0 = First.AddDays(-2);
                int n = (DateTime.DaysInMonth(First.Year, First.Month) + 5) * 24;
                Sun = new double[n]; Moon = new double[n];
                for (int i = 0; i < n; i++)
                {
                    var p = Astro.Compute(T0.AddHours(i), Place.Zone, Place.Latitude, Place.Longitude, r.Str("ayanmasa"));
                    Sun[i] = Unwrap(p.Sid[2], i > 0 ? Sun[i - 1] : p.Sid[2]);
                    Moon[i] = Unwrap(p.Sid[3], i > 0 ? Moon[i - 1] : p.Sid[3]);
                }
            }
            static double Unwrap(double v, double prev) { while (v < prev - 180) v += 360; return v; }
            public IEnumerable<DateTime> Days => Enumerable.Range(0, DateTime.DaysInMonth(First.Year, First.Month)).Select(d => First.AddDays(d));
            public DateTime Sunrise(DateTime day) => Charts.SunRiseSet(day, Place).rise;

            /// <summary>The division (width degrees) of series v at local time t, with its start and end times.</summary>
            public (int part, DateTime start, DateTime end) Span(double[] v, DateTime t, double width)
            {
                var hours = Math.Max(0, Math.Min(v.Length - 1.001, (t - T0).TotalHours));
                int i = (int)hours, count = (int)Math.Round(360 / width);
                double part = Math.Floor((v[i] + (hours - i) * (v[i + 1] - v[i])) / width), lo = part * width, hi = lo + width;
                int a = i, b = i + 1;
                while (a > 0 && v[a] >= lo) a--;
                while (b < v.Length - 1 && v[b] < hi) b++;
                DateTime At(int k, double target) => T0.AddHours(k + (v[k + 1] == v[k] ? 0 : Math.Max(0, Math.Min(1, (target - v[k]) / (v[k + 1] - v[k])))));
                return ((((int)part % count) + count) % count, At(a, lo), At(b - 1, hi));
            }
            public double[] Elongation => Moon.Select((m, i) => m - Sun[i] + (Moon[0] - Sun[0] < 0 ? 360 : 0)).ToArray();
        }

        public static readonly (int day, int nak)[] AmritYog = { (0, 13), (1, 5), (2, 1), (3, 17), (4, 8), (5, 27), (6, 4) };
        public static readonly (int day, int nak)[] VishYog = { (0, 2), (1, 14), (2, 21), (3, 23), (4, 24), (5, 4), (6, 27) };
        public static readonly (int day, int nak)[] SarvarthYog = new[] {
            (0, new[] { 1, 8, 12, 13, 19, 21, 26 }), (1, new[] { 4, 5, 8, 17, 22 }), (2, new[] { 1, 3, 9, 26 }), (3, new[] { 3, 4, 5, 13, 17 }),
            (4, new[] { 1, 7, 8, 17, 27 }), (5, new[] { 1, 7, 17, 22, 27 }), (6, new[] { 4, 15, 22 }) }
            .SelectMany(x => x.Item2.Select(n => (x.Item1, n))).ToArray();

        /// <summary>[{"Start", "End"}] for each weekday (sunrise to sunrise) of the month whose nakshatras meet the table.</summary>
        public static List<Dictionary<string, DateTime>> Yogs(Request r, (int day, int nak)[] table) => Yogs(new Month(r), table);
        static List<Dictionary<string, DateTime>> Yogs(Month mo, (int day, int nak)[] table)
        {
            var res = new List<Dictionary<string, DateTime>>();
            foreach (var day in mo.Days)
            {
                DateTime rise = mo.Sunrise(day), next = mo.Sunrise(day.AddDays(1));
                for (var t = rise; t < next;)
                {
                    var (part, start, end) = mo.Span(mo.Moon, t, 40.0 / 3);
                    if (table.Contains(((int)day.DayOfWeek, part + 1)))
                        res.Add(new Dictionary<string, DateTime> { ["Start"] = Trim(start < rise ? rise : start), ["End"] = Trim(end > next ? next : end) });
                    if (end <= t) break;
                    t = end.AddMinutes(1);
                }
            }
            return res;
        }
        static DateTime Trim(DateTime t) => new DateTime(t.Year, t.Month, t.Day, t.Hour, t.Minute, t.Second);

        // ---- Muhurta/hinduparv: {"dd-MMM-yyyy dddd": {festival: {"Start", "End"}}} for the month, from the
        // tithi at sunrise and the Sun's sign changes (PageHinduParv) ----
        static readonly Dictionary<int, string> TithiParv = new Dictionary<int, string>
        {
            [4] = "Vinayaka Chaturthi", [11] = "Ekadashi (Shukla)", [13] = "Pradosh Vrat", [15] = "Purnima", [19] = "Sankashti Chaturthi",
            [23] = "Kalashtami", [26] = "Ekadashi (Krishna)", [28] = "Pradosh Vrat", [29] = "Masik Shivaratri", [30] = "Amavasya",
        };
        public static string HinduParv(Request r)
        {
            var mo = new Month(r);
            var el = mo.Elongation;
            var res = new Dictionary<string, Dictionary<string, Dictionary<string, DateTime>>>();
            foreach (var day in mo.Days)
            {
                var head = day.ToString("dd-MMM-yyyy dddd", CultureInfo.InvariantCulture);
                var rise = mo.Sunrise(day);
                var (tithi, start, end) = mo.Span(el, rise, 12);
                if (TithiParv.TryGetValue(tithi + 1, out var parv))
                    Add(res, head, parv, start, end);
                var (sign, enter, _) = mo.Span(mo.Sun, day.AddHours(23.99), 30);
                if (enter >= day && enter < day.AddDays(1))
                    Add(res, head, Rs[sign] + " Sankranti", enter, enter.AddHours(16));
            }
            return J(res);
        }
        static void Add(Dictionary<string, Dictionary<string, Dictionary<string, DateTime>>> res, string head, string name, DateTime start, DateTime end)
        {
            if (!res.TryGetValue(head, out var day)) res[head] = day = new Dictionary<string, Dictionary<string, DateTime>>();
            day[name] = new Dictionary<string, DateTime> { ["Start"] = Trim(start), ["End"] = Trim(end) };
        }

        // ---- numerology ----
        static readonly int[] NumberPlanet = { 0, 1, 2, 5, 8, 4, 6, 9, 7, 3 }; // 1 Sun, 2 Moon, 3 Jupiter, 4 Rahu, 5 Mercury, 6 Venus, 7 Ketu, 8 Saturn, 9 Mars
        static readonly string[] Good = { "", "leadership and independence", "gentleness and imagination", "ambition and discipline", "method and originality",
            "quick wit and adaptability", "charm and a love of harmony", "insight and independent thought", "perseverance and a sense of duty", "courage and energy" };
        static readonly string[] Bad = { "", "obstinacy", "indecision and moods", "a dictatorial streak", "contrariness", "restlessness",
            "stubborn attachments", "changeability", "melancholy and isolation", "impulsiveness and quarrels" };
        static readonly string[] Work = { "", "administration and an own business", "the arts, care and public dealing", "teaching, law and management",
            "engineering, research and technology", "trade, travel and communication", "design, hospitality and entertainment",
            "science, philosophy and the sea", "industry, mining and property", "the army, police, surgery and sports" };
        static readonly string[] Body = { "", "the heart and circulation", "digestion and the stomach", "the nerves and the skin", "anaemia and obscure ailments",
            "nervous strain from overwork", "the throat, nose and lungs", "the skin and circulation", "the liver, bowels and joints", "fevers, cuts and inflammations" };
        public static int Digit(long n) { n = Math.Abs(n); while (n > 9) n = n.ToString().Sum(c => c - '0'); return (int)n; }
        static int DigitsOf(string s) => Digit((s ?? "").Where(char.IsDigit).Sum(c => c - '0'));

        // ---- numero/getNumPrediction?birthno=&lifepathno=&nameno= (bdshort): {"Prediction": JSON [clsnumprediction]}
        // whose ids the numerology tabs filter (summary, character<day>, health, ...) ----
        public static string NumPrediction(Request r)
        {
            var o = r.Obj;
            string S(string k) => o.Properties().FirstOrDefaultIgnoreCase(k) ?? "";
            int day = Int(S("Date"), 1), birth = Int(r.Str("birthno"), Digit(day)), life = Int(r.Str("lifepathno"), DigitsOf(S("Date") + S("Month") + S("Year")));
            int name = Int(r.Str("nameno"), 0), year = Int(S("Year"), DateTime.Now.Year);
            birth = Math.Max(1, Digit(birth)); life = Math.Max(1, Digit(life));
            int pb = NumberPlanet[birth];
            var who = Name(o);
            var years = Enumerable.Range(DateTime.Now.Year, 40).Where(y => Digit(y) == birth || Digit(y) == life).Take(6);
            var items = new List<(string id, string heading, int number, string text)>
            {
                ("summary", "Summary", birth, $"{who}: birth number {birth} (ruled by {Pl[pb]}), life path number {life}, name number {name}"),
                ("summary", "Summary", life, $"Life path {life} leads toward {Work[life]}"),
                ("character" + day, "Character", birth, $"Born on day {day}, {who} shows {Good[birth]}, as number {birth} gives"),
                ("health", "Health", birth, $"Number {birth} asks {who} to watch {Body[birth]}"),
                ("vocation", "Vocation", life, $"Suited work for life path {life}: {Work[life]}"),
                ("finance", "Finance", name > 0 ? name : birth, $"Name number {name} and birth number {birth}: money comes through {Work[birth]}"),
                ("marriageandfriends", "Marriage & Friends", birth, $"{who} bonds best with people of numbers {string.Join(", ", Enumerable.Range(1, 9).Where(n => n % 3 == birth % 3))}, through {Good[birth]}"),
                ("husband", "Married Life", birth, $"As a husband, number {birth} brings {Good[birth]} and must temper {Bad[birth]}"),
                ("wife", "Married Life", birth, $"As a wife, number {birth} brings {Good[birth]} and must temper {Bad[birth]}"),
                ("qg", "Good Qualities", birth, $"{who}: {Good[birth]}; life path {life} adds {Good[life]}"),
                ("qd", "Drawbacks", birth, $"{who}: {Bad[birth]}; life path {life} adds {Bad[life]}"),
                ("fortunatedays", "Fortunate Days", birth, $"{Days[pb]}, the day of {Pl[pb]}, and dates {birth}, {birth + 9}" + (birth + 18 <= 31 ? $" and {birth + 18}" : "")),
                ("luckycolors", "Lucky Colours", birth, $"{Colours[pb]} for number {birth}"),
                ("importantyears", "Important Years", life, $"Important years of {who} (born {year}): {string.Join(", ", years)}"),
                ("luckyjewelsandstones", "Lucky Jewellery", birth, $"{Gems[pb]} for number {birth}, the stone of {Pl[pb]}"),
            };
            var list = items.Select((x, i) => new
            {
                birthfactid = i + 1, alphabet = who.Substring(0, 1).ToUpperInvariant(), category = x.heading, heading = x.heading,
                id = x.id, number = x.number.ToString(), ordid = i + 1, prediction = x.text, @short = x.text.Split(':')[0],
            });
            return J(new Dictionary<string, string> { ["Prediction"] = J(list) });
        }

        static readonly string[] DayTexts = { "", "begin new things and lead", "cooperate and listen", "express yourself and meet people", "work steadily and put things in order",
            "travel, trade and try the new", "care for home and family", "reflect, study and rest", "settle money and duties", "finish what is pending" };

        // ---- numero/getDailypred?tdate=&tmonth=&tyear= (bdshort): {"DailyPrediction": JSON [today, month, year, tomorrow]}
        // from the personal day, month and year numbers (pgDailyPred, pgMonthlyPred, pgYearlyPred) ----
        public static string DailyPred(Request r)
        {
            var o = r.Obj;
            string S(string k) => o.Properties().FirstOrDefaultIgnoreCase(k) ?? "";
            var now = DateTime.Now;
            var t = new DateTime(Int(r.Str("tyear"), now.Year), Math.Max(1, Math.Min(12, Int(r.Str("tmonth"), now.Month))), 1);
            t = t.AddDays(Math.Max(1, Math.Min(DateTime.DaysInMonth(t.Year, t.Month), Int(r.Str("tdate"), now.Day))) - 1);
            int born = Int(S("Date"), 1) + Int(S("Month"), 1);
            int Year(DateTime d) => Math.Max(1, Digit(born + DigitsOf(d.Year.ToString())));
            int Mon(DateTime d) => Math.Max(1, Digit(Year(d) + d.Month));
            int Day(DateTime d) => Math.Max(1, Digit(Mon(d) + d.Day));
            var who = Name(o);
            string DayText(DateTime d) => $"Personal day number {Day(d)} for {who} on {D(d)}. A day to {DayTexts[Day(d)]}. Lucky colour {Colours[NumberPlanet[Day(d)]]}";
            return J(new Dictionary<string, string>
            {
                ["DailyPrediction"] = J(new[] {
                    DayText(t),
                    $"Personal month number {Mon(t)} for {who} in {t.ToString("MMMM yyyy", CultureInfo.InvariantCulture)}. A month to {DayTexts[Mon(t)]}",
                    $"Personal year number {Year(t)} for {who} in {t.Year}. A year to {DayTexts[Year(t)]}",
                    DayText(t.AddDays(1)) })
            });
        }

        // ---- numero/getNakphal (birthdata): [physical features, character, education, family, health] of the Moon's nakshatra (pgNakPhal) ----
        public static string NakPhal(Request r)
        {
            var ps = Astro.Longitudes(r);
            int nak = Astro.Nakshatra(ps.Sid[3]), lord = Astro.NakshatraLord(ps.Sid[3]), pad = Astro.Pad(ps.Sid[3]), sign = Astro.Sign(ps.Sid[3]);
            var n = $"{Charts.Naks[nak - 1]} (pada {pad}, lord {Pl[lord]})";
            var gana = new[] { "Deva", "Manushya", "Rakshasa" }[Gana(nak)];
            return J(new[] {
                $"Born in {n} with the Moon in {Rs[sign - 1]}: {Element(sign)} build and bearing marked by {Pl[lord]}",
                $"{gana} gana: {Nature[lord]} shape the character and the events of life",
                $"Education and profession thrive in {Work[Math.Max(1, Digit(nak))]}",
                $"Family life follows {HouseTopics[(nak - 1) % 12 + 1]}; the {Nadi(nak) switch { 0 => "Aadi", 1 => "Madhya", _ => "Antya" }} nadi",
                $"Health: watch {Body[Math.Max(1, Digit(nak))]}" });
        }

        // ---- names: the app's own nakshatra-pada syllables; a small list of names with meanings ----
        static readonly string[] Syllables = ("Chu Che Cho Laa Lee Loo Le Lo Aa Ee Oo Jha O Vaa Vee Voo Ve Vo Kaa Kee Koo Gha Dhra Chha Ke Ko Ha Hee Hoo He Ho Da " +
            "Dee Doo De Do Maa Mee Moo Me Mo Taa Tee Too Te To Paa Pee Poo Sha Nha Tha Pe Po Ra Ree Roo Re Ro Taa Tee Tu Te To Naa Nee Noo Ne " +
            "No Yaa Yee Yu Ye Yo Bhaa Bhee Bhoo Dhaa Phaa Dhaa Bhe Bho Jaa Jee Khee Khoo Khe Kho Gaa Gee Goo Ge Go Saa See Soo Se So Daa Dee " +
            "Doo Tha Jha Na De Dau Chaa Chee").Split(' ');
        static readonly (string name, bool girl, string meaning)[] NameList =
        {
            ("Aarav", false, "peaceful"), ("Aditi", true, "boundless"), ("Arjun", false, "bright"), ("Ananya", true, "unique"), ("Bhavya", true, "grand"),
            ("Bharat", false, "cherished"), ("Chetan", false, "conscious"), ("Chhavi", true, "radiance"), ("Charu", true, "beautiful"), ("Chirag", false, "lamp"),
            ("Daksh", false, "able"), ("Divya", true, "divine"), ("Devansh", false, "part of God"), ("Deepa", true, "light"), ("Dhruv", false, "steadfast"),
            ("Dhara", true, "earth"), ("Eesha", true, "goddess"), ("Gaurav", false, "pride"), ("Gauri", true, "fair"), ("Gopal", false, "protector of cows"),
            ("Geeta", true, "song"), ("Harsh", false, "joy"), ("Heena", true, "henna"), ("Hemant", false, "early winter"), ("Ishaan", false, "the sun"),
            ("Jai", false, "victory"), ("Janvi", true, "river Ganga"), ("Jeevan", false, "life"), ("Kabir", false, "great"), ("Kavya", true, "poetry"),
            ("Kiran", true, "ray of light"), ("Kunal", false, "lotus"), ("Khushi", true, "happiness"), ("Lakshay", false, "aim"), ("Lata", true, "creeper"),
            ("Lokesh", false, "lord of the world"), ("Madhav", false, "Krishna"), ("Meera", true, "devotee"), ("Mohan", false, "charming"), ("Naina", true, "eyes"),
            ("Nakul", false, "mongoose"), ("Neha", true, "love"), ("Om", false, "the sacred sound"), ("Pooja", true, "worship"), ("Pranav", false, "Om"),
            ("Priya", true, "beloved"), ("Rahul", false, "efficient"), ("Riya", true, "singer"), ("Rohan", false, "ascending"), ("Ritu", true, "season"),
            ("Sahil", false, "shore"), ("Sanya", true, "born on Saturday"), ("Shreya", true, "auspicious"), ("Siddharth", false, "one who attains"),
            ("Tanvi", true, "delicate"), ("Tarun", false, "young"), ("Tejas", false, "brilliance"), ("Uday", false, "rising"), ("Usha", true, "dawn"),
            ("Varun", false, "lord of water"), ("Vidya", true, "knowledge"), ("Vivek", false, "wisdom"), ("Yash", false, "fame"), ("Yamini", true, "night"),
        };
        static bool Girl(string gender) => (gender ?? "").Trim().StartsWith("F", StringComparison.OrdinalIgnoreCase) || (gender ?? "").Trim() == "1";
        static int NameNumber(string name) => Digit(name.ToUpperInvariant().Where(c => c >= 'A' && c <= 'Z').Sum(c => (c - 'A') % 9 + 1));
        static List<Dictionary<string, string>> NamesFor(Func<string, bool> match, bool girl, string why) => NameList
            .Where(n => n.girl == girl && match(n.name))
            .Select(n => new Dictionary<string, string> { ["Name"] = n.name, ["Meaning"] = $"{n.meaning} (name number {NameNumber(n.name)}; {why})" }).ToList();

        // ---- Common/getNames (birthdata): [syllable, JSON [{Name, Meaning}]] for the Moon's nakshatra pada (pgNamkaranSuggest) ----
        public static string Names(Request r)
        {
            var ps = Astro.Longitudes(r);
            int nak = Astro.Nakshatra(ps.Sid[3]), pad = Astro.Pad(ps.Sid[3]);
            var syl = Syllables[(nak - 1) * 4 + pad - 1];
            bool girl = Girl(r.Str("gender"));
            var why = $"{Charts.Naks[nak - 1]} pada {pad}";
            var names = NamesFor(n => n.StartsWith(syl.Substring(0, Math.Min(2, syl.Length)), StringComparison.OrdinalIgnoreCase), girl, why);
            if (names.Count == 0) names = NamesFor(n => char.ToUpperInvariant(n[0]) == char.ToUpperInvariant(syl[0]), girl, why);
            return J(new[] { syl, J(names) });
        }

        // ---- Common/getSuggestedNames?name=&gender=: [{Name, Meaning}] beginning like the typed name (pgNameCheck) ----
        public static string SuggestedNames(Request r)
        {
            var typed = (r.Str("name") ?? "").Trim();
            bool girl = Girl(r.Str("gender"));
            var why = $"like \"{typed}\"";
            var names = NamesFor(n => typed != "" && n.StartsWith(typed, StringComparison.OrdinalIgnoreCase), girl, why);
            if (names.Count == 0 && typed != "") names = NamesFor(n => char.ToUpperInvariant(n[0]) == char.ToUpperInvariant(typed[0]), girl, why);
            return J(names);
        }

        // ---- remedies: categories [{catid: name}, {topic: remedy of the first category}] and topics {topic: remedy} (RemediesCategory) ----
        static readonly string[] RemedyAreas = { "Health", "Career", "Marriage", "Finance", "Education", "Family" };
        public static Dictionary<string, string> RemedyCategories => RemedyAreas.Select((a, i) => (a, i)).ToDictionary(x => (x.i + 1).ToString(), x => x.a);
        public static Dictionary<string, string> RemedyTopics(string catid)
        {
            var area = RemedyAreas[Math.Max(1, Math.Min(RemedyAreas.Length, Int(catid, 1))) - 1];
            return Enumerable.Range(1, 9).ToDictionary(p => $"{Pl[p]} for {area}", p => Remedy(p, area.ToLowerInvariant()) + $". {Pl[p]} rules {Nature[p]}.");
        }

        // ---- message/send (clssendMessage): kept with the sender, answered "true" (SendMessage) ----
        public static string SendMessage(Request r)
        {
            var msg = r.Obj;
            if (string.IsNullOrWhiteSpace(r.Str("msg")) || string.IsNullOrWhiteSpace(r.Str("uid"))) return "false";
            Store.Update(d => { var list = d["messages"] as JArray ?? new JArray(); d["messages"] = list; list.Add(msg); return 0; });
            Program.Log.WriteLine($"[ApiServer] message from {r.Str("name")} <{r.Str("email")}>: {r.Str("msg")}");
            return "true";
        }
    }
}
