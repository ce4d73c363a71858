// Sign-in stand-in: keeps registered users and checks their passwords. The trial/licence check
// always refuses, so the app asks for a login; the app's own licence (auth/authapp) is refused too.
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ApiServer
{
    public static partial class Routes
    {
        static Routes()
        {
            Table["loginregister/TrialMode"] = r => "\"Login Mandatory\"";
            Table["auth/authapp"] = r => "{\"Message\":\"Login Mandatory\"}";
            Table["loginregister/SaveException"] = r => "\"saved\"";
            Table["loginregister/register"] = Register;
            Table["loginregister/login"] = Login;
            Table["loginregister/chkuser"] = r => Store.Update(d => d.Section("users")[Email(r)] != null) ? "true" : "false";
            Table["loginregister/changepass"] = ChangePassword;
            Table["gen/getFirstRunData"] = FirstRunData;
            AddBirthDataRoutes();
            AddAstrologyRoutes();
        }

        static partial void AddBirthDataRoutes();
        static partial void AddAstrologyRoutes();

        private static string Email(Request r) => (r.Str("Email") ?? "").Trim().ToLowerInvariant();

        private static string Register(Request r)
        {
            var email = Email(r);
            if (email == "" || string.IsNullOrEmpty(r.Str("password"))) return "\"Registration Failed\"";
            return Store.Update(d =>
            {
                var users = d.Section("users");
                if (users[email] != null) return "\"User Already Exists\"";
                var user = new JObject
                {
                    ["Userid"] = "U" + (users.Count + 1),
                    ["Name"] = r.Str("Name"),
                    ["Email"] = email,
                    ["Phone"] = r.Str("Phone"),
                    ["password"] = r.Str("password"),
                    ["startdate"] = r.Str("startdate") ?? DateTime.Now.ToString("s"),
                };
                users[email] = user;
                return new JObject { ["Userid"] = user["Userid"], ["Email"] = email }.ToString(Formatting.None);
            });
        }

        private static string Login(Request r)
        {
            var email = Email(r);
            return Store.Update(d =>
            {
                var user = d.Section("users")[email] as JObject;
                if (user == null || (string)user["password"] != r.Str("password"))
                    return Result("Error", "Invalid Email or Password");
                var details = new JObject
                {
                    ["Userid"] = user["Userid"],
                    ["Name"] = user["Name"],
                    ["Email"] = email,
                    ["Phone"] = user["Phone"],
                    ["Token"] = Guid.NewGuid().ToString("N"),
                    ["sessionid"] = Guid.NewGuid().ToString("N"),
                    ["device_id"] = r.Str("device_id"),
                    ["startdate"] = user["startdate"],
                    ["login_status"] = true,
                    ["loginStatus"] = true,
                };
                return Result("Success", details.ToString(Formatting.None));
            });
        }

        private static string ChangePassword(Request r)
        {
            var email = Email(r);
            return Store.Update(d =>
            {
                if (!(d.Section("users")[email] is JObject user) || string.IsNullOrEmpty(r.Str("password")))
                    return "\"Password not changed\"";
                user["password"] = r.Str("password");
                return "\"Password Changed Successfull\"";
            });
        }

        public static string Result(string response, string result) =>
            new JObject { ["Response"] = response, ["Result"] = result }.ToString(Formatting.None);
    }
}
