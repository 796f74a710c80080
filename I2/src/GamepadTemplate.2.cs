/*
 * Exposes a gamepad's standard elements (face buttons, bumpers, triggers, stick presses and axes,
 * system buttons, two thumbsticks and a d-pad) through the IGamepadTemplate interface, keyed by
 * fixed integer element ids. Each interface property resolves its element by passing one of the id
 * constants to the inherited GetElement, typed as the button, axis, thumbstick or d-pad interface
 * the caller expects. The controller object handed to the constructor goes straight to the
 * ControllerTemplate base, which owns the element lookup, so this class holds no per-instance
 * state of its own. TemplateGuid is the single static identifier for this template type.
 */
using System;
using Rewired;

/// <summary>
/// This class provides access to every element in the gamepad template.<br />
/// Access elements through <see cref="IGamepadTemplate" /> instead of the class directly.
/// </summary>
public sealed class GamepadTemplate : ControllerTemplate, IGamepadTemplate, IControllerTemplate {

    #region Element Identifier Ids

    /// <summary>
    /// Element ids are plain int constants, so they are compiled into any code that reads them, and
    /// changing a value here does not update callers built against the old value until those
    /// callers are rebuilt.
    /// </summary>
    public const int ButtonA = 0;
    public const int ButtonB = 1;
    public const int ButtonX = 2;
    public const int ButtonY = 3;
    public const int LeftBumperIndex = 4;
    public const int LeftBumperAltIndex = 4;
    public const int RightBumperIndex = 5;
    public const int RightBumperAltIndex = 5;
    public const int LeftTriggerIndex = 6;
    public const int LeftTriggerAltIndex = 6;
    public const int RightTriggerIndex = 7;
    public const int RightTriggerAltIndex = 7;
    public const int BackIndex = 8;
    public const int BackAltIndex = 8;
    public const int StartIndex = 9;
    public const int StartAltIndex = 9;
    public const int LeftStickPressIndex = 10;
    public const int LeftStickPressAltIndex = 10;
    public const int LeftStickXIndex = 11;
    public const int LeftStickXAltIndex = 11;
    public const int RightStickPressIndex = 12;
    public const int RightStickPressAltIndex = 12;
    public const int RightStickXIndex = 13;
    public const int RightStickXAltIndex = 13;
    public const int GuideIndex = 14;
    public const int GuideAltIndex = 14;
    public const int ShareIndex = 15;
    public const int ShareAltIndex = 15;
    public const int ViewIndex = 16;
    public const int ViewAltIndex = 16;
    public const int MenuIndex = 17;
    public const int HomeIndex = 18;
    public const int PauseIndex = 19;
    public const int SelectIndex = 20;
    public const int OptionsIndex = 21;
    public const int CaptureIndex = 22;
    /// <summary>
    /// The stick and d-pad ids (23 to 25) refer to compound elements, read below as thumbstick and
    /// d-pad types rather than as buttons or axes.
    /// </summary>
    public const int LeftStickIndex = 23;
    public const int RightStickIndex = 24;
    public const int DPadIndex = 25;

    #endregion Element Identifier Ids

    #region Interface Elements

    /// <summary>
    /// Each property builds no element of its own: every read calls GetElement again with the fixed
    /// id, and the generic argument decides which element interface the result is returned as.
    /// </summary>
    IControllerTemplateButton IGamepadTemplate.Button01 { get { return GetElement<IControllerTemplateButton>(LeftBumperIndex); } }
    IControllerTemplateButton IGamepadTemplate.Button02 { get { return GetElement<IControllerTemplateButton>(LeftBumperAltIndex); } }
    IControllerTemplateButton IGamepadTemplate.Button03 { get { return GetElement<IControllerTemplateButton>(RightBumperIndex); } }
    IControllerTemplateButton IGamepadTemplate.Button04 { get { return GetElement<IControllerTemplateButton>(RightBumperAltIndex); } }
    IControllerTemplateButton IGamepadTemplate.Button05 { get { return GetElement<IControllerTemplateButton>(LeftTriggerIndex); } }
    IControllerTemplateButton IGamepadTemplate.Button06 { get { return GetElement<IControllerTemplateButton>(LeftTriggerAltIndex); } }
    IControllerTemplateButton IGamepadTemplate.Button07 { get { return GetElement<IControllerTemplateButton>(RightTriggerIndex); } }
    IControllerTemplateButton IGamepadTemplate.Button08 { get { return GetElement<IControllerTemplateButton>(RightTriggerAltIndex); } }
    IControllerTemplateButton IGamepadTemplate.Button09 { get { return GetElement<IControllerTemplateButton>(BackIndex); } }
    IControllerTemplateButton IGamepadTemplate.Button10 { get { return GetElement<IControllerTemplateButton>(BackAltIndex); } }
    IControllerTemplateButton IGamepadTemplate.Button11 { get { return GetElement<IControllerTemplateButton>(StartIndex); } }
    IControllerTemplateButton IGamepadTemplate.Button12 { get { return GetElement<IControllerTemplateButton>(StartAltIndex); } }
    IControllerTemplateButton IGamepadTemplate.Button13 { get { return GetElement<IControllerTemplateButton>(LeftStickPressIndex); } }
    IControllerTemplateButton IGamepadTemplate.Button14 { get { return GetElement<IControllerTemplateButton>(LeftStickPressAltIndex); } }
    /// <summary>
    /// Axis properties use the stick axis ids and return axis elements, while neighbouring
    /// properties return buttons, so the type requested here must match the kind of element stored
    /// under that id.
    /// </summary>
    IControllerTemplateAxis IGamepadTemplate.Axis01 { get { return GetElement<IControllerTemplateAxis>(LeftStickXIndex); } }
    IControllerTemplateAxis IGamepadTemplate.Axis02 { get { return GetElement<IControllerTemplateAxis>(LeftStickXAltIndex); } }
    IControllerTemplateButton IGamepadTemplate.Button15 { get { return GetElement<IControllerTemplateButton>(RightStickPressIndex); } }
    IControllerTemplateButton IGamepadTemplate.Button16 { get { return GetElement<IControllerTemplateButton>(RightStickPressAltIndex); } }
    IControllerTemplateAxis IGamepadTemplate.Axis03 { get { return GetElement<IControllerTemplateAxis>(RightStickXIndex); } }
    IControllerTemplateAxis IGamepadTemplate.Axis04 { get { return GetElement<IControllerTemplateAxis>(RightStickXAltIndex); } }
    IControllerTemplateButton IGamepadTemplate.Button17 { get { return GetElement<IControllerTemplateButton>(GuideIndex); } }
    IControllerTemplateButton IGamepadTemplate.Button18 { get { return GetElement<IControllerTemplateButton>(GuideAltIndex); } }
    IControllerTemplateButton IGamepadTemplate.Button19 { get { return GetElement<IControllerTemplateButton>(ShareIndex); } }
    IControllerTemplateButton IGamepadTemplate.Button20 { get { return GetElement<IControllerTemplateButton>(ShareAltIndex); } }
    IControllerTemplateButton IGamepadTemplate.Button21 { get { return GetElement<IControllerTemplateButton>(ViewIndex); } }
    IControllerTemplateButton IGamepadTemplate.Button22 { get { return GetElement<IControllerTemplateButton>(ViewAltIndex); } }
    /// <summary>
    /// Thumbstick and d-pad properties hand back the compound elements, which group a stick's or
    /// pad's parts under one id.
    /// </summary>
    IControllerTemplateThumbStick IGamepadTemplate.ThumbStick01 { get { return GetElement<IControllerTemplateThumbStick>(LeftStickIndex); } }
    IControllerTemplateThumbStick IGamepadTemplate.ThumbStick02 { get { return GetElement<IControllerTemplateThumbStick>(RightStickIndex); } }
    IControllerTemplateDPad IGamepadTemplate.DPad01 { get { return GetElement<IControllerTemplateDPad>(DPadIndex); } }

    #endregion Interface Elements

    /// <summary>
    /// No setup happens here beyond forwarding the controller object, so the base class decides how
    /// a template is tied to a controller.
    /// </summary>
    public GamepadTemplate(object controllerObj) : base(controllerObj) {}

    /// <summary>
    /// Being static readonly, the Guid is created once per type and shared by all instances, so
    /// every GamepadTemplate reports the same template identity.
    /// </summary>
    public static readonly Guid TemplateGuid = new Guid("83b427e4-086f-47f3-bb06-be266abd1ca5");
}
