// The stand-in's records, kept in one JSON file (API_DATA, else apiserver-data.json).
using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ApiServer
{
    public static class Store
    {
        private static readonly object Gate = new object();
        public static string FilePath = Environment.GetEnvironmentVariable("API_DATA") ?? "apiserver-data.json";

        /// <summary>Runs change on the whole store and saves it.</summary>
        public static T Update<T>(Func<JObject, T> change)
        {
            lock (Gate)
            {
                var data = File.Exists(FilePath) ? JObject.Parse(File.ReadAllText(FilePath)) : new JObject();
                var result = change(data);
                File.WriteAllText(FilePath, data.ToString(Formatting.Indented));
                return result;
            }
        }

        /// <summary>The object under key, made when missing.</summary>
        public static JObject Section(this JObject data, string key)
        {
            if (!(data[key] is JObject section))
                data[key] = section = new JObject();
            return section;
        }
    }
}
