/*
 * Builds the program's scenes in code instead of from scene files. Start resets the engine loop
 * and applies the display size and the Application paths, version and editor flag. It then
 * registers a builder for each scene name with SceneManager, first its own and then those of
 * ThemeScenes and ScreensaverScenes, and only then loads Main. Each builder creates GameObjects,
 * adds components and assigns the references between them. Child, Child<T>, Panel, AddButton and
 * ListItems are shared helpers that the other scene classes call too.
 */
using System.Collections.Generic;
using Rewired;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The scenes of the program, as the engine would load them: each builder makes a scene's
    /// objects and the references between them that the scene file would hold.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// Sets the application's paths and version, registers the scenes and loads the main one;
        /// log (if any) hears the program's log from the start; display is the display's size
        /// ("WIDTHxHEIGHT").
        /// </summary>
        public static void Start(string appFolder, string roamingFolder, string version, bool isEditor, Application.LogCallback log = null, string display = "1920x1080")
        {
            EngineLoop.Reset();
            // For "1920x1080" the parts are "1920" and "1080". A text without an 'x' has one part,
            // so size[1] throws. A part that is not a number makes int.Parse throw. Parts after a
            // second 'x' are ignored.
            string[] size = display.Split('x');
            Screen.SetDisplay(int.Parse(size[0]), int.Parse(size[1]));
            // The callback is added before LoadScene below, so messages logged while Main loads
            // reach it; when log is null nothing is subscribed.
            if (log != null)
                Application.logMessageReceived += log;
            // Only trailing slashes and backslashes are cut, so "/opt/app/" and "/opt/app" give
            // the same dataPath; separators inside the path stay.
            Application.dataPath = appFolder.TrimEnd('/', '\\');
            Application.persistentDataPath = roamingFolder.TrimEnd('/', '\\');
            Application.version = version;
            Application.isEditor = isEditor;

            // Registering binds a name to its builder. Base and BaseVertical share BuildBase and
            // differ only in its flag.
            SceneManager.Register("Main", BuildMain);
            SceneManager.Register("Loading", BuildLoading);
            SceneManager.Register("Base", () => BuildBase(true));
            SceneManager.Register("BaseVertical", () => BuildBase(false));
            // The theme and screensaver scenes are registered before Main loads, so any of them
            // that Main's scripts ask for by name is already known.
            ThemeScenes.Register();
            ScreensaverScenes.Register();
            SceneManager.LoadScene("Main");
        }

        // A panel: a hidden child of the PanelManager, under the name PanelManager opens it by.
        internal static T Panel<T>(GameObject panels, string name) where T : PanelSettings
        {
            // Panel<X>(panels, "Search") makes an object "Panel_Search" whose script has panelName
            // "Search".
            GameObject panel = Child(panels, "Panel_" + name);
            panel.SetActive(false);
            T script = panel.AddComponent<T>();
            script.panelName = name;
            return script;
        }

        /// <summary>
        /// The overloads below take UserData; this one, with a GameObject parent, makes a UI
        /// button, adds the listener to its onClick and returns the button for further setup.
        /// </summary>
        internal static Button AddButton(GameObject parent, string name, UnityEngine.Events.UnityAction onClick)
        {
            Button button = Child<Button>(parent, name);
            button.onClick.AddListener(onClick);
            return button;
        }

        // The input actions of the Input Manager: name, type, category (0: listed in the
        // Controllers panel), whether the user may rebind them, and their default keys (positive,
        // then negative for an axis).
        private static void AddInputActions(Rewired.Data.UserData data)
        {
            // Axes are added first. For each axis the positive key comes first, so UpArrow raises
            // UIVertical and DownArrow lowers it.
            AddAxis(data, "UIHorizontal", KeyCode.RightArrow, KeyCode.LeftArrow);
            AddAxis(data, "UIVertical", KeyCode.UpArrow, KeyCode.DownArrow);
            // UISubmit and UICancel are in category 0 but may not be rebound.
            AddButton(data, "UISubmit", KeyCode.Return, 0, false);
            AddButton(data, "UICancel", KeyCode.Escape, 0, false);
            AddButton(data, "Home", KeyCode.Home);
            AddButton(data, "End", KeyCode.End);
            AddButton(data, "Next", KeyCode.PageDown);
            AddButton(data, "Previous", KeyCode.PageUp);
            AddButton(data, "Favorite[Lockable]", KeyCode.F);
            AddButton(data, "Tagged[Lockable]", KeyCode.T);
            AddButton(data, "SwitchFav[Lockable]", KeyCode.V);
            AddButton(data, "PrevSystem[Lockable]", KeyCode.Z);
            AddButton(data, "NextSystem[Lockable]", KeyCode.X);
            AddButton(data, "Theme[Lockable]", KeyCode.F4);
            AddButton(data, "Search[Lockable]", KeyCode.F3);
            AddButton(data, "Preferences[Lockable]", KeyCode.F1);
            AddButton(data, "Systems[Lockable]", KeyCode.F2);
            AddButton(data, "Controllers[Lockable]", KeyCode.F5);
            AddButton(data, "Menu[Lockable]", KeyCode.M);
            AddButton(data, "ChangeMusic", KeyCode.C);
            AddButton(data, "RandomGame", KeyCode.R);
            AddButton(data, "Top10", KeyCode.F6);
            AddButton(data, "UIMinimize", KeyCode.F12);
            // Category 1 keeps the arrow actions out of the Controllers panel. They reuse UpArrow
            // and DownArrow, which UIVertical is also bound to.
            AddButton(data, "UIArrowUp", KeyCode.UpArrow, 1, false);
            AddButton(data, "UIArrowDown", KeyCode.DownArrow, 1, false);
        }

        /// <summary>
        /// Each call adds the action and then its single keyboard binding. Calls that give only a
        /// key, such as Home, get category 0 and may be rebound.
        /// </summary>
        private static void AddButton(Rewired.Data.UserData data, string name, KeyCode key, int category = 0, bool assignable = true)
        {
            data.AddAction(name, InputActionType.Button, category, null, null, null, assignable);
            data.AddKeyboardBinding(name, key);
        }

        private static void AddAxis(Rewired.Data.UserData data, string name, KeyCode positive, KeyCode negative)
        {
            // An axis is always category 0 and never rebindable, whatever its keys.
            data.AddAction(name, InputActionType.Axis, 0, null, null, null, false);
            data.AddKeyboardBinding(name, positive, Pole.Positive);
            data.AddKeyboardBinding(name, negative, Pole.Negative);
        }

        /// <summary>
        /// SetParent with false keeps the new object's local position, rotation and scale at their
        /// defaults, so it sits at its parent's origin rather than keeping a world position.
        /// </summary>
        internal static GameObject Child(GameObject parent, string name)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        internal static T Child<T>(GameObject parent, string name) where T : Component
        {
            // Returns the added component, not the object; callers that need the object take its
            // gameObject.
            return Child(parent, name).AddComponent<T>();
        }

        #region Main

        /// <summary>
        /// Main is built in this order: managers and the event system, input, GameManager, panels,
        /// audio, the remaining managers and the tooltip.
        /// </summary>
        private static void BuildMain()
        {
            new GameObject("PreferencesManager").AddComponent<PreferencesManager>();
            new GameObject("LicenseManager").AddComponent<LicenseManager>();
            GameObject eventSystem = new GameObject("EventSystem");
            eventSystem.AddComponent<UnityEngine.EventSystems.EventSystem>();
            // The event system's input module is Rewired's, so UI navigation goes through the
            // Rewired actions added below.
            eventSystem.AddComponent<Rewired.Integration.UnityUI.RewiredStandaloneInputModule>();

            InputManager input = new GameObject("Rewired Input Manager").AddComponent<InputManager>();
            // The actions go into this Input Manager's own userData right after the component is
            // added.
            AddInputActions(input.userData);
            // Kept with the Input Manager when the Loading scene replaces this one.
            eventSystem.transform.SetParent(input.transform, false);

            GameObject gameManagerObject = new GameObject("GameManager");
            // GameManager's references are assigned after the component is added. The camera and
            // the fade image are children of the GameManager object, and the text block is a child
            // of the camera.
            GameManager gameManager = gameManagerObject.AddComponent<GameManager>();
            // The title texts are drawn by this camera into the list's textures.
            gameManager.Cam_TextToImage = Child<Camera>(gameManagerObject, "Cam_TextToImage");
            gameManager.TextMeshBlock = Child<TMPro.TextMeshProUGUI>(gameManager.Cam_TextToImage.gameObject, "TextMeshBlock");
            gameManager.fadeOutUIImage = Child<Image>(gameManagerObject, "Fade");

            GameObject panels = new GameObject("PanelManager");
            panels.AddComponent<PanelManager>();
            PoolManager pools = new GameObject("PoolManager").AddComponent<PoolManager>();
            // Both panel builders put their panels under the same PanelManager object and share
            // one PoolManager.
            PreferencePanels.Build(panels, pools);
            WindowPanels.Build(panels, pools);

            // The AudioManager's sources, in the order the scripts take them by index.
            GameObject audioObject = new GameObject("AudioManager");
            // The five sources are added before the other audio components, and their index in
            // this list is what the assignments below rely on.
            List<AudioSource> sources = new List<AudioSource>();
            for (int i = 0; i < 5; i++)
                sources.Add(audioObject.AddComponent<AudioSource>());
            audioObject.AddComponent<Crosstales.Radio.RadioPlayer>();
            audioObject.AddComponent<Crosstales.DJ.Turntable>();
            AudioManager audioManager = audioObject.AddComponent<AudioManager>();
            audioManager.backMusic_Radio = sources[0];
            audioManager.backMusic_Resource = sources[1];
            audioManager.UIsounds = sources[2];
            audioManager.videoSound = sources[3];
            audioManager.themeSounds = sources[4];
            // The music starts at launch.
            audioManager.PlayOnStart = true;

            new GameObject("SoundManager").AddComponent<SoundManager>();
            new GameObject("MusicBrainzBrowser").AddComponent<MusicBrainz.MusicBrainzBrowser>();

            // On the panels' canvas, which stays when the Loading scene replaces this one.
            GameObject tooltipObject = Child(panels, "TooltipSystem");
            tooltipObject.AddComponent<TooltipSystem>().tooltip = Child<Tooltip>(tooltipObject, "Tooltip");
            // The CanvasScaler goes on the panels object itself and is handed to CheckWindowSize
            // as its scaler.
            panels.AddComponent<CheckWindowSize>().scaler = panels.AddComponent<CanvasScaler>();
        }

        private static void BuildLoading()
        {
            // Only an empty object named Loading is built.
            new GameObject("Loading");
        }

        #endregion
        #region Base

        // The sliders and toggles the Base theme's panel finds by name, each with the theme's Set_*
        // method it calls; the presets' buttons follow.
        private static void BaseControls(GameObject panel, ThemeSettings_BASE theme)
        {
            // Each slider goes through ThemeScenes.Slider, which gives Slider_Gamma its range of
            // 0.5 to 1.5 and Slider_HueCycleSpeed whole steps up to 10, then hooks the given Set_*
            // method.
            ThemeScenes.Slider(panel, "Slider_Hue_Back", theme.Set_Back_H);
            ThemeScenes.Slider(panel, "Slider_Sat_Back", theme.Set_Back_S);
            ThemeScenes.Slider(panel, "Slider_Val_Back", theme.Set_Back_V);
            ThemeScenes.Slider(panel, "Slider_Hue_Front", theme.Set_Front_H);
            ThemeScenes.Slider(panel, "Slider_Sat_Front", theme.Set_Front_S);
            ThemeScenes.Slider(panel, "Slider_Val_Front", theme.Set_Front_V);
            ThemeScenes.Slider(panel, "Slider_Hue_Amb", theme.Set_Ambient_H);
            ThemeScenes.Slider(panel, "Slider_Sat_Amb", theme.Set_Ambient_S);
            ThemeScenes.Slider(panel, "Slider_Val_Amb", theme.Set_Ambient_V);
            ThemeScenes.Slider(panel, "Slider_HueCycleSpeed", theme.Set_CycleSpeed);
            ThemeScenes.Slider(panel, "Slider_Hue_Scr", theme.Set_Screen_H);
            ThemeScenes.Slider(panel, "Slider_Sat_Scr", theme.Set_Screen_S);
            ThemeScenes.Slider(panel, "Slider_Val_Scr", theme.Set_Screen_V);
            ThemeScenes.Slider(panel, "Slider_Hue_GroupA", theme.Set_GroupA_H);
            ThemeScenes.Slider(panel, "Slider_Sat_GroupA", theme.Set_GroupA_S);
            ThemeScenes.Slider(panel, "Slider_Val_GroupA", theme.Set_GroupA_V);
            ThemeScenes.Slider(panel, "Slider_Hue_GroupB", theme.Set_GroupB_H);
            ThemeScenes.Slider(panel, "Slider_Sat_GroupB", theme.Set_GroupB_S);
            ThemeScenes.Slider(panel, "Slider_Val_GroupB", theme.Set_GroupB_V);
            ThemeScenes.Slider(panel, "Slider_Hue_ListText", theme.Set_ListText_H);
            ThemeScenes.Slider(panel, "Slider_Sat_ListText", theme.Set_ListText_S);
            ThemeScenes.Slider(panel, "Slider_Val_ListText", theme.Set_ListText_V);
            ThemeScenes.Slider(panel, "Slider_Gamma", theme.Set_Gamma);
            // Each toggle's bool change goes straight to the theme's matching setter.
            Child<Toggle>(panel, "Toggle_Amb_Hue_CycleOnOff").onValueChanged.AddListener(theme.Set_HueCycle_OnOff);
            Child<Toggle>(panel, "Toggle_List_UseImageOnOff").onValueChanged.AddListener(theme.Set_UseImage_OnOff);
            Child<Toggle>(panel, "Toggle_List_ScrollAnimate").onValueChanged.AddListener(theme.Set_ScrollAnimate_OnOff);
            UnityEngine.Events.UnityAction[] presets =
            {
                theme.Set_Preset_01, theme.Set_Preset_02, theme.Set_Preset_03, theme.Set_Preset_04,
                theme.Set_Preset_05, theme.Set_Preset_06, theme.Set_Preset_07, theme.Set_Preset_08
            };
            // i from 0 to 7 gives Button_Preset_01 to Button_Preset_08, each bound to presets[i].
            // Because of the fixed "0", a tenth preset would be named Button_Preset_010.
            for (int i = 0; i < presets.Length; i++)
                Child<Button>(panel, "Button_Preset_0" + (i + 1)).onClick.AddListener(presets[i]);
        }

        // Base (landscape screens) lists the games vertically; BaseVertical (portrait screens)
        // horizontally.
        private static void BuildBase(bool vertical)
        {
            GameObject themeManager = new GameObject("ThemeManager");
            ThemeSettings_BASE theme = themeManager.AddComponent<ThemeSettings_BASE>();
            // Base passes true and BaseVertical passes false.
            theme.verticalOrientation = vertical;
            // List textures are 512 by 64 in text mode and 400 by 150 in image mode, with the same
            // font and size; ThemeScenes.Theme gives the other themes the same two settings.
            theme.textModeSettings = new ThemeSettings.ListSetting { textureWidth = 512f, textureHeight = 64f, textFont = "Fonts/ListFont", textSize = 36f };
            theme.imageModeSettings = new ThemeSettings.ListSetting { textureWidth = 400f, textureHeight = 150f, textFont = "Fonts/ListFont", textSize = 36f };
            // These are two separate lists of nine slots, ListText and ListImage, both children of
            // the ThemeManager.
            theme.listItems_Text = ListItems(themeManager, "ListText");
            theme.listItems_Image = ListItems(themeManager, "ListImage");

            // The panel is built active and filled with its controls and script; it is deactivated
            // only at the end.
            GameObject panel = Child(themeManager, "Theme_Panel");
            BaseControls(panel, theme);
            theme.Theme_Panel = panel;
            theme.panelScript = panel.AddComponent<PanelSettings_BASE>();
            // The panel is named "Theme", as every theme's panel is in ThemeScenes too.
            theme.panelScript.panelName = "Theme";
            panel.SetActive(false);
        }

        // The theme's list: nine slots (the two at the edges take the items scrolling in and out).
        internal static GameObject[] ListItems(GameObject parent, string name)
        {
            // For the name "ListText" the slots are ListText_0 to ListText_8 under a ListText
            // object, each with a RawImage, and are returned in index order; the array's length
            // fixes the count of nine.
            GameObject list = Child(parent, name);
            GameObject[] items = new GameObject[9];
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = Child(list, name + "_" + i);
                items[i].AddComponent<RawImage>();
            }
            return items;
        }

        #endregion
    }
}
