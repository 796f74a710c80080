/*
 * Builds the Preferences panel and the panels it leads to, wiring each control to its handler in
 * code. Build first sets up the prefabs and registers their pools on the given PoolManager. It
 * then builds the Preferences panel and the other windows, handing some of them the prefabs they
 * copy their entries from. Private helpers wire three kinds of control: toggles and sliders report
 * each change, while input fields report once editing ends.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The main scene's Preferences panel and the panels it opens, with their pools. Each panel is
    /// built inactive (PanelManager opens it); its entries are in the order the selection moves
    /// through them, each wired to the panel's handler as the scene file holds it.
    /// </summary>
    public static class PreferencePanels
    {
        public static void Build(GameObject panels, PoolManager pools)
        {
            // The prefabs: active objects below an inactive holder, so their copies come out active;
            // the holder is kept with the PoolManager.
            GameObject prefabs = Scenes.Child(pools.gameObject, "PreferencePanelPrefabs");
            prefabs.SetActive(false);

            // A toggle with its label: the genres' entries, and the delays' and resolutions' toggles.
            Toggle labelToggle = Scenes.Child<Toggle>(prefabs, "LabelToggle");
            Scenes.Child<Text>(labelToggle.gameObject, "Label");
            // amount is how many copies PoolManager makes in its Awake, with more made on demand;
            // only pools listed by then get a list, so this must run before that Awake.
            pools.pools.Add(new PoolManager.Pool { name = "GenreList", prefab = labelToggle.gameObject, amount = 10 });

            GameObject directory = Scenes.Child(prefabs, "DirectoryEntry");
            // The component and its references are set on the prefab, so each pooled copy carries
            // them, pointing at its own children, since Instantiate remaps references within the
            // copied hierarchy.
            Button_DirectoriesWindow_Object directoryEntry = directory.AddComponent<Button_DirectoriesWindow_Object>();
            directoryEntry.leftButton = Scenes.Child<Button>(directory, "Left");
            directoryEntry.selectButton = Scenes.Child<Button>(directory, "Select");
            directoryEntry.pathText = Scenes.Child<Text>(directoryEntry.selectButton.gameObject, "Path");
            directoryEntry.rightButton = Scenes.Child<Button>(directory, "Right");
            pools.pools.Add(new PoolManager.Pool { name = "DirectoryList", prefab = directory, amount = 10 });

            MixedExplicitAutomaticToggle radioGenre = Scenes.Child<MixedExplicitAutomaticToggle>(prefabs, "RadioGenre");
            radioGenre.gameObject.AddComponent<Button_RadioWindow_Genre_Object>();
            // One radio genre copy is made up front and ten stations; either pool grows when a
            // list needs more.
            pools.pools.Add(new PoolManager.Pool { name = "RadioList_Genre", prefab = radioGenre.gameObject, amount = 1 });
            MixedExplicitAutomaticToggle radioStation = Scenes.Child<MixedExplicitAutomaticToggle>(prefabs, "RadioStation");
            radioStation.gameObject.AddComponent<Button_RadioWindow_Station_Object>();
            pools.pools.Add(new PoolManager.Pool { name = "RadioList_Station", prefab = radioStation.gameObject, amount = 10 });

            Toggle screensaverTile = Scenes.Child<Toggle>(prefabs, "ScreensaverTile");
            // The screensaver tile is not pooled: it reaches the Screensaver panel below as its
            // togglePrefab.
            screensaverTile.gameObject.AddComponent<Button_VisualEffects_Object>();

            BuildPreferences(panels);
            Scenes.Panel<PanelSettings_Window_Genres>(panels, "Genres");
            Scenes.Panel<PanelSettings_Window_Directories>(panels, "Directories");
            PanelSettings_Window_Radios radios = Scenes.Panel<PanelSettings_Window_Radios>(panels, "Radios");
            // Stations join their group switched off: the group lets all be off.
            radios.toggleGroup_Station = Scenes.Child<ToggleGroup>(radios.gameObject, "toggleGroup_Station");
            radios.toggleGroup_Station.allowSwitchOff = true;

            PanelSettings_Window_Sounds sounds = Scenes.Panel<PanelSettings_Window_Sounds>(panels, "Sounds");
            // The user's own ambient sound (Data/Sounds/Ambiance.wav), then the built-in ones
            // (Resources/AmbientSounds).
            foreach (string sound in new[] { "User", "ArcadeGameRoom", "Fireplace", "Forest", "HeavyRain", "JapaneseGarden", "LightRain", "Night", "SummerGarden" })
                Scenes.Child<Button>(sounds.gameObject, "Button_Sound_" + sound).onClick.AddListener(() => sounds.soundSelect(sound));

            Scenes.Panel<PanelSettings_Window_Screensaver>(panels, "Screensaver").togglePrefab = screensaverTile.gameObject;
            // The start, switch and resolution panels share the label toggle that is also the
            // GenreList pool's prefab.
            Scenes.Panel<PanelSettings_Window_Screensaver_Start>(panels, "Screensaver_Start").togglePrefab = labelToggle.gameObject;
            Scenes.Panel<PanelSettings_Window_Screensaver_Switch>(panels, "Screensaver_Switch").togglePrefab = labelToggle.gameObject;
            Scenes.Panel<PanelSettings_Window_Resolutions>(panels, "Resolutions").togglePrefab = labelToggle.gameObject;
        }

        private static void BuildPreferences(GameObject panels)
        {
            PanelSettings_Window_Preferences p = Scenes.Panel<PanelSettings_Window_Preferences>(panels, "Preferences");
            GameObject g = p.gameObject;

            Toggle(g, "Toggle_Show_AvailableRoms", p.Set_Show_Available);
            Toggle(g, "Toggle_Show_Clones", p.Set_Show_Clones);
            Toggle(g, "Toggle_Show_Favorites", p.Set_Show_Favorites);
            Toggle(g, "Toggle_Show_Reset", p.Set_Show_Reset);
            // The Text inside the button is handed to the panel as GenreTextBox; the screensaver
            // and resolution buttons below follow the same pattern.
            p.GenreTextBox = Label(Scenes.AddButton(g, "Button_Show_Genre", p.Set_Show_Select), "GenreTextBox");
            for (int i = 1; i <= 4; i++)
            {
                // A copy of i for each pass is needed because the closures would otherwise share
                // the one loop variable, and every toggle would call Set_Show_Players(5), the
                // value i holds when the loop ends.
                int count = i;
                // The lambda ignores the toggle's new state, so Set_Show_Players runs with the
                // count both when the toggle turns on and when it turns off.
                Toggle(g, "Toggle_Show_Players_" + i, on => p.Set_Show_Players(count));
            }
            Toggle(g, "Toggle_Show_Simultaneous", p.Set_Show_Simultaneous);
            Toggle(g, "Toggle_List_CleanNames", p.Set_List_CleanUp);
            Slider(g, "Slider_List_Speed", 1f, 11f, p.Set_List_Speed, p.Set_List_Speed_Minus, p.Set_List_Speed_Plus);

            // As with the sounds, each source name is captured for its own iteration, and the
            // toggle calls Set_Music_Source with it whether switched on or off.
            foreach (string source in new[] { "None", "Folder", "Radio", "Sound" })
                Toggle(g, "Toggle_Music_" + source, on => p.Set_Music_Source(source));
            p.musicSourceSelect = Scenes.AddButton(g, "Button_Music_Select", p.Set_Directories_Music_Select);
            p.musicSourceInputField = InputField(g, "InputField_Music", p.Set_Directories_TextInput);
            Slider(g, "Slider_Vol_Emulator", 0f, 1f, p.Set_Vol_Emulator, p.Set_Vol_Emulator_Minus, p.Set_Vol_Emulator_Plus);
            Slider(g, "Slider_Vol_Interface", 0f, 1f, p.Set_Vol_Interface, p.Set_Vol_Interface_Minus, p.Set_Vol_Interface_Plus);
            Slider(g, "Slider_Vol_Music", 0f, 1f, p.Set_Vol_Music, p.Set_Vol_Music_Minus, p.Set_Vol_Music_Plus);
            Slider(g, "Slider_Vol_Video", 0f, 1f, p.Set_Vol_Video, p.Set_Vol_Video_Minus, p.Set_Vol_Video_Plus);
            Toggle(g, "Toggle_Vol_Fade", p.Set_AudioVol_FadeMusic);

            p.SsaverSelectedTextBox = Label(Scenes.AddButton(g, "Button_Screensaver_Selected", p.Set_Screensaver_Selected), "SsaverSelectedTextBox");
            p.SsaverStartTextBox = Label(Scenes.AddButton(g, "Button_Screensaver_Start", p.Set_Screensaver_Start), "SsaverStartTextBox");
            p.SsaverSwitchTextBox = Label(Scenes.AddButton(g, "Button_Screensaver_Switch", p.Set_Screensaver_Switch), "SsaverSwitchTextBox");
            // The default and custom toggles pass the fixed values true and false to the same
            // handler, again regardless of their own state.
            Toggle(g, "Toggle_SsaverMediaSource_Default", on => p.Set_Screensaver_DefaultMediaSource(true));
            Toggle(g, "Toggle_SsaverMediaSource_Custom", on => p.Set_Screensaver_DefaultMediaSource(false));
            p.SsaverMediaSourceSelect = Scenes.AddButton(g, "Button_SsaverMediaSource_Select", p.Set_Directories_Screensaver_Select);
            p.SsaverMediaSourceInputField = InputField(g, "InputField_SsaverMediaSource", p.Set_Directories_Screensaver_TextInput);
            Slider(g, "Slider_Ssaver_Music", 0f, 1f, p.Set_Ssaver_Music, p.Set_Ssaver_Music_Minus, p.Set_Ssaver_Music_Plus);
            Slider(g, "Slider_Ssaver_Video", 0f, 1f, p.Set_Ssaver_Video, p.Set_Ssaver_Video_Minus, p.Set_Ssaver_Video_Plus);

            Toggle(g, "Toggle_Settings_Snap", p.Set_Settings_Snaps);
            Toggle(g, "Toggle_Settings_Video", p.Set_Settings_Video);
            Toggle(g, "Toggle_Settings_Shutdown", p.Set_Settings_Shutdown);
            p.ResolutionTextBox = Label(Scenes.AddButton(g, "Button_Settings_Resolution", p.Set_Settings_Select), "ResolutionTextBox");
        }

        private static void Toggle(GameObject parent, string name, UnityAction<bool> onValueChanged)
        {
            Scenes.Child<Toggle>(parent, name).onValueChanged.AddListener(onValueChanged);
        }

        private static Text Label(Component parent, string name)
        {
            return Scenes.Child<Text>(parent.gameObject, name);
        }

        private static InputField InputField(GameObject parent, string name, UnityAction<string> onEndEdit)
        {
            InputField field = Scenes.Child<InputField>(parent, name);
            // The field displays and edits its text through its Text child, which is set here as
            // its textComponent.
            field.textComponent = Label(field, "Text");
            // onEndEdit hands the handler the whole text once editing ends, not on each keystroke.
            field.onEndEdit.AddListener(onEndEdit);
            return field;
        }

        // A slider between its - and + buttons.
        private static void Slider(GameObject parent, string name, float min, float max, UnityAction<float> onValueChanged, UnityAction minus, UnityAction plus)
        {
            Scenes.AddButton(parent, name + "_Minus", minus);
            Slider slider = Scenes.Child<Slider>(parent, name);
            slider.minValue = min;
            slider.maxValue = max;
            // Whole numbers apply only when the range goes above 1: the list speed slider, from 1
            // to 11, moves in steps of 1, while the 0 to 1 volume sliders would otherwise only
            // take 0 or 1.
            slider.wholeNumbers = max > 1f;
            slider.onValueChanged.AddListener(onValueChanged);
            Scenes.AddButton(parent, name + "_Plus", plus);
        }
    }
}
