// Stand-in for Rewired.InputMapper: listens for the next key the host presses and binds it to an
// action in a controller map, asking its listeners what to do when the key is already taken.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rewired
{
    public class InputMapper
    {
        private Context context;
        private bool running;
        private bool awaitingResponse;
        private int startFrame;
        private float startTime;
        private KeyCode heldModifier;
        private float heldModifierSince;

        public Options options { get; } = new Options();

        public event Action<InputMappedEventData> InputMappedEvent;
        public event Action<StoppedEventData> StoppedEvent;
        public event Action<ConflictFoundEventData> ConflictFoundEvent;

        // Starts listening for a key to bind to context.actionId in context.controllerMap.
        public bool Start(Context context)
        {
            Stop();
            if (context == null || context.controllerMap == null || ReInput.FindAction(context.actionId) == null) return false;
            this.context = context;
            running = true;
            awaitingResponse = false;
            heldModifier = KeyCode.None;
            startFrame = Time.frameCount;
            startTime = Time.unscaledTime;
            ReInput.listening.Add(this);
            return true;
        }

        // Stops listening, if it was; the StoppedEvent follows.
        public void Stop()
        {
            if (!running) return;
            running = false;
            awaitingResponse = false;
            ReInput.listening.Remove(this);
            StoppedEvent?.Invoke(new StoppedEventData(this));
        }

        public void RemoveAllEventListeners()
        {
            InputMappedEvent = null;
            StoppedEvent = null;
            ConflictFoundEvent = null;
        }

        internal void Poll(ICollection<KeyCode> keysDown, ICollection<KeyCode> keysPressed)
        {
            if (!running || awaitingResponse || Time.frameCount <= startFrame) return;
            float now = Time.unscaledTime;

            KeyCode captured = KeyCode.None;
            // Only keyboard maps are listened to. A mouse or joystick map captures nothing here
            // and ends only by the timeout or Stop, whereas Rewired's InputMapper also maps mouse
            // buttons and axes and joystick elements.
            if (context.controllerMap.controllerType == ControllerType.Keyboard)
            {
                if (heldModifier != KeyCode.None && !keysDown.Contains(heldModifier)) heldModifier = KeyCode.None;
                // A key pressed while a modifier is held is bound on its own, and the modifier is
                // not recorded with it. Rewired can bind a key together with the modifier keys
                // held with it.
                foreach (KeyCode key in keysPressed)
                {
                    if (!IsModifier(key))
                    {
                        captured = key;
                        break;
                    }
                    if (options.allowKeyboardModifierKeyAsPrimary && heldModifier == KeyCode.None)
                    {
                        heldModifier = key;
                        heldModifierSince = now;
                    }
                }
                // A modifier key alone is taken only once it has been held long enough.
                if (captured == KeyCode.None && heldModifier != KeyCode.None
                    && now - heldModifierSince >= options.holdDurationToMapKeyboardModifierKeyAsPrimary - 0.0001f)
                    captured = heldModifier;
            }

            if (captured != KeyCode.None)
            {
                Capture(captured);
                return;
            }
            if (options.timeout > 0f && now - startTime >= options.timeout - 0.0001f) Stop();
        }

        private void Capture(KeyCode key)
        {
            heldModifier = KeyCode.None;
            Pole pole = context.actionRange == AxisRange.Negative ? Pole.Negative : Pole.Positive;
            List<ActionElementMap> conflicts = context.controllerMap.elements
                .Where(e => e.keyCode == key && e != context.actionElementMapToReplace
                    && !(e.actionId == context.actionId && e.axisContribution == pole))
                .ToList();
            // With conflicts but no ConflictFoundEvent listener, this stub gives up and stops.
            // Rewired falls back to the default conflict action in its options, which this Options
            // class does not have.
            if (conflicts.Count == 0 || ConflictFoundEvent == null)
            {
                if (conflicts.Count == 0) Assign(key, pole, false);
                else Stop();
                return;
            }

            bool isProtected = conflicts.Any(e =>
            {
                InputAction a = ReInput.FindAction(e.actionId);
                return a != null && !a.userAssignable;
            });
            awaitingResponse = true;
            bool answered = false;
            ConflictFoundEvent(new ConflictFoundEventData(isProtected, response =>
            {
                if (answered || !running) return;
                answered = true;
                awaitingResponse = false;
                switch (response)
                {
                    case ConflictResponse.Replace:
                        if (isProtected) Stop();
                        else Assign(key, pole, true);
                        break;
                    case ConflictResponse.Add:
                        if (isProtected) Stop();
                        else Assign(key, pole, false);
                        break;
                    case ConflictResponse.Ignore:
                        break;
                    default:
                        Stop();
                        break;
                }
            }));
        }

        // Binds the key: the conflicting bindings go first when asked, and a binding of the same key
        // to the same action side is not kept twice.
        private void Assign(KeyCode key, Pole pole, bool removeConflicts)
        {
            ControllerMap map = context.controllerMap;
            foreach (ActionElementMap e in map.elements.ToList())
            {
                if (e.keyCode != key || e == context.actionElementMapToReplace) continue;
                bool same = e.actionId == context.actionId && e.axisContribution == pole;
                if (same || removeConflicts) map.Delete(e);
            }
            ActionElementMap result = context.actionElementMapToReplace;
            if (result != null && map.elements.Contains(result))
            {
                result.actionId = context.actionId;
                result.keyCode = key;
                result.axisContribution = pole;
            }
            else result = map.Add(context.actionId, key, pole);

            InputMappedEvent?.Invoke(new InputMappedEventData(result));
            Stop();
        }

        private static bool IsModifier(KeyCode key)
        {
            switch (key)
            {
                case KeyCode.LeftShift:
                case KeyCode.RightShift:
                case KeyCode.LeftControl:
                case KeyCode.RightControl:
                case KeyCode.LeftAlt:
                case KeyCode.RightAlt:
                case KeyCode.AltGr:
                case KeyCode.LeftCommand:
                case KeyCode.RightCommand:
                case KeyCode.LeftWindows:
                case KeyCode.RightWindows:
                    return true;
            }
            return false;
        }

        public class Options
        {
            public float timeout = 5f;
            /// <summary>
            /// Never read here, since mouse maps capture nothing in this stub. In Rewired, these
            /// options keep movement on that mouse axis from being mapped.
            /// </summary>
            public bool ignoreMouseXAxis;
            public bool ignoreMouseYAxis;
            public bool allowKeyboardModifierKeyAsPrimary;
            public float holdDurationToMapKeyboardModifierKeyAsPrimary = 1f;
        }

        public class Context
        {
            public int actionId;
            public ControllerMap controllerMap;
            public AxisRange actionRange;
            public ActionElementMap actionElementMapToReplace;
        }

        public enum ConflictResponse
        {
            Cancel = 0,
            Replace = 1,
            Add = 2,
            Ignore = 3
        }

        public class InputMappedEventData
        {
            internal InputMappedEventData(ActionElementMap actionElementMap)
            {
                this.actionElementMap = actionElementMap;
            }

            public ActionElementMap actionElementMap { get; private set; }
        }

        public class StoppedEventData
        {
            internal StoppedEventData(InputMapper inputMapper)
            {
                this.inputMapper = inputMapper;
            }

            public InputMapper inputMapper { get; private set; }
        }

        public class ConflictFoundEventData
        {
            internal ConflictFoundEventData(bool isProtected, Action<ConflictResponse> responseCallback)
            {
                this.isProtected = isProtected;
                this.responseCallback = responseCallback;
            }

            // True when a conflicting binding belongs to an action that is not user assignable:
            // it cannot be replaced.
            public bool isProtected { get; private set; }
            public Action<ConflictResponse> responseCallback { get; private set; }
        }
    }
}
