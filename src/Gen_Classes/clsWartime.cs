/*
 * Works out the daylight-saving or wartime clock correction that applies to a birth date in a
 * named country, and for some places the zone. It returns the result as a string dictionary of
 * hour, minute and sign entries. CheckWT is the entry point: it builds a DateTime from string
 * parts, asks getCountryCode for a correction and formats it. getCountryCode reads the static
 * country, place and correction lists, which must be filled before any call. It tries a
 * place-specific DST rule first and then the country's dated periods from CheckDstWt. checkDst
 * turns a rule of fixed days or weekday-occurrence names into a window in the birth year, resolved
 * by GetStartEnd_Day and tested by DateFallsBetween.
 */
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using Supremes;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using Xamarin.Essentials;
using Xamarin.Forms;


namespace birthData.Gen_Classes
{
    /// <summary>
    /// Holds no instance state: every method reads the static members below, so all instances
    /// behave the same.
    /// </summary>
    class clsWartime
    {
        #region variables
        /// <summary>
        /// Passed by CheckWT as the key argument of getCountryCode.
        /// </summary>
        public static string DecryptKey = "";

        /// <summary>
        /// Country rows searched by name in getCountryCode. These lists are static and shared by
        /// every instance, and any lookup made before they are assigned throws a
        /// NullReferenceException.
        /// </summary>
        public static List<Country_Details> lstCountryDetails;
        /// <summary>
        /// Zone periods per country code, filtered only when no place is given.
        /// </summary>
        public static List<Country_zoneCorrection> lstCountryZoneCorrection;
        /// <summary>
        /// Per-place zones and DST rules, matched on place or capital name.
        /// </summary>
        public static List<Country_Places_Correction> lstCountryPlaceCorrection;
        /// <summary>
        /// Dated correction periods, read by both CheckDstWt overloads.
        /// </summary>
        public static List<Correction> lstcorr;
        #endregion

        #region WarTime/Dst/via latt long zone



        /// <summary>
        /// Checks the wartime and flip correction
        /// </summary>
        /// <param name="dd"></param>
        /// <param name="mm"></param>
        /// <param name="yy"></param>
        /// <param name="hh"></param>
        /// <param name="min"></param>
        /// <param name="ss"></param>
        /// <param name="Countryname"></param>
        /// <param name="place">place|may be capital or other place/city </param>
        /// <returns>wartime or flip Corretion time</returns>
        public Dictionary<string, string> CheckWT(string dd, string mm, string yy, string hh, string min, string ss, string Countryname, string place = "")
        {
            #region
            // Receives war_Sign, War_Hour and War_Minute, plus Latitude, Longitude and Zone when a
            // location is known.
            Dictionary<string, string> dictSendToTa = new Dictionary<string, string>();
            // Convert.ToInt32 throws FormatException on non-digit text, and the constructor throws
            // ArgumentOutOfRangeException for an impossible date such as 31 February.
            DateTime dateTimeFromControls = new DateTime(Convert.ToInt32(yy), Convert.ToInt32(mm), Convert.ToInt32(dd), Convert.ToInt32(hh), Convert.ToInt32(min), Convert.ToInt32(ss));
            correction corr = getCountryCode(Countryname, dateTimeFromControls, place, DecryptKey);
            // Location keys are added only when the correction carries a latitude.
            if (corr.latt!="" && corr.latt!=null)
            {
                dictSendToTa.Add("Latitude", corr.latt);
                dictSendToTa.Add("Longitude", corr.longt);
                dictSendToTa.Add("Zone", corr.zone);
            }
            // Every correction type other than NONE is reported with sign "-". NONE goes to
            // resetWarTime, which uses "+" and zeros.
            if (corr.correctiontype != CorrectionType.NONE)
            {
                dictSendToTa.Add("war_Sign", "-");
                switch (corr.correctiontype)
                {
                    case CorrectionType.DST:
                        {
                            // A value below 1, including 0, is read as a fraction of an hour: 0.5
                            // gives 30.0 minutes, stored as "30" with War_Hour "0".
                            // Convert.ToInt16 rounds to the nearest whole number.
                            if (corr.crtime < 1)
                            {
                                double correctionminutes = 60 * corr.crtime;
                                int roundedcorrection = Convert.ToInt16(correctionminutes);
                                dictSendToTa.Add("War_Minute", roundedcorrection.ToString());
                                dictSendToTa.Add("War_Hour", "0");
                            }
                            else
                            {
                                // Whole hours come from rounding crtime, so crtime 2 gives
                                // War_Hour "2" and, with no '.', War_Minute "0".
                                int roundedcorrection = Convert.ToInt16(corr.crtime);
                                dictSendToTa.Add("War_Hour", roundedcorrection.ToString());
                                if (corr.crtime.ToString().Contains('.'))
                                {
                                    // The digits after the last '.' of the number's text are
                                    // joined into one integer, and 60 is divided by it using
                                    // integer division. For example, 1.2 gives "2" and War_Minute
                                    // "30".
                                    string[] array = corr.crtime.ToString().Substring(corr.crtime.ToString().LastIndexOf('.') + 1).ToCharArray().Select(s => s.ToString()).ToArray();
                                    dictSendToTa.Add("War_Minute", (60 / Convert.ToInt16(String.Join("", array))).ToString());
                                }
                                else
                                {
                                    dictSendToTa.Add("War_Minute", "0");
                                }
                            }
                            break;
                        }
                    case CorrectionType.WARTIME:
                        {
                            // Wartime is always reported as one hour and zero minutes, whatever
                            // crtime holds.
                            dictSendToTa.Add("War_Hour", "1");
                            dictSendToTa.Add("War_Minute", "0");
                            break;
                        }
                    case CorrectionType.BOTH:
                        {
                            // Splits crtime the same way as the DST branch does for values of 1 or
                            // more; there is no fraction-of-an-hour path here.
                            int roundedcorrection = Convert.ToInt16(corr.crtime);
                            dictSendToTa.Add("War_Hour", roundedcorrection.ToString());
                            if (corr.crtime.ToString().Contains('.'))
                            {
                                string[] array = corr.crtime.ToString().Substring(corr.crtime.ToString().LastIndexOf('.') + 1).ToCharArray().Select(s => s.ToString()).ToArray();
                                dictSendToTa.Add("War_Minute", (60 / Convert.ToInt16(String.Join("", array))).ToString());
                            }
                            else
                            {
                                dictSendToTa.Add("War_Minute", "0");
                            }
                            break;
                        }
                }
            }
            else
            {
                resetWarTime(dictSendToTa);

            }
            // For DST, WARTIME, BOTH and NONE, each of the three war keys is added exactly once,
            // so callers can read them without checking.
            return dictSendToTa;

            #endregion

        }
        /// <summary>
        /// Returns a default correction when no country matches. Otherwise place rules run first
        /// and country periods second, so a period result overwrites a place result.
        /// </summary>
        public correction getCountryCode(string CountryName, DateTime DOB, string place, string key)
        {
            bool blnChkDST = true;
            clsGen oClsGen = new clsGen();
            correction returncorrection = new correction();

            // Both sides are upper-cased and the first match wins. A null Country_Name in the list
            // or a null CountryName throws.
            Country_Details country = lstCountryDetails.FirstOrDefault(x => x.Country_Name.ToUpper().Equals(CountryName.ToUpper()));

            if (country == null)
            {
                return new correction();
            }
            string countrycode = country.Country_Code;
            // A status of "1" enables the place and zone tables for this country.
            if (country.status.Equals("1")) /// status = place corrections
            {
                if (place == "") /// no place, its zone only
                {
                    List<Country_zoneCorrection> lstcountryzonedef = lstCountryZoneCorrection.Where(x => x.Country_Code == countrycode).ToList();

                    if (lstcountryzonedef.Count > 0)
                    {
                        Country_zoneCorrection currentzones = lstcountryzonedef.FirstOrDefault(x => x.From_Date < DOB && x.To_Date > DOB);

                    }
                }

                else
                {
                    List<Country_Places_Correction> lstplacedef = lstCountryPlaceCorrection.Where(x => x.Country_Code == countrycode).ToList();
                    // Null capitals become "" so the ToUpper call in the match below cannot throw
                    // on them.
                    lstplacedef.ForEach(x => x.Capital = string.IsNullOrEmpty(x.Capital) ? "" : x.Capital);
                    place = place.ToUpper();
                    // The place is matched case-insensitively on either its own name or its
                    // capital, and the first row wins.
                    Country_Places_Correction placedefault = lstplacedef.FirstOrDefault(x => (x.place != null && (x.place.ToUpper().Equals(place))) || x.Capital.ToUpper().Equals(place));
                    // get its zone from table


                    if (placedefault != null)
                    {
                        // The zone is taken from the place row even when that row has no DST rule.
                        returncorrection.zone = placedefault.place_zone;

                        if (placedefault.place_Corr)
                        {
                            // Setting this to false makes CheckDstWt skip the country's DST
                            // periods, so the place rule stands. Wartime periods still apply and
                            // can overwrite it.
                            blnChkDST = false;
                            {
                                // Copies the place's rule fields into a Correction so checkDst can
                                // be reused. Correction_DST "1" makes checkDst return 1 inside the
                                // window and 0 outside it. checkDst does not read From_Date or
                                // To_Date.
                                Correction oc = new Correction();
                                oc.Starting = placedefault.Starting;
                                oc.Starting_Day = placedefault.Starting_Day;
                                oc.Starting_Month = placedefault.Starting_Month;
                                oc.Ending = placedefault.Ending;
                                oc.Ending_Day = placedefault.Ending_Day;
                                oc.Ending_Month = placedefault.Ending_Month;
                                oc.To_Date = placedefault.start_Corr;
                                oc.From_Date = DateTime.MaxValue;
                                oc.Correction_DST = "1";


                                double DSTval_Capital = checkDst(oc, DOB);

                                // The type is DST even when crtime is 0, so CheckWT then reports
                                // sign "-" with zero hours and minutes.
                                returncorrection.correctiontype = CorrectionType.DST;
                                returncorrection.crtime = Convert.ToDouble(DSTval_Capital);

                            }
                        }
                    }

                }



            }
            // A DST_WAR_Status of "1" enables the dated period table for this country.
            if (country.DST_WAR_Status.Equals("1")) ///  check dst war time
            {
                // The list is empty, or holds the value at index 0 and the type name at index 1.
                ArrayList a = CheckDstWt(countrycode, DOB, place, blnChkDST); //  check default country Dst War corrections
                if (a.Count != 0)
                {
                    // Compared as text against the enum names, which match the literal "DST" and
                    // "WARTIME" strings written by CheckDstWt.
                    if (a[1].ToString() == CorrectionType.DST.ToString())
                    {
                        returncorrection.correctiontype = CorrectionType.DST;
                        returncorrection.crtime = Convert.ToDouble(a[0]);
                    }
                    if (a[1].ToString() == CorrectionType.WARTIME.ToString())
                    {
                        returncorrection.correctiontype = CorrectionType.WARTIME;
                        returncorrection.crtime = Convert.ToDouble(a[0]);
                    }
                }
            }

            return returncorrection;

        }


        private void resetWarTime(Dictionary<string, string> dict)
        {
            {
                // Dictionary.Add throws if a key already exists; CheckWT calls this only on the
                // NONE path, where none of these keys have been added.
                dict.Add("war_Sign", "+");
                dict.Add("War_Minute", "0");
                dict.Add("War_Hour", "0");
            }
            ;
        }


        /// <summary>
        /// Method will return the wartime corrections if date falls between list of corrections for a 
        /// specific country code
        /// </summary>
        /// <param name="Country_Code"></param>
        /// <param name="DOB"></param>
        /// <returns></returns>
        public ArrayList CheckDstWt(string Country_Code, DateTime DOB, string place, bool blnChkDST)
        {
            // Stays empty when the code is empty, no period matches, the type is neither 0 nor 1,
            // or DST checking is turned off.
            ArrayList returnlist = new ArrayList();
            string Type = "";
            if (Country_Code != "")
            {
                // Takes the first period for the country with From_Date ≤ DOB ≤ To_Date, inclusive
                // at both ends. A null date never matches, because lifted comparisons against null
                // are false.
                Correction corr = lstcorr.Where(y => y.Country_Code == Country_Code).FirstOrDefault(x => x.From_Date <= DOB && x.To_Date >= DOB);
                if (corr != null)
                {
                    // Type 0 returns the fixed Correction_WAR value. Type 1 returns whatever
                    // checkDst computes for the birth date.
                    if (corr.Correction_Type.Equals(0))
                    {
                        {
                            Type = "WARTIME";
                            returnlist.Insert(0, Convert.ToDouble(corr.Correction_WAR));
                            returnlist.Insert(1, Type);
                        }
                        ;
                    }
                    else if (corr.Correction_Type.Equals(1))
                    {
                        if (blnChkDST)
                        {
                            Type = "DST";
                            returnlist.Insert(0, checkDst(corr, DOB));
                            returnlist.Insert(1, Type);
                        }
                    }

                }

            }
            return returnlist;
        }


        /// <summary>
        /// Returns Correction_DST when DOB lies strictly inside the rule's window, built in DOB's
        /// own year, and 0 otherwise. With no Starting value, the whole period counts.
        /// </summary>
        private double checkDst(Correction corr, DateTime DOB)
        {
            DateTime FromDate, ToDate;
            double returncorrection = 0.0;
            // Starting_Day1 and Ending_Day1 hold the month fields, as do their copies
            // Starting_Day2 and Ending_Day2. The int Starting_Day and Ending_Day hold weekday
            // numbers.
            string s_start_end = corr.Starting, e_start_end = corr.Ending, Starting_Day1 = corr.Starting_Month, Ending_Day1 = corr.Ending_Month;
            int Starting_Day = 0, Ending_Day = 0;
            if (!string.IsNullOrEmpty(s_start_end))
            {
                // Empty text leaves the weekday number at 0; a null also yields 0, since
                // Convert.ToInt32 of a null string returns 0.
                if (corr.Starting_Day != "")
                {
                    Starting_Day = Convert.ToInt32(corr.Starting_Day);
                }
                if (corr.Ending_Day != "")
                {
                    Ending_Day = Convert.ToInt32(corr.Ending_Day);
                }
                string IsDigitstarting_date = s_start_end;
                string IsDigitending_date = e_start_end;
                string Starting_Day2 = Starting_Day1;
                string Ending_Day2 = Ending_Day1;
                // A digit-only Starting or Ending is a day of the month. Any other text is a name
                // that GetStartEnd_Day parses through weekdaytoNumber.
                bool isNumeric1 = IsDigitstarting_date.All(char.IsDigit);
                bool isNumeric2 = IsDigitending_date.All(char.IsDigit);
                if ((isNumeric1 != false) && (isNumeric2 != false))
                {
                    // For example, with months "03" and "10", days "25" and "28" and DOB
                    // 1990-07-01, the window is 1990-03-25 to 1990-10-28 and DOB falls inside it.
                    string StartingBirthDate = Starting_Day2 + "/" + IsDigitstarting_date + "/" + DOB.Year.ToString();
                    string EndingBirthDate = Ending_Day2 + "/" + IsDigitending_date + "/" + DOB.Year.ToString();
                    FromDate = DateTime.ParseExact(StartingBirthDate, "MM/dd/yyyy", CultureInfo.InvariantCulture);
                    ToDate = DateTime.ParseExact(EndingBirthDate, "MM/dd/yyyy", CultureInfo.InvariantCulture);
                    if (DateFallsBetween(FromDate, ToDate, DOB))
                    {
                        returncorrection = Convert.ToDouble(corr.Correction_DST);
                    }
                }
                else if ((isNumeric1 == false) && (isNumeric2 != false))
                {
                    var startingdate = Starting_Day2 + "/01/" + DOB.Year.ToString();
                    // The weekday number becomes a name through the weekdays enum. Those names
                    // must equal DayOfWeek names for GetStartEnd_Day to find any date.
                    string tempstartingDay = weekdays.GetName(typeof(weekdays), Starting_Day);
                    FromDate = DateTime.ParseExact(startingdate, "MM/dd/yyyy", CultureInfo.InvariantCulture);
                    try
                    {
                        // Picks the named weekday occurrence in the starting month. If this
                        // throws, FromDate stays at the 1st of that month.
                        FromDate = GetStartEnd_Day(FromDate.Year, FromDate.Month, tempstartingDay, IsDigitstarting_date);
                    }
                    catch (Exception ex)
                    {


                    }
                    string EndingBirthDate = Ending_Day2 + "/" + IsDigitending_date + "/" + DOB.Year.ToString();
                    ToDate = DateTime.ParseExact(EndingBirthDate, "MM/dd/yyyy", CultureInfo.InvariantCulture);
                    if (DateFallsBetween(FromDate, ToDate, DOB))
                    {
                        returncorrection = Convert.ToDouble(corr.Correction_DST);
                    }
                }
                else if ((isNumeric1 != false) && (isNumeric2 == false))
                {
                    string StartingBirthDate = Starting_Day2 + "/" + IsDigitstarting_date + "/" + DOB.Year.ToString();
                    FromDate = DateTime.ParseExact(StartingBirthDate, "MM/dd/yyyy", CultureInfo.InvariantCulture);
                    // Builds the 1st of the month after Ending_Month; endyear below subtracts one
                    // to get back to Ending_Month before picking the weekday occurrence.
                    var endingdate = (Convert.ToInt32(Ending_Day2) + 1) + "/01/" + DOB.Year.ToString();
                    ToDate = DateTime.ParseExact(endingdate, "MM/dd/yyyy", CultureInfo.InvariantCulture);
                    string tempendingday = weekdays.GetName(typeof(weekdays), Ending_Day);
                    try
                    {
                        int endyear = ToDate.Month - 1;
                        // If this throws, ToDate stays at the 1st of the following month.
                        ToDate = GetStartEnd_Day(ToDate.Year, endyear, tempendingday, e_start_end);
                    }
                    catch (Exception ex)
                    {


                    }

                    if (DateFallsBetween(FromDate, ToDate, DOB))
                    {
                        returncorrection = Convert.ToDouble(corr.Correction_DST);
                    }
                }
                else if ((isNumeric1 == false) && (isNumeric2 == false))
                {
                    string tempstartingDay = weekdays.GetName(typeof(weekdays), Starting_Day);
                    // With both ends given as rules, the month starts are built directly and then
                    // both are moved to their weekday occurrences.
                    FromDate = new DateTime(DOB.Year, Convert.ToInt32(Starting_Day2), 1);

                    ToDate = new DateTime(DOB.Year, (Convert.ToInt32(Ending_Day2) + 1), 1);

                    string tempendingday = weekdays.GetName(typeof(weekdays), Ending_Day);
                    try
                    {
                        FromDate = GetStartEnd_Day(FromDate.Year, FromDate.Month, tempstartingDay, IsDigitstarting_date);
                        int endyear = ToDate.Month - 1;
                        ToDate = GetStartEnd_Day(ToDate.Year, endyear, tempendingday, IsDigitending_date);
                    }
                    catch (Exception ex)
                    {


                    }
                    if (DateFallsBetween(FromDate, ToDate, DOB))
                    {
                        returncorrection = Convert.ToDouble(corr.Correction_DST);
                    }
                }
            }

            else
            {
                // No Starting value means the correction covers the whole period, so its value is
                // returned unchanged.
                returncorrection = Convert.ToDouble(corr.Correction_DST);
            }
            return returncorrection;
        }

        /// <summary>
        /// Looks through all corrections as a table and returns the correction and its type
        /// for the last row whose period holds the date
        /// </summary>
        /// <param name="Country_Code"></param>
        /// <param name="DOB"></param>
        /// <returns></returns>
        public ArrayList CheckDstWt(string Country_Code, DateTime DOB)
        {
            // Each matching row inserts at 0 and 1, pushing earlier entries back, so a[0] and a[1]
            // come from the last matching row. Two matching rows leave four items.
            ArrayList returnlist = new ArrayList();
            string Type = "";
            if (Country_Code != "")
            {
                // The JSON round trip turns the list into a DataTable with a column per property;
                // values are then read back as text.
                DataTable dtcor_1 = JsonConvert.DeserializeObject<DataTable>(JsonConvert.SerializeObject(lstcorr));

                // Rows are not narrowed by Country_Code here; the code only has to be non-empty
                // for the loop to run.
                for (int i = 0; i < dtcor_1.Rows.Count; i++)
                {
                    DataRow row = dtcor_1.Rows[i];
                    DateTime FromDate = Convert.ToDateTime(row["From_Date"].ToString());
                    DateTime ToDate = Convert.ToDateTime(row["To_Date"].ToString());
                    // Unlike the inclusive test in the other overload, this uses DateFallsBetween,
                    // which excludes both end dates.
                    if (!DateFallsBetween(FromDate, ToDate, DOB))
                    {
                        continue;
                    }

                    string correctiontype = row["Correction_Type"].ToString();
                    if (correctiontype == "0")
                    {
                        Type = "WARTIME";
                        returnlist.Insert(0, Convert.ToDouble(row["Correction_WAR"]));
                    }
                    else if (correctiontype == "1")
                    {
                        Type = "DST";
                        returnlist.Insert(0, checkDst(dtcor_1, i, DOB));
                    }
                    else if (correctiontype == "2")
                    {
                        // Both corrections are added together: a DST value of 1 and a war value of
                        // 1 give 2.
                        Type = "BOTH";
                        double dstval = checkDst(dtcor_1, i, DOB);
                        double warval = Convert.ToDouble(row["Correction_WAR"]);
                        returnlist.Insert(0, (dstval + warval));
                    }
                    returnlist.Insert(1, Type);
                }
            }
            return returnlist;
        }

        /// <summary>
        /// Follows the same window rules as the Correction overload, reading fields from a row. An
        /// empty Starting returns Correction_DST at once.
        /// </summary>
        private double checkDst(DataTable dtcor, int rowindex, DateTime DOB)
        {
            DataRow row = dtcor.Rows[rowindex];
            DateTime FromDate = DateTime.Today, ToDate = DateTime.Today;
            double returncorrection = 0.0;
            if (row["Starting"].ToString() == "")
            {
                return Convert.ToDouble(row["Correction_DST"]);
            }

            int Starting_Day = 0, Ending_Day = 0;
            if (row["Starting_Day"].ToString() != "")
            {
                Starting_Day = Convert.ToInt32(row["Starting_Day"]);
            }
            if (row["Ending_Day"].ToString() != "")
            {
                Ending_Day = Convert.ToInt32(row["Ending_Day"]);
            }
            string starting = row["Starting"].ToString();
            string ending = row["Ending"].ToString();
            string startingmonth = row["Starting_Month"].ToString();
            string endingmonth = row["Ending_Month"].ToString();
            bool isNumeric1 = starting.All(char.IsDigit);
            bool isNumeric2 = ending.All(char.IsDigit);

            // FromDate is either the fixed start day or the 1st of the starting month, waiting to
            // be moved to a weekday occurrence.
            if (isNumeric1)
            {
                FromDate = DateTime.ParseExact(startingmonth + "/" + starting + "/" + DOB.Year.ToString(), "MM/dd/yyyy", CultureInfo.InvariantCulture);
            }
            else
            {
                FromDate = DateTime.ParseExact(startingmonth + "/01/" + DOB.Year.ToString(), "MM/dd/yyyy", CultureInfo.InvariantCulture);
            }
            if (isNumeric2)
            {
                // The start rule is resolved here when the end is a fixed day, or in the else
                // branch when the end is also a rule.
                if (!isNumeric1)
                {
                    try
                    {
                        FromDate = GetStartEnd_Day(FromDate.Year, FromDate.Month, weekdays.GetName(typeof(weekdays), Starting_Day), starting);
                    }
                    catch (Exception ex)
                    {
                    }
                }
                ToDate = DateTime.ParseExact(endingmonth + "/" + ending + "/" + DOB.Year.ToString(), "MM/dd/yyyy", CultureInfo.InvariantCulture);
            }
            else
            {
                // Uses the month after Ending_Month, then subtracts one below; a failed lookup
                // leaves ToDate at that following 1st.
                ToDate = DateTime.ParseExact((Convert.ToInt32(endingmonth) + 1) + "/01/" + DOB.Year.ToString(), "MM/dd/yyyy", CultureInfo.InvariantCulture);
                string tempendingday = weekdays.GetName(typeof(weekdays), Ending_Day);
                try
                {
                    if (!isNumeric1)
                    {
                        FromDate = GetStartEnd_Day(FromDate.Year, FromDate.Month, weekdays.GetName(typeof(weekdays), Starting_Day), starting);
                    }
                    int endmonth = ToDate.Month - 1;
                    ToDate = GetStartEnd_Day(ToDate.Year, endmonth, tempendingday, ending);
                }
                catch (Exception ex)
                {
                }
            }

            // Outside the window the result stays 0.0.
            if (DateFallsBetween(FromDate, ToDate, DOB))
            {
                returncorrection = Convert.ToDouble(row["Correction_DST"]);
            }
            return returncorrection;
        }

        /// <summary>
        /// Collects every date in the month whose weekday name equals weekday, then picks one
        /// occurrence.
        /// </summary>
        private DateTime GetStartEnd_Day(int year, int month, string weekday, string StartEnd_Day)
        {
            List<DateTime> dates = new List<DateTime>();

            CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentCulture;
            // The day count comes from the current culture's calendar.
            for (int i = 1; i <= ci.Calendar.GetDaysInMonth(year, month); i++)
            {
                DateTime date = new DateTime(year, month, i);
                if (date.DayOfWeek.ToString() == weekday)
                    dates.Add(date);
            }
            // Enum.Parse throws ArgumentException on an unknown name, and an index past the list
            // throws ArgumentOutOfRangeException; every caller catches both. Index 0 picks the
            // first occurrence and a negative value the last.
            int index = (int)Enum.Parse(typeof(weekdaytoNumber), StartEnd_Day);
            if (index < 0) index = dates.Count - 1;
            // The date has an unspecified kind, so ToLocalTime treats it as UTC and shifts it by
            // the local offset.
            return dates[index].ToLocalTime();
        }

        /// <summary>
        /// Compares only the date parts and excludes both ends. With a start of 03/25 and an end of
        /// 10/28, 03/25 is false, 03/26 is true and 10/28 is false.
        /// </summary>
        public bool DateFallsBetween(DateTime StartDate, DateTime EndDate, DateTime DOB)
        {
            if ((DOB.Date > StartDate.Date) && (DOB.Date < EndDate.Date))
            {
                return true;
            }
            else
            {
                return false;
            }
        }



        #endregion






    }

    /// <summary>
    /// A place row is matched on place or Capital. place_zone becomes the correction zone, and when
    /// place_Corr is true the Starting to Ending_Month fields form a DST rule read like a
    /// Correction's.
    /// </summary>
    public class Country_Places_Correction
    {
        public string sno { get; set; }
        public string Country_Code { get; set; }
        public string place { get; set; }
        public string Capital { get; set; }
        public string place_zone { get; set; }
        public string capital_latt { get; set; }
        public string captial_longi { get; set; }

        /// <summary>
        /// Copied into the To_Date of the Correction built in getCountryCode.
        /// </summary>
        public DateTime start_Corr { get; set; }
        public Boolean place_Corr { get; set; }

        public string Starting { get; set; }
        public string Starting_Day { get; set; }
        public string Starting_Month { get; set; }
        public string Ending { get; set; }
        public string Ending_Day { get; set; }
        public string Ending_Month { get; set; }


    }
    /// <summary>
    /// A zone period for one country code; both bounds are nullable.
    /// </summary>
    public class Country_zoneCorrection
    {
        public string ID { get; set; }
        public string Country_Code { get; set; }
        public DateTime? From_Date { get; set; }
        public DateTime? To_Date { get; set; }
        public string Zone { get; set; }

    }

    public class Correction
    {
        public string ID { get; set; }
        public string Country_Code { get; set; }
        public int Correction_Type { get; set; }
        public DateTime? From_Date { get; set; }
        public DateTime? To_Date { get; set; }
        /// <summary>
        /// Starting and Ending are a day of the month when digit-only, otherwise a weekdaytoNumber
        /// name. The _Day fields are weekday numbers and the _Month fields are month numbers.
        /// </summary>
        public string Starting { get; set; }
        public string Starting_Day { get; set; }
        public string Starting_Month { get; set; }
        public string Ending { get; set; }
        public string Ending_Day { get; set; }
        public string Ending_Month { get; set; }
        public string Correction_WAR { get; set; }
        public string Correction_DST { get; set; }
    }
    public class Country_Details
    {
        public string ID { get; set; }
        public string Country_Name { get; set; }
        public string Country_Code { get; set; }
        public string Country_Zone { get; set; }
        /// <summary>
        /// Compared with "1" to enable place lookups; DST_WAR_Status is compared the same way to
        /// enable the period table.
        /// </summary>
        public string status { get; set; }
        public string Capital { get; set; }
        public string Capital_Latti { get; set; }
        public string Capital_Long { get; set; }
        public string DST_WAR_Status { get; set; }


    }
    /// <summary>
    /// Holds one timestamp per data set and has no behaviour of its own.
    /// </summary>
    public class UpdateInfo
    {
        public DateTime UpdateWartime { get; set; }
        public DateTime UpdateLanguagetime { get; set; }
        public DateTime UpdateRemediesTime { get; set; }
        public DateTime UpdateAltastime { get; set; }
        public DateTime UpdatePredicitiontime { get; set; }

    }

}
