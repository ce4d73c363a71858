// The mail server stand-in: takes a message over SMTP (STARTTLS offered, no AUTH) and prints it,
// so the user can read the OTP the app mails.
using System;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace ApiServer
{
    public static class Smtp
    {
        public static event Action<string> MailReceived;

        public static async Task Handle(TcpClient client)
        {
            Stream stream = client.GetStream();
            await Say(stream, "220 mail stand-in ready");
            var data = new StringBuilder();
            while (true)
            {
                var line = await Program.ReadLine(stream);
                var verb = line.Split(' ')[0].ToUpperInvariant();
                switch (verb)
                {
                    case "EHLO":
                    case "HELO":
                        await Say(stream, stream is SslStream ? "250 mail stand-in" : "250-mail stand-in\r\n250 STARTTLS");
                        break;
                    case "STARTTLS":
                        await Say(stream, "220 go ahead");
                        var tls = new SslStream(stream);
                        await tls.AuthenticateAsServerAsync(Program.CertificateFor(SmtpHost));
                        stream = tls;
                        break;
                    case "DATA":
                        await Say(stream, "354 end with .");
                        data.Clear();
                        string l;
                        while ((l = await Program.ReadLine(stream)) != ".")
                            data.AppendLine(l.StartsWith("..") ? l.Substring(1) : l);
                        var mail = data.ToString();
                        Program.Log.WriteLine("[mail]\n" + mail);
                        MailReceived?.Invoke(mail);
                        await Say(stream, "250 queued");
                        break;
                    case "QUIT":
                        await Say(stream, "221 bye");
                        return;
                    case "":
                        return;
                    default:
                        await Say(stream, "250 ok");
                        break;
                }
            }
        }

        /// <summary>The mail host the app names; the start's hosts entry points it here.</summary>
        public static string SmtpHost = Environment.GetEnvironmentVariable("SMTP_HOST") ?? "smtp.gmail.com";

        private static async Task Say(Stream stream, string text)
        {
            var bytes = Encoding.ASCII.GetBytes(text + "\r\n");
            await stream.WriteAsync(bytes, 0, bytes.Length);
            await stream.FlushAsync();
        }
    }
}
