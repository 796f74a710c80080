using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The screensavers from the start: idle time starts the one Settings.xml selects, input
    /// stops it.
    /// </summary>
    public class ScreensaverTests
    {
        // An app with the NES games, the screensaver selected, 30 seconds of idle time before it
        // starts and a switch every 10 seconds; snaps and videos (name: bytes) in the system's
        // folders.
        private static TestApp App(string screensaver, string[] games, Dictionary<string, byte[]> media = null)
        {
            TestApp app = new TestApp();
            app.AddSystem("Nintendo NES", games);
            string folder = Path.Combine(app.Root, "media");
            Directory.CreateDirectory(folder);
            foreach (KeyValuePair<string, byte[]> file in media ?? new Dictionary<string, byte[]>())
                File.WriteAllBytes(Path.Combine(folder, file.Key), file.Value);
            app.SetSystem("Nintendo NES", "SnapPath", folder);
            app.SetSystem("Nintendo NES", "VidPath", folder);
            app.SetPref("ssaver_selected", screensaver);
            app.SetPref("ssaver_start", "30");
            app.SetPref("ssaver_switch", "10");
            return app;
        }

        // A PNG header of that size.
        private static byte[] Png(int width, int height)
        {
            byte[] png = { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R', 0, 0, 0, 0, 0, 0, 0, 0, 8, 2, 0, 0, 0 };
            png[18] = (byte)(width >> 8);
            png[19] = (byte)width;
            png[22] = (byte)(height >> 8);
            png[23] = (byte)height;
            return png;
        }

        // An MP4 holding only its movie header: 12 seconds.
        private static byte[] Mp4()
        {
            byte[] mp4 = new byte[28];
            byte[] head = { 0, 0, 0, 28, (byte)'m', (byte)'v', (byte)'h', (byte)'d' };
            head.CopyTo(mp4, 0);
            mp4[23] = 100;
            mp4[26] = 1200 / 256;
            mp4[27] = 1200 % 256;
            return mp4;
        }

        private static string Line(TestApp app, string path)
        {
            string line = app.Screen().Split('\n').FirstOrDefault(l => l.StartsWith(path + ": "));
            return line?.Substring(path.Length + 2);
        }

        private static string Selected(TestApp app)
        {
            return Line(app, "ThemeManager/uiElement_Descript").Split(" |")[0];
        }

        [Fact]
        public void IdleTimeStartsTheScreensaverAndInputStopsIt()
        {
            using (TestApp app = App("Kaleidoscope", new[] { "Alpha.nes", "Bravo.nes" }))
            {
                app.Start();
                Camera themeCamera = Object.FindObjectOfType<ThemeSettings>().mainCamera;
                EngineLoop.Run(24f);
                Assert.Null(GameObject.Find("Screensaver_Kaleidoscope"));

                EngineLoop.Run(2f);
                Assert.NotNull(GameObject.Find("Screensaver_Kaleidoscope"));
                Assert.False(themeCamera.gameObject.activeSelf);

                // The input that stops it does nothing else.
                app.Do("UIVertical-");
                Assert.Null(GameObject.Find("Screensaver_Kaleidoscope"));
                Assert.True(themeCamera.gameObject.activeSelf);
                Assert.Equal("Alpha", Selected(app));

                // Idle time counts from the last input.
                EngineLoop.Run(29f);
                Assert.Null(GameObject.Find("Screensaver_Kaleidoscope"));
                EngineLoop.Run(2f);
                Assert.NotNull(GameObject.Find("Screensaver_Kaleidoscope"));
                Assert.Empty(app.Errors);
            }
        }

        [Fact]
        public void TheEmbeddedSlideshowPicksARandomGameInTheTheme()
        {
            string[] games = { "Alpha.nes", "Bravo.nes", "Charlie.nes", "Delta.nes", "Echo.nes" };
            using (TestApp app = App("Embedded_Slideshow", games))
            {
                app.Start();
                app.Do("UIVertical-");
                Assert.Equal("Bravo", Selected(app));

                // A pick when it starts, 30 seconds after that input, then every ten seconds.
                EngineLoop.Run(32f);
                HashSet<string> picked = new HashSet<string>();
                for (int i = 0; i < 12; i++)
                {
                    string shown = Selected(app);
                    picked.Add(shown);
                    EngineLoop.Run(7f);
                    Assert.Equal(shown, Selected(app));
                    EngineLoop.Run(3f);
                }
                Assert.True(picked.Count > 1);
                Assert.True(GameManager.instance.ThemeSettings.mainCamera.gameObject.activeSelf);

                // Input puts back the game the user had selected.
                app.Do("UIVertical-");
                Assert.Equal("Bravo", Selected(app));
                Assert.Empty(app.Errors);
            }
        }

        // What a camera of the slideshow shows: its caption, then its video's file (playing), or
        // its image's size (or "nomedia").
        private static string Slide(string camera)
        {
            Transform set = GameObject.Find("Screensaver_Slideshow/" + camera).transform;
            VideoPlayer video = set.GetComponent<VideoPlayer>();
            RawImage image = set.Find("Canvas/Image").GetComponent<RawImage>();
            string shows = video.enabled ? Path.GetFileName(video.url) + (video.isPrepared && video.isPlaying ? "" : " (not playing)")
                : image.texture.name == "nomedia" ? "nomedia" : image.texture.width + "x" + image.texture.height;
            Assert.False(video.enabled && image.enabled);
            return set.Find("Canvas/Caption").GetComponent<TMPro.TextMeshProUGUI>().text + ": " + shows;
        }

        [Fact]
        public void TheSlideshowShowsARandomGamesMediaWithItsCaption()
        {
            Dictionary<string, byte[]> media = new Dictionary<string, byte[]> { { "Alpha.png", Png(200, 100) }, { "Bravo.mp4", Mp4() } };
            string[] slides = { "Alpha (Nintendo NES): 200x100", "Bravo (Nintendo NES): Bravo.mp4", "Charlie (Nintendo NES): nomedia" };
            using (TestApp app = App("Slideshow", new[] { "Alpha.nes", "Bravo.nes", "Charlie.nes" }, media))
            {
                app.Start();
                // Each switch fills the other camera and makes it the one that shows.
                EngineLoop.Run(33f);
                HashSet<string> shown = new HashSet<string>();
                for (int i = 0; i < 30; i++)
                {
                    string camera = i % 2 == 0 ? "Camera1" : "Camera2", other = i % 2 == 0 ? "Camera2" : "Camera1";
                    // A game's first slide (a video shown again on the same player is not replayed).
                    string slide = Slide(camera);
                    if (!shown.Any(s => s.Split(':')[0] == slide.Split(':')[0]))
                        shown.Add(slide);
                    Assert.True(GameObject.Find("Screensaver_Slideshow/" + camera).GetComponent<Camera>().enabled);
                    Assert.False(GameObject.Find("Screensaver_Slideshow/" + other).GetComponent<Camera>().enabled);
                    EngineLoop.Run(10f);
                }
                Assert.Equal(slides, shown.OrderBy(s => s));
                Assert.Empty(app.Errors);
            }

            // Without the default media, a file of the custom folder, with its name.
            using (TestApp app = App("Slideshow", new[] { "Alpha.nes" }))
            {
                string folder = Path.Combine(app.Root, "custom");
                Directory.CreateDirectory(folder);
                File.WriteAllBytes(Path.Combine(folder, "Sunset.png"), Png(300, 100));
                app.SetPref("ssaver_media_default", "False");
                app.SetPref("ssaver_media_path", folder);
                app.Start();
                EngineLoop.Run(33f);
                Assert.Equal("Sunset.png (Custom folder): 300x100", Slide("Camera1"));
                Assert.Empty(app.Errors);
            }
        }

        [Fact]
        public void TheKaleidoscopeCrossFadesARandomGamesImage()
        {
            Dictionary<string, byte[]> media = new Dictionary<string, byte[]> { { "Alpha.png", Png(200, 100) }, { "Bravo.png", Png(100, 300) } };
            using (TestApp app = App("Kaleidoscope", new[] { "Alpha.nes", "Bravo.nes" }, media))
            {
                app.Start();
                EngineLoop.Run(25.5f);
                Material material = GameObject.Find("Screensaver_Kaleidoscope/Quad").GetComponent<Renderer>().material;
                // The first image goes to the second slot and fades in over seven seconds; the
                // tiling keeps its aspect.
                EngineLoop.Run(3.5f);
                Assert.InRange(material.GetFloat("_Blend"), 0.3f, 0.7f);
                EngineLoop.Run(4f);
                Assert.Equal(1f, material.GetFloat("_Blend"));
                Texture image = material.GetTexture("_Texture2");
                Assert.Contains(image.width + "x" + image.height, new[] { "200x100", "100x300" });
                Assert.Equal(image.width > image.height ? new Vector2(1f, 2f) : new Vector2(3f, 1f), material.GetTextureScale("_Texture2"));

                // The next one goes to the first slot and the blend goes back.
                EngineLoop.Run(10f);
                Assert.Equal(0f, material.GetFloat("_Blend"));
                Assert.Contains(material.GetTexture("_MainTex").width, new[] { 200, 100 });
                Assert.Empty(app.Errors);
            }
        }

        [Fact]
        public void TheSongPlayingShowsOnTheScreensaver()
        {
            using (TestApp app = App("Kaleidoscope", new[] { "Alpha.nes" }))
            {
                app.SetPref("music_source", "Sound");
                app.SetPref("music_sound", "rain");
                app.Start();
                app.Do("ChangeMusic");
                EngineLoop.Run(31f);
                Assert.Equal("Ambient Sound", Line(app, "Screensaver_Kaleidoscope/TrackMusic/artist"));
                Assert.Equal("Rain", Line(app, "Screensaver_Kaleidoscope/TrackMusic/title"));
                Assert.Empty(app.Errors);
            }
        }
    }
}
