// Stand-in for Crosstales OnlineCheck (Crosstales.OnlineCheck.OnlineCheck): answers whether the
// internet is reachable from a real, short request to the endpoint in ONLINECHECK_URL (an http(s)
// URL, or host:port for a TCP connect; default a well-known connectivity-check URL). The proxy in
// http_proxy/https_proxy is used. An instance's first answer waits for the check (3 s at most);
// after that the answer is cached and refreshed in the background once a minute.
using System;
using System.Diagnostics;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace Crosstales.OnlineCheck
{
    public class OnlineCheck : Crosstales.Common.Util.Singleton<OnlineCheck>
    {
        private const string DefaultUrl = "http://clients3.google.com/generate_204";
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(3);
        private static readonly TimeSpan RefreshInterval = TimeSpan.FromSeconds(60);

        private readonly object sync = new object();
        private bool available;
        private bool checkedOnce;
        private bool refreshing;
        private readonly Stopwatch sinceCheck = new Stopwatch();

        public bool isInternetAvailable
        {
            get
            {
                if (!checkedOnce)
                {
                    bool result = Check();
                    lock (sync)
                    {
                        available = result;
                        checkedOnce = true;
                        sinceCheck.Restart();
                    }
                }
                else
                {
                    lock (sync)
                    {
                        if (!refreshing && sinceCheck.Elapsed >= RefreshInterval)
                        {
                            refreshing = true;
                            Task.Run(() =>
                            {
                                bool result = Check();
                                lock (sync)
                                {
                                    available = result;
                                    refreshing = false;
                                    sinceCheck.Restart();
                                }
                            });
                        }
                    }
                }
                lock (sync)
                {
                    return available;
                }
            }
        }

        private static bool Check()
        {
            string url = Environment.GetEnvironmentVariable("ONLINECHECK_URL");
            if (string.IsNullOrWhiteSpace(url)) url = DefaultUrl;
            url = url.Trim();
            try
            {
                if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                {
                    using (HttpClient client = new HttpClient())
                    {
                        client.Timeout = Timeout;
                        using (HttpResponseMessage response = client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead).GetAwaiter().GetResult())
                        {
                            int code = (int)response.StatusCode;
                            return code >= 200 && code < 400;
                        }
                    }
                }
                string host = url;
                int port = 80;
                int colon = url.LastIndexOf(':');
                if (colon > 0 && int.TryParse(url.Substring(colon + 1), out int p))
                {
                    host = url.Substring(0, colon);
                    port = p;
                }
                using (TcpClient tcp = new TcpClient())
                {
                    Task connect = tcp.ConnectAsync(host, port);
                    return connect.Wait(Timeout) && tcp.Connected;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
