using System;
using System.Collections.Generic;
using System.Linq;
using birthData.Models;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace birthData.Gen_Classes
{
    /// <summary>
    /// Numerology rules: numbers are reduced to one digit (1-9) by adding their digits; a name's
    /// letters count by the Chaldean or the Pythagorean table. The numbers 1-9 stand for Sun, Moon,
    /// Jupiter, Rahu, Mercury, Venus, Ketu, Saturn and Mars, and are friendly or unfriendly as
    /// their planets are.
    /// </summary>
    public static class clsNumerology
    {
        // A..Z
        static readonly int[] chaldean = { 1, 2, 3, 4, 5, 8, 3, 5, 1, 1, 2, 3, 4, 5, 7, 8, 1, 2, 3, 4, 6, 6, 6, 5, 1, 7 };

        static readonly string[] friendlyNums = { "", "1,2,3,9", "1,2,5", "1,2,3,9", "4,5,6,8", "1,5,6", "5,6,8", "6,7,8,9", "4,5,6,8", "1,2,3,7,9" };
        static readonly string[] unfriendlyNums = { "", "4,6,7,8", "4,7", "5,6", "1,2,9", "2", "1,2", "1,2", "1,2,9", "4,5" };

        /// <summary>
        /// Adds the digits of no until one digit is left.
        /// </summary>
        public static int getSingleDigitNo(int no)
        {
            no = Math.Abs(no);
            while (no > 9)
            {
                int sum = 0;
                while (no > 0)
                {
                    sum += no % 10;
                    no /= 10;
                }
                no = sum;
            }
            return no;
        }

        /// <summary>
        /// The one-digit total of the digits in str (a date, phone, house or vehicle number);
        /// other characters are passed over.
        /// </summary>
        public static int calNumberTotal(string str)
        {
            int total = (str ?? "").Where(char.IsDigit).Sum(c => c - '0');
            return getSingleDigitNo(total);
        }

        /// <summary>
        /// Value of one letter: Chaldean table (1-8) or Pythagorean (A=1 ... I=9, J=1 ...); 0 for
        /// anything else.
        /// </summary>
        public static int getLetterValue(char c, bool blnUseChaldean)
        {
            c = char.ToUpperInvariant(c);
            if (c < 'A' || c > 'Z')
                return 0;
            int index = c - 'A';
            return blnUseChaldean ? chaldean[index] : index % 9 + 1;
        }

        /// <summary>
        /// The name number: the one-digit total of the values of every letter of the name. Y is
        /// counted whether it is taken as a vowel or not, so blnYasVowel leaves this total as it is.
        /// </summary>
        public static string getNameNum(string name, bool blnUseChaldean, bool blnYasVowel)
        {
            int total = (name ?? "").Sum(c => getLetterValue(c, blnUseChaldean));
            return getSingleDigitNo(total).ToString();
        }

        public static string getFriendlyNums(int no)
        {
            return friendlyNums[getSingleDigitNo(no)];
        }

        public static string getUNFriendlyNums(int no)
        {
            return unfriendlyNums[getSingleDigitNo(no)];
        }

        /// <summary>
        /// Asks the numerology prediction route for the person in Properties["NumerologyInput"]
        /// (with the birth, life path and name numbers worked out here) and keeps the reply's list of
        /// predictions (JSON of clsnumprediction) in Properties["Prediction"].
        /// </summary>
        public static void getnumPRedictionres()
        {
            bdshort numero = clsGen.getNumeroData();
            int birthno = calNumberTotal(numero.Date);
            int lifepathno = calNumberTotal(numero.Date + numero.Month + numero.Year);
            string nameno = getNameNum(numero.Name, numero.blnUseChaldean, numero.blnYasVowel);
            string resp = clsApi.webResponsePost(JsonConvert.SerializeObject(numero), "http://predictions.example/numero/getNumPrediction?lang="
                + ((int)clsAppSettings.DefaultLanguage).ToString() + "&birthno=" + birthno + "&lifepathno=" + lifepathno + "&nameno=" + nameno);
            Dictionary<string, string> obj_res = JsonConvert.DeserializeObject<Dictionary<string, string>>(resp);
            Application.Current.Properties["Prediction"] = obj_res["Prediction"];
        }
    }
}
