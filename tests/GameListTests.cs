/*
 * Drives the game list through TestApp. TwoSystems builds an app from two systems of ROM files,
 * and each test starts it and sends named input commands with Do. The selection and other UI texts
 * are then read back from the text that Screen returns. Settings go in through SetPref, SetSystem
 * and file writes before Start, since Start is what reads them. EngineLoop.Run advances time so
 * that system switches and timed messages finish. Application.Quit writes the lists and settings,
 * which the tests then read from the Data folder. Each test owns its app and disposes it through
 * using.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Tests.TestApp;

namespace Tests
{
    /// <summary>
    /// The game list's input jobs, from the start, through the host's input commands.
    /// </summary>
    public class GameListTests
    {

        /// <summary>
        /// The NES games sort as Alpha, Apple, Bravo, Charlie, Delta, and the NES system comes
        /// first, so a fresh start selects Alpha. The expected names in every test rest on this
        /// order. The caller owns the returned app and must dispose it.
        /// </summary>
        internal static TestApp TwoSystems()
        {
            TestApp app = new TestApp();
            app.AddSystem("Nintendo NES", "Alpha.nes", "Apple.nes", "Bravo.nes", "Charlie.nes", "Delta.nes");
            app.AddSystem("Nintendo SNES", "Sierra.sfc", "Tango.sfc");
            return app;
        }

        private static string Selected(TestApp app)
        {
            // Takes the first screen line with the description label, keeps the text after ": "
            // and cuts it at " |". For example, "ThemeManager/uiElement_Descript: Apple | x" gives
            // "Apple". First throws if no such line is on screen.
            return app.Screen().Split('\n').First(l => l.StartsWith("ThemeManager/uiElement_Descript:")).Split(": ")[1].Split(" |")[0];
        }

        [Fact]
        public void MovingInTheList()
        {
            using (TestApp app = TwoSystems())
            {
                app.Start();
                Assert.Equal("Alpha", Selected(app));

                // UIVertical- steps one game forward, from Alpha to Apple, and UIVertical steps
                // one back.
                app.Do("UIVertical-");
                Assert.Equal("Apple", Selected(app));
                app.Do("UIVertical");
                Assert.Equal("Alpha", Selected(app));
                // Next from Alpha lands on Bravo, not Apple, so it is not the one-step move that
                // UIVertical- makes.
                app.Do("Next");
                Assert.Equal("Bravo", Selected(app));
                app.Do("End");
                Assert.Equal("Delta", Selected(app));
                app.Do("Previous");
                Assert.Equal("Charlie", Selected(app));
                app.Do("Home");
                Assert.Equal("Alpha", Selected(app));
                // A row is the theme's seven columns: past the end it stops at the last game.
                app.Do("UIHorizontal");
                // Five games fit in one seven-wide row, so the jump forward clamps at Delta and
                // the jump back clamps at Alpha.
                Assert.Equal("Delta", Selected(app));
                app.Do("UIHorizontal-");
                Assert.Equal("Alpha", Selected(app));
                // A random pick may be the same game: some of twenty presses move away from it.
                for (int i = 0; i < 20 && Selected(app) == "Alpha"; i++)
                    app.Do("RandomGame");
                Assert.NotEqual("Alpha", Selected(app));
                // No errors may have been recorded during any of the moves above.
                Assert.Empty(app.Errors);
            }
        }

        [Fact]
        public void AHorizontalListSwapsTheAxes()
        {
            using (TestApp app = TwoSystems())
            {
                // A portrait display gets the BaseVertical theme, whose list runs horizontally.
                app.Display = "1080x1920";
                app.Start();
                Assert.False(Object.FindObjectOfType<ThemeSettings_BASE>().verticalOrientation);
                // The screen width comes from the first number of the display string.
                Assert.Equal(1080, Screen.width);

                // With the axes swapped, UIHorizontal is the one-step move (Alpha to Apple) and
                // UIVertical- is the row jump, clamped at Delta.
                app.Do("UIHorizontal");
                Assert.Equal("Apple", Selected(app));
                app.Do("UIVertical-");
                Assert.Equal("Delta", Selected(app));
            }
        }

        [Fact]
        public void FavoriteAndTaggedToggleAndAreKept()
        {
            using (TestApp app = TwoSystems())
            {
                app.Start();
                // Alpha becomes a favorite, and its marker shows at once.
                app.Do("Favorite[Lockable]");
                Assert.Contains("ThemeManager/uiElement_Favorite:", app.Screen());
                app.Do("UIVertical-");
                // Tagged is pressed three times on Apple, so it ends tagged: on, off, on again.
                app.Do("Tagged[Lockable]");
                Assert.Contains("ThemeManager/uiElement_Tagged:", app.Screen());
                app.Do("Tagged[Lockable]");
                Assert.DoesNotContain("ThemeManager/uiElement_Tagged:", app.Screen());
                app.Do("Tagged[Lockable]");

                // The lists of the system left are saved on a switch.
                app.Do("NextSystem[Lockable]");
                // Three seconds let the switch finish before the saved files are read.
                EngineLoop.Run(3f);
                // Each saved line is the game name, "<|>" and the system's folder name.
                Assert.Equal(new[] { "Alpha<|>" + Nes }, File.ReadAllLines(app.Data + "User/" + Nes + "/favorites.ini"));
                Assert.Equal(new[] { "Apple<|>" + Nes }, File.ReadAllLines(app.Data + "User/" + Nes + "/tagged.ini"));
                // Switching back makes NES the current system again, so the next start opens on
                // it.
                app.Do("PrevSystem[Lockable]");
                EngineLoop.Run(3f);
                Application.Quit();

                // ... and read back at the next start, with the selection kept.
                app.Start();
                // Apple, the last selected game, is restored instead of the first game.
                Assert.Equal("Apple", Selected(app));
                Assert.Contains("ThemeManager/uiElement_Tagged:", app.Screen());
                app.Do("UIVertical");
                // Moving back to Alpha shows that its favorite state was read back.
                Assert.Contains("ThemeManager/uiElement_Favorite:", app.Screen());
            }
        }

        [Fact]
        public void ALockedActionNeedsAFiveSecondHold()
        {
            using (TestApp app = TwoSystems())
            {
                // The lock preference is set before Start, which reads it.
                app.SetPref("actionLock_Favorite", "True");
                app.Start();
                app.Do("Favorite[Lockable]");
                // A plain press is ignored while the action is locked.
                Assert.DoesNotContain("ThemeManager/uiElement_Favorite:", app.Screen());
                // The hold lasts 5.1 seconds, just past the five seconds needed.
                app.Do("hold Favorite[Lockable] 5.1");
                Assert.Contains("ThemeManager/uiElement_Favorite:", app.Screen());
            }
        }

        [Fact]
        public void SwitchFavShowsTheFavoritesOnlyThenAll()
        {
            using (TestApp app = TwoSystems())
            {
                app.Start();
                app.Do("End");
                app.Do("Favorite[Lockable]");
                app.Do("SwitchFav[Lockable]");
                // The count reads position/total. With Delta the only favorite, the list shrinks
                // to 1/1 and keeps Delta selected.
                Assert.Contains("uiElement_IndexCount: 1/1", app.Screen());
                Assert.Equal("Delta", Selected(app));
                app.Do("SwitchFav[Lockable]");
                // A second press restores all five NES games.
                Assert.Contains("uiElement_IndexCount: 5/5", app.Screen());
            }
        }

        [Fact]
        public void SwitchingSystemsLoadsTheOtherList()
        {
            using (TestApp app = TwoSystems())
            {
                app.Start();
                app.Do("NextSystem[Lockable]");
                EngineLoop.Run(3f);
                // NES is followed by SNES, whose first game, Sierra, is selected.
                Assert.Contains("uiElement_System: Nintendo SNES", app.Screen());
                Assert.Equal("Sierra", Selected(app));
                app.Do("PrevSystem[Lockable]");
                EngineLoop.Run(3f);
                Assert.Equal("Alpha", Selected(app));
            }
        }

        [Fact]
        public void AGroupShowsTheMatchingGamesOfItsSystems()
        {
            using (TestApp app = TwoSystems())
            {
                // The group file must exist before Start, which reads it. Title "pp,ng" lists two
                // alternatives separated by a comma.
                File.WriteAllText(app.Data + "User/UserGroups.xml",
                    "<Groups><Group guid=\"g\"><Active>True</Active><UserName>A Group</UserName><Theme>Base</Theme>" +
                    "<Systems><System guid=\"" + Nes + "\" /><System guid=\"" + Snes + "\" /></Systems><Keys>" +
                    "<Key name=\"Title\" operator=\"=\">pp,ng</Key><Key name=\"Favorite\" operator=\"=\">False</Key><Key name=\"Vertical\" operator=\"=\">False</Key>" +
                    "<Key name=\"Release\" operator=\"=\"></Key><Key name=\"Players\" operator=\"=\">0</Key><Key name=\"Genre\" operator=\"=\"></Key></Keys></Group></Groups>");
                // The group sorts first ("A Group").
                app.Start();
                Assert.Contains("uiElement_System: A Group (Group)", app.Screen());
                // The titles holding "pp" or "ng", from both systems.
                Assert.Contains("uiElement_IndexCount: 1/2", app.Screen());
                // Apple, from NES, comes first, and one step forward reaches Tango, from SNES.
                Assert.Equal("Apple", Selected(app));
                app.Do("UIVertical-");
                Assert.Equal("Tango", Selected(app));
            }
        }

        [Fact]
        public void SubmitLaunchesTheGameWithItsEmulator()
        {
            using (TestApp app = TwoSystems())
            {
                // The returned path is the file where the emulator script records its arguments,
                // one per line.
                string launched = app.SetEmulatorScript("RetroArch");
                string prelaunched = Path.Combine(app.Root, "prelaunched");
                string prelaunch = Path.Combine(app.Root, "pre.sh");
                // The prelaunch script writes the arguments it receives to the prelaunched file.
                File.WriteAllText(prelaunch, "#!/bin/sh\necho \"$@\" > \"" + prelaunched + "\"\n");
                // The execute bit lets the script run as a program; this call works on Unix
                // systems.
                File.SetUnixFileMode(prelaunch, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
                string file = app.Data + "User/UserSystems.xml";
                // Enables the prelaunch by replacing its disabled block in the saved text. The
                // match must be exact, newline and indentation included; otherwise Replace changes
                // nothing and the prelaunch assertion fails.
                File.WriteAllText(file, File.ReadAllText(file).Replace("<Prelaunch enable=\"False\">\n      <Data app=\"\" cmd=\"\" state=\"0\" />", "<Prelaunch enable=\"True\">\n      <Data app=\"" + prelaunch + "\" cmd=\"%file%ext\" state=\"0\" />"));
                app.Start();
                app.Do("UIVertical-");
                // Submit launches Apple, the game selected by the step before.
                app.Do("UISubmit");

                string rom = Path.Combine(app.Root, "roms", "Nintendo NES", "Apple.nes");
                // RetroArch receives the core after -L, then the full ROM path.
                Assert.Equal(new[] { "-L", "nestopia_libretro.dylib", rom }, File.ReadAllLines(launched));
                // The "%file%ext" command gave the prelaunch the file name with its extension.
                Assert.Equal("Apple.nes", File.ReadAllText(prelaunched).Trim());
                Application.Quit();
                // Quit records the launched game in the recently played list.
                Assert.Equal(new[] { "Apple<|>" + Nes }, File.ReadAllLines(app.Data + "User/" + Nes + "/last10.ini"));
            }
        }

        [Fact]
        public void LaunchErrorsShowTheirMessage()
        {
            using (TestApp app = TwoSystems())
            {
                // The emulator path is empty after an install.
                app.Start();
                app.Do("UISubmit");
                // Each launch message begins with the emulator name and " : ".
                Assert.Contains("RetroArch : " + StringResources.EmulatorPathError, app.Screen());

                // Its program is gone.
                app.SetEmulatorScript("RetroArch");
                // The script is set and then deleted, so the path is filled in but points to
                // nothing.
                File.Delete(Path.Combine(app.Root, "emulator.sh"));
                app.Start();
                app.Do("UISubmit");
                Assert.Contains("RetroArch : ", app.Screen());
                Assert.DoesNotContain(StringResources.EmulatorPathError, app.Screen());

                // An emulator that UserEmulators.xml does not hold (its games: the .zip files).
                app.SetSystem("Nintendo NES", "Emulator", "Nestopia (Default)");
                File.WriteAllText(Path.Combine(app.Root, "roms", "Nintendo NES", "Zip Game.zip"), "");
                app.Start();
                // With this emulator only the .zip file is a game, so Zip Game is the only entry.
                Assert.Equal("Zip Game", Selected(app));
                app.Do("UISubmit");
                Assert.Contains("Nestopia : " + StringResources.EmulatorError, app.Screen());
                // It goes after the program's usual message time.
                app.Do("wait 6");
                Assert.DoesNotContain(StringResources.EmulatorError, app.Screen());
            }
        }

        [Fact]
        public void AGameWithoutItsRomCannotStart()
        {
            using (TestApp app = TwoSystems())
            {
                // Database mode takes the games from xmlout.xml, written next.
                app.SetSystem("Nintendo NES", "Database", "True");
                File.WriteAllText(app.Data + "User/" + Nes + "/xmlout.xml",
                    "<dbase version=\"10.0\"><game name=\"Missing\" emuselected=\"Default\" cloneof=\"\" hidden=\"False\"><description>Missing Game</description>" +
                    "<release>1990</release><vertical>False</vertical><overview /><genre>Action</genre><players>1</players></game></dbase>");
                // With this preference off, only the database game is listed, and it shows its
                // description.
                app.SetPref("show_userroms", "False");
                app.Start();
                Assert.Equal("Missing Game", Selected(app));
                app.Do("UISubmit");
                // The message names the game by its name attribute, not its description.
                Assert.Contains("Missing : " + StringResources.RomError, app.Screen());
            }
        }

        [Fact]
        public void QuitSavesThePreferencesAndTheSystemsLists()
        {
            using (TestApp app = TwoSystems())
            {
                app.Start();
                // End selects Delta, which Quit must store as the last selection.
                app.Do("End");
                Application.Quit();

                // Quit writes every one of these per-system files, and the message names the file
                // that is missing.
                foreach (string list in new[] { "favorites.ini", "tagged.ini", "last10.ini", "top10.ini", "lastSelected.ini", "themeSettings.xml" })
                    Assert.True(File.Exists(app.Data + "User/" + Nes + "/" + list), list);
                Assert.Equal("Delta", File.ReadAllLines(app.Data + "User/" + Nes + "/lastSelected.ini")[0]);
                string settings = File.ReadAllText(app.Data + "Settings.xml");
                Assert.Contains("<advanced_launchnumber>3</advanced_launchnumber>", settings);
                Assert.Contains("<system_current>", settings);
                Assert.Contains("version=\"10.0\"", settings);
                Assert.Contains("<Languages ui=\"en\"", settings);
            }
        }

        [Fact]
        public void TheStartupMessages()
        {
            using (TestApp app = TwoSystems())
            {
                // No network: its message shows over the welcome, which stays until UICancel.
                app.SetPref("advanced_launchnumber", "0");
                app.Start();
                Assert.Contains(StringResources.NotConnected, app.Screen());
                // After six seconds the network message has gone and the welcome still shows.
                EngineLoop.Run(6f);
                Assert.Contains(StringResources.WelcomeToMgalaxy, app.Screen());
                app.Do("UICancel");
                Assert.DoesNotContain(StringResources.WelcomeToMgalaxy, app.Screen());

                // No welcome after the first two starts; no licence, so no expired licence.
                app.SetPref("advanced_launchnumber", "2");
                app.Start(10f);
                Assert.DoesNotContain(StringResources.WelcomeToMgalaxy, app.Screen());
                Assert.DoesNotContain(StringResources.LicenseExpiredTitle, app.Screen());
            }
        }
    }
}
