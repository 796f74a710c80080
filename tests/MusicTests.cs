/*
 * Exercises the app's music end to end: each test builds a TestApp with one NES system, sets the
 * music preferences and writes real media files (MP3s through WriteMp3, WAVs through Wav). It then
 * starts the app and advances EngineLoop, and checks what plays. What plays means the Turntable
 * for folders, the RadioPlayer for streams and backMusic_Resource for ambient sounds, together
 * with the uiElement_Music line of the screen and MusicPlaylist.log. Each WebReplacement is
 * created before its TestApp and, by the nesting of the using blocks, disposed after it. Only the
 * radio test keeps it running, because the station's titles come from its catalogue.
 */
using System;
using System.IO;
using System.Linq;
using Crosstales.DJ;
using Crosstales.Radio;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The music sources from the start (music starts at launch), the song changes' listeners and
    /// the interface sounds. Web services go to a replacement on this machine (WebServicesTests).
    /// </summary>
    public class MusicTests
    {
        // Tiny PNG images: 1x1 (an embedded cover) and 3x2 (a release's cover in the archive).
        internal static readonly byte[] CoverPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR42mNgYGAAAAAEAAHI6uv5AAAAAElFTkSuQmCC");
        internal static readonly byte[] ReleasePng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAMAAAACCAIAAAASFvFNAAAAC0lEQVR42mNgwAQAABQAAe5aaQkAAAAASUVORK5CYII=");

        /// <summary>
        /// Writes an MP3 file of silent MPEG-1 layer III frames (32 kbit/s, 44.1 kHz, mono) lasting
        /// about seconds, with an ID3v2 tag written through TagLibSharp.
        /// </summary>
        internal static string WriteMp3(string folder, string name, string artist, string title, float seconds, byte[] cover = null)
        {
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, name);
            // One frame at 32 kbit/s and 44.1 kHz is 144 * 32000 / 44100 = 104.49 bytes, so
            // without padding it is 104 bytes; apart from the four header bytes it stays zero.
            byte[] frame = new byte[104];
            frame[0] = 0xFF;
            frame[1] = 0xFB;
            frame[2] = 0x10;
            frame[3] = 0xC0;
            using (FileStream file = File.Create(path))
            {
                // Each MPEG-1 layer III frame holds 1152 samples, so 3 seconds gives 3 * 44100 /
                // 1152 = 114.8, cut to 114 frames, a little under the asked length.
                for (int i = 0; i < (int)(seconds * 44100 / 1152); i++)
                    file.Write(frame, 0, frame.Length);
            }
            // The tag is added after the raw frames are written, so TagLib rewrites the file with
            // the ID3v2 tag in front of the audio.
            using (TagLib.File mp3 = TagLib.File.Create(path))
            {
                TagLib.Tag tag = mp3.GetTag(TagLib.TagTypes.Id3v2, true);
                tag.Performers = new[] { artist };
                tag.Title = title;
                // Only a given cover is stored, so a track written without one has no picture
                // frame and the player's cover stays null.
                if (cover != null)
                    tag.Pictures = new TagLib.IPicture[] { new TagLib.Picture(new TagLib.ByteVector(cover)) { Type = TagLib.PictureType.FrontCover, MimeType = "image/png" } };
                mp3.Save();
            }
            return path;
        }

        /// <summary>
        /// Sets music_source and music_folder before Start, since the music starts at launch; the
        /// folder itself is created later by WriteMp3.
        /// </summary>
        private static TestApp FolderApp(out string folder)
        {
            TestApp app = new TestApp();
            app.AddSystem("Nintendo NES", "Alpha.nes");
            folder = Path.Combine(app.Root, "music");
            app.SetPref("music_source", "Folder");
            app.SetPref("music_folder", folder);
            return app;
        }

        private static string Widget(TestApp app)
        {
            // "ThemeManager/uiElement_Music:" is 29 characters, so Substring(30) also drops the
            // space after the colon; with no such line the result is "".
            return app.Screen().Split('\n').Where(l => l.StartsWith("ThemeManager/uiElement_Music:")).Select(l => l.Substring(30)).FirstOrDefault() ?? "";
        }

        private static Turntable Turntable => AudioManager.instance.GetComponent<Turntable>();

        private static string Playing()
        {
            // Gives null whenever the turntable is stopped, so a track that ended without a
            // successor reads as null rather than as its old title.
            return Turntable.isPlaying ? Turntable.Record.Title : null;
        }

        [Fact]
        public void FolderMusicPlaysTheTracksWithTheirTagsAndCover()
        {
            using (WebReplacement web = new WebReplacement(running: false))
            using (TestApp app = FolderApp(out string folder))
            {
                WriteMp3(folder, "a.mp3", "Alpha Band", "Alpha Song", 3f, CoverPng);
                // The second track sits in a subfolder and notes.txt is not audio, so the test
                // proves that subfolders are searched and other files are passed over.
                WriteMp3(Path.Combine(folder, "more"), "b.mp3", "Bravo Band", "Bravo Song", 3f);
                File.WriteAllText(Path.Combine(folder, "notes.txt"), "");

                app.Start(3f);

                string first = Playing();
                Assert.Contains(first, new[] { "Alpha Song", "Bravo Song" });
                // The test accepts either track first, so the expected widget text and cover are
                // chosen from whichever one started.
                Assert.Equal(first == "Alpha Song" ? "Alpha Band - Alpha Song" : "Bravo Band - Bravo Song", Widget(app));
                GameManager.MusicInfo song = AudioManager.instance.getMusicLink();
                if (first == "Alpha Song")
                    Assert.Equal(1, song.Cover.texture.width);
                else
                    Assert.Null(song.Cover);

                // At the track's end the other one plays.
                EngineLoop.Run(3f);
                // Both tracks last 3 seconds and 3 more seconds have run, so the first has ended
                // and the next must be the other track.
                string second = Playing();
                Assert.NotEqual(first, second);
                Assert.Contains(second, new[] { "Alpha Song", "Bravo Song" });
                // The log keeps a line for every track that played, so after two tracks both
                // entries must be present.
                string log = File.ReadAllText(app.Roaming + "MusicPlaylist.log");
                Assert.Contains("Artist: Alpha Band - Title: Alpha Song  (Source: Folder", log);
                Assert.Contains("Artist: Bravo Band - Title: Bravo Song  (Source: Folder", log);
                Assert.Empty(app.Errors);
            }
        }

        [Fact]
        public void AnUnreadableTrackIsSkipped()
        {
            using (WebReplacement web = new WebReplacement(running: false))
            using (TestApp app = FolderApp(out string folder))
            {
                WriteMp3(folder, "a.mp3", "Alpha Band", "Alpha Song", 2f);
                // A file with the .mp3 extension but text inside; the assertions on Errors show it
                // is skipped without an error being reported.
                File.WriteAllText(Path.Combine(folder, "broken.mp3"), "not audio");

                app.Start(1f);

                // Whichever comes first, the readable track plays, and again right after it ends.
                Assert.Equal("Alpha Song", Playing());
                // Alpha lasts 2 seconds, so after 2.5 seconds it has ended; with the broken file
                // skipped it must be Alpha again.
                EngineLoop.Run(2.5f);
                Assert.Equal("Alpha Song", Playing());
                Assert.Empty(app.Errors);
            }
        }

        [Fact]
        public void ChangeMusicPlaysTheNextSong()
        {
            using (WebReplacement web = new WebReplacement(running: false))
            using (TestApp app = FolderApp(out string folder))
            {
                // At 60 seconds long, neither track can end during the test, so every change of
                // title comes from ChangeMusic.
                WriteMp3(folder, "a.mp3", "Alpha Band", "Alpha Song", 60f);
                WriteMp3(folder, "b.mp3", "Bravo Band", "Bravo Song", 60f);
                app.Start(3f);
                string first = Playing();

                app.Do("ChangeMusic");
                EngineLoop.Run(3f);

                string second = Playing();
                Assert.NotEqual(first, second);
                Assert.Contains(second, Widget(app));

                app.Do("ChangeMusic");
                EngineLoop.Run(3f);
                // With two tracks, two changes lead back to the first title.
                Assert.Equal(first, Playing());
                Assert.Empty(app.Errors);
            }
        }

        [Fact]
        public void SoundLoopsTheUsersAmbianceOrABuiltInOne()
        {
            // The same setup runs once per sound value, each in a fresh app, so the two cases
            // share no state.
            foreach (string sound in new[] { "User", "Fireplace" })
            {
                using (WebReplacement web = new WebReplacement(running: false))
                using (TestApp app = new TestApp())
                {
                    app.AddSystem("Nintendo NES", "Alpha.nes");
                    app.SetPref("music_source", "Sound");
                    app.SetPref("music_sound", sound);
                    // Wav(8000) is one second at 8 kHz; the file exists in both runs, so the
                    // Fireplace case shows that the preference, not the presence of the file,
                    // chooses the sound.
                    File.WriteAllBytes(app.Data + "Sounds/Ambiance.wav", Wav(8000));

                    app.Start(3f);

                    AudioSource source = AudioManager.instance.backMusic_Resource;
                    Assert.True(source.isPlaying);
                    Assert.True(source.loop);
                    Assert.Equal(sound == "User" ? "Ambiance" : "Fireplace", source.clip.name);
                    // The widget names the ambient-sound label and the preference value, not the
                    // clip name, so the User case reads "User" while its clip is "Ambiance".
                    Assert.Equal(StringResources.AmbientSound + " - " + sound, Widget(app));
                    Assert.False(Turntable.isPlaying);
                }
            }
        }

        [Fact]
        public void RadioPlaysTheStationAndShowsItsTitles()
        {
            // This replacement is left running, unlike in the other tests, because the station's
            // song titles are served from its catalogue.
            using (WebReplacement web = new WebReplacement())
            using (TestApp app = new TestApp())
            {
                // Three tab-separated lines, each starting with 4, which matches the first song's
                // four seconds that the test waits out.
                File.WriteAllText(Path.Combine(web.Catalogue, "radio.txt"), "4\tChip Band\tStage One\n4\tChip Band\tStage Two\n4\tBit Duo\tBoss\n");
                app.AddSystem("Nintendo NES", "Alpha.nes");
                app.SetPref("music_source", "Radio");
                app.SetPref("music_radio", "http://radio.example/stream");

                app.Start(3f);
                Assert.True(AudioManager.instance.GetComponent<RadioPlayer>().isPlaying);
                Assert.Equal("Chip Band - Stage One", Widget(app));

                // The next song after the first one's four seconds.
                EngineLoop.Run(4f);
                // After Run(4f) the first song has ended and the catalogue's second line is shown;
                // both titles are logged with Source: Radio.
                Assert.Equal("Chip Band - Stage Two", Widget(app));
                string log = File.ReadAllText(app.Roaming + "MusicPlaylist.log");
                Assert.Contains("Artist: Chip Band - Title: Stage One  (Source: Radio", log);
                Assert.Contains("Artist: Chip Band - Title: Stage Two  (Source: Radio", log);
                Assert.Empty(app.Errors);
            }
        }

        [Fact]
        public void NonePlaysNothing()
        {
            using (WebReplacement web = new WebReplacement(running: false))
            using (TestApp app = new TestApp())
            {
                app.AddSystem("Nintendo NES", "Alpha.nes");

                // music_source is never set here, so the app starts on its default source.
                app.Start(3f);

                Assert.False(Turntable.isPlaying);
                Assert.False(AudioManager.instance.GetComponent<RadioPlayer>().isPlaying);
                Assert.False(AudioManager.instance.backMusic_Resource.isPlaying);
                Assert.Equal("", Widget(app));
                // Even with no source, the playlist log gets a line with empty artist and title
                // and Source: None.
                Assert.Contains("Artist:  - Title:   (Source: None", File.ReadAllText(app.Roaming + "MusicPlaylist.log"));
            }
        }

        [Fact]
        public void TheUsersInterfaceSoundsReplaceTheBuiltInOnes()
        {
            using (WebReplacement web = new WebReplacement(running: false))
            using (TestApp app = new TestApp())
            {
                app.AddSystem("Nintendo NES", "Alpha.nes", "Bravo.nes");
                File.WriteAllBytes(app.Data + "Sounds/Favorite.wav", Wav(800));
                // A zero-length file, used to check that an empty user sound does not replace the
                // built-in one.
                File.WriteAllBytes(app.Data + "Sounds/Tagged.wav", new byte[0]);

                app.Start();

                AudioSource ui = AudioManager.instance.UIsounds;
                app.Do("Favorite[Lockable]");
                // The user's Favorite.wav was written with 800 samples, so that count shows the
                // last one-shot was the file and not the built-in clip.
                Assert.Equal(800, ui.lastOneShot.samples);
                // An empty file keeps the built-in sound.
                app.Do("Tagged[Lockable]");
                // Assert.Same needs the exact built-in clip object, not merely an equal one.
                Assert.Same(AudioManager.instance.Tagged, ui.lastOneShot);
                Assert.Empty(app.Errors);
            }
        }

        // A WAV file of samples silent 8-bit mono samples at 8 kHz.
        internal static byte[] Wav(int samples)
        {
            using (MemoryStream stream = new MemoryStream())
            using (BinaryWriter w = new BinaryWriter(stream))
            {
                w.Write("RIFF".ToCharArray());
                // The RIFF size counts the bytes after its own field: 4 for "WAVE", 24 for the fmt
                // chunk and 8 + samples for the data chunk, which totals 36 + samples.
                w.Write(36 + samples);
                w.Write("WAVEfmt ".ToCharArray());
                w.Write(16);
                // The fmt fields follow: format 1 (PCM), 1 channel, 8000 Hz, a byte rate of 8000 *
                // 1 * 8 / 8 = 8000, block align 1 and 8 bits per sample.
                w.Write((short)1);
                w.Write((short)1);
                w.Write(8000);
                w.Write(8000);
                w.Write((short)1);
                w.Write((short)8);
                w.Write("data".ToCharArray());
                w.Write(samples);
                // In unsigned 8-bit PCM the midpoint 0x80 is silence, so every sample is silent.
                w.Write(Enumerable.Repeat((byte)0x80, samples).ToArray());
                w.Flush();
                return stream.ToArray();
            }
        }
    }
}
