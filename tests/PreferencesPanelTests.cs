/*
 * Drives the Preferences panel and the panels it opens by means of the same input commands a user
 * sends: app.Do moves the focus, submits, cancels and waits. The helpers build on each other.
 * OpenPreferences must come first, FocusOn steps the focus down until a predicate matches, Pick
 * focuses and then submits, and Back cancels one level. After the steps, Quit makes the app write
 * Settings.xml, and only then can Setting read a saved value, so each test quits before its
 * Setting checks. Most tests check both the screen right after a choice and the value kept in
 * Settings.xml.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The Preferences panel (F1) and the panels it opens, from the start, through the host's input
    /// commands: the focus moves with UIVertical, UISubmit clicks the focused entry.
    /// </summary>
    public class PreferencesPanelTests
    {
        /// <summary>
        /// Falls back to a single Alpha.nes when no ROM names are given, because a system with
        /// games is needed for the list the panel changes.
        /// </summary>
        private static TestApp NesApp(params string[] roms)
        {
            TestApp app = new TestApp();
            app.AddSystem("Nintendo NES", roms.Length > 0 ? roms : new[] { "Alpha.nes" });
            return app;
        }

        // Starts and opens Preferences with its action.
        private static void OpenPreferences(TestApp app)
        {
            // Start opens nothing by itself; the Lockable Preferences action opens the panel, and
            // the half-second wait lets it appear before the focus is read.
            app.Start();
            app.Do("Preferences[Lockable]");
            app.Do("wait 0.5");
        }

        private static GameObject Focused()
        {
            return EventSystem.current.currentSelectedGameObject;
        }

        // Moves the focus down until it is on the entry.
        private static void FocusOn(TestApp app, Func<GameObject, bool> entry, int limit = 100)
        {
            // The loop stops once an entry is focused and matches, or after limit presses, 100 by
            // default; it never presses when the focus already matches.
            for (int i = 0; i < limit && !(Focused() != null && entry(Focused())); i++)
                app.Do("UIVertical-");
            // When no entry matches, the assertion fails with the focused object's name, or null,
            // as its message.
            Assert.True(entry(Focused()), Focused()?.name);
        }

        private static void FocusOn(TestApp app, string name)
        {
            FocusOn(app, e => e.name == name);
        }

        private static Func<GameObject, bool> Labelled(string text)
        {
            // Matches on the first Text found among the entry's children; an entry without any
            // Text yields null and so never matches.
            return e => e.GetComponentInChildren<Text>()?.text == text;
        }

        private static void Pick(TestApp app, Func<GameObject, bool> entry)
        {
            FocusOn(app, entry);
            // The half-second wait that follows lets a panel opened by the submit appear before
            // the next step reads the focus.
            app.Do("UISubmit");
            app.Do("wait 0.5");
        }

        private static void Pick(TestApp app, string name)
        {
            Pick(app, e => e.name == name);
        }

        // In the Directories panel, from the drives: opens each folder of the path with its entry's
        // right arrow, then selects the last one, each clicked as the pointer clicks it (a folder on
        // the way may hold any number of entries).
        private static void Browse(TestApp app, string path)
        {
            // For a path such as /home/user/Music the list becomes "/", "home", "user" and
            // "Music", so the first step starts from the drive list's root entry.
            string[] folders = new[] { "/" }.Concat(path.Split('/', StringSplitOptions.RemoveEmptyEntries)).ToArray();
            for (int i = 0; i < folders.Length; i++)
            {
                // Single throws unless exactly one visible entry shows that text, so every folder
                // name on the path must appear once in its parent's list.
                Button_DirectoriesWindow_Object entry = UnityEngine.Object.FindObjectsOfType<Button_DirectoriesWindow_Object>().Single(e => e.pathText.text == folders[i]);
                (i < folders.Length - 1 ? entry.rightButton : entry.selectButton).onClick.Invoke();
                app.Do("wait 0.2");
            }
        }

        // UICancel: back to Preferences, or Preferences closes.
        private static void Back(TestApp app)
        {
            // From a sub-panel this returns to Preferences; from Preferences it closes the panel.
            app.Do("UICancel");
            app.Do("wait 0.5");
        }

        // Quits, which saves the settings, after a run without errors.
        private static void Quit(TestApp app)
        {
            // The settings are read from Settings.xml only after this, since quitting is what
            // writes them.
            Application.Quit();
            Assert.Empty(app.Errors);
        }

        private static string Setting(TestApp app, string name)
        {
            XmlDocument settings = new XmlDocument();
            settings.Load(app.Data + "Settings.xml");
            // Reads one element under /Settings/Preferences as text, so numbers and booleans
            // compare as strings such as "6" or "True".
            return settings.SelectSingleNode("/Settings/Preferences/" + name).InnerText;
        }

        [Fact]
        public void PreferencesSetTheSettingsAndKeepThem()
        {
            using (TestApp app = NesApp("Super Game (USA).nes"))
            {
                OpenPreferences(app);
                // The first entry gets the focus on opening; End jumps to the last entry and Home
                // back to the first.
                Assert.Equal("Toggle_Show_AvailableRoms", Focused().name);
                app.Do("End");
                Assert.Equal("Button_Settings_Resolution", Focused().name);
                app.Do("Home");
                Assert.Equal("Toggle_Show_AvailableRoms", Focused().name);

                Pick(app, "Toggle_Show_Players_2");
                // Turning this toggle off keeps the region in the game's description, so "(USA)"
                // shows.
                Pick(app, "Toggle_List_CleanNames");
                Assert.Contains("uiElement_Descript: Super Game (USA)", app.Screen());
                Pick(app, "Slider_List_Speed_Plus");
                Pick(app, "Toggle_Music_Folder");
                FocusOn(app, "InputField_Music");
                // Typing the root folder into the music field is what sets music_folder, which
                // appears after Quit.
                app.Do("type " + app.Root);
                FocusOn(app, "Slider_Vol_Interface");
                // One step left on the interface volume slider changes the UI sounds' volume right
                // away, checked to three decimals.
                app.Do("UIHorizontal-");
                Assert.Equal(0.4f, AudioManager.instance.UIsounds.volume, 3);
                Pick(app, "Toggle_Settings_Snap");
                Assert.Contains("InputField_Music/Text: " + app.Root, app.Screen());

                Back(app);
                // Back from Preferences itself closes the panel instead of returning to another
                // one.
                Assert.False(PanelManager.instance.panelOpened);
                Quit(app);
                // Each saved value corresponds to one step above: the players toggle, the
                // clean-names toggle, one speed step, the slider, the folder source, the typed
                // path and the snaps toggle.
                Assert.Equal("2", Setting(app, "players_number"));
                Assert.Equal("False", Setting(app, "cleanup_names"));
                Assert.Equal("6", Setting(app, "keyrepeat_speed"));
                Assert.Equal("0.4", Setting(app, "interface_volume"));
                Assert.Equal("Folder", Setting(app, "music_source"));
                Assert.Equal(app.Root, Setting(app, "music_folder"));
                Assert.Equal("True", Setting(app, "snaps_separated"));
            }
        }
    
        [Fact]
        public void SoundsPickTheAmbientSoundAndItsInfoShows()
        {
            using (TestApp app = NesApp())
            {
                // The user's ambient sound: a short silent WAV.
                File.WriteAllBytes(app.Data + "Sounds/Ambiance.wav", MusicTests.Wav(16));
                OpenPreferences(app);

                Pick(app, "Toggle_Music_Sound");
                Pick(app, "Button_Music_Select");
                // Opening the selector for the sound source puts the focus on the user's sound
                // first.
                Assert.Equal("Button_Sound_User", Focused().name);
                app.Do("UISubmit");
                app.Do("wait 1");
                Assert.True(AudioManager.instance.backMusic_Resource.isPlaying);
                Back(app);
                string screen = app.Screen();
                Assert.Contains("InputField_Music/Text: User", screen);
                // The track info joins the ambient-sound label and the chosen name with a line
                // break.
                Assert.Contains("Preferences/trackInfo: " + StringResources.AmbientSound + Environment.NewLine + "User", screen);

                Quit(app);
                Assert.Equal("Sound", Setting(app, "music_source"));
                Assert.Equal("User", Setting(app, "music_sound"));
            }
        }
    
        [Fact]
        public void GenresFilterTheList()
        {
            using (TestApp app = NesApp("Alpha.nes", "Bravo.nes"))
            {
                // Turning on the system's database makes its xmlout.xml be read; that file gives
                // Alpha the genre Action and Bravo the genre Puzzle.
                app.SetSystem("Nintendo NES", "Database", "True");
                File.WriteAllText(app.Data + "User/" + TestApp.Nes + "/xmlout.xml", "<dbase version=\"10.0\">" +
                    "<game name=\"Alpha\" emuselected=\"Default\" cloneof=\"\" hidden=\"False\"><description>Alpha Game</description><genre>Action</genre><players>1</players></game>" +
                    "<game name=\"Bravo\" emuselected=\"Default\" cloneof=\"\" hidden=\"False\"><description>Bravo Game</description><genre>Puzzle</genre><players>1</players></game></dbase>");
                OpenPreferences(app);

                Pick(app, "Button_Show_Genre");
                // The genre list begins with All, and End reaches Puzzle as the last genre.
                Assert.Equal("All", Focused().name);
                app.Do("End");
                Assert.Equal("Puzzle", Focused().name);
                app.Do("Home");
                Assert.Equal("All", Focused().name);
                Pick(app, "Puzzle");
                // After Puzzle is picked, only Bravo remains, so the index reads 1/1 and the
                // description is Bravo's.
                Assert.Contains("uiElement_IndexCount: 1/1", app.Screen());
                Assert.Contains("uiElement_Descript: Bravo Game", app.Screen());

                Back(app);
                // The Preferences box shows the genre in upper case while Settings.xml keeps it as
                // listed.
                Assert.Contains("GenreTextBox: PUZZLE", app.Screen());
                Quit(app);
                Assert.Equal("Puzzle", Setting(app, "genre_selected"));
            }
        }
    
        [Fact]
        public void DirectoriesSetTheMusicAndScreensaverFolders()
        {
            using (TestApp app = NesApp())
            {
                string music = Path.Combine(app.Root, "Music");
                string screensaver = Path.Combine(app.Root, "Screensaver");
                Directory.CreateDirectory(music);
                Directory.CreateDirectory(screensaver);
                // An empty file named like a song; the music line later shows "Song" for it.
                File.WriteAllText(Path.Combine(music, "Song.mp3"), "");
                app.SetPref("music_source", "Folder");
                app.SetPref("ssaver_media_default", "False");
                OpenPreferences(app);

                Pick(app, "Button_Music_Select");
                // Browse clicks through the folder list from the root down to the music folder and
                // selects it.
                Browse(app, music);
                // Selecting a music folder shows the scan warning before the track starts.
                Assert.Contains(StringResources.MusicFolderScanWarning, app.Screen());
                // The folder's song plays.
                app.Do("wait 1");
                Assert.Contains("uiElement_Music: Song", app.Screen());
                Back(app);
                Assert.Contains("InputField_Music/Text: " + music, app.Screen());

                // The same Browse route sets the screensaver's folder; the setting is checked as
                // ssaver_media_path after Quit.
                Pick(app, "Button_SsaverMediaSource_Select");
                Browse(app, screensaver);
                Back(app);
                Assert.Contains("InputField_SsaverMediaSource/Text: " + screensaver, app.Screen());
                Quit(app);
                Assert.Equal(music, Setting(app, "music_folder"));
                Assert.Equal(screensaver, Setting(app, "ssaver_media_path"));
            }
        }
    
        [Fact]
        public void RadiosPickAStationOfTheBuiltInGenre()
        {
            // No WebReplacement is created here, so the radio panel works offline.
            using (TestApp app = NesApp())
            {
                app.SetPref("music_source", "Radio");
                OpenPreferences(app);

                // Offline, the built-in genre is listed with its stations.
                Pick(app, "Button_Music_Select");
                // Offline, the built-in genre and its station are listed; End moves to the last
                // entry, which is submitted.
                Assert.Contains("genreName: ❤  Video Games", app.Screen());
                Assert.Contains("stationName: Local Video Game Music", app.Screen());
                app.Do("End");
                app.Do("UISubmit");
                Back(app);
                // The chosen station's URL goes into the music field and, after Quit, into
                // music_radio.
                Assert.Contains("InputField_Music/Text: http://radio.localhost/vgm", app.Screen());
                Quit(app);
                Assert.Equal("http://radio.localhost/vgm", Setting(app, "music_radio"));
            }
        }

        [Fact]
        public void ScreensaverPicksTheScreensaver()
        {
            using (TestApp app = NesApp())
            {
                OpenPreferences(app);

                // The tiles show their previews as they load.
                Pick(app, "Button_Screensaver_Selected");
                // The wait lets the tiles load their preview images before the screen is read.
                app.Do("wait 1");
                Assert.Contains("ScreensaverTile(Clone)/image: <image VJ_Five>", app.Screen());
                app.Do("End");
                // Tiles are found by their descriptions, such as "VJ 1", while the saved
                // ssaver_selected is the internal name "VJ_One".
                Assert.Equal("VJ 5", Focused().GetComponent<Button_VisualEffects_Object>().GetDescription());
                app.Do("Home");
                FocusOn(app, e => e.GetComponent<Button_VisualEffects_Object>().GetDescription() == "VJ 1");
                app.Do("UISubmit");
                app.Do("wait 0.5");
                Assert.Contains("SsaverSelectedTextBox: VJ 1", app.Screen());
                Quit(app);
                Assert.Equal("VJ_One", Setting(app, "ssaver_selected"));
            }
        }

        [Fact]
        public void ScreensaverStartAndSwitchSetTheirDelays()
        {
            using (TestApp app = NesApp())
            {
                OpenPreferences(app);

                Pick(app, "Button_Screensaver_Start");
                // The delay choices show their labels in upper case, so the predicate compares
                // against the upper-cased text, while the text boxes show the normal case.
                Pick(app, Labelled(StringResources.Min1.ToUpper()));
                Assert.Contains("SsaverStartTextBox: " + StringResources.Min1, app.Screen());
                Pick(app, "Button_Screensaver_Switch");
                Pick(app, Labelled(StringResources.Min3.ToUpper()));
                Assert.Contains("SsaverSwitchTextBox: " + StringResources.Min3, app.Screen());
                // Back without a pick.
                Pick(app, "Button_Screensaver_Switch");
                // Cancelling a sub-panel without a pick keeps the earlier choice and puts the
                // focus back on the first Preferences entry.
                Back(app);
                Assert.Equal("Toggle_Show_AvailableRoms", Focused().name);

                Quit(app);
                // The delays are saved in seconds: 1 minute as 60 and 3 minutes as 180.
                Assert.Equal("60", Setting(app, "ssaver_start"));
                Assert.Equal("180", Setting(app, "ssaver_switch"));
            }
        }

        [Fact]
        public void ResolutionsApplyTheResolution()
        {
            using (TestApp app = NesApp())
            {
                // The display's resolutions are set after Preferences opens but before the
                // resolution panel, which builds its list when it opens.
                OpenPreferences(app);
                // A display offering a size at two refresh rates.
                Screen.resolutions = new[]
                {
                    new Resolution { width = 1280, height = 720, refreshRate = 60 },
                    new Resolution { width = 1280, height = 720, refreshRate = 50 },
                    new Resolution { width = 1600, height = 900, refreshRate = 60 },
                    new Resolution { width = 1920, height = 1080, refreshRate = 60 }
                };
                Pick(app, "Button_Settings_Resolution");
                // 1280 x 720 is offered at two refresh rates but appears once, so the list holds
                // one entry per size.
                Assert.Equal(1, app.Screen().Split("1280 x 720").Length - 1);
                Pick(app, Labelled("1600 x 900"));
                // Picking a size applies it at once to Screen.width and Screen.height, before
                // anything is saved.
                Assert.Equal(1600, Screen.width);
                Assert.Equal(900, Screen.height);
                Assert.Contains("ResolutionTextBox: 1600 x 900", app.Screen());
                Quit(app);
                Assert.Equal("1600", Setting(app, "screen_width"));
                Assert.Equal("900", Setting(app, "screen_height"));
            }
        }
    }
}
