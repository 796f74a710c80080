using System.IO;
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
                app.AddSystem("Nintendo NES", "Super Game (USA).nes", "Another Game.nes", "Zed Quest.zip", "readme.txt");

                app.Start();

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

                Assert.Contains(StringResources.NoSystemActivatedInRunway, app.Screen());
                Assert.False(EngineLoop.QuitRequested);
                EngineLoop.Run(8f);
                Assert.True(EngineLoop.QuitRequested);
                Assert.True(File.Exists(app.Data + "Settings.xml"));
            }
        }
    }
}
