using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using birthData.Host;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace birthData.Tests
{
    /// <summary>The ApiServer stand-in, started once in this process on the ports tests/run.sh names.</summary>
    public static class Server
    {
        public static readonly List<string> Mails = new List<string>();
        private static readonly StringWriter RequestLog = new StringWriter();
        /// <summary>The stand-in's log: one line a request, with its scheme, host and path.</summary>
        public static readonly TextWriter Requests = TextWriter.Synchronized(RequestLog);

        /// <summary>The log so far (its writer locks itself while it writes).</summary>
        public static string RequestsSoFar() { lock (Requests) return RequestLog.ToString(); }
        private static bool started;

        public static void Ensure()
        {
            if (started) return;
            started = true;
            // the app's storage folder (MyDocuments, read once) lies in a folder of the tests' own, as the host's lies in the phone's
            var home = Path.Combine(Path.GetTempPath(), "birthdata-tests-home-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(home, "Documents"));
            Environment.SetEnvironmentVariable("HOME", home);
            ApiServer.Store.FilePath = Path.Combine(Path.GetTempPath(), "birthdata-tests-" + Guid.NewGuid().ToString("N") + ".json");
            ApiServer.Program.Log = Requests;
            ApiServer.Smtp.MailReceived += mail => { lock (Mails) Mails.Add(mail); };
            ApiServer.Program.Start(
                int.Parse(Environment.GetEnvironmentVariable("API_PORT") ?? "18787"),
                int.Parse(Environment.GetEnvironmentVariable("SMTP_PORT") ?? "587"),
                Environment.GetEnvironmentVariable("SSL_CERT_FILE") ?? Path.Combine(Path.GetTempPath(), "apiserver-ca.pem"));
        }
    }

    /// <summary>A user at the stand-in phone: the app started from its start, as the host starts it.</summary>
    public class AppSession
    {
        public Phone Phone { get; }
        public List<string> Printed { get; } = new List<string>();
        private readonly int requestsFrom;

        /// <summary>The requests the stand-in answered since this session started.</summary>
        public string Requests => Server.RequestsSoFar().Substring(requestsFrom);

        /// <param name="home">the phone's folder: a new one, or one a session used before (the same phone started again)</param>
        public AppSession(string home = null)
        {
            Server.Ensure();
            requestsFrom = Server.RequestsSoFar().Length;
            Environment.SetEnvironmentVariable("BIRTHDATA_HOME", home ?? Path.Combine(Path.GetTempPath(), "birthdata-phone-" + Guid.NewGuid().ToString("N")));
            // a fresh start: no user, no chart loaded, no groups read
            Gen_Classes.clsGen.isUserLogin = false;
            App.userdet = null;
            AstroClasses.clsAstroCalc.pp = null;
            Gen_Classes.clsGen.FolderCategory = null;
            Phone.Output = line => { lock (Printed) Printed.Add(line); };
            Phone = Phone.Start();
        }

        public static void Register(AppSession app, string name, string email, string password) =>
            app.Do("tap btnregister", "type entName " + name, "type entEmail " + email, "type entphone 9876543210",
                "type entpassword " + password, "tap register");

        public static string NewEmail(string name) => name.ToLowerInvariant() + Guid.NewGuid().ToString("N").Substring(0, 6) + "@mail.example";

        /// <summary>A new user, registered and logged in: HomePage is up.</summary>
        public static AppSession LoggedIn(string name = "Asha")
        {
            var app = new AppSession();
            var email = NewEmail(name);
            Register(app, name, email, "secret");
            app.Do("type entEmail " + email, "type entPassword secret", "tap btnlogin");
            return app;
        }

        /// <summary>Logged in, and a birth entered in PopupBD (from the horoscope tile) and shown.</summary>
        public static AppSession WithChart(string name = "Asha", string date = "15 8 1990", string time = "10 30")
        {
            var app = LoggedIn(name);
            var d = date.Split(' ');
            var t = time.Split(' ');
            app.Do("tap lblhoro", "type entName " + name, "type entDate " + d[0], "type entMonth " + d[1], "type entYear " + d[2],
                "type entHour " + t[0], "type entminutes " + t[1], "tap spShowKundli");
            return app;
        }

        public string Screen => Phone.Screen();

        /// <summary>Runs commands in order and returns the screen after the last.</summary>
        public string Do(params string[] commands)
        {
            foreach (var command in commands)
            {
                Phone.Screen();
                Phone.Do(command);
            }
            return Phone.Screen();
        }

        public string Page => Phone.TopPage()?.GetType().Name;

        public bool Toasted(string text) => Printed.Any(p => p.StartsWith("[toast]") && p.Contains(text));
    }
}
