/*
 * Computes house and rashi relationships for planets from a chart table passed in as a list of
 * rows, each a dictionary keyed by "House", "Rashi", "Planets" or "Planet" and "SignLord", with
 * planets stored as comma-separated numeric ids. getDrishtiHouse counts fixed house offsets from a
 * planet's house, and getDrishtiRashi and findDrishtiToPlanet turn those houses into the rows'
 * Rashi values or the planets placed there. getDrishtionPl runs getDrishtiHouse for every planet
 * outside a given planet's house to find which ones reach that house. The getSignificationPL
 * overloads map each planet id to fixed rashi numbers and convert them to houses counted from the
 * first row's rashi, with ids 8 and 9 copying the result for their row's SignLord. House
 * arithmetic wraps by adding or subtracting 12 once, an optional rotate value shifts the starting
 * house, and the class keeps no fields of its own.
 */
using birthData.AstroClasses;
using System;
using System.Collections.Generic;
using System.Linq;

namespace birthData.Gen_Classes
{
    class clsSignificators
    {
        /// <summary>
        /// Matches on the first three letters only, upper-cased on both sides, so any name sharing
        /// its first three letters with an entry of clsAstroCalc.planetShortEng finds that entry's
        /// index; -1 means no match, and a name shorter than three characters makes Substring
        /// throw.
        /// </summary>
        public int getindexofPlanet(string plname) //getting index of planet using planet name or abbriviation
        {
            int plindex = -1;
            plname = plname.ToUpper().Substring(0, 3);

            plindex = clsAstroCalc.planetShortEng.ToList().Select(x => x.ToUpper()).ToArray().ToList().IndexOf(plname);


            return plindex;
        }


        

        /// <summary>
        /// return house number for which planet drishti is done
        /// </summary>
        /// <param name="plname"></param>
        /// <param name="lst"></param>
        /// <returns></returns>
        public static int[] getDrishtiHouse(string plname, List<Dictionary<string, string>> lst,int rotate=0)
        {
            // Finds the first row whose comma-separated Planets list holds plname and shifts its
            // House back by rotate; a planet in no row leaves FirstOrDefault null and the indexer
            // throws. Example: House 2 with rotate 5 gives -3, raised to 9 below.
            int ascNo = Convert.ToInt16(lst.FirstOrDefault(X => (X["Planets"] != null) && X["Planets"].Split(',').Contains(plname))["House"].ToString()) - rotate;

            if (ascNo < 0)
            {
                ascNo += 12;
            }


            int[] relatedtohouse = new int[3];

            // Slot 0 is always the 7th house counted from the planet's house, the planet's own
            // house counting as 1.
            relatedtohouse[0] = findhousebyadding(ascNo,7,rotate);
            // plname must parse as a number; only ids 3, 5, 7, 8 and 9 get two more houses, and
            // every other id keeps slots 1 and 2 at 0.
            switch (Convert.ToInt16(plname))
            {
                case 3: //Mar
                    relatedtohouse[1] = findhousebyadding(ascNo, 4, rotate);
                    relatedtohouse[2] = findhousebyadding(ascNo, 8, rotate);
                    break;
                case 5: //jupiter
                case 8:
                case 9:
                    relatedtohouse[1] = findhousebyadding(ascNo, 5, rotate);
                    relatedtohouse[2] = findhousebyadding(ascNo, 9, rotate);
                    break;
                case 7: //saturn
                    relatedtohouse[1] = findhousebyadding(ascNo, 3, rotate);
                    relatedtohouse[2] = findhousebyadding(ascNo, 10, rotate);
                    break;
                default://optional if no planets is found
                    break;
            }

            // Slot 1 is only 0 for ids without extra houses, so those return a one-element array
            // and callers must not assume length 3.
            if (relatedtohouse[1] == 0)
            {
                Array.Resize(ref relatedtohouse, 1);
            }

            return relatedtohouse;
        }
        /// <summary>
        /// to find house noumber by adding
        /// </summary>
        /// <param name="currentHouse">basic house numfrom which we are adding</param>
        /// <param name="noToAdd">no to be added</param>
        /// <returns></returns>
        static int findhousebyadding(int currentHouse, int noToAdd,int rotate=0)
        {
            // Counts inclusively from currentHouse and wraps once: house 10 plus 7 gives 16, then
            // 4.
            currentHouse += noToAdd-1;

            if (currentHouse > 12)
            {
                currentHouse -= 12;
            }

            return currentHouse;
        }

        /// <summary>
        /// Looks up each nonzero house by exact string match on House and returns that row's Rashi
        /// as a number in the same slot; the input may hold at most three entries, and a house with
        /// no row throws.
        /// </summary>
        public static int[] getDrishtiRashi(List<Dictionary<string, string>> lst,int[] arrdrishtiHouse)
        {
            int[] rashidrishti = new int[3];
            for (int i = 0; i < arrdrishtiHouse.Count(); i++)
            {
                if (arrdrishtiHouse[i] != 0)
                {
                    var currentrow = lst.FirstOrDefault(X => X["House"] == arrdrishtiHouse[i].ToString());
                    rashidrishti[i] = Convert.ToInt16(currentrow["Rashi"]);
                }
            }

            // Same trimming rule as getDrishtiHouse, so a one-house input gives a one-element
            // result.
            if (rashidrishti[1] == 0)
            {
                Array.Resize(ref rashidrishti, 1);
            }

            return rashidrishti;
        }

        /// <summary>
        /// to find planet name on which any planet is having drishti
        /// </summary>
        /// <param name="arrdrishtiHouse"></param>
        /// <param name="lst"></param>
        /// <param name="rotate"></param>
        /// <returns></returns>
        public static string[] findDrishtiToPlanet(int[] arrdrishtiHouse, List<Dictionary<string, string>> lst,int rotate)
        {
            // Starts empty and grows by one per planet id found, so length 0 means the given
            // houses hold no planets; ids keep the house order of arrdrishtiHouse and the order
            // within each Planets list.
            string[] plarr = new string[] { };
            int j = 0;
            for (int i = 0; i < arrdrishtiHouse.Count(); i++)
            {
                if (arrdrishtiHouse[i] != 0)
                {
                    var currenthouse = lst.FirstOrDefault(X => X["House"] == arrdrishtiHouse[i].ToString());
                    // A null Planets value is treated as an empty house.
                    var getall = currenthouse["Planets"] != null ? currenthouse["Planets"] : "";

                    //check if empty then do nothing
                    if (!string.IsNullOrEmpty(getall))
                    {
                        foreach (string x_str in getall.Split(','))
                        {
                            Array.Resize(ref plarr, j + 1);
                            plarr[j] = x_str;
                            j++;
                        }
                    }

                }
            }



            return plarr;
        }






        /// <summary>
        /// return UPON Id wchi is having drishti on the house occupied by plname in which pl name planet is sitting
        /// </summary>
        /// <param name="planetname"></param>
        /// <param name="lst"></param>
        /// <returns></returns>
        public static int[] getDrishtionPl(string planetname, List<Dictionary<string, string>> lst, int rotate = 0)
        {

            // Slot 0 exists before anything is found, so the first match overwrites it and a
            // planet reached by no other planet gets back a single 0.
            int[] planetsdrishti = new int[1];
            int x = 0;


            Dictionary<string, string> currentPL = lst.FirstOrDefault(X => (X["Planets"] != null) && X["Planets"].Split(',').Contains(planetname));
            // The target house is shifted by the same rotate that getDrishtiHouse applies to each
            // other planet below, so both sides are compared in the same numbering; here 0 is also
            // raised to 12.
            int plhouse= Convert.ToInt16(currentPL["House"].ToString()) - rotate;
            if (plhouse <= 0)
            {
                plhouse += 12;
            }
            foreach(Dictionary<string,string> row in lst)
            {
                // Rows are compared by their unshifted House text, so every planet sharing the
                // target's house is skipped.
                if (row["House"].ToString() != currentPL["House"].ToString()) //not comparing the above mentior planet house as a planet cannot have its own drishti
                {


                    string getall = row["Planets"] != null ? row["Planets"] : "";

                    //check if empty then do nothing
                    if (!string.IsNullOrEmpty(getall))
                    {
                        foreach (string plname in getall.Split(','))
                        {
                            int pl = Convert.ToInt16(plname);
                            // getDrishtiHouse looks each candidate's row up again, so every id in
                            // the Planets lists must be numeric and present.
                            int[] drhouse = getDrishtiHouse(plname, lst, rotate);     //finding the drisht on house


                            if (drhouse.Any(p=>p== plhouse))
                            {
                                Array.Resize(ref planetsdrishti, x + 1);
                                planetsdrishti[x] = pl;
                                x++;
                            }
                        }
                    }
                }
            }
            return planetsdrishti;

        }

        /// <summary>
        /// Same inclusive count and single wrap as the three-argument overload: house 12 plus 3
        /// gives 14, then 2.
        /// </summary>
        private static int findhousebyadding(int currentHouse, int noToAdd)
        {
            currentHouse += noToAdd - 1;

            if (currentHouse > 12)
            {
                currentHouse -= 12;
            }

            return currentHouse;
        }

        /// <summary>
        /// Maps an English abbreviation or Devanagari prefix to a planet number from 0 to 12 after
        /// upper-casing; the tests run in order and the first hit wins, so the Venus Devanagari
        /// prefix is checked before the shorter Saturn prefix it begins with, and unmatched names
        /// return 0, the same as ASC.
        /// </summary>
        static int getplno(string plname)
        {
            int Returnval = 0;
            plname = plname.ToUpper();
            if (plname == "ASC" || plname.StartsWith("AS") || plname.StartsWith("ल"))
                Returnval = 0;
            else if (plname == "SUN" || plname.StartsWith("SU") || plname.StartsWith("सू"))
                Returnval = 1;
            else if (plname == "MOO" || plname.StartsWith("MO") || plname.StartsWith("च"))
                Returnval = 2;
            else if (plname == "MAR" || plname.StartsWith("MA") || plname.StartsWith("मं"))
                Returnval = 3;
            else if (plname == "MER" || plname.StartsWith("ME") || plname.StartsWith("बु"))
                Returnval = 4;
            else if (plname == "JUP" || plname.StartsWith("JU") || plname.StartsWith("गु"))
                Returnval = 5;
            else if (plname == "VEN" || plname.StartsWith("VE") || plname.StartsWith("शु"))
                Returnval = 6;
            else if (plname == "SAT" || plname.StartsWith("SA") || plname.StartsWith("श"))
                Returnval = 7;
            else if (plname == "RAH" || plname.StartsWith("RA") || plname.StartsWith("रा"))
                Returnval = 8;
            else if (plname == "KET" || plname.StartsWith("KE") || plname.StartsWith("के"))
                Returnval = 9;
            else if (plname == "URA" || plname.StartsWith("UA") || plname.StartsWith("यू"))
                Returnval = 10;
            else if (plname == "NEP" || plname.StartsWith("NE") || plname.StartsWith("ने"))
                Returnval = 11;
            else if (plname == "PLU" || plname.StartsWith("PL") || plname.StartsWith("प्लू"))
                Returnval = 12;
            return Returnval;

        }
        /// <summary>
        /// Returns 1 to 12 by full name or three-letter prefix (two letters for LE), and 0 when
        /// nothing matches.
        /// </summary>
        static int getRashino(string rashiName)
        {
            int No = 0;
            rashiName = rashiName.ToUpper();
            if (rashiName == "ARIES" || rashiName.StartsWith("ARI"))
                No = 1;
            else if (rashiName == "TAURAS" || rashiName.StartsWith("TAU"))
                No = 2;
            else if (rashiName == "GEMINI" || rashiName.StartsWith("GEM"))
                No = 3;
            else if (rashiName == "CANCER" || rashiName.StartsWith("CAN"))
                No = 4;
            else if (rashiName == "LEO" || rashiName.StartsWith("LE"))
                No = 5;
            else if (rashiName == "VIRGO" || rashiName.StartsWith("VIR"))
                No = 6;
            else if (rashiName == "LIBRA" || rashiName.StartsWith("LIB"))
                No = 7;
            else if (rashiName == "SCORPIO" || rashiName.StartsWith("SCO"))
                No = 8;
            else if (rashiName == "SAGITTARIUS" || rashiName.StartsWith("SAG"))
                No = 9;
            else if (rashiName == "CAPRICORN" || rashiName.StartsWith("CAP"))
                No = 10;
            else if (rashiName == "AQUARIUS" || rashiName.StartsWith("AQU"))
                No = 11;
            else if (rashiName == "PISCES" || rashiName.StartsWith("PIS"))
                No = 12;

            return No;


        }
        /// <summary>
        /// Reverse of getRashino for 1 to 12, giving the three-letter upper-case prefix that
        /// getHouseofRashi(int, lst) matches against the Rashi column; other numbers fall through
        /// every branch.
        /// </summary>
        static string getRashiname(int no)
        {
            string retval = "";
            if (no == 1)
                retval = "ARI";
            else if (no == 2)
                retval = "TAU";
            else if (no == 3)
                retval = "GEM";
            else if (no == 4)
                retval = "CAN";
            else if (no == 5)
                retval = "LEO";
            else if (no == 6)
                retval = "VIR";
            else if (no == 7)
                retval = "LIB";
            else if (no == 8)
                retval = "SCO";
            else if (no == 9)
                retval = "SAG";
            else if (no == 10)
                retval = "CAP";
            else if (no == 11)
                retval = "AQU";
            else if (no == 12)
                retval = "PIS";
            return retval;

        }
        public static int[] getSignificationPL(string Planetname, List<Dictionary<string, string>> lst, int rotatedhouseno = 0)
        {
            // The first row's Rashi plus one is the start getHouseofRashi counts from. Example:
            // Rashi 3 gives 4, and Mars's rashis 1 and 8 become houses 10 and 5.
            int ascno = Convert.ToInt16(lst[0]["Rashi"]) + 1;

            int[] sign_pl = new int[3];
            // This overload reads the singular Planet column, while the int overload prefers
            // Planets when any row has that key.
            Dictionary<string, string> currentPL = lst.FirstOrDefault(x => (x["Planet"] != null) && x["Planet"].Split(',').Contains(Planetname.ToString()));

            // Slot 0 is the raw House value, not shifted by rotatedhouseno.
            sign_pl[0] = Convert.ToInt16(currentPL["House"]);
            // Rashi numbers follow getRashiname: 5 is LEO for the Sun, and 1 and 8 are ARI and SCO
            // for Mars.
            switch (Convert.ToInt16(Planetname))
            {
                case 1://SUNUPON 5 th rashi from the planet ayana
                    sign_pl[1] = getHouseofRashi(5, ascno, rotatedhouseno);
                    break;
                case 2://Moo
                    sign_pl[1] = getHouseofRashi(4, ascno, rotatedhouseno);
                    break;
                case 3://Mar
                    sign_pl[1] = getHouseofRashi(1, ascno, rotatedhouseno);
                    sign_pl[2] = getHouseofRashi(8, ascno, rotatedhouseno);
                    break;

                case 4://Mer
                    sign_pl[1] = getHouseofRashi(3, ascno, rotatedhouseno);
                    sign_pl[2] = getHouseofRashi(6, ascno, rotatedhouseno);
                    break;
                case 5://Jup
                    sign_pl[1] = getHouseofRashi(12, ascno, rotatedhouseno);
                    sign_pl[2] = getHouseofRashi(9, ascno, rotatedhouseno);
                    break;
                case 6://Venus
                    sign_pl[1] = getHouseofRashi(2, ascno, rotatedhouseno);
                    sign_pl[2] = getHouseofRashi(7, ascno, rotatedhouseno);
                    break;

                case 7://Sat
                    sign_pl[1] = getHouseofRashi(10, ascno, rotatedhouseno);
                    sign_pl[2] = getHouseofRashi(11, ascno, rotatedhouseno);
                    break;
                case 8://Rahu
                    // Ids 8 and 9 have no rashis of their own here and copy slots 1 and 2 from the
                    // planet named in their row's SignLord.
                    int[] pl = getSignificationPL((currentPL["SignLord"]).ToString(), lst, rotatedhouseno);
                    sign_pl[1] = pl[1];
                    sign_pl[2] = pl.Length > 2 ? pl[2] : 0;
                    break;
                case 9://Kethu
                    int[] Kpl = getSignificationPL((currentPL["SignLord"]).ToString(), lst, rotatedhouseno);
                    sign_pl[1] = Kpl[1];
                    sign_pl[2] = Kpl.Length > 2 ? Kpl[2] : 0;
                    break;
            }

            // getHouseofRashi never returns below 1, so slot 2 is only 0 when unset and ids 1, 2
            // and unknown ids come back with length 2.
            if (sign_pl[2] == 0)
            {
                Array.Resize(ref sign_pl, 2);
            }

            return sign_pl;
        }

        /// <summary>
        /// Counts houses from the start rashi to findrashi inclusively, adding 12 until findrashi
        /// is not below the start; rotate moves the start forward. Example: findrashi 5 from start
        /// 9 becomes 17, giving house 9.
        /// </summary>
        static int getHouseofRashi(int findrashi, int ascrashino, int rotate = 0)
        {
            ascrashino += rotate;

            while (findrashi < ascrashino)
            {
                findrashi += 12;
            }
            return (findrashi - ascrashino) + 1;
        }


        /// <summary>
        /// Same rashi mapping as the string overload, but picks the Planets or Planet column by
        /// whether any row has a Planets key and wraps slot 0 into 1 to 12 after shifting.
        /// </summary>
        public static int[] getSignificationPL(int Planetname, List<Dictionary<string, string>> lst, int rotatedhouseno = 0, bool addrashi = false)
        {



            int ascno = Convert.ToInt16(lst[0]["Rashi"]);

            //finding current planet Plname basic datain var currentpl
            string columncheck = "";
            var c = lst.Any(x => x.ContainsKey("Planets"));
            List<Dictionary<string, string>> currentPL;
            if (c)
            {
                currentPL = lst.Where(x => (x["Planets"] != null) && x["Planets"].Split(',').Contains(Planetname.ToString())).ToList();
                columncheck = "Planets";
            }
            else
            {
                currentPL = lst.Where(x => (x["Planet"] != null) && x["Planet"].Split(',').Contains(Planetname.ToString())).ToList();
                columncheck = "Planet";
            }


            // Every row in currentPL already lists the planet, so the loop keeps the first of them
            // in slot 0 for the lookups below.
            if (currentPL.Count > 1)
            {
                //havinig more one planets check in which planets name is found and start from there

                foreach (var row in currentPL)
                {
                    if (row[columncheck].Split(',').Contains(Planetname.ToString()))
                    {
                        currentPL[0] = row;
                        break;
                    }
                }

            }


            //return housenumber all 3
            int[] sign_pl = new int[3];
            // ascno is raised by one only after the rows are found, giving the same start as the
            // string overload.
            ascno++;
            switch (Convert.ToInt16(Planetname))
            {
                case 1://SUNUPON 5 th rashi from the planet ayana
                    sign_pl[1] = getHouseofRashi(5, ascno, rotatedhouseno);
                    break;
                case 2://Moo
                    sign_pl[1] = getHouseofRashi(4, ascno, rotatedhouseno);
                    break;
                case 3://Mar
                    sign_pl[1] = getHouseofRashi(1, ascno, rotatedhouseno);
                    sign_pl[2] = getHouseofRashi(8, ascno, rotatedhouseno);
                    break;

                case 4://Mer
                    sign_pl[1] = getHouseofRashi(3, ascno, rotatedhouseno);
                    sign_pl[2] = getHouseofRashi(6, ascno, rotatedhouseno);
                    break;
                case 5://Jup
                    sign_pl[1] = getHouseofRashi(12, ascno, rotatedhouseno);
                    sign_pl[2] = getHouseofRashi(9, ascno, rotatedhouseno);
                    break;
                case 6://Venus
                    sign_pl[1] = getHouseofRashi(2, ascno, rotatedhouseno);
                    sign_pl[2] = getHouseofRashi(7, ascno, rotatedhouseno);
                    break;

                case 7://Sat
                    sign_pl[1] = getHouseofRashi(10, ascno, rotatedhouseno);
                    sign_pl[2] = getHouseofRashi(11, ascno, rotatedhouseno);
                    break;
                case 8://Rahu
                    // The recursion passes the same rotation, so the copied houses are already
                    // shifted.
                    int[] pl = getSignificationPL(Convert.ToInt16(currentPL[0]["SignLord"]), lst, rotatedhouseno, addrashi);
                    sign_pl[1] = pl[1];
                    // When the recursive result was trimmed to two slots, reading index 2 throws
                    // and the catch leaves slot 2 at 0, which the trim below removes.
                    try { sign_pl[2] = pl[2]; } catch (Exception) { }

                    break;
                case 9://Kethu
                    int[] Kpl = getSignificationPL(Convert.ToInt16(currentPL[0]["SignLord"]), lst, rotatedhouseno, addrashi);
                    sign_pl[1] = Kpl[1];
                    try { sign_pl[2] = Kpl[2]; } catch (Exception) { }
                    break;
            }
            // Example: House 3 with rotatedhouseno 5 gives -2, then 10.
            int housePl = Convert.ToInt16(currentPL[0]["House"]) - rotatedhouseno;
            if (housePl > 12)
            {
                housePl -= 12;
            }
            else if (housePl <= 0)
            {
                housePl += 12;
            }


            sign_pl[0] = housePl;

            if (sign_pl[2] == 0)
            {
                Array.Resize(ref sign_pl, 2);
            }

            return sign_pl;
        }
        /// <summary>
        /// Returns the ids of the other planets listed in any row whose House text equals that of
        /// indexpl's row, in row order.
        /// </summary>
        public static int[] getYuti(int indexpl,List<Dictionary<string,string>> lst)
        {
            

            // Column choice follows the int overload of getSignificationPL.
            string columncheck = "";
            var c = lst.Any(x => x.ContainsKey("Planets"));
            List<Dictionary<string, string>> currentPL;
            if (c)
            {
                currentPL = lst.Where(x => (x["Planets"] != null) && x["Planets"].Split(',').Contains(indexpl.ToString())).ToList();
                columncheck = "Planets";
            }
            else
            {
                currentPL = lst.Where(x => (x["Planet"] != null) && x["Planet"].Split(',').Contains(indexpl.ToString())).ToList();
                columncheck = "Planet";
            }


            if (currentPL.Count > 1)
            {
                //havinig more one planets check in which planets name is found and start from there

                foreach (var row in currentPL)
                {
                    if (row[columncheck].Split(',').Contains(indexpl.ToString()))
                    {
                        currentPL[0] = row;
                        break;
                    }
                }

            }

            string Houseno = currentPL[0]["House"].ToString();

            var housewithplanets = lst.Where(x => x["House"].ToString() == Houseno).ToList();

            var yutiPL = new List<int>();
            foreach (var pl in housewithplanets)
            {
                foreach (var p in pl[columncheck].ToString().Split(','))
                {
                    // Every entry must be numeric, so an empty Planets value in a matching row
                    // throws.
                    yutiPL.Add(Convert.ToInt32(p));
                }
            }

            // List.Remove drops only the first occurrence, so if indexpl is listed twice in that
            // house one copy stays in the result.
            yutiPL.Remove(indexpl);

            return yutiPL.ToArray();

        }
        /// <summary>
        /// Looks the rashi up by name rather than number: the first row whose upper-cased Rashi
        /// text starts with getRashiname's prefix gives its House, and a rashi with no row throws
        /// on the null row.
        /// </summary>
        public static int getHouseofRashi(int rashino, List<Dictionary<string, string>> lst, int rotatedhouseno = 0)
        {
            string rashiname = getRashiname(rashino);

            int houseno = Convert.ToInt32(lst.FirstOrDefault(x => (x["Rashi"] != null) && x["Rashi"].ToUpper().StartsWith(rashiname))["House"]);

            return houseno;

        }


    }
}
