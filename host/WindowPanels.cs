using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The main scene's Controllers, Search, Top10, Systems, Menu and Quit panels, with their
    /// pools.
    /// </summary>
    public static class WindowPanels
    {
        // The panels the Menu opens, with the term of each entry's tooltip.
        private static readonly string[,] MenuEntries =
        {
            { "Preferences", "PreferencesWindow" }, { "Controllers", "ControllersWindow" }, { "Search", "SearchWindow" },
            { "Systems", "SystemsWindow" }, { "Top10", "Top10Window" }, { "Theme", "ThemeWindow" }, { "Quit", "Quit" }
        };

        public static void Build(GameObject panels, PoolManager pools)
        {
            BuildControllers(panels);
            BuildSearch(panels);
            BuildTop10(panels, pools);
            BuildSystems(panels, pools);
            BuildMenu(panels);
            BuildQuit(panels);
        }

        // A pool's prefab: an inactive template below the PoolManager.
        private static GameObject PoolPrefab(PoolManager pools, string name, int amount)
        {
            GameObject prefab = Scenes.Child(pools.gameObject, name);
            prefab.SetActive(false);
            pools.pools.Add(new PoolManager.Pool { name = name, prefab = prefab, amount = amount });
            return prefab;
        }

        // One row per action: its name, the button that shows and remaps its key, and its lock
        // toggle. The templates wait in a hidden holder; their copies show in the panel's columns.
        private static void BuildControllers(GameObject panels)
        {
            PanelSettings_Window_Controllers controllers = Scenes.Panel<PanelSettings_Window_Controllers>(panels, "Controllers");
            GameObject panel = controllers.gameObject;
            controllers.Button_RestoreDefault = Scenes.AddButton(panel, "Button_RestoreDefault", controllers.OnRestoreDefault);

            GameObject prefabs = Scenes.Child(panel, "Prefabs");
            prefabs.SetActive(false);
            controllers.textPrefab = Scenes.Child<Text>(prefabs, "ActionName").gameObject;
            controllers.buttonPrefab = Scenes.Child<Button>(prefabs, "ActionKey").gameObject;
            Scenes.Child<Text>(controllers.buttonPrefab, "Text");
            controllers.iconPrefab = Scenes.Child(prefabs, "ActionLock");
            Scenes.Child<Toggle>(controllers.iconPrefab, "Toggle_Lock");
        }

        // The keyword display and the virtual keyboard.
        private static void BuildSearch(GameObject panels)
        {
            PanelSettings_Window_Search search = Scenes.Panel<PanelSettings_Window_Search>(panels, "Search");
            GameObject keyboard = Scenes.Child(search.gameObject, "VirtualKeyboard");
            foreach (string key in new[] { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S",
                "T", "U", "V", "W", "X", "Y", "Z", "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "SPACE", "CLEAR", "DELETE" })
                Scenes.AddButton(keyboard, "Key_" + key, () => search.VirtualKeyboard_KeyPressed(key));
        }

        // The last played games, as toggles that may all be off.
        private static void BuildTop10(GameObject panels, PoolManager pools)
        {
            PanelSettings_Window_Top10 top10 = Scenes.Panel<PanelSettings_Window_Top10>(panels, "Top10");
            top10.toggleGroup_Last = Scenes.Child<ToggleGroup>(top10.gameObject, "toggleGroup_Last");
            top10.toggleGroup_Last.allowSwitchOff = true;

            GameObject prefab = PoolPrefab(pools, "Top10", 10);
            prefab.AddComponent<Toggle>();
            prefab.AddComponent<Button_Top10Window_Last_Object>();
        }

        // The systems' entries, the type filters (all on) and the quit button.
        private static void BuildSystems(GameObject panels, PoolManager pools)
        {
            PanelSettings_Window_Systems systems = Scenes.Panel<PanelSettings_Window_Systems>(panels, "Systems");
            systems.HorizontalLayOutParent = Scenes.Child(systems.gameObject, "HorizontalLayOutParent");
            systems.GenreGroup = Scenes.Child(systems.gameObject, "GenreGroup");
            AddFilter(systems.GenreGroup, "Toggle_Group", systems.Set_Genre_Group);
            AddFilter(systems.GenreGroup, "Toggle_Console", systems.Set_Genre_Console);
            AddFilter(systems.GenreGroup, "Toggle_Computer", systems.Set_Genre_Computer);
            AddFilter(systems.GenreGroup, "Toggle_Arcade", systems.Set_Genre_Arcade);
            Scenes.AddButton(systems.gameObject, "Button_Quit", systems.Set_Quit);

            GameObject prefab = PoolPrefab(pools, "SystemList", 10);
            prefab.AddComponent<Button>();
            prefab.AddComponent<Button_SystemWindow_Object>();
        }

        private static void AddFilter(GameObject group, string name, UnityAction<bool> onValueChanged)
        {
            Toggle toggle = Scenes.Child<Toggle>(group, name);
            toggle.isOn = true;
            toggle.onValueChanged.AddListener(onValueChanged);
        }

        // One entry per panel, each with its tooltip.
        private static void BuildMenu(GameObject panels)
        {
            PanelSettings_Window_Menu menu = Scenes.Panel<PanelSettings_Window_Menu>(panels, "Menu");
            for (int i = 0; i < MenuEntries.GetLength(0); i++)
            {
                string panel = MenuEntries[i, 0];
                Button entry = Scenes.AddButton(menu.gameObject, "Button_" + panel, () => menu.panelSelect(panel));
                entry.gameObject.AddComponent<TooltipTrigger>().content = MenuEntries[i, 1];
                // Its icon, which the pointer rests on.
                entry.gameObject.AddComponent<Image>();
            }
        }

        private static void BuildQuit(GameObject panels)
        {
            PanelSettings_Window_Quit quit = Scenes.Panel<PanelSettings_Window_Quit>(panels, "Quit");
            Scenes.AddButton(quit.gameObject, "Button_Yes", quit.Set_Quit_Yes);
            Scenes.AddButton(quit.gameObject, "Button_No", quit.Set_Quit_No);
        }
    }
}
