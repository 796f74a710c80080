/*
 * Read-only view of a Rewired flight-controller template: four axes, thirty-two numbered buttons,
 * two hats, two throttles and one six-axis stick, each exposed as a get-only property.
 */
using Rewired;

/// <summary>
/// Extends Rewired's IControllerTemplate, so an implementer must also supply the base template
/// members, and a value of this type can be passed wherever IControllerTemplate is expected.
/// </summary>
public interface IFlightLayout : IControllerTemplate
{
	/// <summary>
	/// Axes run Axis1 to Axis4; numbering starts at 1, not 0.
	/// </summary>
	IControllerTemplateAxis Axis1 { get; }
	IControllerTemplateAxis Axis2 { get; }
	IControllerTemplateAxis Axis3 { get; }
	IControllerTemplateAxis Axis4 { get; }
	/// <summary>
	/// Buttons use zero-padded names from Button01 to Button32, so names keep two digits
	/// throughout.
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
	/// <summary>
	/// Two hats and two throttles follow the buttons, each numbered from 1.
	/// </summary>
	IControllerTemplateHat Hat1 { get; }
	IControllerTemplateHat Hat2 { get; }
	IControllerTemplateThrottle Throttle1 { get; }
	IControllerTemplateThrottle Throttle2 { get; }
	IControllerTemplateStick6D Stick6D { get; }
}
