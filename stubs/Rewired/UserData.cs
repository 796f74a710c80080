// Stand-in for Rewired.Data.UserData (the Input Manager's data: actions, input behaviors, default
// keyboard map) and Rewired.Data.UserDataStore (keeps the players' keyboard maps in
// Application.persistentDataPath/RewiredMaps.xml across restarts).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;

namespace Rewired.Data
{
    public class UserData
    {
        internal sealed class KeyBinding
        {
            public string actionName;
            public KeyCode key;
            public Pole axisContribution;
        }

        internal readonly List<InputAction> actions = new List<InputAction>();
        internal readonly List<KeyBinding> keyboardBindings = new List<KeyBinding>();
        internal readonly List<InputBehavior> behaviors = new List<InputBehavior> { new InputBehavior { id = 0, name = "Default" } };

        // Defines an action (ids follow the order of definition) and returns its id. A missing
        // descriptive name is the action's name.
        public int AddAction(string name, InputActionType type, int categoryId = 0, string descriptiveName = null,
            string positiveDescriptiveName = null, string negativeDescriptiveName = null, bool userAssignable = true)
        {
            InputAction existing = actions.FirstOrDefault(a => a.name == name);
            if (existing != null) return existing.id;
            InputAction action = new InputAction
            {
                id = actions.Count,
                name = name,
                type = type,
                categoryId = categoryId,
                descriptiveName = descriptiveName ?? name,
                positiveDescriptiveName = positiveDescriptiveName ?? "",
                negativeDescriptiveName = negativeDescriptiveName ?? "",
                userAssignable = userAssignable
            };
            actions.Add(action);
            return action.id;
        }

        // Binds a key to the action in the default keyboard map (for an axis, to its positive or
        // negative side).
        public void AddKeyboardBinding(string actionName, KeyCode key, Pole axisContribution = Pole.Positive)
        {
            if (!actions.Any(a => a.name == actionName))
            {
                Debug.LogWarning("Rewired UserData: no action named " + actionName);
                return;
            }
            keyboardBindings.Add(new KeyBinding { actionName = actionName, key = key, axisContribution = axisContribution });
        }
    }

    public class UserDataStore
    {
        internal const string FileName = "RewiredMaps.xml";

        internal UserDataStore() { }

        private static string FilePath
        {
            get { return string.IsNullOrEmpty(Application.persistentDataPath) ? null : Path.Combine(Application.persistentDataPath, FileName); }
        }

        // Writes every player's keyboard maps.
        public void Save()
        {
            // Only keyboard maps are written here, as XML in a file under
            // Application.persistentDataPath, while Rewired's PlayerPrefs data store keeps its
            // data in PlayerPrefs and also saves mouse and joystick maps.
            string path = FilePath;
            if (path == null || !ReInput.isReady) return;
            XElement root = new XElement("RewiredMaps");
            foreach (Player player in ReInput.playerList)
            {
                XElement p = new XElement("Player", new XAttribute("id", player.id), new XAttribute("name", player.name));
                foreach (ControllerMap map in player.maps.Where(m => m.controllerType == ControllerType.Keyboard))
                {
                    XElement m = new XElement("ControllerMap",
                        new XAttribute("controllerType", map.controllerType),
                        new XAttribute("controllerId", map.controllerId),
                        new XAttribute("categoryId", map.categoryId),
                        new XAttribute("layoutId", map.layoutId));
                    foreach (ActionElementMap e in map.elements)
                    {
                        InputAction action = ReInput.FindAction(e.actionId);
                        if (action == null) continue;
                        m.Add(new XElement("ActionElementMap",
                            new XAttribute("action", action.name),
                            new XAttribute("key", e.keyCode),
                            new XAttribute("axisContribution", e.axisContribution)));
                    }
                    p.Add(m);
                }
                root.Add(p);
            }
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                new XDocument(root).Save(path);
            }
            catch (Exception ex)
            {
                Debug.LogWarning("Rewired: could not save the maps to " + path + ": " + ex.Message);
            }
        }

        // Puts the saved keyboard maps, when there are any, in place of the default ones.
        internal void Load()
        {
            string path = FilePath;
            if (path == null || !File.Exists(path)) return;
            XDocument doc;
            try
            {
                doc = XDocument.Load(path);
            }
            catch (Exception ex)
            {
                Debug.LogWarning("Rewired: could not read the maps in " + path + ": " + ex.Message);
                return;
            }
            foreach (XElement p in doc.Root.Elements("Player"))
            {
                Player player = ReInput.players.GetPlayer((int?)p.Attribute("id") ?? -1);
                if (player == null) continue;
                foreach (XElement m in p.Elements("ControllerMap"))
                {
                    if ((string)m.Attribute("controllerType") != ControllerType.Keyboard.ToString()) continue;
                    int controllerId = (int?)m.Attribute("controllerId") ?? 0;
                    int categoryId = (int?)m.Attribute("categoryId") ?? 0;
                    int layoutId = (int?)m.Attribute("layoutId") ?? 0;
                    ControllerMap map = new ControllerMap(ControllerType.Keyboard, controllerId, categoryId, layoutId);
                    foreach (XElement e in m.Elements("ActionElementMap"))
                    {
                        InputAction action = ReInput.FindAction((string)e.Attribute("action"));
                        if (action == null || !Enum.TryParse((string)e.Attribute("key"), out KeyCode key)) continue;
                        Enum.TryParse((string)e.Attribute("axisContribution"), out Pole pole);
                        map.Add(action.id, key, pole);
                    }
                    int index = player.maps.FindIndex(x => x.controllerType == ControllerType.Keyboard && x.controllerId == controllerId
                        && x.categoryId == categoryId && x.layoutId == layoutId);
                    if (index >= 0) player.maps[index] = map;
                    else player.maps.Add(map);
                }
            }
        }
    }
}
