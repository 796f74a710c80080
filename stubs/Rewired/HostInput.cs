// Stand-in only (not part of Rewired): how the host program and the tests feed input. A fed
// action presses the keyboard key its player-0 binding names (or the action itself when no key is
// bound); typed characters reach UnityEngine.Input.inputString one per frame. All in simulated time.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rewired
{
    public static class HostInput
    {
        private sealed class Feed
        {
            public KeyCode key;
            public int actionId = -1;
            public Pole pole;
            public float seconds;
            public float start = -1f;
            public bool started;
        }

        private const float Epsilon = 0.0001f;
        private static readonly List<Feed> feeds = new List<Feed>();
        private static readonly Queue<char> typed = new Queue<char>();

        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
        internal static readonly List<KeyValuePair<int, Pole>> directDown = new List<KeyValuePair<int, Pole>>();
        internal static bool active;

        // Presses, for the next frame, the key bound to the action ("X-": the negative side of axis
        // X). A name that is no action but a key name (KeyCode, e.g. "F5") presses that key.
        public static void Press(string action)
        {
            Add(action, 0f);
        }

        // Holds the action's key from the next frame on for that many seconds of simulated time.
        public static void Hold(string action, float seconds)
        {
            Add(action, Math.Max(0f, seconds));
        }

        // Queues the characters; each frame passes the next one to Input.inputString.
        public static void Type(string text)
        {
            if (string.IsNullOrEmpty(text)) return;
            foreach (char c in text) typed.Enqueue(c);
        }

        private static void Add(string action, float seconds)
        {
            Feed feed = Resolve(action);
            if (feed == null)
            {
                Debug.LogWarning("HostInput: no action or key named " + action);
                return;
            }
            feed.seconds = seconds;
            feeds.Add(feed);
        }

        private static Feed Resolve(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            Pole pole = Pole.Positive;
            InputAction action = ReInput.FindAction(name);
            if (action == null && name.Length > 1 && name.EndsWith("-"))
            {
                action = ReInput.FindAction(name.Substring(0, name.Length - 1));
                pole = Pole.Negative;
            }
            if (action == null)
            {
                if (Enum.TryParse(name, true, out KeyCode key) && key != KeyCode.None && Enum.IsDefined(typeof(KeyCode), key) && !char.IsDigit(name[0]))
                    return new Feed { key = key };
                return null;
            }
            Player player = ReInput.players.GetPlayer(0);
            ControllerMap map = player != null ? player.Map(ControllerType.Keyboard) : null;
            ActionElementMap bound = map != null
                ? map.elements.FirstOrDefault(e => e.actionId == action.id && e.axisContribution == pole)
                : null;
            if (bound != null) return new Feed { key = bound.keyCode };
            return new Feed { actionId = action.id, pole = pole };
        }

        internal static void Reset()
        {
            feeds.Clear();
            typed.Clear();
            keysDown.Clear();
            keysPressed.Clear();
            directDown.Clear();
            active = false;
        }

        // Works out this frame's input: ends the feeds whose time is over, starts the waiting ones
        // (a key that was down in the last frame is let up for a frame first), passes on one character.
        internal static void Step()
        {
            float now = Time.unscaledTime;
            feeds.RemoveAll(f => f.started && now - f.start > f.seconds + Epsilon);

            HashSet<KeyCode> previous = new HashSet<KeyCode>(keysDown);
            List<KeyValuePair<int, Pole>> previousDirect = directDown.ToList();
            foreach (Feed f in feeds)
            {
                if (f.started) continue;
                bool busy = f.key != KeyCode.None
                    ? previous.Contains(f.key) || feeds.Any(o => o.started && o.key == f.key)
                    : previousDirect.Any(d => d.Key == f.actionId && d.Value == f.pole) || feeds.Any(o => o.started && o.key == KeyCode.None && o.actionId == f.actionId && o.pole == f.pole);
                if (busy) continue;
                f.started = true;
                f.start = now;
            }

            keysDown.Clear();
            directDown.Clear();
            foreach (Feed f in feeds.Where(f => f.started))
            {
                if (f.key != KeyCode.None) keysDown.Add(f.key);
                else directDown.Add(new KeyValuePair<int, Pole>(f.actionId, f.pole));
            }
            keysPressed.Clear();
            foreach (KeyCode k in keysDown)
                if (!previous.Contains(k)) keysPressed.Add(k);

            Input.inputString = typed.Count > 0 ? typed.Dequeue().ToString() : "";
            active = keysDown.Count > 0 || directDown.Count > 0 || Input.inputString.Length > 0;
        }
    }
}
