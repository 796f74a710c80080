using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Tests.TestApp;

namespace Tests
{
    /// <summary>
    /// The themes: Base's customization from the start, through its panel; the other themes,
    /// which run only with a licence, from their scenes loaded directly.
    /// </summary>
    public class ThemesTests
    {

        // The values a system's themeSettings.xml holds.
        private static Dictionary<string, string> Saved(TestApp app, string system)
        {
            return XDocument.Load(app.Data + "User/" + system + "/themeSettings.xml").Root.Elements("setting")
                .ToDictionary(e => (string)e.Attribute("name"), e => (string)e.Attribute("value"));
        }

        private static float Number(string value)
        {
            return float.Parse(value, CultureInfo.InvariantCulture);
        }

        [Fact]
        public void BaseCustomizationIsSavedAndUnlicensedStartsFromTheDefaults()
        {
            using (TestApp app = new TestApp())
            {
                app.AddSystem("Nintendo NES", "Alpha.nes", "Bravo.nes");
                app.AddSystem("Nintendo SNES", "Sierra.sfc");
                app.Start();

                app.Do("Theme[Lockable]");
                app.Do("wait 1");
                Assert.True(GameObject.Find("Theme_Panel") != null);
                // The last entry is the eighth preset; the first the background's hue slider.
                app.Do("End");
                app.Do("UISubmit");
                app.Do("Home");
                app.Do("UIHorizontal");
                // Eight up from the last preset: the scroll animation's toggle.
                app.Do("End");
                for (int i = 0; i < 8; i++)
                    app.Do("UIVertical");
                app.Do("UISubmit");
                app.Do("UICancel");
                app.Do("wait 1");
                Assert.True(GameObject.Find("Theme_Panel") == null);

                app.Do("NextSystem[Lockable]");
                app.Do("wait 3");
                Dictionary<string, string> nes = Saved(app, Nes);
                Assert.Equal(0.1f, Number(nes["Background_Hue"]), 3);
                Assert.Equal(0.04f, Number(nes["Background_Val"]), 3);
                Assert.Equal("False", nes["List_ScrollAnimate"]);

                app.Do("Theme[Lockable]");
                app.Do("wait 1");
                app.Do("UIHorizontal");
                Application.Quit();
                Assert.Equal(0.66f, Number(Saved(app, Snes)["Background_Hue"]), 3);

                // The next start runs unlicensed: Base shows its defaults, not the saved values.
                app.Start();
                Assert.Equal("0.56", GameManager.instance.GetThemeSettings()["Background_Hue"]);
                app.Do("Theme[Lockable]");
                app.Do("wait 1");
                Assert.Equal(0.56f, GameObject.Find("Slider_Hue_Back").GetComponent<Slider>().value, 3);
                Assert.True(app.Errors.Count == 0, string.Join("\n---\n", app.Errors));
            }
        }

        [Fact]
        public void ASystemSetToALicensedThemeRunsBase()
        {
            using (TestApp app = new TestApp())
            {
                app.AddSystem("Nintendo NES", "Alpha.nes");
                app.SetSystem("Nintendo NES", "Theme", "MAR");
                app.Start();

                Assert.IsType<ThemeSettings_BASE>(GameManager.instance.ThemeSettings);
                Assert.Null(Object.FindObjectOfType<ThemeSettings_MAR>());
            }
        }

        private static GameManager.ListUpdateData ListData(int first, int count)
        {
            string[] titles = Enumerable.Range(first, count).Select(i => "Game " + i).ToArray();
            return new GameManager.ListUpdateData
            {
                Titles = titles,
                FileNames = titles,
                Logos = new string[count],
                Covers = new string[count],
                Images = new string[count]
            };
        }

        // The titles drawn into the textures the screen's raw images show (their own, or their
        // material's).
        private static string[] DrawnTitles()
        {
            return Object.FindObjectsOfType<RawImage>()
                .Select(r => (r.texture ?? r.material.GetTexture("_MainTex"))?.renderedText)
                .Where(t => t != null).ToArray();
        }

        [Theory]
        [InlineData("ARC_VID")]
        [InlineData("MAR")]
        [InlineData("MGBA")]
        [InlineData("MSNES")]
        [InlineData("MVR")]
        [InlineData("MVR2")]
        [InlineData("PRESENTER")]
        [InlineData("PRESENTER2")]
        [InlineData("PRESENTER3")]
        [InlineData("STRIPE")]
        public void ALicensedThemeRunsFromItsScene(string name)
        {
            using (TestApp app = new TestApp())
            {
                app.AddSystem("Nintendo NES", "Alpha.nes");
                app.Start();

                // Without a licence the program runs Base: the theme's scene is loaded in its
                // place and handed to the GameManager and the PanelManager as a theme load does
                // (the list's reload on a format change is left out).
                SceneManager.UnloadSceneAsync("Base");
                app.Do("wait 0.1");
                SceneManager.LoadScene(name, LoadSceneMode.Additive);
                ThemeSettings theme = GameObject.Find("ThemeManager").GetComponent<ThemeSettings>();
                GameManager.instance.ThemeSettings = theme;
                PanelManager.instance.SetThemePanel(theme.GetThemePanel());
                theme.UpdateListFormat += () => { };
                app.Do("wait 0.1");

                Dictionary<string, string> saved = new Dictionary<string, string> { { "ListText_Hue", "0.5" }, { "Gamma", "1.2" } };
                theme.StartCoroutine(theme.SetThemeSettings(saved));
                app.Do("wait 1");
                Assert.Equal("0.5", theme.GetThemeSettings()["ListText_Hue"]);
                Assert.Equal("1.2", theme.GetThemeSettings()["Gamma"]);

                // The list's columns, then one more game scrolled in at the end.
                int columns = theme.UiElement_GetListFormat().ColumnCount;
                theme.UiElement_ListUpdate(ListData(1, columns));
                theme.UiElement_Scroll(false, ListData(columns + 1, 1));
                theme.UiElement_Update(new GameManager.GameDetails { Index = 2, Count = 20, Title = "Game 2", SystemName = "Nintendo NES" });
                app.Do("wait 1");
                Assert.Contains("Game " + (columns + 1), DrawnTitles());
                Assert.Contains("ThemeManager/uiElement_Descript: Game 2 | Nintendo NES", app.Screen());

                // Its panel opens showing the saved values, and closes.
                app.Do("Theme[Lockable]");
                app.Do("wait 1");
                Assert.True(theme.GetThemePanel().activeSelf);
                Assert.Equal(0.5f, GameObject.Find("Slider_Hue_ListText").GetComponent<Slider>().value, 3);
                Assert.Equal(1.2f, GameObject.Find("Slider_Gamma").GetComponent<Slider>().value, 3);
                app.Do("UICancel");
                app.Do("wait 1");
                Assert.False(theme.GetThemePanel().activeSelf);
                Assert.True(app.Errors.Count == 0, string.Join("\n---\n", app.Errors));
            }
        }
    }
}
