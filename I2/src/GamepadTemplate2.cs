/*
 * Wraps a payload, passed unchanged to the ControllerTemplate base, and exposes it as a gamepad
 * through explicit IGamepadTemplate properties. Each property is a one-line lookup that calls the
 * base GetElement with a fixed integer index and the element type the caller expects, whether
 * button, axis, thumbstick or d-pad. Several names are aliases: both members of each pair use the
 * same index and so read the same element. The indices live twice, once as public constants and
 * once as literals inside the getters, so any renumbering has to change both places.
 */
using System;
using System.Runtime.InteropServices;
using Rewired;

public sealed class GamepadTemplate2 : ControllerTemplate, IGamepadTemplate, IControllerTemplate
{
	/// <summary>
	/// Element indices for this template; the getters below pass these same numbers to GetElement,
	/// so a changed value must also be changed in the matching getter's literal.
	/// </summary>
	public const int ButtonAIndex = 0;
	public const int ButtonBIndex = 1;
	public const int ButtonXIndex = 2;
	public const int ButtonYIndex = 3;
	public const int LeftShoulderIndex = 4;
	/// <summary>
	/// Alias constants carry the value of the name above them, for example LeftBumperIndex equals
	/// LeftShoulderIndex at 4, so both names address one element.
	/// </summary>
	public const int LeftBumperIndex = 4;
	public const int RightShoulderIndex = 5;
	public const int RightBumperIndex = 5;
	public const int LeftTriggerIndex = 6;
	public const int LeftTriggerButtonIndex = 6;
	public const int RightTriggerIndex = 7;
	public const int RightTriggerButtonIndex = 7;
	public const int BackIndex = 8;
	public const int SelectIndex = 8;
	public const int StartIndex = 9;
	public const int MenuIndex = 9;
	public const int GuideIndex = 10;
	public const int HomeIndex = 10;
	/// <summary>
	/// Trigger axes sit at 11 and 13, between the button indices, while the trigger buttons use 6
	/// and 7; the same physical trigger is reachable both as a button and as an axis.
	/// </summary>
	public const int LeftTriggerAxisIndex = 11;
	public const int LeftTriggerAxisAltIndex = 11;
	public const int LeftStickButtonIndex = 12;
	public const int LeftThumbButtonIndex = 12;
	public const int RightTriggerAxisIndex = 13;
	public const int RightTriggerAxisAltIndex = 13;
	public const int RightStickButtonIndex = 14;
	public const int RightThumbButtonIndex = 14;
	public const int DPadUpIndex = 15;
	public const int DPadUpAltIndex = 15;
	public const int DPadDownIndex = 16;
	public const int DPadDownAltIndex = 16;
	public const int DPadLeftIndex = 17;
	public const int DPadRightIndex = 18;
	public const int MiscButton1Index = 19;
	public const int MiscButton2Index = 20;
	public const int MiscButton3Index = 21;
	public const int MiscButton4Index = 22;
	/// <summary>
	/// Compound elements come last: two thumbsticks and a d-pad, at 23 to 25, each read through its
	/// own element type rather than as a button.
	/// </summary>
	public const int LeftStickIndex = 23;
	public const int RightStickIndex = 24;
	public const int DPadIndex = 25;

	/// <summary>
	/// Nothing is checked or stored here; every element lookup goes through the base class built
	/// from this payload.
	/// </summary>
	public GamepadTemplate2(object payload) : base(payload)
	{
	}

	/// <summary>
	/// LeftShoulder and LeftBumper both fetch index 4, the same element under two names;
	/// RightShoulder and RightBumper do the same with 5.
	/// </summary>
	IControllerTemplateButton IGamepadTemplate.LeftShoulder
	{
		get
		{
			return base.GetElement<IControllerTemplateButton>(4);
		}
	}

	IControllerTemplateButton IGamepadTemplate.LeftBumper
	{
		get
		{
			return base.GetElement<IControllerTemplateButton>(4);
		}
	}

	IControllerTemplateButton IGamepadTemplate.RightShoulder
	{
		get
		{
			return base.GetElement<IControllerTemplateButton>(5);
		}
	}

	IControllerTemplateButton IGamepadTemplate.RightBumper
	{
		get
		{
			return base.GetElement<IControllerTemplateButton>(5);
		}
	}

	/// <summary>
	/// Triggers are fetched here as buttons at 6 and 7; the analog values come from LeftTriggerAxis
	/// and RightTriggerAxis at 11 and 13.
	/// </summary>
	IControllerTemplateButton IGamepadTemplate.LeftTrigger
	{
		get
		{
			return base.GetElement<IControllerTemplateButton>(6);
		}
	}

	IControllerTemplateButton IGamepadTemplate.LeftTriggerButton
	{
		get
		{
			return base.GetElement<IControllerTemplateButton>(6);
		}
	}

	IControllerTemplateButton IGamepadTemplate.RightTrigger
	{
		get
		{
			return base.GetElement<IControllerTemplateButton>(7);
		}
	}

	IControllerTemplateButton IGamepadTemplate.RightTriggerButton
	{
		get
		{
			return base.GetElement<IControllerTemplateButton>(7);
		}
	}

	/// <summary>
	/// Back and Select share 8, Start and Menu share 9, Guide and Home share 10.
	/// </summary>
	IControllerTemplateButton IGamepadTemplate.Back
	{
		get
		{
			return base.GetElement<IControllerTemplateButton>(8);
		}
	}

	IControllerTemplateButton IGamepadTemplate.Select
	{
		get
		{
			return base.GetElement<IControllerTemplateButton>(8);
		}
	}

	IControllerTemplateButton IGamepadTemplate.Start
	{
		get
		{
			return base.GetElement<IControllerTemplateButton>(9);
		}
	}

	IControllerTemplateButton IGamepadTemplate.Menu
	{
		get
		{
			return base.GetElement<IControllerTemplateButton>(9);
		}
	}

	IControllerTemplateButton IGamepadTemplate.Guide
	{
		get
		{
			return base.GetElement<IControllerTemplateButton>(10);
		}
	}

	IControllerTemplateButton IGamepadTemplate.Home
	{
		get
		{
			return base.GetElement<IControllerTemplateButton>(10);
		}
	}

	/// <summary>
	/// The type argument changes from button to axis here, so these two getters ask GetElement for
	/// IControllerTemplateAxis at index 11.
	/// </summary>
	IControllerTemplateAxis IGamepadTemplate.LeftTriggerAxis
	{
		get
		{
			return base.GetElement<IControllerTemplateAxis>(11);
		}
	}

	IControllerTemplateAxis IGamepadTemplate.LeftTriggerAxisAlt
	{
		get
		{
			return base.GetElement<IControllerTemplateAxis>(11);
		}
	}

	IControllerTemplateButton IGamepadTemplate.LeftStickButton
	{
		get
		{
			return base.GetElement<IControllerTemplateButton>(12);
		}
	}

	IControllerTemplateButton IGamepadTemplate.LeftThumbButton
	{
		get
		{
			return base.GetElement<IControllerTemplateButton>(12);
		}
	}

	IControllerTemplateAxis IGamepadTemplate.RightTriggerAxis
	{
		get
		{
			return base.GetElement<IControllerTemplateAxis>(13);
		}
	}

	IControllerTemplateAxis IGamepadTemplate.RightTriggerAxisAlt
	{
		get
		{
			return base.GetElement<IControllerTemplateAxis>(13);
		}
	}

	IControllerTemplateButton IGamepadTemplate.RightStickButton
	{
		get
		{
			return base.GetElement<IControllerTemplateButton>(14);
		}
	}

	IControllerTemplateButton IGamepadTemplate.RightThumbButton
	{
		get
		{
			return base.GetElement<IControllerTemplateButton>(14);
		}
	}

	/// <summary>
	/// Only up and down have Alt aliases, with DPadUpAlt at 15 and DPadDownAlt at 16; left and
	/// right have index constants but no getters among these explicit members.
	/// </summary>
	IControllerTemplateButton IGamepadTemplate.DPadUp
	{
		get
		{
			return base.GetElement<IControllerTemplateButton>(15);
		}
	}

	IControllerTemplateButton IGamepadTemplate.DPadUpAlt
	{
		get
		{
			return base.GetElement<IControllerTemplateButton>(15);
		}
	}

	IControllerTemplateButton IGamepadTemplate.DPadDown
	{
		get
		{
			return base.GetElement<IControllerTemplateButton>(16);
		}
	}

	IControllerTemplateButton IGamepadTemplate.DPadDownAlt
	{
		get
		{
			return base.GetElement<IControllerTemplateButton>(16);
		}
	}

	/// <summary>
	/// Unlike the getters above, the stick and d-pad getters pass the named constants, here 23 and
	/// 24, rather than literals.
	/// </summary>
	IControllerTemplateThumbStick IGamepadTemplate.LeftStick
	{
		get
		{
			return base.GetElement<IControllerTemplateThumbStick>(LeftStickIndex);
		}
	}

	IControllerTemplateThumbStick IGamepadTemplate.RightStick
	{
		get
		{
			return base.GetElement<IControllerTemplateThumbStick>(RightStickIndex);
		}
	}

	/// <summary>
	/// The whole d-pad is fetched as one IControllerTemplateDPad at 25, apart from the single d-pad
	/// buttons at 15 and 16.
	/// </summary>
	IControllerTemplateDPad IGamepadTemplate.DPad
	{
		get
		{
			return base.GetElement<IControllerTemplateDPad>(DPadIndex);
		}
	}

	/// <summary>
	/// Fixed identifier exposed for this template type, parsed once when the class is first used.
	/// </summary>
	public static readonly Guid TemplateGuid = new Guid("83b427e4-086f-47f3-bb06-be266abd1ca5");
}
