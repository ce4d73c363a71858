using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using birthData.Models;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace birthData.Gen_Classes
{
    /// <summary>
    /// One entry of the language file: the English text (the key the app asks with) and its text in
    /// each language of the language setting.
    /// </summary>
    public class Language
    {
        public string English { get; set; }
        public string Hindi { get; set; }
        public string Punjabi { get; set; }
        public string Gujarati { get; set; }
        public string Marathi { get; set; }
        public string Bengali { get; set; }
        public string Oriya { get; set; }
        public string Kannad { get; set; }
        public string Malayalam { get; set; }
        public string Tamil { get; set; }
        public string Telgu { get; set; }
        public string French { get; set; }
        public string German { get; set; }
        public string Dutch { get; set; }
        public string Spanish { get; set; }

        public string getText(language lang)
        {
            switch (lang)
            {
                case language.Hindi: return Hindi;
                case language.Punjabi: return Punjabi;
                case language.Gujarati: return Gujarati;
                case language.Marathi: return Marathi;
                case language.Bengali: return Bengali;
                case language.Oriya: return Oriya;
                case language.Kannad: return Kannad;
                case language.Malayalam: return Malayalam;
                case language.Tamil: return Tamil;
                case language.Telgu: return Telgu;
                case language.French: return French;
                case language.German: return German;
                case language.Dutch: return Dutch;
                case language.Spanish: return Spanish;
                default: return English;
            }
        }
    }

    public class clsLanguage
    {
        /// <summary>
        /// The language file's entries (HomePage fills it from the first-run data or Preferences
        /// "LanguageData"; loadLangaugeAsync from the first-run route, else clsURLs.langfilepath).
        /// </summary>
        public static List<Language> languagelst = new List<Language>();

        public static string[] monthnameHindi = { "जनवरी", "फ़रवरी", "मार्च", "अप्रैल", "मई", "जून", "जुलाई", "अगस्त", "सितंबर", "अक्टूबर", "नवंबर", "दिसंबर" };

        /// <summary>
        /// The text of str in the language setting; str itself in English or when the file lacks it.
        /// </summary>
        public static string getLanguageString(string str)
        {
            if (string.IsNullOrEmpty(str) || clsAppSettings.DefaultLanguage == language.English || languagelst == null)
                return str;
            var item = languagelst.FirstOrDefault(l => l != null && string.Equals(l.English?.Trim(), str.Trim(), StringComparison.OrdinalIgnoreCase));
            string text = item?.getText(clsAppSettings.DefaultLanguage);
            return string.IsNullOrEmpty(text) ? str : text;
        }

        public static string getMonthNameString(int month)
        {
            if (clsAppSettings.DefaultLanguage == language.Hindi)
                return monthnameHindi[(month - 1) % 12];
            return getLanguageString(CultureInfo.InvariantCulture.DateTimeFormat.GetMonthName(month));
        }

        public static string getMonthNameString(DateTime dt)
        {
            return getMonthNameString(dt.Month);
        }

        public static string getDayOfWeekNameString(DateTime dt)
        {
            return getLanguageString(dt.DayOfWeek.ToString());
        }

        /// <summary>
        /// "d Month yyyy, hh:mm:ss" with the month in the language setting; the date alone when
        /// blnDateOnly.
        /// </summary>
        public static string getDateofBirthString(string d, string m, string y, string h, string mi, string s, bool blnDateOnly = false)
        {
            int month;
            string monthname = int.TryParse(m, out month) && month >= 1 && month <= 12 ? getMonthNameString(month) : m;
            string result = d + " " + monthname + " " + y;
            if (!blnDateOnly)
            {
                result += ", " + Convert.ToInt32(h).ToString("00") + ":" + Convert.ToInt32(mi).ToString("00") + ":" + Convert.ToInt32(s).ToString("00");
            }
            return result;
        }

        public static string getDateofBirthString(DateTime dt, bool blnDateOnly = false)
        {
            return getDateofBirthString(dt.Day.ToString(), dt.Month.ToString(), dt.Year.ToString(),
                dt.Hour.ToString(), dt.Minute.ToString(), dt.Second.ToString(), blnDateOnly);
        }

        /// <summary>
        /// Fills languagelst from the language data of the first-run route (written to the language
        /// file), or offline from the language file, or else from Preferences "LanguageData", and
        /// keeps it in Preferences "LanguageData".
        /// </summary>
        public Task loadLangaugeAsync()
        {
            try
            {
                string json = null;
                if (clsGen.NetConnected)
                {
                    try
                    {
                        json = JsonConvert.DeserializeObject<Dictionary<string, string>>(clsApi.PostApijson("gen/getFirstRunData",
                            JsonConvert.SerializeObject(new clsValidateUser()), "https://api.astro-service.example/"))["Language"];
                        Directory.CreateDirectory(clsURLs.directorypath);
                        File.WriteAllText(clsURLs.langfilepath, json);
                    }
                    catch (Exception)
                    {
                        json = null;   // the server failed: the data kept before
                    }
                }
                if (string.IsNullOrEmpty(json) && File.Exists(clsURLs.langfilepath))
                    json = File.ReadAllText(clsURLs.langfilepath);
                if (string.IsNullOrEmpty(json) && Preferences.ContainsKey("LanguageData"))
                    json = Preferences.Get("LanguageData", "");
                if (!string.IsNullOrEmpty(json))
                {
                    languagelst = JsonConvert.DeserializeObject<List<Language>>(json) ?? new List<Language>();
                    Preferences.Set("LanguageData", json);
                }
            }
            catch (Exception)
            {
                // a bad file leaves the texts in English
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Puts the texts of the labels, buttons, entries and pickers inside element into the
        /// language setting.
        /// </summary>
        public void LoadLanguage(Element element)
        {
            if (element == null)
                return;
            switch (element)
            {
                case Label lbl:
                    if (lbl.FormattedText != null)
                        foreach (var span in lbl.FormattedText.Spans)
                            span.Text = getLanguageString(span.Text);
                    else
                        lbl.Text = getLanguageString(lbl.Text);
                    break;
                case Button btn:
                    btn.Text = getLanguageString(btn.Text);
                    break;
                case Entry ent:
                    ent.Placeholder = getLanguageString(ent.Placeholder);
                    break;
                case Picker pkr:
                    pkr.Title = getLanguageString(pkr.Title);
                    break;
                case Page page:
                    page.Title = getLanguageString(page.Title);
                    break;
            }
            foreach (var child in ((IElementController)element).LogicalChildren.ToList())
            {
                LoadLanguage(child);
            }
        }
    }
}
