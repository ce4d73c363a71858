// Stand-in for the app's web services: an HTTP proxy on 127.0.0.1 that answers every request by its
// path, whatever host the app names. https arrives as CONNECT and is answered over TLS with a
// certificate made at start, signed by a CA written to the file SSL_CERT_FILE names. It also takes
// the mail the app sends (SMTP with STARTTLS) and prints it.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Security.Authentication;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace ApiServer
{
    /// <summary>
    /// Each accepted connection gets one request. Serve always returns false, so the connection
    /// closes after a single JSON answer, even inside a CONNECT tunnel. Start must run before any
    /// TLS handshake, because CertificateFor signs each per-host certificate, cached by host name,
    /// with the CA that Start creates. Routes.Answer first tries the exact trimmed path, then the
    /// longest table key followed by "/". A missing route gives 404 and a thrown handler gives 500,
    /// each with a Message object. Request.Str reads a case-insensitive property of the body's JSON
    /// object before falling back to the query string.
    /// </summary>
    public class Request
    {
        public string Method;
        public string Host;
        public string Path;
        public Dictionary<string, string> Query = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public string Body = "";

        private JToken json;
        public JToken Json => json ??= string.IsNullOrWhiteSpace(Body) ? new JObject() : JToken.Parse(Body);

        /// <summary>The request's JSON object, or the first object of a JSON array.</summary>
        public JObject Obj => Json as JObject ?? (Json as JArray)?.First as JObject ?? new JObject();

        public string Str(string key, string fallback = null) =>
            Obj.Properties().FirstOrDefaultIgnoreCase(key) ?? (Query.TryGetValue(key, out var q) ? q : fallback);
    }

    public static class JsonHelpers
    {
        public static string FirstOrDefaultIgnoreCase(this IEnumerable<JProperty> props, string key)
        {
            foreach (var p in props)
                if (string.Equals(p.Name, key, StringComparison.OrdinalIgnoreCase))
                    return p.Value.Type == JTokenType.Null ? null : p.Value.ToString();
            return null;
        }
    }

    public static partial class Routes
    {
        /// <summary>Route (path without leading slash, lower case) to handler; each area adds its own.</summary>
        public static readonly Dictionary<string, Func<Request, string>> Table = new Dictionary<string, Func<Request, string>>(StringComparer.OrdinalIgnoreCase);

        public static string Answer(Request request)
        {
            var path = request.Path.Trim('/');
            if (Table.TryGetValue(path, out var handler)) return handler(request);
            // some callers add parameters to the path: try the longest known prefix
            var best = "";
            foreach (var key in Table.Keys)
                if (path.StartsWith(key + "/", StringComparison.OrdinalIgnoreCase) && key.Length > best.Length) best = key;
            if (best != "") return Table[best](request);
            return null;
        }
    }

    public static class Program
    {
        private static X509Certificate2 ca;
        private static readonly ConcurrentDictionary<string, X509Certificate2> Certs = new ConcurrentDictionary<string, X509Certificate2>();
        public static TextWriter Log = Console.Out;

        public static void Main(string[] args)
        {
            var port = int.Parse(Environment.GetEnvironmentVariable("API_PORT") ?? "8787");
            var smtpPort = int.Parse(Environment.GetEnvironmentVariable("SMTP_PORT") ?? "587");
            Start(port, smtpPort, Environment.GetEnvironmentVariable("SSL_CERT_FILE") ?? "apiserver-ca.pem");
            Console.WriteLine($"ApiServer: proxy on 127.0.0.1:{port}, mail on 127.0.0.1:{smtpPort}");
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>Makes the CA, writes it to caFile and starts listening.</summary>
        public static void Start(int port, int smtpPort, string caFile)
        {
            using (var key = RSA.Create(2048))
            {
                var request = new CertificateRequest("CN=birthData ApiServer stand-in CA", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                request.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
                request.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.KeyCertSign | X509KeyUsageFlags.CrlSign, true));
                request.CertificateExtensions.Add(new X509SubjectKeyIdentifierExtension(request.PublicKey, false));
                ca = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1));
            }
            File.WriteAllText(caFile, ca.ExportCertificatePem() + "\n");

            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Task.Run(() => Accept(listener, HandleProxy));
            if (smtpPort > 0)
            {
                var mail = new TcpListener(IPAddress.Loopback, smtpPort);
                mail.Start();
                Task.Run(() => Accept(mail, Smtp.Handle));
            }
        }

        private static async Task Accept(TcpListener listener, Func<TcpClient, Task> handle)
        {
            while (true)
            {
                var client = await listener.AcceptTcpClientAsync();
                _ = Task.Run(async () =>
                {
                    try { using (client) await handle(client); }
                    catch (Exception ex) when (ex is IOException || ex is SocketException || ex is AuthenticationException) { }
                    catch (Exception ex) { Log.WriteLine("[ApiServer] " + ex); }
                });
            }
        }

        public static X509Certificate2 CertificateFor(string host) => Certs.GetOrAdd(host, h =>
        {
            using (var key = RSA.Create(2048))
            {
                var request = new CertificateRequest("CN=" + h, key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                var san = new SubjectAlternativeNameBuilder();
                san.AddDnsName(h);
                request.CertificateExtensions.Add(san.Build());
                request.CertificateExtensions.Add(new X509BasicConstraintsExtension(false, false, 0, false));
                request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));
                var serial = new byte[8];
                RandomNumberGenerator.Fill(serial);
                using (var cert = request.Create(ca, DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddMonths(6), serial))
                using (var withKey = cert.CopyWithPrivateKey(key))
                    return X509CertificateLoader.LoadPkcs12(withKey.Export(X509ContentType.Pfx), null);
            }
        });

        private static async Task HandleProxy(TcpClient client)
        {
            Stream stream = client.GetStream();
            var head = await ReadHead(stream);
            if (head == null) return;
            var requestLine = head[0].Split(' ');
            if (requestLine[0] == "CONNECT")
            {
                var host = requestLine[1].Split(':')[0];
                var ok = Encoding.ASCII.GetBytes("HTTP/1.1 200 Connection established\r\n\r\n");
                await stream.WriteAsync(ok, 0, ok.Length);
                var tls = new SslStream(stream);
                await tls.AuthenticateAsServerAsync(CertificateFor(host));
                while (true)
                {
                    var inner = await ReadHead(tls);
                    if (inner == null) return;
                    if (!await Serve(tls, inner, "https://" + host)) return;
                }
            }
            while (head != null && await Serve(stream, head, null))
                head = await ReadHead(stream);
        }

        /// <summary>Answers one request; false when the connection is to close.</summary>
        private static async Task<bool> Serve(Stream stream, List<string> head, string origin)
        {
            var parts = head[0].Split(' ');
            var target = parts[1];
            var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var line in head.GetRange(1, head.Count - 1))
            {
                var i = line.IndexOf(':');
                if (i > 0) headers[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
            }
            var uri = new Uri(target.StartsWith("/") ? (origin ?? "http://" + headers["Host"]) + target : target);
            var request = new Request { Method = parts[0], Host = uri.Host, Path = Uri.UnescapeDataString(uri.AbsolutePath) };
            foreach (var pair in uri.Query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                var kv = pair.Split('=', 2);
                request.Query[Uri.UnescapeDataString(kv[0])] = kv.Length > 1 ? Uri.UnescapeDataString(kv[1].Replace('+', ' ')) : "";
            }
            byte[] body = new byte[0];
            if (headers.TryGetValue("Content-Length", out var length))
                body = await ReadExactly(stream, int.Parse(length));
            else if (headers.TryGetValue("Transfer-Encoding", out var te) && te.Contains("chunked"))
                body = await ReadChunked(stream);
            request.Body = Encoding.UTF8.GetString(body);

            string answer;
            int status = 200;
            try
            {
                answer = Routes.Answer(request);
                if (answer == null) { status = 404; answer = "{\"Message\":\"No route " + request.Path + "\"}"; }
            }
            catch (Exception ex)
            {
                status = 500;
                answer = "{\"Message\":\"" + ex.Message.Replace("\"", "'") + "\"}";
            }
            Log.WriteLine($"[ApiServer] {request.Method} {uri.Scheme}://{uri.Host}{request.Path} -> {status}");
            var bytes = Encoding.UTF8.GetBytes(answer);
            var reason = status == 200 ? "OK" : status == 404 ? "Not Found" : "Internal Server Error";
            var headBytes = Encoding.ASCII.GetBytes($"HTTP/1.1 {status} {reason}\r\nContent-Type: application/json; charset=utf-8\r\nContent-Length: {bytes.Length}\r\nConnection: close\r\n\r\n");
            await stream.WriteAsync(headBytes, 0, headBytes.Length);
            await stream.WriteAsync(bytes, 0, bytes.Length);
            await stream.FlushAsync();
            return false;
        }

        public static async Task<List<string>> ReadHead(Stream stream)
        {
            var lines = new List<string>();
            var line = new StringBuilder();
            var one = new byte[1];
            while (true)
            {
                if (await stream.ReadAsync(one, 0, 1) == 0) return null;
                if (one[0] == '\n')
                {
                    var text = line.ToString().TrimEnd('\r');
                    line.Clear();
                    if (text.Length == 0)
                    {
                        if (lines.Count == 0) continue;
                        return lines;
                    }
                    lines.Add(text);
                }
                else line.Append((char)one[0]);
            }
        }

        private static async Task<byte[]> ReadExactly(Stream stream, int count)
        {
            var buffer = new byte[count];
            var read = 0;
            while (read < count)
            {
                var n = await stream.ReadAsync(buffer, read, count - read);
                if (n == 0) break;
                read += n;
            }
            return buffer;
        }

        private static async Task<byte[]> ReadChunked(Stream stream)
        {
            var all = new MemoryStream();
            while (true)
            {
                var sizeLine = (await ReadLine(stream)).Split(';')[0];
                var size = Convert.ToInt32(sizeLine.Trim(), 16);
                if (size == 0) { await ReadLine(stream); return all.ToArray(); }
                var chunk = await ReadExactly(stream, size);
                all.Write(chunk, 0, chunk.Length);
                await ReadLine(stream);
            }
        }

        public static async Task<string> ReadLine(Stream stream)
        {
            var line = new StringBuilder();
            var one = new byte[1];
            while (await stream.ReadAsync(one, 0, 1) == 1 && one[0] != '\n') line.Append((char)one[0]);
            return line.ToString().TrimEnd('\r');
        }
    }
}
