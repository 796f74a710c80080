// Stand-in for Rewired.ReInput: the input system's entry point. The InputManager component starts
// it from its user data; each frame (EngineLoop.FrameStarted) it reads the host's input, feeds the
// listening InputMappers and updates every player's actions.
using System;
using System.Collections.Generic;
using System.Linq;
using Rewired.Data;
using UnityEngine;

namespace Rewired
{
    public static class ReInput
    {
        internal static InputManager manager;
        internal static readonly List<InputAction> actions = new List<InputAction>();
        internal static readonly List<Player> playerList = new List<Player>();
        internal static readonly List<InputMapper> listening = new List<InputMapper>();
        private static readonly Dictionary<string, InputAction> actionsByName = new Dictionary<string, InputAction>();
        private static UserData userData;

        public static bool isReady { get; private set; }
        public static PlayerHelper players { get; } = new PlayerHelper();
        public static ControllerHelper controllers { get; } = new ControllerHelper();
        public static MappingHelper mapping { get; } = new MappingHelper();
        public static TimeHelper time { get; } = new TimeHelper();
        public static UserDataStore userDataStore { get; } = new UserDataStore();

        /// <summary>
        /// Nothing here raises ControllerConnectedEvent or ControllerDisconnectedEvent, unlike
        /// Rewired, which raises them when a controller is plugged in or removed.
        /// </summary>
        public static event Action<ControllerStatusChangedEventArgs> ControllerConnectedEvent;
        public static event Action<ControllerStatusChangedEventArgs> ControllerDisconnectedEvent;

        #region Start and frames

        internal static void Initialize(InputManager owner)
        {
            manager = owner;
            userData = owner.userData ?? new UserData();
            actions.Clear();
            actionsByName.Clear();
            foreach (InputAction a in userData.actions)
            {
                actions.Add(a);
                actionsByName[a.name] = a;
            }
            controllers.Reset();
            listening.Clear();
            HostInput.Reset();
            Input.inputString = "";

            playerList.Clear();
            // Unlike Rewired, which builds its players from the Input Manager's player list, this
            // stub always makes exactly one player: id 0, named Player0, with the user data's
            // keyboard bindings and an empty mouse map.
            Player player = new Player(0, "Player0");
            foreach (InputBehavior b in userData.behaviors) player.behaviors.Add(b.Clone());
            player.maps.Add(DefaultMap(player, ControllerType.Keyboard, 0));
            player.maps.Add(DefaultMap(player, ControllerType.Mouse, 0));
            playerList.Add(player);

            userDataStore.Load();
            isReady = true;
            EngineLoop.FrameStarted -= OnFrameStarted;
            EngineLoop.FrameStarted += OnFrameStarted;
        }

        internal static void Shutdown(InputManager owner)
        {
            if (manager != owner) return;
            manager = null;
            isReady = false;
            listening.Clear();
            EngineLoop.FrameStarted -= OnFrameStarted;
        }

        private static void OnFrameStarted()
        {
            if (!isReady) return;
            HostInput.Step();
            if (HostInput.active) controllers.keyboard.lastTimeActive = Time.unscaledTime;
            foreach (InputMapper mapper in listening.ToArray()) mapper.Poll(HostInput.keysDown, HostInput.keysPressed);
            foreach (Player p in playerList) p.Step(HostInput.keysDown, HostInput.directDown);
        }

        #endregion

        #region Lookups

        internal static InputAction FindAction(string name)
        {
            if (name == null) return null;
            actionsByName.TryGetValue(name, out InputAction a);
            return a;
        }

        internal static InputAction FindAction(int id)
        {
            return actions.FirstOrDefault(a => a.id == id);
        }

        // The map category and layout: only "Default" (id 0) exists.
        internal static int CategoryId(string name) { return name == "Default" ? 0 : -1; }
        internal static int LayoutId(string name) { return name == "Default" ? 0 : -1; }

        // A fresh copy of the player's default map for that controller: the keyboard bindings of the
        // user data; the mouse map is empty.
        internal static ControllerMap DefaultMap(Player player, ControllerType type, int controllerId)
        {
            ControllerMap map = new ControllerMap(type, controllerId, 0, 0);
            if (type == ControllerType.Keyboard && userData != null)
            {
                foreach (UserData.KeyBinding b in userData.keyboardBindings)
                {
                    InputAction a = FindAction(b.actionName);
                    if (a != null) map.Add(a.id, b.key, b.axisContribution);
                }
            }
            return map;
        }

        #endregion

        public sealed class PlayerHelper
        {
            internal PlayerHelper() { }

            // The player with that id, or null.
            public Player GetPlayer(int playerId)
            {
                return playerList.FirstOrDefault(p => p.id == playerId);
            }
        }

        public sealed class ControllerHelper
        {
            /// <summary>
            /// No joystick or custom controller is ever added to these lists, so joystickCount and
            /// customControllerCount stay 0 and Find gives null for those types, whereas Rewired
            /// fills them as devices are detected.
            /// </summary>
            private readonly List<Joystick> joysticks = new List<Joystick>();
            private readonly List<CustomController> customControllers = new List<CustomController>();
            internal Keyboard keyboard = new Keyboard();
            internal Mouse mouse = new Mouse();

            internal ControllerHelper() { }

            public Keyboard Keyboard { get { return keyboard; } }
            public Mouse Mouse { get { return mouse; } }
            public int joystickCount { get { return joysticks.Count; } }
            public IList<Joystick> Joysticks { get { return joysticks.AsReadOnly(); } }
            public int customControllerCount { get { return customControllers.Count; } }
            public IList<CustomController> CustomControllers { get { return customControllers.AsReadOnly(); } }

            internal void Reset()
            {
                keyboard = new Keyboard();
                mouse = new Mouse();
            }

            internal Controller Find(ControllerType type, int id)
            {
                if (type == ControllerType.Keyboard && id == 0) return keyboard;
                if (type == ControllerType.Mouse && id == 0) return mouse;
                if (type == ControllerType.Joystick) return joysticks.FirstOrDefault(j => j.id == id);
                if (type == ControllerType.Custom) return customControllers.FirstOrDefault(c => c.id == id);
                return null;
            }
        }

        public sealed class MappingHelper
        {
            internal MappingHelper() { }

            // The actions of a category in the order the Input Manager defines them.
            public IEnumerable<InputAction> ActionsInCategory(int categoryId, bool sort)
            {
                return actions.Where(a => a.categoryId == categoryId).ToList();
            }

            public IList<InputBehavior> GetInputBehaviors(int playerId)
            {
                Player p = players.GetPlayer(playerId);
                return p != null ? p.behaviors.AsReadOnly() : (IList<InputBehavior>)new InputBehavior[0];
            }
        }

        public sealed class TimeHelper
        {
            internal TimeHelper() { }

            public float unscaledTime { get { return Time.unscaledTime; } }
        }
    }
}
