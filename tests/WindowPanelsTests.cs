/*
 * Drives the program's window panels from its start through the host's commands and checks the
 * text the host's screen dump shows, or the files the program saved. Each test builds the
 * two-system app, starts it, opens a panel by its action command, and moves through it with Home,
 * End, UIVertical (up), UIVertical- (down), UISubmit and UICancel. Lines reads the dump, where
 * each line is a scene path, ": " and the shown text. The step counts follow each panel's entry
 * order, so adding or moving an entry changes the steps these tests need. Some tests quit or start
 * again to check what closing a panel saved.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The Controllers, Search, Top10, Systems, Menu and Quit panels' jobs, from the start, through
    /// the host's input commands.
    /// </summary>
    public class WindowPanelsTests
    {
        // The Controllers panel's rows, in the order of the input actions.
        private const int FavoriteRow = 10;
        /// <summary>
        /// The row showing F5 by default, the Controllers panel's own key, as the first test
        /// checks; FavoriteRow shows F by default, as the restore check shows.
        /// </summary>
        private const int ControllersRow = 19;

        private static string[] Lines(TestApp app, string path)
        {
            // The path is a prefix, so a panel's path matches all its children, in screen order;
            // the text after the first ": " is kept, e.g. "PanelManager/Panel_Search/LCDdisplay:
            // APP" gives "APP".
            return app.Screen().Split('\n').Where(l => l.StartsWith(path)).Select(l => l.Substring(l.IndexOf(": ") + 2)).ToArray();
        }

        // Focuses the Controllers panel's row: below the restore button.
        private static void FocusRow(TestApp app, int row)
        {
            // Home focuses the restore button, so the loop moves down row + 1 times: for row 10,
            // one step reaches row 0 and ten more reach row 10.
            app.Do("Home");
            for (int i = 0; i <= row; i++)
                app.Do("UIVertical-");
        }

        private static void Remap(TestApp app, int row, string key)
        {
            // Submitting a row makes the panel wait for a key; the half second after the key lets
            // the panel take it before the next step.
            FocusRow(app, row);
            app.Do("UISubmit");
            app.Do(key);
            EngineLoop.Run(0.5f);
        }

        [Fact]
        public void ControllersRemapsAKeyAndTheWelcomeNamesIt()
        {
            using (TestApp app = GameListTests.TwoSystems())
            {
                // A first start: the welcome (under the network message for its first seconds) opens
                // the panel, one row per action with its key.
                app.SetPref("advanced_launchnumber", "0");
                // With the launch number at 0 this is a first start; eleven seconds lets the
                // welcome open the panel once the network message has gone.
                app.Start(11f);
                Assert.Contains(string.Format(StringResources.ToCloseWindow, "Escape"), app.Screen());
                Assert.Contains(string.Format(StringResources.ToOpenWindow, StringResources.Controller, "F5"), app.Screen());
                string[] keys = Lines(app, "PanelManager/Panel_Controllers/fieldGroupTransform/");
                // 25 rows, one per input action; the first four are the arrow keys.
                Assert.Equal(25, keys.Length);
                Assert.Equal(new[] { "RIGHT ARROW", "LEFT ARROW", "UP ARROW", "DOWN ARROW" }, keys.Take(4));
                Assert.Equal("F5", keys[ControllersRow]);

                FocusRow(app, ControllersRow);
                app.Do("UISubmit");
                Assert.Contains(StringResources.WaitingKeyInput, app.Screen());
                app.Do("F7");
                // The row shows the new key at once, before the panel is closed.
                Assert.Equal("F7", Lines(app, "PanelManager/Panel_Controllers/fieldGroupTransform/")[ControllersRow]);
                // Closing saves the maps; the next start reads them.
                app.Do("UICancel");
                EngineLoop.Run(1f);
                // The same app folder starts again, still one of the first two starts, so the
                // welcome shows again and now names the saved key.
                app.Start(11f);
                Assert.Contains(string.Format(StringResources.ToOpenWindow, StringResources.Controller, "F7"), app.Screen());
                Assert.Empty(app.Errors);
            }
        }

        [Fact]
        public void ControllersRefusesAProtectedKeyAndTakesAnyOther()
        {
            using (TestApp app = GameListTests.TwoSystems())
            {
                app.Start();
                app.Do("Controllers[Lockable]");
                // Return is UISubmit's, which the user may not rebind.
                Remap(app, FavoriteRow, "Return");
                Assert.Contains(LocalizationHelper.GetTranslation("KeyReserved"), app.Screen());
                // T is Tagged's: it goes to Favorite.
                Remap(app, FavoriteRow, "T");
                app.Do("UICancel");
                EngineLoop.Run(1f);

                // The maps are saved in the Roaming folder, not in Data.
                string maps = File.ReadAllText(app.Roaming + "RewiredMaps.xml");
                Assert.Contains("action=\"Favorite[Lockable]\" key=\"T\"", maps);
                // Giving T to Favorite leaves Tagged with no key entry in the saved maps.
                Assert.DoesNotContain("action=\"Tagged[Lockable]\"", maps);
                // The refused remap left Return on UISubmit.
                Assert.Contains("action=\"UISubmit\" key=\"Return\"", maps);
            }
        }

        [Fact]
        public void ControllersLocksAnActionAndRestoresTheDefaultKeys()
        {
            using (TestApp app = GameListTests.TwoSystems())
            {
                app.Start();
                app.Do("Controllers[Lockable]");
                Remap(app, FavoriteRow, "F7");
                Assert.Equal("F7", Lines(app, "PanelManager/Panel_Controllers/fieldGroupTransform/")[FavoriteRow]);
                // The restore button is the first entry.
                app.Do("Home");
                app.Do("UISubmit");
                // The restore button puts Favorite back on its default F.
                Assert.Equal("F", Lines(app, "PanelManager/Panel_Controllers/fieldGroupTransform/")[FavoriteRow]);

                // The last lock toggle is the Menu's.
                app.Do("End");
                app.Do("UISubmit");
                // Quitting writes Settings.xml, where the lock toggled on the Menu's row is saved.
                Application.Quit();
                Assert.Contains("<actionLock_Menu>True</actionLock_Menu>", File.ReadAllText(app.Data + "Settings.xml"));
            }
        }

        [Fact]
        public void SearchFiltersTheListByTheKeyword()
        {
            using (TestApp app = GameListTests.TwoSystems())
            {
                app.Start();
                app.Do("Search[Lockable]");
                app.Do("type ap");
                // After two letters the count still shows all five games; the third letter leaves
                // one.
                Assert.Contains("uiElement_IndexCount: 1/5", app.Screen());
                app.Do("type p");
                Assert.Equal(new[] { "APP" }, Lines(app, "PanelManager/Panel_Search/LCDdisplay"));
                Assert.Contains("uiElement_IndexCount: 1/1", app.Screen());

                // The virtual keyboard ends with SPACE, CLEAR and DELETE.
                app.Do("End");
                app.Do("UISubmit");
                // End focused DELETE, which removed the last letter.
                Assert.Equal(new[] { "AP" }, Lines(app, "PanelManager/Panel_Search/LCDdisplay"));
                // All the games again, Apple still selected.
                Assert.Contains("uiElement_IndexCount: 2/5", app.Screen());
                // Two steps up from DELETE pass CLEAR and reach SPACE, which adds a space before
                // the next typed letter.
                app.Do("UIVertical");
                app.Do("UIVertical");
                app.Do("UISubmit");
                app.Do("type P");
                Assert.Equal(new[] { "AP P" }, Lines(app, "PanelManager/Panel_Search/LCDdisplay"));
                // One step down from SPACE is CLEAR, which empties the keyword and brings back all
                // five games.
                app.Do("UIVertical-");
                app.Do("UISubmit");
                Assert.Empty(Lines(app, "PanelManager/Panel_Search/LCDdisplay"));
                Assert.Equal("5", Lines(app, "ThemeManager/uiElement_IndexCount").Single().Split('/')[1]);
                Assert.Empty(app.Errors);
            }
        }

        [Fact]
        public void Top10ListsTheLastPlayedGamesAndLaunchesOne()
        {
            using (TestApp app = GameListTests.TwoSystems())
            {
                // The script records each launch's arguments, so the launched game can be read
                // from its file.
                string launched = app.SetEmulatorScript("RetroArch");
                string snaps = Path.Combine(app.Root, "snaps");
                Directory.CreateDirectory(snaps);
                // Apple gets a snapshot in the system's snap folder; Bravo gets none, which the
                // entry colours check.
                File.Copy(Path.Combine(AppContext.BaseDirectory, "Resources", "ThemeMiniatures", "Base.png"), Path.Combine(snaps, "Apple.png"));
                app.SetSystem("Nintendo NES", "SnapPath", snaps);
                app.Start();
                // Each down-and-submit launches the next game, with three seconds for the launch;
                // Apple is launched first and Bravo second, so the list shows Bravo first.
                app.Do("UIVertical-");
                app.Do("UISubmit");
                EngineLoop.Run(3f);
                app.Do("UIVertical-");
                app.Do("UISubmit");
                EngineLoop.Run(3f);

                app.Do("Top10");
                Assert.Equal(new[] { "Bravo", "Apple" }, Lines(app, "PanelManager/Panel_Top10/VerticalLayOutParent_Last/Top10(Clone)/description"));
                // Apple's snapshot shows; Bravo has none, its entry is dark.
                Button_Top10Window_Last_Object[] entries = UnityEngine.Object.FindObjectsOfType<Button_Top10Window_Last_Object>();
                Button_Top10Window_Last_Object apple = entries.Single(e => e.description.text == "Apple");
                Assert.Equal(Color.white, apple.image.color);
                Assert.Equal(256, apple.image.texture.width);
                Assert.Equal(Color.black, entries.Single(e => e.description.text == "Bravo").image.color);

                // Home focuses the last played game.
                File.Delete(launched);
                app.Do("Home");
                app.Do("UISubmit");
                // The ROM path is the last argument the script wrote.
                Assert.EndsWith("Bravo.nes", File.ReadAllLines(launched).Last());
                Assert.Empty(app.Errors);
            }
        }

        [Fact]
        public void SystemsSwitchesFiltersAndAsksToQuit()
        {
            using (TestApp app = GameListTests.TwoSystems())
            {
                app.Start();
                // The switch to the second system shows that the panel's first focus is the first
                // listed system, not the current one.
                app.Do("NextSystem[Lockable]");
                EngineLoop.Run(3f);
                app.Do("Systems[Lockable]");
                Assert.Equal(new[] { "Nintendo NES", "Nintendo SNES" }, Lines(app, "PanelManager/Panel_Systems/HorizontalLayOutParent/SystemList(Clone)/_text"));
                Assert.Equal(new[] { "<image Base>", "<image Base>" }, Lines(app, "PanelManager/Panel_Systems/HorizontalLayOutParent/SystemList(Clone)/_image_theme"));
                // On its first opening, the first listed system has the focus.
                app.Do("UISubmit");
                EngineLoop.Run(3f);
                Assert.Contains("uiElement_System: Nintendo NES", app.Screen());

                // The filters (Group, Console, Computer, Arcade) come before the quit button.
                app.Do("End");
                // Three steps up from the quit button pass Arcade and Computer and reach the
                // Console filter; submitting it empties the list and submitting it again brings
                // both systems back.
                app.Do("UIVertical");
                app.Do("UIVertical");
                app.Do("UIVertical");
                app.Do("UISubmit");
                Assert.Empty(Lines(app, "PanelManager/Panel_Systems/HorizontalLayOutParent/SystemList(Clone)/_text"));
                app.Do("UISubmit");
                Assert.Equal(2, Lines(app, "PanelManager/Panel_Systems/HorizontalLayOutParent/SystemList(Clone)/_text").Length);

                // Quit asks first: its second button says no.
                app.Do("End");
                app.Do("UISubmit");
                // The confirmation replaces the panel's entries.
                Assert.Empty(Lines(app, "PanelManager/Panel_Systems/"));
                app.Do("UIVertical-");
                app.Do("UISubmit");
                EngineLoop.Run(1f);
                // The second button closes the panel without quitting.
                Assert.False(PanelManager.instance.panelOpened);
                Assert.False(EngineLoop.QuitRequested);
                Assert.Empty(app.Errors);
            }
        }

        [Fact]
        public void MenuOpensTheChosenPanelAndQuits()
        {
            using (TestApp app = GameListTests.TwoSystems())
            {
                app.Start();
                // Preferences, Controllers, Search, Systems, Top10, Theme, Quit.
                app.Do("Menu[Lockable]");
                // One step down from Preferences reaches Controllers.
                app.Do("UIVertical-");
                app.Do("UISubmit");
                Assert.Contains("PanelManager/Panel_Controllers/controllerNameUIText: KEYBOARD", app.Screen());
                app.Do("UICancel");
                EngineLoop.Run(1f);

                app.Do("Menu[Lockable]");
                app.Do("End");
                app.Do("UISubmit");
                // The first submit on Quit asks; the second confirms with the first button.
                app.Do("UISubmit");
                Assert.True(EngineLoop.QuitRequested);
            }
        }

        [Fact]
        public void AMenuEntryShowsItsTooltipAfterAHalfSecond()
        {
            using (TestApp app = GameListTests.TwoSystems())
            {
                app.Start();
                app.Do("Menu[Lockable]");
                CanvasGroup tooltip = UnityEngine.Object.FindObjectOfType<Tooltip>().canvasgroup;

                // The pointer rests on an entry, then leaves it.
                app.Do("point PanelManager/Panel_Menu/Button_Controllers");
                app.Do("wait 1");
                Assert.Equal(new[] { StringResources.ControllersWindow }, Lines(app, "PanelManager/TooltipSystem/Tooltip/content"));
                app.Do("point PanelManager/Panel_Menu");
                // Leaving hides the tooltip at once, with no wait.
                Assert.Equal(0f, tooltip.alpha);

                // It leaves while the tooltip fades in: the fade stops.
                app.Do("point PanelManager/Panel_Menu/Button_Controllers");
                // After 0.6 seconds the half-second delay has passed and the fade has begun, but
                // has not reached 1.
                app.Do("wait 0.6");
                app.Do("point PanelManager/Panel_Menu");
                app.Do("wait 1");
                Assert.Equal(0f, tooltip.alpha);

                // It passes over an entry: no tooltip.
                app.Do("point PanelManager/Panel_Menu/Button_Search");
                // Passing over the entry without resting never reaches the half-second delay.
                app.Do("point PanelManager/Panel_Menu");
                app.Do("wait 1");
                Assert.Equal(0f, tooltip.alpha);

                app.Do("point PanelManager/Panel_Menu/Button_Search");
                app.Do("wait 1");
                // Resting a full second ends with the tooltip fully shown.
                Assert.Equal(1f, tooltip.alpha);
                Assert.Empty(app.Errors);
            }
        }
    }
}
