/*
 * Sets up per-user storage under Documents/Data and fills it with birth records and group or
 * category maps, taken from a web API when online or from defaults otherwise.
 * createUserBirthDataFolder has to run first, because it sets the static paths that every other
 * method here reads. loadDataInFirstRun writes the birth list and group map as JSON into those
 * files. readonlinecatergories and readofflinecategory save a category map through
 * createGroupfile, which writes only after the media library permission check passes.
 * readonlinecatergories also creates one subfolder per category and stores the map in
 * clsGen.FolderCategory.
 */
using System;
using System.Collections.Generic;
using birthData.Models;
using Newtonsoft.Json;
using Xamarin.Essentials;
using System.Linq;
using System.IO;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;
namespace birthData.Gen_Classes
{
    class clsAPIbirthdatamethods
    {
        /// <summary>
        /// These static paths are set by createUserBirthDataFolder and stay null until it has run,
        /// so later methods would build paths from null.
        /// </summary>
        public static string birthdatafile;
        public static string userdataFolder;
        public static string offlineDataFolder;
        public static string birthdatafoldersfile;
        /// <summary>
        /// Creates Data, Data/RawData and Data/&lt;userid&gt; under Documents, each only if it is
        /// missing, plus an empty folderinfo.info. The BirthData.txt path is only computed here;
        /// for userid "42" it becomes Documents/Data/42/BirthData.txt.
        /// </summary>
        public static void createUserBirthDataFolder(string userid)
        {
            string extDir = System.Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)+"/Data";
            if (!Directory.Exists(extDir))
            {
                Directory.CreateDirectory(extDir);
            }
            offlineDataFolder = System.IO.Path.Combine(extDir ,"RawData");
            if (!Directory.Exists(offlineDataFolder))
            {
            Directory.CreateDirectory(offlineDataFolder);

            }
            userdataFolder = System.IO.Path.Combine(extDir, userid);
            if (!Directory.Exists(userdataFolder))
            {
                Directory.CreateDirectory(userdataFolder);
            }
            birthdatafoldersfile = userdataFolder + "/folderinfo.info";
            if (!File.Exists(birthdatafoldersfile))
            {   
                // Close releases the handle that File.Create opens, so the later File.WriteAllText
                // on this path can open the file.
                File.Create(birthdatafoldersfile).Close();
            }
            birthdatafile = System.IO.Path.Combine(userdataFolder, "BirthData.txt");
        }
        /// <summary>
        /// Posts the serialized user details to the API. On a successful response the "Groups" and
        /// "AllBirthdata" values are JSON strings themselves, so each is deserialized a second
        /// time. If the call fails or there is no connection, the group map falls back to
        /// c1→BirthData and c2→Other and the birth list stays empty, so "[]" is written.
        /// </summary>
        public static void loadDataInFirstRun(clsUserDetails userpref)
        {
            string birthdatafoldersstring = "";
            string birthdatastring ="";
            List<birthdata> birthdataList = new List<birthdata>();
            Dictionary<string, string> folderinfo = new Dictionary<string, string>();
            if (clsGen.NetConnected)
            {
                var groupbirthdata = userpref;
                string posturl = "https://api.birthchart.example/bd/getAllBdandGroup";
                var postresult = clsApi.webResponsePost(Newtonsoft.Json.JsonConvert.SerializeObject(groupbirthdata), posturl);
                // Only a first status element equal to "1" counts as success; any other value
                // takes the default groups.
                if (clsApi.chkErrstatus(postresult)[0] == "1")
                {
                    // Creates or empties BirthData.txt before it is filled at the end of the
                    // method.
                    File.Create(birthdatafile).Close();
                    var groupResult = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(postresult);
                    folderinfo = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(groupResult["Groups"]);

                    if (groupResult["AllBirthdata"] != null)
                    {
                        var birthdatastringResult = groupResult["AllBirthdata"];
                        birthdataList = Newtonsoft.Json.JsonConvert.DeserializeObject<List<birthdata>>(birthdatastringResult);
                        // Records with status 2 or 3 are dropped before saving; records with any
                        // other status are kept.
                        birthdataList = birthdataList.Where(x => x.status != 2 && x.status != 3).ToList();
                    }
                }
                else
                {
                    folderinfo.Add("c1", "BirthData");
                    folderinfo.Add("c2", "Other");
                }
            }
            else
            {
                folderinfo.Add("c1", "BirthData");
                folderinfo.Add("c2", "Other");
            }
            birthdatafoldersstring = JsonConvert.SerializeObject(folderinfo);
            birthdatastring = Newtonsoft.Json.JsonConvert.SerializeObject(birthdataList);
            // Both files are rewritten on every path that reaches this point, including the
            // offline one.
            File.WriteAllText(birthdatafile, birthdatastring);
            File.WriteAllText(birthdatafoldersfile, birthdatafoldersstring);
        }


        /// <summary>
        /// Reads the stored login JSON from Preferences and does nothing if none is stored.
        /// Otherwise it posts the JSON to bd/getCat and expects a key→folder-name map; an empty map
        /// becomes other→Birthdata. Any exception is swallowed, so a failed call leaves
        /// clsGen.FolderCategory as it was.
        /// </summary>
        public static void readonlinecatergories()
        {
            var logininfo = Preferences.Get(clsConstants.logindetails, "");
            if (!string.IsNullOrEmpty(logininfo))
            {
                try
                {
                    var userinfo = JsonConvert.DeserializeObject<clsUserDetails>(logininfo);
                    var dd = JsonConvert.DeserializeObject<Dictionary<string, string>>(clsApi.PostApijson("bd/getCat", logininfo, "https://api.birthchart.example/"));
                    if (dd.Count <= 0)
                    {
                        dd.Add("other", "Birthdata");
                    }
                    // createGroupfile is async void and is not awaited, so its file write can
                    // finish after the folders below are created and after this method returns.
                    createGroupfile(dd);
                    foreach (var item in dd)
                    {
                        // Creates one subfolder per map value. CreateDirectory leaves existing
                        // folders alone, so repeated runs do no harm.
                        Directory.CreateDirectory(userdataFolder + "/" + item.Value);
                    }
                    clsGen.FolderCategory = dd;
                }
                catch (Exception)
                {
                }
            }

        }
        /// <summary>
        /// Asks for media library permission on the very first launch or whenever it is not
        /// granted, and returns true only if the final status is Granted. If the request result
        /// lacks the permission key, the earlier status stands.
        /// </summary>
        private static async Task<bool> checkPermission()
        {
            var status = await Plugin.Permissions.CrossPermissions.Current.CheckPermissionStatusAsync(Plugin.Permissions.Abstractions.Permission.MediaLibrary);
            if (VersionTracking.IsFirstLaunchEver || status != Plugin.Permissions.Abstractions.PermissionStatus.Granted)
            {
                // Best practice to always check that the key exists
                var results = await Plugin.Permissions.CrossPermissions.Current.RequestPermissionsAsync(Plugin.Permissions.Abstractions.Permission.MediaLibrary);
                if (results.ContainsKey(Plugin.Permissions.Abstractions.Permission.MediaLibrary))
                    status = results[Plugin.Permissions.Abstractions.Permission.MediaLibrary];
            }
            if (status == Plugin.Permissions.Abstractions.PermissionStatus.Granted)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Serializes dict over the previous contents of folderinfo.info, rebuilding the path from
        /// userdataFolder. If permission is refused, nothing is written.
        /// </summary>
        public static async void createGroupfile(Dictionary<string, string> dict)
        {
            if (await checkPermission())
            {
                birthdatafoldersfile = userdataFolder + "/folderinfo.info";
                if (!File.Exists(birthdatafoldersfile))
                {
                    File.Create(birthdatafoldersfile).Close();
                }
                File.WriteAllText(birthdatafoldersfile, JsonConvert.SerializeObject(dict));
            }
        }


        /// <summary>
        /// Makes sure the user folder exists, then saves the default other→Birthdata map through
        /// createGroupfile.
        /// </summary>
        public static  void readofflinecategory()
        {
            if (! Directory.Exists(userdataFolder))
            {
                Directory.CreateDirectory(userdataFolder);
            }
            if (Directory.GetDirectories(userdataFolder) == null)
            {
                Directory.CreateDirectory(userdataFolder + "/Birthdata");
            }
            createGroupfile(new Dictionary<string, string>() { { "other", "Birthdata" } } );
        }
    }
}
