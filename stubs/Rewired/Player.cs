// Stand-in for Rewired.Player: answers the state of each action from the keys its keyboard map
// binds to it, frame by frame in simulated time (presses, holds, repeats, timed presses).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rewired
{
    public class Player
    {
        internal readonly List<ControllerMap> maps = new List<ControllerMap>();
        internal readonly List<InputBehavior> behaviors = new List<InputBehavior>();
        private readonly Dictionary<int, AxisState> states = new Dictionary<int, AxisState>();

        internal Player(int id, string name)
        {
            this.id = id;
            this.name = name;
            controllers = new ControllerHelper(this);
        }

        public int id { get; private set; }
        public string name { get; private set; }
        public ControllerHelper controllers { get; private set; }
        public bool GetButtonDown(string actionName) { return Positive(actionName).Pressed; }
        public bool GetButtonRepeating(string actionName) { return Positive(actionName).repeating; }
        public bool GetButtonTimedPressDown(string actionName, float time) { return Positive(actionName).HeldFor(time); }
        public bool GetNegativeButtonRepeating(string actionName) { return Negative(actionName).repeating; }

        public float GetAxis(string actionName)
        {
            AxisState s = State(actionName);
            return s == null ? 0f : s.value;
        }

        private ButtonState Positive(string actionName)
        {
            AxisState s = State(actionName);
            return s == null ? ButtonState.Idle : s.positive;
        }

        private ButtonState Negative(string actionName)
        {
            AxisState s = State(actionName);
            return s == null ? ButtonState.Idle : s.negative;
        }

        private AxisState State(string actionName)
        {
            InputAction action = ReInput.FindAction(actionName);
            if (action == null) return null;
            states.TryGetValue(action.id, out AxisState s);
            return s;
        }

        internal ControllerMap Map(ControllerType type)
        {
            return maps.FirstOrDefault(m => m.controllerType == type);
        }

        // Reads this frame's keys (and the actions the host pressed directly) into the action states.
        internal void Step(ICollection<KeyCode> keysDown, ICollection<KeyValuePair<int, Pole>> directDown)
        {
            // Only the keyboard map and the host's direct presses are read. Rewired combines input
            // from every controller the player has, including mouse and joysticks, into each
            // action.
            ControllerMap keyboard = Map(ControllerType.Keyboard);
            foreach (InputAction action in ReInput.actions)
            {
                bool pos = false;
                bool neg = false;
                if (keyboard != null)
                {
                    foreach (ActionElementMap e in keyboard.elements)
                    {
                        if (e.actionId != action.id || !keysDown.Contains(e.keyCode)) continue;
                        if (e.axisContribution == Pole.Positive) pos = true;
                        else neg = true;
                    }
                }
                foreach (KeyValuePair<int, Pole> d in directDown)
                {
                    if (d.Key != action.id) continue;
                    if (d.Value == Pole.Positive) pos = true;
                    else neg = true;
                }
                if (action.type == InputActionType.Button) neg = false;

                if (!states.TryGetValue(action.id, out AxisState s))
                {
                    s = new AxisState();
                    states[action.id] = s;
                }
                InputBehavior behavior = behaviors.FirstOrDefault(b => b.id == action.behaviorId) ?? behaviors.FirstOrDefault();
                // The axis jumps straight to -1, 0 or 1, and holding both sides gives 0. By
                // default, Rewired eases a keyboard-driven axis in and out using the behavior's
                // digital axis gravity and sensitivity, which InputBehavior here lacks.
                s.value = (pos ? 1f : 0f) - (neg ? 1f : 0f);
                s.positive.Step(s.value > 0f, behavior);
                s.negative.Step(s.value < 0f, behavior);
            }
        }

        private sealed class AxisState
        {
            public float value;
            public readonly ButtonState positive = new ButtonState();
            public readonly ButtonState negative = new ButtonState();
        }

        private sealed class ButtonState
        {
            public static readonly ButtonState Idle = new ButtonState();
            private const float Epsilon = 0.0001f;

            public bool down;
            public bool wasDown;
            public bool repeating;
            private float pressTime;
            private float duration = -1f;
            private float previousDuration = -1f;
            private float nextRepeat;

            public bool Pressed { get { return down && !wasDown; } }

            // True in the one frame in which the button has been held for the given time.
            public bool HeldFor(float seconds)
            {
                return down && previousDuration < seconds - Epsilon && duration >= seconds - Epsilon;
            }

            public void Step(bool now, InputBehavior behavior)
            {
                wasDown = down;
                down = now;
                repeating = false;
                previousDuration = -1f;
                if (!down)
                {
                    duration = -1f;
                    return;
                }
                float t = Time.unscaledTime;
                if (!wasDown)
                {
                    pressTime = t;
                    duration = 0f;
                    repeating = true;
                    nextRepeat = t + (behavior != null ? behavior.buttonRepeatDelay : 0.5f);
                    return;
                }
                previousDuration = duration;
                duration = t - pressTime;
                float rate = behavior != null ? behavior.buttonRepeatRate : 0f;
                if (rate > 0f && t + Epsilon >= nextRepeat)
                {
                    repeating = true;
                    nextRepeat += 1f / rate;
                    if (nextRepeat <= t) nextRepeat = t + 1f / rate;
                }
            }
        }

        public sealed class ControllerHelper
        {
            internal ControllerHelper(Player player)
            {
                maps = new MapHelper(player);
            }

            public MapHelper maps { get; private set; }

            // The player's controller of that type and id, or null (no joystick is attached).
            public Controller GetController(ControllerType controllerType, int controllerId)
            {
                // The player is not consulted, so any attached controller of that type and id is
                // returned. Rewired's helper returns only controllers assigned to the player.
                return ReInput.controllers.Find(controllerType, controllerId);
            }

            public sealed class MapHelper
            {
                private readonly Player player;

                internal MapHelper(Player player)
                {
                    this.player = player;
                }

                // The player's map for that controller in the given category and layout ("Default"), or null.
                public ControllerMap GetMap(ControllerType controllerType, int controllerId, string categoryName, string layoutName)
                {
                    int category = ReInput.CategoryId(categoryName);
                    int layout = ReInput.LayoutId(layoutName);
                    return player.maps.FirstOrDefault(m => m.controllerType == controllerType && m.controllerId == controllerId
                        && m.categoryId == category && m.layoutId == layout);
                }

                // The first binding of the action in the player's maps for that kind of controller, or null.
                public ActionElementMap GetFirstElementMapWithAction(ControllerType controllerType, string actionName, bool skipDisabledMaps)
                {
                    // skipDisabledMaps is ignored, since maps here have no enabled state. When it
                    // is true, Rewired passes over disabled maps.
                    InputAction action = ReInput.FindAction(actionName);
                    if (action == null) return null;
                    foreach (ControllerMap map in player.maps.Where(m => m.controllerType == controllerType))
                    {
                        ActionElementMap found = map.elements.FirstOrDefault(e => e.actionId == action.id);
                        if (found != null) return found;
                    }
                    return null;
                }

                // Puts back the default map for that controller, as the Input Manager defines it.
                public void LoadMap(ControllerType controllerType, int controllerId, string categoryName, string layoutName)
                {
                    int category = ReInput.CategoryId(categoryName);
                    int layout = ReInput.LayoutId(layoutName);
                    if (category < 0 || layout < 0 || ReInput.controllers.Find(controllerType, controllerId) == null) return;
                    ControllerMap fresh = ReInput.DefaultMap(player, controllerType, controllerId);
                    int index = player.maps.FindIndex(m => m.controllerType == controllerType && m.controllerId == controllerId
                        && m.categoryId == category && m.layoutId == layout);
                    if (index >= 0) player.maps[index] = fresh;
                    else player.maps.Add(fresh);
                }
            }
        }
    }
}
