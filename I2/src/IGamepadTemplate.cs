/// <summary>
/// Extends the Rewired controller template with a fixed gamepad layout, exposed only through
/// getters. It declares twenty-two buttons and four axes, numbered in words, plus a left
/// thumbstick, a right thumbstick and a D-pad. Buttons and axes are declared in interleaved groups:
/// fourteen buttons, two axes, two buttons, two axes, then six buttons. An implementation must
/// supply every member.
/// </summary>
public interface IGamepadTemplate : Rewired.IControllerTemplate
{
    Rewired.IControllerTemplateButton ButtonOne { get; }
    Rewired.IControllerTemplateButton ButtonTwo { get; }
    Rewired.IControllerTemplateButton ButtonThree { get; }
    Rewired.IControllerTemplateButton ButtonFour { get; }
    Rewired.IControllerTemplateButton ButtonFive { get; }
    Rewired.IControllerTemplateButton ButtonSix { get; }
    Rewired.IControllerTemplateButton ButtonSeven { get; }
    Rewired.IControllerTemplateButton ButtonEight { get; }
    Rewired.IControllerTemplateButton ButtonNine { get; }
    Rewired.IControllerTemplateButton ButtonTen { get; }
    Rewired.IControllerTemplateButton ButtonEleven { get; }
    Rewired.IControllerTemplateButton ButtonTwelve { get; }
    Rewired.IControllerTemplateButton ButtonThirteen { get; }
    Rewired.IControllerTemplateButton ButtonFourteen { get; }

    Rewired.IControllerTemplateAxis AxisOne { get; }
    Rewired.IControllerTemplateAxis AxisTwo { get; }

    Rewired.IControllerTemplateButton ButtonFifteen { get; }
    Rewired.IControllerTemplateButton ButtonSixteen { get; }

    Rewired.IControllerTemplateAxis AxisThree { get; }
    Rewired.IControllerTemplateAxis AxisFour { get; }

    Rewired.IControllerTemplateButton ButtonSeventeen { get; }
    Rewired.IControllerTemplateButton ButtonEighteen { get; }
    Rewired.IControllerTemplateButton ButtonNineteen { get; }
    Rewired.IControllerTemplateButton ButtonTwenty { get; }
    Rewired.IControllerTemplateButton ButtonTwentyOne { get; }
    Rewired.IControllerTemplateButton ButtonTwentyTwo { get; }

    /// <summary>
    /// Left Stick
    /// </summary>
    Rewired.IControllerTemplateThumbStick LeftThumbStick { get; }
    /// <summary>
    /// Right Stick
    /// </summary>
    Rewired.IControllerTemplateThumbStick RightThumbStick { get; }
    /// <summary>
    /// Directional Pad
    /// </summary>
    Rewired.IControllerTemplateDPad DPad { get; }
}
