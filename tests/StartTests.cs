/*
 * xUnit tests that start the application through the TestApp harness and check what it leaves
 * behind: the rendered screen text, the log in the roaming folder, files in the Data folder, and
 * the static EngineLoop.QuitRequested flag. Each test builds its own TestApp in a using block, so
 * its folders are disposed even when an assertion fails. Most tests add systems or edit settings
 * before app.Start, so they are in place when startup reads them.
 */
using System.IO;
using System.Xml;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsTheActiveSystemsGameList()
        {
            using (TestApp app = new TestApp())
            {
                // readme.txt is filtered out, leaving three games; sorted by name, Another Game
                // comes first, giving index 1/3, and the (USA) tag is dropped from the shown name.
                app.AddSystem("Nintendo NES", "Super Game (USA).nes", "Another Game.nes", "Zed Quest.zip", "readme.txt");

                app.Start();

                // The joined errors become the failure message, so a failing run shows every
                // captured error.
                Assert.True(app.Errors.Count == 0, string.Join("\n---\n", app.Errors));
                string screen = app.Screen();
                Assert.Contains("[Another Game]", screen);
                Assert.Contains("[Super Game]", screen);
                Assert.Contains("[Zed Quest]", screen);
                Assert.DoesNotContain("readme", screen);
                Assert.Contains("uiElement_Descript: Another Game", screen);
                Assert.Contains("uiElement_IndexCount: 1/3", screen);
                Assert.Contains("zenrario started!", File.ReadAllText(app.Roaming + "mGalaxy.log"));
            }
        }

        [Fact]
        public void StartWithoutActiveSystemShowsItsMessageAndQuits()
        {
            using (TestApp app = new TestApp(installed: false))
            {
                app.Start(3f);

                // After three seconds only the message is on screen; the quit happens after more
                // engine time.
                Assert.Contains(StringResources.NoSystemActivatedInRunway, app.Screen());
                Assert.False(EngineLoop.QuitRequested);
                EngineLoop.Run(8f);
                Assert.True(EngineLoop.QuitRequested);
                Assert.True(File.Exists(app.Data + "Settings.xml"));
            }
        }

        [Fact]
        public void ALockdownQuitShowsTheInstallErrorAndWritesNothingOutsideTheAppFolder()
        {
            using (TestApp app = new TestApp(installed: false))
            {
                // A file named Data where the folder should be.
                File.WriteAllText(app.App + "Data", "");
                // The working directory is moved to an empty folder, so any write through a
                // relative path would land there and fail the check below.
                string current = Directory.GetCurrentDirectory();
                Directory.CreateDirectory(app.Root + "/cwd");
                Directory.SetCurrentDirectory(app.Root + "/cwd");
                try
                {
                    app.Start(1f);
                    Assert.True(EngineLoop.QuitRequested);
                    Assert.Contains(StringResources.MgalaxyWillNowQuit, app.Screen());
                    // Startup stops at the install error and never reaches a message naming
                    // Emulators.xml.
                    Assert.DoesNotContain("Emulators.xml", app.Screen());
                    Assert.Contains("DataFolder_Create_Error", File.ReadAllText(app.Roaming + "mGalaxy.log"));
                    Assert.Empty(Directory.GetFileSystemEntries(app.Root + "/cwd"));
                }
                finally
                {
                    // The current directory is process-wide, so it is restored even on failure to
                    // keep other tests unaffected.
                    Directory.SetCurrentDirectory(current);
                }
            }
        }

        [Fact]
        public void MigratedGamesShowTheirEmptyFieldsAsDashes()
        {
            using (TestApp app = new TestApp())
            {
                // AddSystem returns the system's id, which names its folder under User.
                string guid = app.AddSystem("Nintendo NES", "Alpha.nes");
                app.SetSystem("Nintendo NES", "Database", "True");
                // Release and genre are empty elements and overview is self-closing; all three
                // must show as dashes.
                File.WriteAllText(app.Data + "User/" + guid + "/xmlout.xml",
                    "<dbase><game name=\"Alpha\"><description>Alpha One</description><release></release><overview /><genre></genre></game></dbase>");
                // A 7.6 Data folder: its game databases go through the update.
                XmlDocument settings = new XmlDocument();
                settings.Load(app.Data + "Settings.xml");
                settings.DocumentElement.SetAttribute("version", "7.6");
                settings.Save(app.Data + "Settings.xml");

                app.Start();

                string screen = app.Screen();
                Assert.Contains("uiElement_Release: --", screen);
                Assert.Contains("uiElement_Overview: --", screen);
                Assert.Contains("uiElement_Genre: --", screen);
            }
        }

        [Fact]
        public void OnASmallDisplayThePanelsScaleWithTheScreen()
        {
            using (TestApp app = new TestApp())
            {
                app.AddSystem("Nintendo NES", "Alpha.nes");
                app.Display = "640x480";
                app.Start(1f);

                // Checks the scale mode of the first CanvasScaler found in the scene.
                Assert.Equal(UnityEngine.UI.CanvasScaler.ScaleMode.ScaleWithScreenSize, Object.FindObjectOfType<UnityEngine.UI.CanvasScaler>().uiScaleMode);
            }
        }

        [Fact]
        public void ACsvRecordKeepsItsQuotedCells()
        {
            // Quoted cells: "" gives an empty string, "b""c" gives b"c, and """" gives a single
            // quote; [0] takes the first record.
            Assert.Equal(new[] { "a", "", "b\"c", "\"" }, TextTableLoader.ParseCsvRecords("a,\"\",\"b\"\"c\",\"\"\"\"")[0]);
        }
    }
}
