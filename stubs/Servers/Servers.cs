// Stand-in for the outside servers that cannot be had here, all on 127.0.0.1:
// - SMTP (smtpPort): takes each mail and stores it, as the client sent it, in
//   <folder>/mail-<time>-<n>.eml, headed by X-Envelope-From / X-Envelope-To lines.
// - HTTP (httpPort), meant to be the proxy that system.net/defaultProxy names, so it answers
//   proxy-form requests ("GET http://host/path?query") as well as plain ones, by path:
//   .../GatewayAPI/rest?method=sendMessage: the SMS gateway. A valid mobile number (10 digits from
//     6 to 9, optionally after 91) gets "success | <number> | <id>", anything else an
//     "error | <code> | <text>" line; each message is logged in <folder>/sms.log.
//   .../geocode/xml?latlng=<lat>,<lng>: reverse geocoding. status OK and result/formatted_address
//     of the nearest place of places.txt (beside this program) within 5 km, else ZERO_RESULTS.
// Run: mono Servers.exe [folder] [smtpPort] [httpPort] (defaults: ./outbox 2525 8089); tests call
// OutsideServers.Start in-process and Dispose it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Threading;

namespace MiviVik.Servers
{
    public sealed class OutsideServers : IDisposable
    {
        private static readonly Encoding Latin1 = Encoding.GetEncoding("ISO-8859-1");
        private readonly List<TcpListener> listeners = new List<TcpListener>();
        private readonly List<string[]> places = new List<string[]>();
        private readonly object logLock = new object();
        private int count;

        public string Folder { get; private set; }

        public static void Main(string[] args)
        {
            int smtpPort = args.Length > 1 ? int.Parse(args[1]) : 2525, httpPort = args.Length > 2 ? int.Parse(args[2]) : 8089;
            OutsideServers servers = Start(args.Length > 0 ? args[0] : "outbox", smtpPort, httpPort);
            Console.WriteLine("SMTP on 127.0.0.1:{0}, HTTP on 127.0.0.1:{1}, files in {2}", smtpPort, httpPort, servers.Folder);
            Thread.Sleep(Timeout.Infinite);
        }

        public static OutsideServers Start(string folder, int smtpPort, int httpPort)
        {
            OutsideServers s = new OutsideServers { Folder = Path.GetFullPath(folder) };
            Directory.CreateDirectory(s.Folder);
            // CodeBase, not Location: a test runner may run a shadow copy of this assembly.
            string file = Path.Combine(Path.GetDirectoryName(new Uri(typeof(OutsideServers).Assembly.CodeBase).LocalPath), "places.txt");
            foreach (string line in File.ReadAllLines(file))
            {
                if (line.Trim().Length > 0 && !line.StartsWith("#"))
                {
                    s.places.Add(line.Split(new[] { '|' }, 3));
                }
            }
            s.Listen(smtpPort, s.Smtp);
            s.Listen(httpPort, s.Http);
            return s;
        }

        public void Dispose()
        {
            foreach (TcpListener l in listeners)
            {
                l.Stop();
            }
        }

        private void Listen(int port, Action<Stream> serve)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            listeners.Add(listener);
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient client;
                    try { client = listener.AcceptTcpClient(); }
                    catch (Exception) { return; }
                    ThreadPool.QueueUserWorkItem(_ =>
                    {
                        using (client)
                        {
                            try { serve(client.GetStream()); }
                            catch (IOException) { }
                        }
                    });
                }
            }) { IsBackground = true }.Start();
        }

        private void Smtp(Stream stream)
        {
            StreamReader r = new StreamReader(stream, Latin1);
            StreamWriter w = new StreamWriter(stream, Latin1) { AutoFlush = true, NewLine = "\r\n" };
            w.WriteLine("220 127.0.0.1 SMTP stand-in");
            string from = "";
            List<string> to = new List<string>();
            string line;
            while ((line = r.ReadLine()) != null)
            {
                string verb = line.Split(' ')[0].ToUpperInvariant();
                // EHLO offers no STARTTLS or SIZE extension, and STARTTLS, like any other unknown
                // verb, gets 502, so a client that insists on TLS cannot send through this server.
                if (verb == "EHLO") { w.WriteLine("250-127.0.0.1"); w.WriteLine("250 AUTH PLAIN LOGIN"); }
                else if (verb == "HELO" || verb == "NOOP") w.WriteLine("250 OK");
                else if (verb == "AUTH")
                {
                    // PLAIN with or without its initial answer, or LOGIN: any credentials pass.
                    string[] parts = line.Split(' ');
                    if (parts[1].ToUpperInvariant() == "LOGIN") { w.WriteLine("334 VXNlcm5hbWU6"); r.ReadLine(); w.WriteLine("334 UGFzc3dvcmQ6"); r.ReadLine(); }
                    else if (parts.Length < 3) { w.WriteLine("334 "); r.ReadLine(); }
                    w.WriteLine("235 Authenticated");
                }
                else if (verb == "MAIL") { from = line.Substring(line.IndexOf(':') + 1).Trim(); to.Clear(); w.WriteLine("250 OK"); }
                else if (verb == "RCPT") { to.Add(line.Substring(line.IndexOf(':') + 1).Trim()); w.WriteLine("250 OK"); }
                else if (verb == "RSET") { from = ""; to.Clear(); w.WriteLine("250 OK"); }
                else if (verb == "DATA")
                {
                    w.WriteLine("354 End data with <CR><LF>.<CR><LF>");
                    StringBuilder mail = new StringBuilder();
                    mail.Append("X-Envelope-From: " + from + "\r\nX-Envelope-To: " + string.Join(", ", to) + "\r\n");
                    while ((line = r.ReadLine()) != null && line != ".")
                    {
                        mail.Append(line.StartsWith("..") ? line.Substring(1) : line).Append("\r\n");
                    }
                    string name = string.Format("mail-{0:yyyyMMddHHmmssfff}-{1}.eml", DateTime.Now, Interlocked.Increment(ref count));
                    File.WriteAllText(Path.Combine(Folder, name), mail.ToString(), Latin1);
                    w.WriteLine("250 OK stored as " + name);
                }
                else if (verb == "QUIT") { w.WriteLine("221 Bye"); return; }
                else w.WriteLine("502 Command not implemented");
            }
        }

        private void Http(Stream stream)
        {
            StreamReader r = new StreamReader(stream, Latin1);
            string[] request = (r.ReadLine() ?? "").Split(' ');
            string host = "127.0.0.1", line;
            while (!string.IsNullOrEmpty(line = r.ReadLine()))
            {
                if (line.StartsWith("Host:", StringComparison.OrdinalIgnoreCase)) host = line.Substring(5).Trim();
            }
            string status = "200 OK", type = "text/plain; charset=utf-8", body;
            Uri uri;
            // The method in the request line is not checked, and a proxy-form target is answered
            // here rather than forwarded to its host as a real proxy would do; any request body is
            // left unread.
            if (request.Length < 3 || !Uri.TryCreate(request[1].StartsWith("/") ? "http://" + host + request[1] : request[1], UriKind.Absolute, out uri))
            {
                status = "400 Bad Request";
                body = "Bad request";
            }
            else
            {
                Dictionary<string, string> query = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                foreach (string pair in uri.Query.TrimStart('?').Split('&'))
                {
                    int eq = pair.IndexOf('=');
                    if (eq > 0) query[pair.Substring(0, eq)] = Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
                }
                if (uri.AbsolutePath.EndsWith("/GatewayAPI/rest", StringComparison.OrdinalIgnoreCase)) body = Sms(query);
                else if (uri.AbsolutePath.EndsWith("/geocode/xml", StringComparison.OrdinalIgnoreCase)) { body = Geocode(query); type = "application/xml; charset=utf-8"; }
                else { status = "404 Not Found"; body = "Not found"; }
            }
            byte[] content = Encoding.UTF8.GetBytes(body);
            byte[] head = Latin1.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: " + type + "\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(head, 0, head.Length);
            stream.Write(content, 0, content.Length);
        }

        private string Sms(Dictionary<string, string> query)
        {
            string to = Value(query, "send_to"), msg = Value(query, "msg");
            string digits = to.StartsWith("91") && to.Length == 12 ? to.Substring(2) : to;
            string answer;
            // Any non-empty userid and password pass, where a real gateway checks them against an
            // account.
            if (Value(query, "method") != "sendMessage") answer = "error | 101 | Unknown method";
            else if (Value(query, "userid") == "" || Value(query, "password") == "") answer = "error | 102 | Authentication failed";
            else if (digits.Length != 10 || !digits.All(char.IsDigit) || digits[0] < '6') answer = "error | 105 | Invalid mobile number " + to;
            else if (msg == "") answer = "error | 106 | Empty message";
            else answer = "success | 91" + digits + " | " + Guid.NewGuid().ToString("N").Substring(0, 12);
            lock (logLock)
            {
                File.AppendAllText(Path.Combine(Folder, "sms.log"), string.Format("{0:s}\t{1}\t{2}\t{3}\n", DateTime.Now, to, msg.Replace('\n', ' '), answer));
            }
            return answer;
        }

        private string Geocode(Dictionary<string, string> query)
        {
            // No API key is asked for, while Google's geocoding answers REQUEST_DENIED without
            // one.
            string[] latlng = Value(query, "latlng").Split(',');
            double lat, lng;
            if (latlng.Length != 2 || !double.TryParse(latlng[0], NumberStyles.Float, CultureInfo.InvariantCulture, out lat)
                || !double.TryParse(latlng[1], NumberStyles.Float, CultureInfo.InvariantCulture, out lng))
            {
                return GeocodeResponse("INVALID_REQUEST", "");
            }
            string[] nearest = places.OrderBy(p => Km(lat, lng, p)).FirstOrDefault();
            if (nearest == null || Km(lat, lng, nearest) > 5)
            {
                return GeocodeResponse("ZERO_RESULTS", "");
            }
            // Only one result with only formatted_address comes back, unlike Google's reverse
            // geocoding, which lists several results with address components, geometry and place
            // ids.
            return GeocodeResponse("OK", " <result>\n  <formatted_address>" + SecurityElement.Escape(nearest[2].Trim()) + "</formatted_address>\n </result>\n");
        }

        private static string GeocodeResponse(string status, string result)
        {
            return "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<GeocodeResponse>\n <status>" + status + "</status>\n" + result + "</GeocodeResponse>\n";
        }

        private static string Value(Dictionary<string, string> query, string key)
        {
            string value;
            return query.TryGetValue(key, out value) ? value : "";
        }

        /// <summary>Great-circle distance in km from lat, lng to a place.</summary>
        private static double Km(double lat1, double lng1, string[] place)
        {
            double lat2 = double.Parse(place[0], CultureInfo.InvariantCulture), lng2 = double.Parse(place[1], CultureInfo.InvariantCulture);
            double rad = Math.PI / 180, dLat = (lat2 - lat1) * rad, dLng = (lng2 - lng1) * rad;
            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(lat1 * rad) * Math.Cos(lat2 * rad) * Math.Sin(dLng / 2) * Math.Sin(dLng / 2);
            return 2 * 6371 * Math.Asin(Math.Sqrt(a));
        }
    }
}
