// Stand-in for UnityEngine.Networking: UnityWebRequest does the request for real at the start of the
// next frame (file:// URLs and plain paths read the file; http and https go through HttpClient, to
// the proxy the http_proxy environment variable names when set, read at each request; https URLs go
// to it as plain http requests too, as the stand-in makes no TLS tunnel), then its result, error,
// response code and download handler are set. Textures are sized from the image header and audio
// clips take a WAV header's length; nothing is decoded.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        private static HttpClient client;
        private static string clientProxy;
        private readonly List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();

        public string url { get; set; }
        public string method { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public Result result { get; private set; } = Result.InProgress;
        public string error { get; private set; }
        public long responseCode { get; private set; }
        public bool isDone { get; private set; }

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        internal UnityWebRequest(string url, string method, DownloadHandler downloadHandler) : this(url, method)
        {
            this.downloadHandler = downloadHandler;
        }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, "GET", new DownloadHandler()); }

        public void SetRequestHeader(string name, string value) { headers.Add(new KeyValuePair<string, string>(name, value)); }

        public UnityWebRequestAsyncOperation SendWebRequest() { return new UnityWebRequestAsyncOperation(this, Perform); }

        public void Dispose() { }

        // The local file a file:// URL or plain path names, or null for a remote URL.
        internal static string LocalPath(string url)
        {
            if (string.IsNullOrEmpty(url)) return null;
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                try
                {
                    return new Uri(url).LocalPath;
                }
                catch (UriFormatException)
                {
                    return Uri.UnescapeDataString(url.Substring(7));
                }
            }
            return url.Contains("://") ? null : url;
        }

        // The client for an http(s) URL, to the proxy http_proxy names when set, and the URL to ask
        // it (an https URL goes to the proxy as plain http).
        internal static HttpClient Client(string url, out string target)
        {
            string proxy = Environment.GetEnvironmentVariable("http_proxy");
            if (client == null || proxy != clientProxy)
            {
                clientProxy = proxy;
                bool useProxy = !string.IsNullOrEmpty(proxy);
                client = new HttpClient(new HttpClientHandler { UseProxy = useProxy, Proxy = useProxy ? new WebProxy(proxy) : null }) { Timeout = TimeSpan.FromSeconds(60) };
            }
            target = !string.IsNullOrEmpty(proxy) && url.StartsWith("https://", StringComparison.OrdinalIgnoreCase) ? "http://" + url.Substring(8) : url;
            return client;
        }

        private void Perform()
        {
            byte[] data = null;
            string path = LocalPath(url);
            if (path != null)
            {
                if (File.Exists(path))
                {
                    data = File.ReadAllBytes(path);
                    responseCode = 200;
                    result = Result.Success;
                }
                else
                {
                    result = Result.ConnectionError;
                    error = "Cannot connect to destination host";
                }
            }
            else
            {
                try
                {
                    HttpClient http = Client(url, out string target);
                    using (HttpRequestMessage request = new HttpRequestMessage(new HttpMethod(method ?? "GET"), target))
                    {
                        foreach (KeyValuePair<string, string> h in headers)
                            request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        using (HttpResponseMessage response = http.SendAsync(request).GetAwaiter().GetResult())
                        {
                            responseCode = (long)response.StatusCode;
                            data = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                            if (response.IsSuccessStatusCode)
                            {
                                result = Result.Success;
                            }
                            else
                            {
                                result = Result.ProtocolError;
                                error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    result = Result.ConnectionError;
                    error = ex is TaskCanceledException ? "Request timeout" : "Cannot connect to destination host";
                }
            }
            if (data != null && downloadHandler != null && !downloadHandler.Receive(data) && result == Result.Success)
            {
                result = Result.DataProcessingError;
                error = "Data Processing Error, see Download Handler error";
            }
            isDone = true;
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; }

        internal UnityWebRequestAsyncOperation(UnityWebRequest request, Action work) : base(work)
        {
            webRequest = request;
        }
    }

    public class DownloadHandler
    {
        public byte[] data { get; private set; }

        // The body as UTF-8 text, without a byte order mark.
        public string text
        {
            get
            {
                if (data == null) return "";
                int start = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(data, start, data.Length - start);
            }
        }

        internal DownloadHandler() { }

        // Takes the body; false when it cannot be turned into what the handler gives.
        internal virtual bool Receive(byte[] body)
        {
            data = body;
            return true;
        }
    }

    public sealed class DownloadHandlerTexture : DownloadHandler
    {
        public Texture2D texture { get; private set; }

        internal DownloadHandlerTexture() { }

        internal override bool Receive(byte[] body)
        {
            base.Receive(body);
            Texture2D tex = new Texture2D(2, 2);
            if (!tex.LoadImage(body)) return false;
            texture = tex;
            return true;
        }

        public static Texture2D GetContent(UnityWebRequest www) { return (www.downloadHandler as DownloadHandlerTexture)?.texture; }
    }

    public sealed class DownloadHandlerAudioClip : DownloadHandler
    {
        private readonly string clipName;

        public AudioClip audioClip { get; private set; }

        internal DownloadHandlerAudioClip(string url)
        {
            clipName = Path.GetFileNameWithoutExtension(UnityWebRequest.LocalPath(url) ?? url);
        }

        // A WAV file's length comes from its header; other formats give a clip of length 0.
        internal override bool Receive(byte[] body)
        {
            base.Receive(body);
            audioClip = body.Length >= 12 && body[0] == 'R' && body[1] == 'I' && body[2] == 'F' && body[3] == 'F' ? AudioClip.FromWav(body) : new AudioClip();
            audioClip.name = clipName;
            return true;
        }

        public static AudioClip GetContent(UnityWebRequest www) { return (www.downloadHandler as DownloadHandlerAudioClip)?.audioClip; }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri) { return new UnityWebRequest(uri, "GET", new DownloadHandlerTexture()); }
    }

    public static class UnityWebRequestMultimedia
    {
        public static UnityWebRequest GetAudioClip(string uri, AudioType audioType) { return new UnityWebRequest(uri, "GET", new DownloadHandlerAudioClip(uri)); }
    }
}
