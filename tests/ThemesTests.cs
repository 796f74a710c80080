using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The themes: Base's customization from the start, through its panel; the other themes,
    /// which run only with a licence, from their scenes loaded directly.
    /// </summary>
    public class ThemesTests
    {
        private const string Nes = "6f0d1f0e-3b1a-4c2e-9a51-0a0000000002";
        private const string Snes = "6f0d1f0e-3b1a-4c2e-9a51-0a0000000003";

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
    }
}
