/// <summary>
/// Joystick-shaped Rewired controller template, extending Rewired.IControllerTemplate with only
/// read-only properties. It exposes four axes: AxisX, AxisY, AxisZ and AxisTwist. It has thirty-two
/// buttons, JoystickButton01 to JoystickButton32, plus two hats and two throttles. It also has one
/// six-axis stick element, typed IControllerTemplateStick6D, apart from the single axes. Each
/// member is a getter returning a Rewired template element of the matching kind. Implementers must
/// supply all forty-three members.
/// </summary>
public interface IJoystickTemplate : Rewired.IControllerTemplate {
    Rewired.IControllerTemplateAxis AxisX { get; }
    Rewired.IControllerTemplateAxis AxisY { get; }
    Rewired.IControllerTemplateAxis AxisZ { get; }
    Rewired.IControllerTemplateAxis AxisTwist { get; }
    Rewired.IControllerTemplateButton JoystickButton01 { get; }
    Rewired.IControllerTemplateButton JoystickButton02 { get; }
    Rewired.IControllerTemplateButton JoystickButton03 { get; }
    Rewired.IControllerTemplateButton JoystickButton04 { get; }
    Rewired.IControllerTemplateButton JoystickButton05 { get; }
    Rewired.IControllerTemplateButton JoystickButton06 { get; }
    Rewired.IControllerTemplateButton JoystickButton07 { get; }
    Rewired.IControllerTemplateButton JoystickButton08 { get; }
    Rewired.IControllerTemplateButton JoystickButton09 { get; }
    Rewired.IControllerTemplateButton JoystickButton10 { get; }
    Rewired.IControllerTemplateButton JoystickButton11 { get; }
    Rewired.IControllerTemplateButton JoystickButton12 { get; }
    Rewired.IControllerTemplateButton JoystickButton13 { get; }
    Rewired.IControllerTemplateButton JoystickButton14 { get; }
    Rewired.IControllerTemplateButton JoystickButton15 { get; }
    Rewired.IControllerTemplateButton JoystickButton16 { get; }
    Rewired.IControllerTemplateButton JoystickButton17 { get; }
    Rewired.IControllerTemplateButton JoystickButton18 { get; }
    Rewired.IControllerTemplateButton JoystickButton19 { get; }
    Rewired.IControllerTemplateButton JoystickButton20 { get; }
    Rewired.IControllerTemplateButton JoystickButton21 { get; }
    Rewired.IControllerTemplateButton JoystickButton22 { get; }
    Rewired.IControllerTemplateButton JoystickButton23 { get; }
    Rewired.IControllerTemplateButton JoystickButton24 { get; }
    Rewired.IControllerTemplateButton JoystickButton25 { get; }
    Rewired.IControllerTemplateButton JoystickButton26 { get; }
    Rewired.IControllerTemplateButton JoystickButton27 { get; }
    Rewired.IControllerTemplateButton JoystickButton28 { get; }
    Rewired.IControllerTemplateButton JoystickButton29 { get; }
    Rewired.IControllerTemplateButton JoystickButton30 { get; }
    Rewired.IControllerTemplateButton JoystickButton31 { get; }
    Rewired.IControllerTemplateButton JoystickButton32 { get; }
    Rewired.IControllerTemplateHat Hat1 { get; }
    Rewired.IControllerTemplateHat Hat2 { get; }
    Rewired.IControllerTemplateThrottle Throttle1 { get; }
    Rewired.IControllerTemplateThrottle Throttle2 { get; }
    Rewired.IControllerTemplateStick6D SixAxisStick { get; }
}
