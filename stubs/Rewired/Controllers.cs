// Stand-in for Rewired's controllers (Rewired.Controller, Keyboard, Mouse, Joystick,
// CustomController): a keyboard and a mouse are attached, no joystick or custom controller.
using System;
using System.Text;
using UnityEngine;

namespace Rewired
{
    public enum ControllerType
    {
        Keyboard = 0,
        Mouse = 1,
        Joystick = 2,
        Custom = 20
    }

    public class Controller
    {
        internal double lastTimeActive;

        internal Controller(ControllerType type, int id, string name)
        {
            this.type = type;
            this.id = id;
            this.name = name;
        }

        public ControllerType type { get; private set; }
        public int id { get; private set; }
        public string name { get; private set; }

        // The simulated time of this controller's last input (0 when it has had none).
        public double GetLastTimeActive()
        {
            return lastTimeActive;
        }
    }

    public sealed class Keyboard : Controller
    {
        internal Keyboard() : base(ControllerType.Keyboard, 0, "Keyboard") { }

        // The name Rewired shows for a key: "Escape", "Up Arrow", "Left Shift", "5", "Keypad 5".
        internal static string KeyName(KeyCode key)
        {
            if (key == KeyCode.None) return "None";
            if (key >= KeyCode.Alpha0 && key <= KeyCode.Alpha9) return ((int)(key - KeyCode.Alpha0)).ToString();
            string raw = key.ToString();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < raw.Length; i++)
            {
                char c = raw[i];
                bool boundary = i > 0 && (char.IsUpper(c) || (char.IsDigit(c) && !char.IsDigit(raw[i - 1]) && raw[i - 1] != 'F'));
                if (boundary && !(char.IsUpper(c) && char.IsUpper(raw[i - 1]))) sb.Append(' ');
                sb.Append(c);
            }
            return sb.ToString();
        }
    }

    public sealed class Mouse : Controller
    {
        internal Mouse() : base(ControllerType.Mouse, 0, "Mouse") { }
    }

    public sealed class Joystick : Controller
    {
        internal Joystick(int id, string name) : base(ControllerType.Joystick, id, name) { }
    }

    public sealed class CustomController : Controller
    {
        internal CustomController(int id, string name) : base(ControllerType.Custom, id, name) { }
    }

    public class ControllerStatusChangedEventArgs : EventArgs
    {
        internal ControllerStatusChangedEventArgs(string name, int controllerId, ControllerType controllerType)
        {
            this.name = name;
            this.controllerId = controllerId;
            this.controllerType = controllerType;
        }

        public string name { get; private set; }
        public int controllerId { get; private set; }
        public ControllerType controllerType { get; private set; }
    }
}
