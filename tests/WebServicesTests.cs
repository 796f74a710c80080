/*
 * Runs the program from its start with its web traffic sent to a local replacement of its web
 * services, then checks what it shows or stores. A WebReplacement makes a catalogue folder of text
 * files and images and, when running, a server reading that folder. It then points the proxy
 * variables and the process-wide default proxies at that server and restores the old values on
 * Dispose. Each test fills the catalogue before Start, because the program makes its requests
 * while starting. The replacement is made before the app and, by the nesting of the using
 * statements, disposed after it; the last test points everything at a closed port instead.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The web services' replacement (stubs/WebServices) on 127.0.0.1 with a catalogue of its own,
    /// set as the proxy (http_proxy) and the online check's address (ONLINECHECK_URL) for a test and
    /// restored after. When not running, both point at a port nothing listens on.
    /// </summary>
    internal sealed class WebReplacement : IDisposable
    {
        /// <summary>
        /// A GUID in "N" format is 32 hex digits with no hyphens, so every instance gets a folder
        /// of its own under the temp path.
        /// </summary>
        public readonly string Catalogue = Path.Combine(Path.GetTempPath(), "web_" + Guid.NewGuid().ToString("N"));
        private readonly WebServices.Server server;
        /// <summary>
        /// These initializers run before the constructor body calls PointAt, so they capture the
        /// values that were set before this instance, which Dispose puts back.
        /// </summary>
        private readonly string oldProxy = Environment.GetEnvironmentVariable("http_proxy");
        private readonly string oldCheck = Environment.GetEnvironmentVariable("ONLINECHECK_URL");
        private readonly IWebProxy oldClientProxy = HttpClient.DefaultProxy;
        private readonly IWebProxy oldRequestProxy = WebRequest.DefaultWebProxy;

        public WebReplacement(bool running = true)
        {
            // Creating the releases subfolder also creates Catalogue itself, in both modes, so the
            // recursive delete in Dispose always finds the folder.
            Directory.CreateDirectory(Path.Combine(Catalogue, "releases"));
            string url;
            if (running)
            {
                server = new WebServices.Server(Catalogue);
                url = server.Url;
            }
            else
            {
                // No server is made in this mode, so server stays null and Dispose skips it
                // through the null-conditional call.
                url = ClosedPort();
            }
            PointAt(url);
        }

        // Points the program's web requests and online check at url.
        public static void PointAt(string url)
        {
            Environment.SetEnvironmentVariable("http_proxy", url);
            Environment.SetEnvironmentVariable("ONLINECHECK_URL", url + "/generate_204");
            // .NET reads http_proxy once a process; a test's start is a new start in the same one.
            HttpClient.DefaultProxy = new WebProxy(url);
            // Both the HttpClient default and the WebRequest default are replaced, so requests
            // made through either API reach the same address.
            WebRequest.DefaultWebProxy = new WebProxy(url);
        }

        // The address of a local port that nothing listens on.
        public static string ClosedPort()
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            return url;
        }

        public void Recording(string artist, string title, string releases)
        {
            // Each call appends one line with tab-separated artist, title and releases, so
            // repeated calls for the same song add lines in call order; releases is a
            // comma-separated list of release ids, or empty.
            File.AppendAllText(Path.Combine(Catalogue, "recordings.txt"), artist + "\t" + title + "\t" + releases + "\n");
        }

        public void Dispose()
        {
            // The server is stopped before the variables and proxies are restored;
            // SetEnvironmentVariable with a null old value removes the variable rather than
            // setting it.
            server?.Dispose();
            Environment.SetEnvironmentVariable("http_proxy", oldProxy);
            Environment.SetEnvironmentVariable("ONLINECHECK_URL", oldCheck);
            HttpClient.DefaultProxy = oldClientProxy;
            WebRequest.DefaultWebProxy = oldRequestProxy;
            Directory.Delete(Catalogue, true);
        }
    }

    /// <summary>
    /// Cover art, the new-version check and the location lookup, from the start, against the
    /// replacement of their web services.
    /// </summary>
    public class WebServicesTests
    {
        private static TestApp App()
        {
            TestApp app = new TestApp();
            // One system with one ROM is enough for the program to start into its game list.
            app.AddSystem("Nintendo NES", "Alpha.nes");
            return app;
        }

        // A recording on no release, then one on two releases; the first has no art in the archive.
        private static void Catalogue(WebReplacement web)
        {
            web.Recording("Bravo Band", "Bravo Song", "");
            web.Recording("Bravo Band", "Bravo Song", "rel-0,rel-1");
            // Only rel-1 gets an image, so a cover can come only from the second recording's
            // second release; the 3-by-2 size the tests check is how they recognise this image.
            File.WriteAllBytes(Path.Combine(web.Catalogue, "releases", "rel-1.png"), MusicTests.ReleasePng);
        }

        [Fact]
        public void AFolderTrackWithoutCoverGetsTheReleasesCover()
        {
            using (WebReplacement web = new WebReplacement())
            using (TestApp app = App())
            {
                Catalogue(web);
                app.SetPref("music_source", "Folder");
                app.SetPref("music_folder", Path.Combine(app.Root, "music"));
                // The file's title carries suffixes the catalogue's title lacks; the cover is
                // still expected, while the screen keeps the full title.
                MusicTests.WriteMp3(Path.Combine(app.Root, "music"), "b.mp3", "Bravo Band", "Bravo Song (Live) [Edit]", 60f);

                app.Start(5f);

                Sprite cover = AudioManager.instance.getMusicLink().Cover;
                Assert.Equal(3, cover.texture.width);
                Assert.Equal(2, cover.texture.height);
                Assert.Contains("ThemeManager/uiElement_Music: Bravo Band - Bravo Song (Live) [Edit]", app.Screen());
                Assert.Empty(app.Errors);
            }
        }

        [Fact]
        public void ARadioTitleGetsTheReleasesCover()
        {
            using (WebReplacement web = new WebReplacement())
            using (TestApp app = App())
            {
                Catalogue(web);
                // The station plays a song of the catalogue, then one it has not.
                File.WriteAllText(Path.Combine(web.Catalogue, "radio.txt"), "4\tBravo Band\tBravo Song\n4\tBravo Band\tOther Song\n");
                app.SetPref("music_source", "Radio");
                app.SetPref("music_radio", "http://radio.example/stream");
                app.Start(3f);
                // Width 3 identifies the release image written by Catalogue, fetched for the first
                // title the station played.
                Assert.Equal(3, AudioManager.instance.getMusicLink().Cover.texture.width);

                // A title the catalogue has not: no cover.
                EngineLoop.Run(4f);
                Assert.Null(AudioManager.instance.getMusicLink().Cover);
                Assert.Contains("ThemeManager/uiElement_Music: Bravo Band - Other Song", app.Screen());
            }
        }

        [Fact]
        public void ANewerVersionShowsItsMessage()
        {
            // Each version gets its own replacement and app; the format arguments name 10.0 as the
            // running version and 10.1 as the new one, so only 10.1 must show the message.
            foreach (string version in new[] { "10.1", "10.0" })
            {
                using (WebReplacement web = new WebReplacement())
                using (TestApp app = App())
                {
                    File.WriteAllText(Path.Combine(web.Catalogue, "version.txt"), version + "\n");

                    app.Start();

                    string message = string.Format(StringResources.NewMGalaxyVersion, Environment.NewLine, "10.0", "10.1");
                    if (version == "10.1")
                        Assert.Contains("PanelManager/messageTitle: " + StringResources.NewMGalaxyVersionTitle + "\nPanelManager/messageText: " + message, app.Screen());
                    else
                        Assert.DoesNotContain(StringResources.NewMGalaxyVersionTitle, app.Screen());
                    // In both cases the online check reached the replacement, so the offline
                    // message must not appear.
                    Assert.DoesNotContain(StringResources.NotConnected, app.Screen());
                }
            }
        }

        [Fact]
        public void TheLocationComesFromTheLookup()
        {
            using (WebReplacement web = new WebReplacement())
            using (TestApp app = App())
            {
                File.WriteAllText(Path.Combine(web.Catalogue, "location.txt"), "country=France\nlat=48.85\nlon=2.35\noffset=3600\n");

                app.Start();

                // The expected array holds the latitude, longitude and offset from location.txt,
                // in that order.
                Assert.Equal(new[] { 48.85f, 2.35f, 3600f }, GameManager.instance.GetLatLongUTC());
                Assert.Equal("France", GameManager.instance.GetCountry());
            }
        }

        [Fact]
        public void WithoutTheReplacementTheyFailAsOnANetworkFailure()
        {
            using (WebReplacement web = new WebReplacement(running: false))
            using (TestApp app = App())
            {
                app.SetPref("music_source", "Folder");
                app.SetPref("music_folder", Path.Combine(app.Root, "music"));
                MusicTests.WriteMp3(Path.Combine(app.Root, "music"), "b.mp3", "Bravo Band", "Bravo Song", 60f);

                app.Start(5f);

                // The song shows without a cover; the program says it is offline.
                Assert.Null(AudioManager.instance.getMusicLink().Cover);
                string screen = app.Screen();
                Assert.Contains("ThemeManager/uiElement_Music: Bravo Band - Bravo Song", screen);
                Assert.Contains(StringResources.NotConnected, screen);
                Assert.DoesNotContain(StringResources.NewMGalaxyVersionTitle, screen);
                // A new float[3] is three zeros, the values expected when the lookup fails.
                Assert.Equal(new float[3], GameManager.instance.GetLatLongUTC());
                Assert.Equal("", GameManager.instance.GetCountry());
                // A network failure must not be logged as an error or exception.
                Assert.Empty(app.Errors);
            }
        }
    }
}
