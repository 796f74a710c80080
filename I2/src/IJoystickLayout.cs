/*
 * Rewired template contract for a joystick layout: forty-one numbered buttons, one yoke, five
 * throttles and two hats, with no separate axis properties. Every element is get-only, so callers
 * can read elements but cannot assign them through this interface.
 */
using Rewired;

/// <summary>
/// Inherits IControllerTemplate; it has no inheritance link to IFlightLayout or IGamepadLayout
/// despite the overlapping member names.
/// </summary>
public interface IJoystickLayout : IControllerTemplate
{
	/// <summary>
	/// Buttons span Button01 to Button41, more than either of the other two layout interfaces
	/// declares.
	/// </summary>
	IControllerTemplateButton Button01 { get; }
	IControllerTemplateButton Button02 { get; }
	IControllerTemplateButton Button03 { get; }
	IControllerTemplateButton Button04 { get; }
	IControllerTemplateButton Button05 { get; }
	IControllerTemplateButton Button06 { get; }
	IControllerTemplateButton Button07 { get; }
	IControllerTemplateButton Button08 { get; }
	IControllerTemplateButton Button09 { get; }
	IControllerTemplateButton Button10 { get; }
	IControllerTemplateButton Button11 { get; }
	IControllerTemplateButton Button12 { get; }
	IControllerTemplateButton Button13 { get; }
	IControllerTemplateButton Button14 { get; }
	IControllerTemplateButton Button15 { get; }
	IControllerTemplateButton Button16 { get; }
	IControllerTemplateButton Button17 { get; }
	IControllerTemplateButton Button18 { get; }
	IControllerTemplateButton Button19 { get; }
	IControllerTemplateButton Button20 { get; }
	IControllerTemplateButton Button21 { get; }
	IControllerTemplateButton Button22 { get; }
	IControllerTemplateButton Button23 { get; }
	IControllerTemplateButton Button24 { get; }
	IControllerTemplateButton Button25 { get; }
	IControllerTemplateButton Button26 { get; }
	IControllerTemplateButton Button27 { get; }
	IControllerTemplateButton Button28 { get; }
	IControllerTemplateButton Button29 { get; }
	IControllerTemplateButton Button30 { get; }
	IControllerTemplateButton Button31 { get; }
	IControllerTemplateButton Button32 { get; }
	IControllerTemplateButton Button33 { get; }
	IControllerTemplateButton Button34 { get; }
	IControllerTemplateButton Button35 { get; }
	IControllerTemplateButton Button36 { get; }
	IControllerTemplateButton Button37 { get; }
	IControllerTemplateButton Button38 { get; }
	IControllerTemplateButton Button39 { get; }
	IControllerTemplateButton Button40 { get; }
	IControllerTemplateButton Button41 { get; }
	/// <summary>
	/// Among the three template interfaces, only this layout declares a Yoke.
	/// </summary>
	IControllerTemplateYoke Yoke { get; }
	/// <summary>
	/// Five throttles, Throttle1 to Throttle5, against two in IFlightLayout.
	/// </summary>
	IControllerTemplateThrottle Throttle1 { get; }
	IControllerTemplateThrottle Throttle2 { get; }
	IControllerTemplateThrottle Throttle3 { get; }
	IControllerTemplateThrottle Throttle4 { get; }
	IControllerTemplateThrottle Throttle5 { get; }
	/// <summary>
	/// Hat1 and Hat2 mirror the pair declared in IFlightLayout.
	/// </summary>
	IControllerTemplateHat Hat1 { get; }
	IControllerTemplateHat Hat2 { get; }
}
