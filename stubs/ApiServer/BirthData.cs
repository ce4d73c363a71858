// Stand-in for the birth-data service (bd/*): each user's groups (categories) and saved birth data,
// kept per Userid in the Store under "bd", with the sync the app runs against it. Record status as
// the app reads it: 0 new, 1 edited, 2 deleted (awaiting confirmation elsewhere), 3 deletion
// confirmed, 5 restored. Errors that callers test with chkErrstatus come back as {"Message": ...};
// where a caller deserializes a dictionary, a plain JSON string (which fails to deserialize) is the
// refusal.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ApiServer
{
    public static partial class Routes
    {
        static partial void AddBirthDataRoutes()
        {
            Table["bd/getCat"] = r => ForUser(r.Str("Userid"), u => Groups(u).ToString(Formatting.None), Quote("Userid required"));
            Table["bd/addcat"] = AddGroup;
            Table["bd/editcat"] = RenameGroup;
            Table["bd/delgroup"] = DeleteGroup;
            Table["bd/saveupdate"] = r => SaveOne(r, "Birthdata Saved Successfully");
            Table["bd/editStatus"] = r => SaveOne(r, "Status Updated Successfully");
            Table["bd/getAllBdandGroup"] = r => ForUser(r.Str("Userid"), u => GroupsAndRecords(u, null, null).ToString(Formatting.None), Message("Userid required"));
            Table["bd/synclocalData"] = SyncLocal;
            Table["bd/confirmDelete"] = r => SetStatus(r, 3, "Deleted Successfully");
            Table["bd/restoreBD"] = r => SetStatus(r, 5, "Restored Successfully");
            Table["bd/getall"] = r => ForUser(r.Str("Userid"), u => RecordList(u), "[]");
            Table["bd/savelstbd"] = r => SaveList(r, true);
            Table["bd/syncManually"] = r => SaveList(r, false);
            Table["bd/Syncupdate"] = r => SaveList(r, false);
            Table["bd/DelMultiple"] = DeleteMultiple;
            Table["Horo/getbasicval"] = Astro.BasicValues;
        }

        private static string Quote(string text) => JsonConvert.SerializeObject(text);
        private static string Message(string text) => new JObject { ["Message"] = text }.ToString(Formatting.None);
        private static JValue Now() { var n = DateTime.Now; return new JValue(new DateTime(n.Year, n.Month, n.Day, n.Hour, n.Minute, n.Second)); }

        /// <summary>Runs work on the user's section of the store; without a Userid answers refusal.</summary>
        private static string ForUser(string userid, Func<JObject, string> work, string refusal)
        {
            if (string.IsNullOrWhiteSpace(userid)) return refusal;
            return Store.Update(d => work(d.Section("bd").Section(userid)));
        }

        /// <summary>The user's groups, id to name; a new user starts with the app's own two.</summary>
        private static JObject Groups(JObject user)
        {
            if (!(user["groups"] is JObject groups))
            {
                user["groups"] = groups = new JObject { ["c1"] = "BirthData", ["c2"] = "Other" };
                user["nextGroup"] = 3;
            }
            return groups;
        }

        private static JObject Records(JObject user) => user.Section("records");

        private static DateTime When(JToken t)
        {
            if (t == null || t.Type == JTokenType.Null) return DateTime.MinValue;
            if (t.Type == JTokenType.Date) return t.Value<DateTime>();
            return DateTime.TryParse(t.ToString(), CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d : DateTime.MinValue;
        }

        private static string Field(JObject o, string key) =>
            o?.Properties().FirstOrDefaultIgnoreCase(key);

        /// <summary>Keeps a record unless the stored copy is newer; true when kept.</summary>
        private static bool Upsert(JObject user, JObject record)
        {
            var id = Field(record, "birthdataId");
            if (string.IsNullOrEmpty(id)) return false;
            var records = Records(user);
            if (records[id] is JObject old && When(old["lastUpdatedt"]) > When(record["lastUpdatedt"])) return false;
            records[id] = record;
            return true;
        }

        /// <summary>{"Groups": json, "AllBirthdata": json list}, both nested as strings as the app reads them.</summary>
        private static JObject GroupsAndRecords(JObject user, DateTime? since, HashSet<string> leaveOut)
        {
            var list = new JArray(Records(user).Properties().Select(p => p.Value)
                .Where(v => since == null || When(v["lastUpdatedt"]) >= since)
                .Where(v => leaveOut == null || !leaveOut.Contains(Field((JObject)v, "birthdataId"))));
            return new JObject
            {
                ["Groups"] = Groups(user).ToString(Formatting.None),
                ["AllBirthdata"] = list.ToString(Formatting.None),
            };
        }

        private static string RecordList(JObject user) =>
            new JArray(Records(user).Properties().Select(p => p.Value)).ToString(Formatting.None);

        // bd/addcat?newcat=NAME, body the login details: the whole group list after adding.
        private static string AddGroup(Request r)
        {
            var name = (r.Query.TryGetValue("newcat", out var n) ? n : r.Str("newcat") ?? "").Trim();
            if (name == "") return Quote("Group name required");
            return ForUser(r.Str("Userid"), u =>
            {
                var groups = Groups(u);
                if (!groups.Properties().Any(p => string.Equals((string)p.Value, name, StringComparison.OrdinalIgnoreCase)))
                {
                    var next = (int?)u["nextGroup"] ?? groups.Count + 1;
                    while (groups["c" + next] != null) next++;
                    groups["c" + next] = name;
                    u["nextGroup"] = next + 1;
                }
                return groups.ToString(Formatting.None);
            }, Quote("Userid required"));
        }

        // bd/editcat?newcatname=NEW&oldcat=OLD (names, not ids).
        private static string RenameGroup(Request r)
        {
            r.Query.TryGetValue("newcatname", out var newName);
            r.Query.TryGetValue("oldcat", out var oldName);
            newName = (newName ?? "").Trim();
            if (newName == "") return Quote("Group name required");
            return ForUser(r.Str("Userid"), u =>
            {
                var group = Groups(u).Properties().FirstOrDefault(p => (string)p.Value == oldName);
                if (group == null) return Quote("Group not found");
                group.Value = newName;
                return Quote("Group Renamed Successfully");
            }, Quote("Userid required"));
        }

        // bd/delgroup?catname=NAME: the group goes and its birth data is marked deleted.
        private static string DeleteGroup(Request r)
        {
            r.Query.TryGetValue("catname", out var name);
            return ForUser(r.Str("Userid"), u =>
            {
                var group = Groups(u).Properties().FirstOrDefault(p => (string)p.Value == name);
                if (group == null) return Quote("Group not found");
                group.Remove();
                foreach (var record in Records(u).Properties().Select(p => (JObject)p.Value))
                    if (Field(record, "catid") == group.Name && record.Value<int?>("status") != 3)
                    {
                        record["status"] = 2;
                        record["lastUpdatedt"] = Now();
                    }
                return Quote("Group Deleted Successfully");
            }, Quote("Userid required"));
        }

        // bd/saveupdate, bd/editStatus: one birthdata, kept as sent (its status says new, edited or deleted).
        private static string SaveOne(Request r, string done)
        {
            var record = r.Json as JObject;
            if (record == null || string.IsNullOrEmpty(Field(record, "birthdataId"))) return Message("birthdataId required");
            return ForUser(Field(record, "Userid"), u =>
            {
                Upsert(u, record);
                return Quote(done);
            }, Message("Userid required"));
        }

        /// <summary>The user a record belongs to: its Userid, else the user who holds its birthdataId.</summary>
        private static JObject Owner(JObject all, JObject record)
        {
            var userid = Field(record, "Userid");
            if (!string.IsNullOrEmpty(userid) && all[userid] is JObject user) return user;
            var id = Field(record, "birthdataId") ?? Field(record, "Id");
            return all.Properties().Select(p => p.Value as JObject)
                .FirstOrDefault(u => u != null && id != null && Records(u)[id] != null);
        }

        // bd/confirmDelete (status 3), bd/restoreBD (status 5): a list of birthdata from the server.
        private static string SetStatus(Request r, int status, string done)
        {
            if (!(r.Json is JArray list)) return Message("List of birthdata required");
            return Store.Update(d =>
            {
                var all = d.Section("bd");
                var changed = 0;
                foreach (var item in list.OfType<JObject>())
                {
                    var id = Field(item, "birthdataId");
                    if (id != null && Owner(all, item) is JObject user && Records(user)[id] is JObject record)
                    {
                        record["status"] = status;
                        record["lastUpdatedt"] = Now();
                        changed++;
                    }
                }
                return changed > 0 || list.Count == 0 ? Quote(done) : Message("Birthdata not found");
            });
        }

        // bd/synclocalData: ["<json list of changed birthdata>", "<json login details>"] ->
        // ["Success", "{Groups, AllBirthdata}"] with the records changed since the caller's
        // lastSyncedDate, other than the ones it has just sent and that were kept (a sent copy older
        // than the stored one gets the stored one back, e.g. a deletion made on another device).
        private static string SyncLocal(Request r)
        {
            if (!(r.Json is JArray parts) || parts.Count < 2) return Message("Sync data required");
            var sent = JToken.Parse(parts[0].ToString()) as JArray ?? new JArray();
            var userpref = JToken.Parse(parts[1].ToString()) as JObject ?? new JObject();
            var since = When(userpref["lastSyncedDate"]);
            var sentIds = new HashSet<string>();
            return ForUser(Field(userpref, "Userid"), u =>
            {
                foreach (var record in sent.OfType<JObject>()) if (Upsert(u, record)) sentIds.Add(Field(record, "birthdataId"));
                var reply = GroupsAndRecords(u, since, sentIds).ToString(Formatting.None);
                return new JArray("Success", reply).ToString(Formatting.None);
            }, Message("Userid required"));
        }

        // bd/savelstbd (answers the user's whole list), bd/syncManually and bd/Syncupdate (answer success).
        private static string SaveList(Request r, bool answerList)
        {
            if (!(r.Json is JArray list)) return Message("List of birthdata required");
            var first = Field(list.First as JObject, "Userid");
            return Store.Update(d =>
            {
                var all = d.Section("bd");
                foreach (var record in list.OfType<JObject>())
                {
                    var userid = Field(record, "Userid") ?? first;
                    if (!string.IsNullOrEmpty(userid)) Upsert(all.Section(userid), record);
                }
                if (!answerList) return Quote("Sync Successfully");
                return string.IsNullOrEmpty(first) ? "[]" : RecordList(all.Section(first));
            });
        }

        // bd/DelMultiple: the changes the user accepted (displaychanges: Id, Userid, status, update);
        // an accepted deletion is confirmed (status 3). Answers the user's list.
        private static string DeleteMultiple(Request r)
        {
            if (!(r.Json is JArray list)) return Message("List of changes required");
            return Store.Update(d =>
            {
                var all = d.Section("bd");
                JObject owner = null;
                foreach (var change in list.OfType<JObject>())
                {
                    var user = Owner(all, change);
                    if (user == null) continue;
                    owner = user;
                    if (change.Value<int?>("status") == 2 && change.Value<bool?>("update") == true
                        && Records(user)[Field(change, "Id") ?? ""] is JObject record)
                    {
                        record["status"] = 3;
                        record["lastUpdatedt"] = Now();
                    }
                }
                return owner == null ? "[]" : RecordList(owner);
            });
        }
    }
}
