// Stand-in for the phone's half of Xamarin.Essentials (the served package only throws off a phone).
// Preferences are kept in a JSON file, FileSystem is a folder, Connectivity reports Internet;
// the other classes carry only the members the app calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        /// <summary>BIRTHDATA_HOME, else ~/.birthData.</summary>
        public static string AppDataDirectory
        {
            get
            {
                var dir = Environment.GetEnvironmentVariable("BIRTHDATA_HOME");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".birthData");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
    }

    public static class Preferences
    {
        private static readonly object Gate = new object();
        private static string FilePath => Path.Combine(FileSystem.AppDataDirectory, "preferences.json");

        private static Dictionary<string, string> Load()
        {
            if (!File.Exists(FilePath))
                return new Dictionary<string, string>();
            return JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath)) ?? new Dictionary<string, string>();
        }

        private static void Save(Dictionary<string, string> values) =>
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(values));

        public static bool ContainsKey(string key)
        {
            lock (Gate) return Load().ContainsKey(key);
        }

        public static string Get(string key, string defaultValue)
        {
            lock (Gate) return Load().TryGetValue(key, out var value) ? value : defaultValue;
        }

        public static void Set(string key, string value)
        {
            lock (Gate)
            {
                var values = Load();
                values[key] = value;
                Save(values);
            }
        }

        /// <summary>An empty sharedName is the default store, as on the phone (the app passes "").</summary>
        public static void Set(string key, string value, string sharedName) =>
            Set(string.IsNullOrWhiteSpace(sharedName) ? key : sharedName + "/" + key, value);

        public static void Remove(string key)
        {
            lock (Gate)
            {
                var values = Load();
                if (values.Remove(key))
                    Save(values);
            }
        }

        public static void Clear()
        {
            lock (Gate) Save(new Dictionary<string, string>());
        }
    }

    public enum NetworkAccess { Unknown, None, Local, ConstrainedInternet, Internet }

    public class ConnectivityChangedEventArgs : EventArgs
    {
        public ConnectivityChangedEventArgs(NetworkAccess access) => NetworkAccess = access;
        public NetworkAccess NetworkAccess { get; }
    }

    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess => NetworkAccess.Internet;
        public static event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged { add { } remove { } }
    }

    public enum DeviceType { Unknown, Physical, Virtual }

    public static class DeviceInfo
    {
        public static string Name => Environment.MachineName;
        public static string Model => "Stand-in phone";
        public static string Manufacturer => "birthData host";
        public static string VersionString => Environment.OSVersion.VersionString;
        public static string Platform => "Android";
        public static string Idiom => "Phone";
        public static DeviceType DeviceType => DeviceType.Virtual;
    }

    public static class AppInfo
    {
        public static string PackageName => "birthData";
    }

    public static class VersionTracking
    {
        public static string CurrentVersion => "1.0";

        /// <summary>True until the app has started once on this device (kept in Preferences).</summary>
        public static bool IsFirstLaunchEver
        {
            get
            {
                var first = !Preferences.ContainsKey("VersionTracking.Launched");
                Preferences.Set("VersionTracking.Launched", "true");
                return first;
            }
        }
    }

    public class Locale
    {
        public Locale(string language, string country, string name)
        {
            Language = language;
            Country = country;
            Name = name;
        }

        public string Language { get; }
        public string Country { get; }
        public string Name { get; }
    }

    public class SpeechOptions
    {
        public Locale Locale { get; set; }
    }

    public static class TextToSpeech
    {
        public static Task<IEnumerable<Locale>> GetLocalesAsync() =>
            Task.FromResult<IEnumerable<Locale>>(new[]
            {
                new Locale("en", "IN", "English (India)"),
                new Locale("hi", "IN", "Hindi (India)"),
                new Locale("en", "US", "English (US)"),
            });

        /// <summary>Where the stand-in phone says what it speaks (the platform sets it).</summary>
        public static Action<string> Output = Console.WriteLine;

        /// <summary>The stand-in phone speaks by printing what it says.</summary>
        public static Task SpeakAsync(string text, SpeechOptions options = null, CancellationToken cancelToken = default)
        {
            cancelToken.ThrowIfCancellationRequested();
            Output($"[speak {options?.Locale?.Language ?? "en"}] {text}");
            return Task.CompletedTask;
        }
    }

    public enum SensorSpeed { Default, UI, Game, Fastest }

    public struct CompassData
    {
        public CompassData(double headingMagneticNorth) => HeadingMagneticNorth = headingMagneticNorth;
        public double HeadingMagneticNorth { get; }
    }

    public class CompassChangedEventArgs : EventArgs
    {
        public CompassChangedEventArgs(CompassData reading) => Reading = reading;
        public CompassData Reading { get; }
    }

    public class FeatureNotSupportedException : NotSupportedException
    {
        public FeatureNotSupportedException() { }
        public FeatureNotSupportedException(string message) : base(message) { }
    }

    public static class Compass
    {
        public static event EventHandler<CompassChangedEventArgs> ReadingChanged;
        public static bool IsMonitoring { get; private set; }

        public static void Start(SensorSpeed sensorSpeed, bool applyLowPassFilter = false) => IsMonitoring = true;
        public static void Stop() => IsMonitoring = false;

        /// <summary>The platform hands in a heading it has read; monitoring passes it on.</summary>
        public static void OnReading(double headingMagneticNorth)
        {
            if (IsMonitoring)
                ReadingChanged?.Invoke(null, new CompassChangedEventArgs(new CompassData(headingMagneticNorth)));
        }
    }
}
