/// <summary>
/// Gamepad-shaped Rewired controller template, extending Rewired.IControllerTemplate with only
/// read-only properties. It offers two sticks, each split into separate X and Y axes (LeftStickX/Y
/// and RightStickX/Y). It also has thirty-seven buttons, GamepadButton01 to GamepadButton37,
/// numbered with two digits so they sort in order, and one D-pad element. Every member is a getter
/// typed as a Rewired template element (axis, button or D-pad). Code reading a gamepad through this
/// interface uses these typed elements and does not deal with raw device indices. Implementers must
/// supply all forty-two members.
/// </summary>
public interface IGamepadTemplate3 : Rewired.IControllerTemplate {
    Rewired.IControllerTemplateAxis LeftStickX { get; }
    Rewired.IControllerTemplateAxis LeftStickY { get; }
    Rewired.IControllerTemplateAxis RightStickX { get; }
    Rewired.IControllerTemplateAxis RightStickY { get; }
    Rewired.IControllerTemplateButton GamepadButton01 { get; }
    Rewired.IControllerTemplateButton GamepadButton02 { get; }
    Rewired.IControllerTemplateButton GamepadButton03 { get; }
    Rewired.IControllerTemplateButton GamepadButton04 { get; }
    Rewired.IControllerTemplateButton GamepadButton05 { get; }
    Rewired.IControllerTemplateButton GamepadButton06 { get; }
    Rewired.IControllerTemplateButton GamepadButton07 { get; }
    Rewired.IControllerTemplateButton GamepadButton08 { get; }
    Rewired.IControllerTemplateButton GamepadButton09 { get; }
    Rewired.IControllerTemplateButton GamepadButton10 { get; }
    Rewired.IControllerTemplateButton GamepadButton11 { get; }
    Rewired.IControllerTemplateButton GamepadButton12 { get; }
    Rewired.IControllerTemplateButton GamepadButton13 { get; }
    Rewired.IControllerTemplateButton GamepadButton14 { get; }
    Rewired.IControllerTemplateButton GamepadButton15 { get; }
    Rewired.IControllerTemplateButton GamepadButton16 { get; }
    Rewired.IControllerTemplateButton GamepadButton17 { get; }
    Rewired.IControllerTemplateButton GamepadButton18 { get; }
    Rewired.IControllerTemplateButton GamepadButton19 { get; }
    Rewired.IControllerTemplateButton GamepadButton20 { get; }
    Rewired.IControllerTemplateButton GamepadButton21 { get; }
    Rewired.IControllerTemplateButton GamepadButton22 { get; }
    Rewired.IControllerTemplateButton GamepadButton23 { get; }
    Rewired.IControllerTemplateButton GamepadButton24 { get; }
    Rewired.IControllerTemplateButton GamepadButton25 { get; }
    Rewired.IControllerTemplateButton GamepadButton26 { get; }
    Rewired.IControllerTemplateButton GamepadButton27 { get; }
    Rewired.IControllerTemplateButton GamepadButton28 { get; }
    Rewired.IControllerTemplateButton GamepadButton29 { get; }
    Rewired.IControllerTemplateButton GamepadButton30 { get; }
    Rewired.IControllerTemplateButton GamepadButton31 { get; }
    Rewired.IControllerTemplateButton GamepadButton32 { get; }
    Rewired.IControllerTemplateButton GamepadButton33 { get; }
    Rewired.IControllerTemplateButton GamepadButton34 { get; }
    Rewired.IControllerTemplateButton GamepadButton35 { get; }
    Rewired.IControllerTemplateButton GamepadButton36 { get; }
    Rewired.IControllerTemplateButton GamepadButton37 { get; }
    Rewired.IControllerTemplateDPad DPad { get; }
}
