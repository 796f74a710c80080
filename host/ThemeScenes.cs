/*
 * Registers a builder for each theme other than Base under its scene name. Every builder calls the
 * generic Theme, which builds the ThemeManager with the theme component and its text and image
 * lists of nine slots. Theme also builds a Theme_Panel whose controls come from groups of names,
 * with each control's component chosen by its name. A setup delegate then links the panel script
 * to the theme and adds the theme's own parts through Part, EachListItem and Sky. The name groups
 * in the static arrays are shared by several themes; Slider also serves the Base panel, with a
 * setter.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The scenes of the themes other than Base, named as the systems' Theme names them. Each holds
    /// a GameObject "ThemeManager" with the theme's ThemeSettings_X, its panel PanelSettings_X with
    /// the controls they find by name, its lists and what else the theme reaches. They load only
    /// with a licence.
    /// </summary>
    public static class ThemeScenes
    {
        // Controls that several themes' panels hold.
        private static readonly string[] ListText = { "Slider_Hue_ListText", "Slider_Sat_ListText", "Slider_Val_ListText", "Slider_Gamma" };
        /// <summary>
        /// Text_LutSelected has no control prefix, so Theme makes it a plain Text.
        /// </summary>
        private static readonly string[] ListModes = { "Toggle_List_UseImageOnOff", "Toggle_List_ScrollAnimate", "Text_LutSelected" };
        private static readonly string[] Lighting = { "Toggle_Realtime", "Button_Illum_Minus", "Slider_Illumination", "Button_Illum_Plus" };
        private static readonly string[] Ambience = { "Slider_Hue_Amb", "Slider_Sat_Amb", "Slider_Val_Amb", "Toggle_Amb_Hue_CycleOnOff", "Slider_HueCycleSpeed" };
        private static readonly string[] ListBackground = { "Slider_Hue_ListBackground", "Slider_Sat_ListBackground", "Slider_Val_ListBackground", "Slider_Alpha_ListBackground" };
        /// <summary>
        /// The repetition names start with InputField_ and become input fields.
        /// Wallpaper_Slider_Hue and its siblings carry Slider_ inside the name rather than at its
        /// start.
        /// </summary>
        private static readonly string[] Wallpaper =
        {
            "Toggle_Wallpaper_Pattern_None", "Toggle_Wallpaper_Pattern_1", "Toggle_Wallpaper_Pattern_2", "Toggle_Wallpaper_Pattern_3",
            "Toggle_Wallpaper_Pattern_4", "Toggle_Wallpaper_Pattern_5", "Toggle_Wallpaper_Pattern_User",
            "InputField_Wallpaper_Repetition_X", "InputField_Wallpaper_Repetition_Y", "Wallpaper_Slider_Hue", "Wallpaper_Slider_Sat", "Wallpaper_Slider_Val"
        };
        private static readonly string[] Furniture =
        {
            "Toggle_Furniture_Pattern_None", "Toggle_Furniture_Pattern_1", "Toggle_Furniture_Pattern_2", "Toggle_Furniture_Pattern_3",
            "Toggle_Furniture_Pattern_User", "InputField_Furniture_Repetition_X", "InputField_Furniture_Repetition_Y",
            "Furniture_Slider_Hue", "Furniture_Slider_Sat", "Furniture_Slider_Val"
        };

        /// <summary>
        /// Each registration passes a lambda, so nothing is built until that scene is loaded. The
        /// groups after setup are flattened in the order given, which is the order of the panel's
        /// children.
        /// </summary>
        public static void Register()
        {
            // ARC_VID takes its own list toggles, with ShowBar, instead of ListModes, so its panel
            // has no Text_LutSelected.
            SceneManager.Register("ARC_VID", () => Theme<ThemeSettings_ARC_VID, PanelSettings_ARC_VID>((t, p) => t.panelScript = p,
                ListText, new[] { "Toggle_List_UseImageOnOff", "Toggle_List_ScrollAnimate", "Toggle_List_ShowBar" }));
            SceneManager.Register("MAR", () => Theme<ThemeSettings_MAR, PanelSettings_MAR>((t, p) => t.panelScript = p,
                new[] { "Slider_Hue", "Slider_Sat", "Slider_Val", "Slider_Hue_Light", "Slider_Sat_Light", "Slider_Val_Light", "Slider_Volume" },
                ListText, ListModes, new[] { "Toggle_List_ShowBar" }));
            // Sky builds the sky hierarchy under a rotator, and that rotator is what TOD_rotator
            // holds.
            SceneManager.Register("MGBA", () => Theme<ThemeSettings_MGBA, PanelSettings_MGBA>((t, p) => { t.panelScript = p; t.TOD_rotator = Sky(t); },
                Lighting, new[] { "Slider_View", "Toggle_SideLight", "Toggle_BackLight", "Slider_Hue", "Slider_Sat", "Slider_Val" }, ListText, ListModes));
            SceneManager.Register("MSNES", () => Theme<ThemeSettings_MSNES, PanelSettings_MSNES>((t, p) =>
                {
                    t.panelScript = p;
                    t.TOD_rotator = Sky(t);
                    // Part adds the component but returns its GameObject, which is what these
                    // fields take.
                    t.GameBox = Part<MeshRenderer>(t, "GameBox");
                    t.AlarmClock_EmissionPlane = Part<MeshRenderer>(t, "AlarmClock_EmissionPlane");
                },
                Lighting, new[] { "Slider_View", "Toggle_ClockFormat", "Toggle_DisplayBox", "Toggle_SideLight", "Toggle_TV_Black", "Toggle_TV_Grey", "Toggle_TV_White" },
                Wallpaper, Furniture, ListText, ListModes));
            SceneManager.Register("MVR", () => Theme<ThemeSettings_MVR, PanelSettings_MVR>((t, p) =>
                {
                    t.panelScript = p;
                    t.TOD_rotator = Sky(t);
                    t.GameBox = Part<MeshRenderer>(t, "GameBox");
                },
                Lighting, new[] { "Toggle_ClockFormat", "Toggle_DisplayBox", "Toggle_SideLight", "Slider_Hue", "Slider_Sat", "Slider_Val" }, ListText, ListModes));
            SceneManager.Register("MVR2", () => Theme<ThemeSettings_MVR2, PanelSettings_MVR2>((t, p) =>
                {
                    t.panelScript = p;
                    t.Blind = Part<Animation>(t, "Blind");
                    t.Curtain = Part<Animation>(t, "Curtain");
                    t.GameBox = Part<MeshRenderer>(t, "GameBox");
                    t.AlarmClock_EmissionPlane = Part<MeshRenderer>(t, "AlarmClock_EmissionPlane");
                    t.Poster1 = Part<MeshRenderer>(t, "Poster1");
                    t.Poster2 = Part<MeshRenderer>(t, "Poster2");
                    t.MudRendererBlobs = Part<MudBun.MudRenderer>(t, "MudRendererBlobs");
                },
                Lighting, new[]
                {
                    "Slider_View", "Slider_Volume", "Slider_BlindOpening", "Slider_BlindLifting", "Slider_CurtainOpening",
                    "Toggle_ClockFormat", "Toggle_DisplayBox", "Toggle_DisplayPosters", "Toggle_LavaLamp", "LavaLamp_Slider_Hue", "Toggle_SideLight"
                },
                Wallpaper, new[] { "Curtain_Slider_Hue", "Curtain_Slider_Sat", "Curtain_Slider_Val" }, Furniture, ListText, ListBackground, ListModes));
            SceneManager.Register("PRESENTER", () => Theme<ThemeSettings_PRESENTER, PanelSettings_PRESENTER>((t, p) => t.panelScript = p,
                Ambience, ListText, ListModes));
            SceneManager.Register("PRESENTER2", () => Theme<ThemeSettings_PRESENTER2, PanelSettings_PRESENTER2>((t, p) =>
                {
                    t.panelScript = p;
                    // Each of the eighteen slots, nine text and nine image, gets its Cover,
                    // Cover_Reflected and Shadow children.
                    EachListItem(t, item =>
                    {
                        Scenes.Child<RawImage>(item, "Cover");
                        Scenes.Child<RawImage>(item, "Cover_Reflected");
                        Scenes.Child<SpriteRenderer>(item, "Shadow");
                    });
                },
                Ambience, ListText, ListModes));
            SceneManager.Register("PRESENTER3", () => Theme<ThemeSettings_PRESENTER3, PanelSettings_PRESENTER3>((t, p) =>
                {
                    t.panelScript = p;
                    // The canvases are children of the ThemeManager, and the displays are children
                    // of their canvas. Each field holds the component, not the object.
                    t.CoverCanvas = Scenes.Child<CanvasElementVisibility>(t.gameObject, "CoverCanvas");
                    t.CoverDisplay = Scenes.Child<RawImage>(t.CoverCanvas.gameObject, "CoverDisplay");
                    t.LogoCanvas = Scenes.Child<CanvasElementVisibility>(t.gameObject, "LogoCanvas");
                    t.LogoDisplay = Scenes.Child<RawImage>(t.LogoCanvas.gameObject, "LogoDisplay");
                    t.LogoShadowDisplay = Scenes.Child<RawImage>(t.LogoCanvas.gameObject, "LogoShadowDisplay");
                    t.LogoAlternative = Scenes.Child<TMPro.TextMeshProUGUI>(t.LogoCanvas.gameObject, "LogoAlternative");
                },
                new[] { "Toggle_List_Source_Texts", "Toggle_List_Source_Screens", "Toggle_List_Source_Covers", "Toggle_List_Source_Logos" },
                ListText, ListBackground, new[] { "Toggle_Display_Logo", "Toggle_Display_Cover", "Toggle_List_ScrollAnimate", "Text_LutSelected" }));
            SceneManager.Register("STRIPE", () => Theme<ThemeSettings_STRIPE, PanelSettings_STRIPE>((t, p) =>
                {
                    t.panelScript = p;
                    t.Background = Part<RawImage>(t, "Background");
                    t.MaskLeft = Part<RawImage>(t, "MaskLeft");
                    t.MaskRight = Part<RawImage>(t, "MaskRight");
                    EachListItem(t, item =>
                    {
                        // Each slot gets its own ListItem_Stripe_Object. Its background field
                        // holds the Image, while cover and logo hold the objects of their
                        // RawImages.
                        ListItem_Stripe_Object stripe = item.AddComponent<ListItem_Stripe_Object>();
                        stripe.background = Scenes.Child<Image>(item, "Background");
                        stripe.cover = Scenes.Child<RawImage>(item, "Cover").gameObject;
                        stripe.logo = Scenes.Child<RawImage>(item, "Logo").gameObject;
                    });
                },
                new[]
                {
                    "Slider_Hue_Back", "Slider_Sat_Back", "Slider_Val_Back", "Slider_Hue_ListStripe", "Slider_Sat_ListStripe", "Slider_Val_ListStripe",
                    "Slider_Hue_ListMask", "Slider_Sat_ListMask", "Slider_Val_ListMask", "Slider_Alpha_ListMask",
                    "Toggle_List_FillSpaceOnOff", "Toggle_List_SmartBackgroundOnOff", "Slider_InfoView_Delay"
                },
                ListText, ListModes));
        }

        // The theme's ThemeManager, its lists and its panel (inactive until opened) with the named
        // controls, each made by its name's kind; setup gives the theme its panel script and adds
        // its own parts.
        private static void Theme<T, P>(System.Action<T, P> setup, params string[][] controls) where T : ThemeSettings where P : PanelSettings
        {
            GameObject themeManager = new GameObject("ThemeManager");
            T theme = themeManager.AddComponent<T>();
            // The texture sizes, font and text size are the same as the Base theme's.
            theme.textModeSettings = new ThemeSettings.ListSetting { textureWidth = 512f, textureHeight = 64f, textFont = "Fonts/ListFont", textSize = 36f };
            theme.imageModeSettings = new ThemeSettings.ListSetting { textureWidth = 400f, textureHeight = 150f, textFont = "Fonts/ListFont", textSize = 36f };
            theme.listItems_Text = Scenes.ListItems(themeManager, "ListText");
            theme.listItems_Image = Scenes.ListItems(themeManager, "ListImage");

            GameObject panel = Scenes.Child(themeManager, "Theme_Panel");
            // SelectMany walks the groups in the order given, and each name within its group, so a
            // name given twice would make two children with that name.
            foreach (string name in controls.SelectMany(group => group))
            {
                // Slider_ is tested with Contains because names such as Wallpaper_Slider_Hue or
                // LavaLamp_Slider_Hue carry it inside. The other kinds must start with their
                // prefix, and any other name, such as Text_LutSelected, becomes a Text.
                if (name.Contains("Slider_"))
                    Slider(panel, name);
                else if (name.StartsWith("Toggle_"))
                    Scenes.Child<Toggle>(panel, name);
                else if (name.StartsWith("Button_"))
                    Scenes.Child<Button>(panel, name);
                else if (name.StartsWith("InputField_"))
                    Scenes.Child<InputField>(panel, name);
                else
                    Scenes.Child<Text>(panel, name);
            }
            theme.Theme_Panel = panel;
            // The panel script is added only after every control exists under the panel, and is
            // then named "Theme".
            P panelScript = panel.AddComponent<P>();
            panelScript.panelName = "Theme";
            // setup gets the theme and the new panel script. It runs while the panel is still
            // active, before the panel is hidden.
            setup(theme, panelScript);
            panel.SetActive(false);
        }

        // A part of the theme's scene that the theme reaches through its component T.
        private static GameObject Part<T>(ThemeSettings theme, string name) where T : Component
        {
            // The part is made under the ThemeManager; the component is added, but the GameObject
            // is returned.
            return Scenes.Child<T>(theme.gameObject, name).gameObject;
        }

        // Adds the parts of each item of the theme's lists.
        private static void EachListItem(ThemeSettings theme, System.Action<GameObject> parts)
        {
            // Text slots come first, then image slots, and both get the same parts.
            foreach (GameObject item in theme.listItems_Text)
                parts(item);
            foreach (GameObject item in theme.listItems_Image)
                parts(item);
        }

        // Time of Day's sky, whose clock the theme sets, with its sun, under the rotator that
        // turns it to keep the sun in front; returns the rotator.
        private static GameObject Sky(ThemeSettings theme)
        {
            // The hierarchy is TOD_rotator, then Sky Dome holding TOD_Sky and TOD_Time, then its
            // Light. FaceSun on the rotator gets that Light as lightsun.
            GameObject rotator = Scenes.Child(theme.gameObject, "TOD_rotator");
            GameObject sky = Scenes.Child(rotator, "Sky Dome");
            sky.AddComponent<TOD_Sky>();
            sky.AddComponent<TOD_Time>();
            Light sun = Scenes.Child<Light>(sky, "Light");
            rotator.AddComponent<FaceSun>().lightsun = sun;
            return rotator;
        }

        /// <summary>
        /// A slider of a theme's panel, with the "Background" image its gradient is drawn on; set,
        /// when given, hears its changes. Gamma runs from 0.5 to 1.5 and the hue cycle's speed is
        /// an index from 0 to 10; the others run from 0 to 1.
        /// </summary>
        internal static Slider Slider(GameObject panel, string name, UnityAction<float> set = null)
        {
            Slider slider = Scenes.Child<Slider>(panel, name);
            // Every slider gets a Background image child, whatever its name.
            Scenes.Child<Image>(slider.gameObject, "Background");
            // Only the exact names get their own range: Slider_Gamma, or Slider_HueCycleSpeed with
            // its minimum left at the slider's default. Names such as Wallpaper_Slider_Hue keep
            // the default range.
            if (name == "Slider_Gamma")
            {
                slider.minValue = 0.5f;
                slider.maxValue = 1.5f;
            }
            else if (name == "Slider_HueCycleSpeed")
            {
                slider.maxValue = 10f;
                slider.wholeNumbers = true;
            }
            // Theme passes no set, so the sliders it makes get no listener here; BaseControls
            // passes the Base theme's Set_* methods.
            if (set != null)
                slider.onValueChanged.AddListener(set);
            return slider;
        }
    }
}
