// Stand-in for Rewired's input actions and input behaviors (Rewired.InputAction, InputBehavior and
// the enums that go with them).
namespace Rewired
{
    public enum InputActionType
    {
        Axis = 0,
        Button = 1
    }

    public enum Pole
    {
        Positive = 0,
        Negative = 1
    }

    public enum AxisRange
    {
        Full = 0,
        Positive = 1,
        Negative = 2
    }

    public class InputAction
    {
        public int id { get; internal set; }
        public string name { get; internal set; }
        public string descriptiveName { get; internal set; }
        public string positiveDescriptiveName { get; internal set; }
        public string negativeDescriptiveName { get; internal set; }
        public InputActionType type { get; internal set; }
        public int categoryId { get; internal set; }
        internal int behaviorId { get; set; }

        // An action that is not user assignable is protected: the InputMapper does not let another
        // action take over its keys.
        public bool userAssignable { get; internal set; } = true;
    }

    // How a player's buttons repeat while held: the first repeat after buttonRepeatDelay seconds,
    // then buttonRepeatRate times a second.
    public class InputBehavior
    {
        internal int id { get; set; }
        internal string name { get; set; }
        public float buttonRepeatRate = 10f;
        public float buttonRepeatDelay = 0.5f;

        internal InputBehavior Clone()
        {
            return new InputBehavior { id = id, name = name, buttonRepeatRate = buttonRepeatRate, buttonRepeatDelay = buttonRepeatDelay };
        }
    }
}
