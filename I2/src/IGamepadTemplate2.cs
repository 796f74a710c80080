/*
 * Declares a Rewired controller template as read-only element getters: 63 buttons, 11 axes, one
 * stick, three thumbsticks, eight hats and two throttles. The element kinds are interleaved rather
 * than grouped. The numeric suffixes are not a running index, so each element has to be found by
 * its exact name. Any implementer must supply every getter, whatever its position in this list.
 */
using Rewired;

public interface IGamepadTemplate2 : IControllerTemplate
{
	IControllerTemplateButton Button01 { get; }

	IControllerTemplateButton Button02 { get; }

	IControllerTemplateButton Button03 { get; }

	IControllerTemplateButton Button04 { get; }

	IControllerTemplateButton Button05 { get; }

	IControllerTemplateButton Button06 { get; }

	IControllerTemplateButton Button07 { get; }

	IControllerTemplateButton Button08 { get; }

	IControllerTemplateButton Button09 { get; }

	/// <summary>
	/// Numbering jumps here from Button09 to Button102. The names are used as they stand, and their
	/// digits do not give a button's position.
	/// </summary>
	IControllerTemplateButton Button102 { get; }

	IControllerTemplateButton Button112 { get; }

	IControllerTemplateButton Button122 { get; }

	IControllerTemplateButton Button137 { get; }

	IControllerTemplateButton Button142 { get; }

	IControllerTemplateButton Button155 { get; }

	/// <summary>
	/// Button16 and Button17 keep plain two-digit suffixes, even though they sit between Button155
	/// and Button182.
	/// </summary>
	IControllerTemplateButton Button16 { get; }

	IControllerTemplateButton Button17 { get; }

	IControllerTemplateButton Button182 { get; }

	IControllerTemplateButton Button192 { get; }

	IControllerTemplateButton Button202 { get; }

	IControllerTemplateButton Button212 { get; }

	IControllerTemplateButton Button222 { get; }

	IControllerTemplateButton Button232 { get; }

	IControllerTemplateButton Button242 { get; }

	IControllerTemplateButton Button252 { get; }

	IControllerTemplateButton Button262 { get; }

	IControllerTemplateButton Button272 { get; }

	/// <summary>
	/// Another run of two-digit names, from Button28 to Button43, begins here and is followed by
	/// Button442.
	/// </summary>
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

	IControllerTemplateButton Button42 { get; }

	IControllerTemplateButton Button43 { get; }

	IControllerTemplateButton Button442 { get; }

	IControllerTemplateButton Button452 { get; }

	IControllerTemplateButton Button462 { get; }

	IControllerTemplateButton Button47 { get; }

	IControllerTemplateButton Button48 { get; }

	IControllerTemplateButton Button49 { get; }

	IControllerTemplateButton Button502 { get; }

	IControllerTemplateButton Button512 { get; }

	IControllerTemplateButton Button522 { get; }

	IControllerTemplateButton Button532 { get; }

	IControllerTemplateButton Button542 { get; }

	/// <summary>
	/// The first eight axes sit between two runs of buttons. Axis09 to Axis11 are declared further
	/// down, after the second run.
	/// </summary>
	IControllerTemplateAxis Axis01 { get; }

	IControllerTemplateAxis Axis02 { get; }

	IControllerTemplateAxis Axis03 { get; }

	IControllerTemplateAxis Axis04 { get; }

	IControllerTemplateAxis Axis05 { get; }

	IControllerTemplateAxis Axis06 { get; }

	IControllerTemplateAxis Axis07 { get; }

	IControllerTemplateAxis Axis08 { get; }

	/// <summary>
	/// Nine more buttons, from Button552 to Button632, follow the first axes. This brings the
	/// button total to 63.
	/// </summary>
	IControllerTemplateButton Button552 { get; }

	IControllerTemplateButton Button562 { get; }

	IControllerTemplateButton Button572 { get; }

	IControllerTemplateButton Button582 { get; }

	IControllerTemplateButton Button592 { get; }

	IControllerTemplateButton Button602 { get; }

	IControllerTemplateButton Button612 { get; }

	IControllerTemplateButton Button622 { get; }

	IControllerTemplateButton Button632 { get; }

	IControllerTemplateAxis Axis09 { get; }

	IControllerTemplateAxis Axis10 { get; }

	IControllerTemplateAxis Axis11 { get; }

	/// <summary>
	/// Stick01 is typed IControllerTemplateStick, which is a different element type from the
	/// thumbsticks declared next.
	/// </summary>
	IControllerTemplateStick Stick01 { get; }

	IControllerTemplateThumbStick ThumbStick01 { get; }

	IControllerTemplateThumbStick ThumbStick02 { get; }

	IControllerTemplateHat Hat01 { get; }

	IControllerTemplateHat Hat02 { get; }

	IControllerTemplateHat Hat03 { get; }

	IControllerTemplateHat Hat04 { get; }

	IControllerTemplateThrottle Throttle01 { get; }

	IControllerTemplateThrottle Throttle02 { get; }

	/// <summary>
	/// ThumbStick03 is declared apart from ThumbStick01 and ThumbStick02, after the throttles.
	/// Hat05 to Hat08 follow it, bringing the hats to eight.
	/// </summary>
	IControllerTemplateThumbStick ThumbStick03 { get; }

	IControllerTemplateHat Hat05 { get; }

	IControllerTemplateHat Hat06 { get; }

	IControllerTemplateHat Hat07 { get; }

	IControllerTemplateHat Hat08 { get; }
}
