// Stand-in for gen/getFirstRunData, the app's first-run data: "Language" (the language file: a list
// of entries with the English text and its text in other languages) and "Wartime" (the war/summer
// time tables), each a JSON text. Plainest form: a few texts in Hindi, and empty war-time tables.
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ApiServer
{
    public static partial class Routes
    {
        private static readonly string[,] Hindi =
        {
            { "Horoscope", "कुंडली" }, { "Predictions", "भविष्यफल" }, { "Remedies", "उपाय" },
            { "Numerology", "अंक ज्योतिष" }, { "Language", "भाषा" }, { "Tithi", "तिथि" },
            { "Nakshatra", "नक्षत्र" }, { "Today", "आज" },
        };

        private static string FirstRunData(Request r)
        {
            var language = new List<Dictionary<string, string>>();
            for (int i = 0; i < Hindi.GetLength(0); i++)
                language.Add(new Dictionary<string, string> { ["English"] = Hindi[i, 0], ["Hindi"] = Hindi[i, 1] });
            var wartime = new Dictionary<string, string>
            {
                ["CountryDetails"] = "[]", ["CountryCorr"] = "[]", ["PlaceCorr"] = "[]", ["ZoneCorr"] = "[]", ["decKey"] = "",
            };
            return JsonConvert.SerializeObject(new Dictionary<string, string>
            {
                ["Language"] = JsonConvert.SerializeObject(language),
                ["Wartime"] = JsonConvert.SerializeObject(wartime),
            });
        }
    }
}
