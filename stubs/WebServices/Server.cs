// Replacement for the outside web services the program asks, which cannot be reached here:
// MusicBrainz's recording search, the Cover Art Archive, the program's update server (version.txt),
// ip-api.com's location lookup, a connectivity check (any host's /generate_204) and the radio
// stations (any stream request, one asking for metadata, plays radio.txt). A small HTTP
// server on 127.0.0.1 that does their work on a catalogue folder it is given, read at each request.
// Clients reach it as their HTTP proxy (http_proxy), so it answers by the host and path a request
// names. The catalogue folder holds:
//   recordings.txt             a recording a line: artist, title, release ids (a comma between),
//                              separated by tabs
//   releases/<release id>.png  a release's front image (or .jpg), given for every size listed
//   version.txt                the program's latest version
//   location.txt               the machine's location, a name=value line each: country, lat, lon,
//                              offset
//   radio.txt                  the station's songs, a line each: seconds, artist and title,
//                              separated by tabs; played in a loop
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace WebServices
{
    public sealed class Server : IDisposable
    {
        private readonly string catalogue;
        private readonly TcpListener listener;

        public int Port { get; }

        // The server's own address, to use as http_proxy.
        public string Url => "http://127.0.0.1:" + Port;

        // Serves the catalogue on port (0: a free one) until disposed.
        public Server(string catalogue, int port = 0)
        {
            this.catalogue = catalogue;
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(Accept) { IsBackground = true, Name = "WebServices" }.Start();
        }

        public void Dispose()
        {
            listener.Stop();
        }

        private void Accept()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                Task.Run(() => Handle(client));
            }
        }

        // One request a connection: the request line and headers are read, the answer is sent and
        // the connection closed.
        private void Handle(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                    string[] requestLine = (reader.ReadLine() ?? "").Split(' ');
                    string host = "";
                    bool stationStream = false;
                    string line;
                    while (!string.IsNullOrEmpty(line = reader.ReadLine()))
                    {
                        if (line.StartsWith("Host:", StringComparison.OrdinalIgnoreCase))
                            host = line.Substring(5).Trim();
                        stationStream |= line.Replace(" ", "").Equals("Icy-MetaData:1", StringComparison.OrdinalIgnoreCase);
                    }
                    if (requestLine.Length < 3)
                        return;
                    // A proxy request names the whole URL; a direct one only the path.
                    Uri uri = requestLine[1].Contains("://") ? new Uri(requestLine[1]) : new Uri("http://" + host + requestLine[1]);
                    if (stationStream && uri.AbsolutePath != "/generate_204" && Station(stream))
                        return;
                    Answer answer = Ask(uri);
                    string head = "HTTP/1.1 " + answer.Status + "\r\nContent-Type: " + answer.Type + "\r\nContent-Length: " + answer.Body.Length + "\r\nConnection: close\r\n\r\n";
                    byte[] headBytes = Encoding.ASCII.GetBytes(head);
                    stream.Write(headBytes, 0, headBytes.Length);
                    stream.Write(answer.Body, 0, answer.Body.Length);
                }
                catch (IOException)
                {
                }
            }
        }

        // A station at 128 kbit/s: silent audio with a metadata block after each second of it, whose
        // StreamTitle ("artist - title") is the radio.txt song playing at that second. False, and
        // nothing sent, without songs.
        private bool Station(Stream stream)
        {
            const int bytesPerSecond = 16000;
            string file = Path.Combine(catalogue, "radio.txt");
            string[][] songs = System.IO.File.Exists(file) ? System.IO.File.ReadAllLines(file).Select(l => l.Split('\t')).Where(s => s.Length >= 3).ToArray() : new string[0][];
            double Seconds(string[] song) => double.Parse(song[0], System.Globalization.CultureInfo.InvariantCulture);
            double total = songs.Sum(Seconds);
            if (total <= 0)
                return false;
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: audio/mpeg\r\nicy-br: 128\r\nicy-metaint: " + bytesPerSecond + "\r\nConnection: close\r\n\r\n");
            stream.Write(head, 0, head.Length);
            byte[] audio = new byte[bytesPerSecond];
            for (long second = 1; ; second++)
            {
                stream.Write(audio, 0, audio.Length);
                double at = second % total;
                int i = 0;
                while (i < songs.Length - 1 && at >= Seconds(songs[i]))
                    at -= Seconds(songs[i++]);
                byte[] title = Encoding.UTF8.GetBytes("StreamTitle='" + songs[i][1] + " - " + songs[i][2] + "';");
                byte[] block = new byte[1 + (title.Length + 15) / 16 * 16];
                block[0] = (byte)((block.Length - 1) / 16);
                title.CopyTo(block, 1);
                stream.Write(block, 0, block.Length);
            }
        }

        private sealed class Answer
        {
            public string Status = "200 OK";
            public string Type = "text/plain";
            public byte[] Body = new byte[0];

            public static Answer Text(string type, string text) { return new Answer { Type = type, Body = Encoding.UTF8.GetBytes(text) }; }
        }

        private static readonly Answer NotFound = new Answer { Status = "404 Not Found" };

        private Answer Ask(Uri uri)
        {
            if (uri.AbsolutePath == "/generate_204")
                return new Answer { Status = "204 No Content" };
            switch (uri.Host.ToLowerInvariant())
            {
                case "musicbrainz.org":
                    return uri.AbsolutePath == "/ws/2/recording" ? SearchRecordings(Query(uri, "query")) : NotFound;
                case "coverartarchive.org":
                    return CoverArt(uri.AbsolutePath.Split('/', StringSplitOptions.RemoveEmptyEntries));
                case "www.frontend-updates.example":
                    return uri.AbsolutePath == "/appdata/version.txt" ? File(Path.Combine(catalogue, "version.txt"), "text/plain") : NotFound;
                case "ip-api.com":
                    return uri.AbsolutePath.StartsWith("/xml") ? Location(Query(uri, "fields")) : NotFound;
                default:
                    return new Answer { Status = "502 Bad Gateway" };
            }
        }

        private static string Query(Uri uri, string name)
        {
            foreach (string pair in uri.Query.TrimStart('?').Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0 && pair.Substring(0, eq) == name)
                    return Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
            }
            return "";
        }

        private static Answer File(string path, string type)
        {
            return System.IO.File.Exists(path) ? new Answer { Type = type, Body = System.IO.File.ReadAllBytes(path) } : NotFound;
        }

        // The recording search: the query is the program's `"title" AND artist:"artist"`; a recording
        // matches when its title and artist contain the phrases (case ignored).
        private Answer SearchRecordings(string query)
        {
            Match q = Regex.Match(query, "^\"(.*)\" AND artist:\"(.*)\"$");
            List<Dictionary<string, object>> found = new List<Dictionary<string, object>>();
            string file = Path.Combine(catalogue, "recordings.txt");
            if (q.Success && q.Groups[1].Value != "" && q.Groups[2].Value != "" && System.IO.File.Exists(file))
            {
                foreach (string[] r in System.IO.File.ReadAllLines(file).Select(l => l.Split('\t')).Where(r => r.Length >= 2))
                {
                    if (r[1].IndexOf(q.Groups[1].Value, StringComparison.OrdinalIgnoreCase) < 0 || r[0].IndexOf(q.Groups[2].Value, StringComparison.OrdinalIgnoreCase) < 0)
                        continue;
                    Dictionary<string, object> recording = new Dictionary<string, object>
                    {
                        { "title", r[1] },
                        { "artist-credit", new[] { new Dictionary<string, object> { { "name", r[0] } } } }
                    };
                    // Like the service, a recording on no release has no "releases".
                    string[] releases = r.Length > 2 ? r[2].Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries) : new string[0];
                    if (releases.Length > 0)
                        recording["releases"] = releases.Select(id => new Dictionary<string, object> { { "id", id } }).ToArray();
                    found.Add(recording);
                }
            }
            return Answer.Text("application/json", JsonSerializer.Serialize(new Dictionary<string, object> { { "count", found.Count }, { "offset", 0 }, { "recordings", found } }));
        }

        // /release/<id>: the release's images (its front image), or 404 when it has none;
        // /release/<id>/front...: the image.
        private Answer CoverArt(string[] path)
        {
            if (path.Length < 2 || path[0] != "release")
                return NotFound;
            string image = Directory.Exists(Path.Combine(catalogue, "releases"))
                ? Directory.GetFiles(Path.Combine(catalogue, "releases"), path[1] + ".*").FirstOrDefault()
                : null;
            if (image == null)
                return NotFound;
            string extension = Path.GetExtension(image);
            if (path.Length > 2)
                return path[2].StartsWith("front") ? File(image, extension == ".png" ? "image/png" : "image/jpeg") : NotFound;

            string url = "https://coverartarchive.org/release/" + path[1] + "/front";
            Dictionary<string, object> thumbnails = new Dictionary<string, object>
            {
                { "250", url + "-250" + extension }, { "500", url + "-500" + extension }, { "1200", url + "-1200" + extension },
                { "small", url + "-250" + extension }, { "large", url + "-500" + extension }
            };
            Dictionary<string, object> entry = new Dictionary<string, object>
            {
                { "front", true }, { "back", false }, { "types", new[] { "Front" } }, { "image", url + extension }, { "thumbnails", thumbnails }
            };
            return Answer.Text("application/json", JsonSerializer.Serialize(new Dictionary<string, object>
            {
                { "images", new[] { entry } }, { "release", "https://musicbrainz.org/release/" + path[1] }
            }));
        }

        // ip-api's XML answer with the fields asked (all known ones when none are), from location.txt;
        // without it the lookup fails as the service's does for a private address.
        private Answer Location(string fields)
        {
            string file = Path.Combine(catalogue, "location.txt");
            StringBuilder xml = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<query>\n");
            if (!System.IO.File.Exists(file))
            {
                xml.Append("  <status>fail</status>\n  <message>private range</message>\n</query>\n");
                return Answer.Text("text/xml", xml.ToString());
            }
            Dictionary<string, string> values = System.IO.File.ReadAllLines(file).Where(l => l.Contains('='))
                .ToDictionary(l => l.Substring(0, l.IndexOf('=')).Trim(), l => l.Substring(l.IndexOf('=') + 1).Trim());
            values["status"] = "success";
            IEnumerable<string> names = fields == "" ? values.Keys : fields.Split(',');
            foreach (string name in names)
            {
                if (values.TryGetValue(name, out string value))
                    xml.Append("  <" + name + ">" + SecurityElement.Escape(value) + "</" + name + ">\n");
            }
            xml.Append("</query>\n");
            return Answer.Text("text/xml", xml.ToString());
        }
    }
}
