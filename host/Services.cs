// Plain stand-ins for the platform services the app takes from DependencyService.
using System;
using System.IO;
using birthData.Interfaces;
using birthData_Lordenex.Interfaces;
using birthData_Lordenex.Models;
using Xamarin.Forms;

namespace birthData.Host
{
    /// <summary>
    /// Toast text goes to the console through Phone.Print with a "[toast]" prefix, so it appears
    /// among the rest of the program's output.
    /// </summary>
    public class ToastMessage : IToastMessage
    {
        public void Show(string message) => Phone.Print("[toast] " + message);
        /// <summary>
        /// The long-display flag has no console meaning, so both overloads print the same line.
        /// </summary>
        public void Show(string message, bool showlong) => Show(message);
    }

    public class ServiceIMEI : IServiceIMEI
    {
        /// <summary>This device's id: DEVICE_ID, else a fixed one.</summary>
        public string getImei() => Environment.GetEnvironmentVariable("DEVICE_ID") ?? "356938035643809";
    }

    public class AppFiles : IAppFiles
    {
        /// <summary>Reads src/Assets (copied beside the program as Assets/).</summary>
        public string readassets(string path)
        {
            // Backslashes in the asset path become forward slashes before it is joined under the
            // program's base directory and "Assets", so a relative path written with either
            // separator names the same file.
            var file = Path.Combine(AppContext.BaseDirectory, "Assets", path.Replace('\\', '/'));
            // A missing file gives null instead of throwing, so callers must check the result for
            // null.
            return File.Exists(file) ? File.ReadAllText(file) : null;
        }
    }

    public class ActivityIndicator : IActivityIndicator
    {
        public void InitLoadingPage(ContentPage loadingIndicatorPage = null) { }
        /// <summary>
        /// The loading text is printed rather than drawn; HideLoadingPage and UpdateText below
        /// print in the same way.
        /// </summary>
        public void ShowLoadingPage(string Text = "Loading...") => Phone.Print("[loading] " + Text);
        public void HideLoadingPage() => Phone.Print("[loading done]");
        public void UpdateText(string text) => Phone.Print("[loading] " + text);
    }

    public class ShareText : IShare
    {
        public void Share(string text) => Phone.Print("[share]\n" + text);
        public void ShareUri(string uri) => Phone.Print("[share] " + uri);
    }

    public class ShareImage : IShareImage
    {
        public void share(ImageSource imgsource) => Phone.Print("[share image] " + imgsource);
    }

    public class AdInterstitial : IAdInterstitial
    {
        public void ShowAd() { }
    }

    public class CloseApplication : ICloseApplication
    {
        /// <summary>
        /// When Phone.Current is null the call does nothing.
        /// </summary>
        public void closeApplication() => Phone.Current?.Close();
    }

    public class FileDeleter : IDeleteFile
    {
        public void DeleteFile(string source)
        {
            // The existence check makes deleting an absent file a no-op instead of a failure.
            if (File.Exists(source)) File.Delete(source);
        }
    }

    public class GetCurrentVersion : IGetCurrentVersion
    {
        /// <summary>
        /// The version is read from Xamarin.Essentials VersionTracking rather than from any store.
        /// </summary>
        public string GetAndroidStoreAppVersion() => Xamarin.Essentials.VersionTracking.CurrentVersion;
    }

    public class Getpath : IGetpath
    {
        /// <summary>
        /// Only joins AppDataDirectory, folder and Filename; the folder is not created here, so
        /// CreateFolder must run first if it may not exist.
        /// </summary>
        public string GetFilePath(string folder, string Filename) =>
            Path.Combine(Xamarin.Essentials.FileSystem.AppDataDirectory, folder, Filename);

        public bool CreateFolder(string Foldername)
        {
            // CreateDirectory also makes missing parent folders and does nothing when the folder
            // exists, so the method returns true in every case that does not throw.
            Directory.CreateDirectory(Path.Combine(Xamarin.Essentials.FileSystem.AppDataDirectory, Foldername));
            return true;
        }
    }

    public class KeyboardHelper : IKeyboardHelper
    {
        public void HideKeyboard() { }
    }

    public class FindandRegister : IFindandRegister
    {
        /// <summary>
        /// In-memory name table: registering a name again replaces the earlier control, looking up
        /// an unknown name gives null, and removing an unknown name does nothing.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<string, object> names = new System.Collections.Generic.Dictionary<string, object>();
        public object FindByName(string name) => names.TryGetValue(name, out var value) ? value : null;
        public void registerControl(string name, object scopedElement) => names[name] = scopedElement;
        public void UnregisterName(string name) => names.Remove(name);
    }

    /// <summary>The payment gateway can't be had: every payment stays unpaid.</summary>
    public class Payment : IPayment
    {
        /// <summary>
        /// Neither argument is read; every call just prints the same line.
        /// </summary>
        public void payemntviaRazorPay(clsAskQuestion qustion, clsPayment payment) =>
            Phone.Print("[payment] not paid");
    }
}
