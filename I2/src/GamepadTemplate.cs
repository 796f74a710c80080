/*
 * Maps numeric element ids onto the typed properties of the IGamepadTemplate2 interface, on top of
 * Rewired's ControllerTemplate base class. Each ElementIndex constant holds the number in its own
 * name. Each interface property passes one of those constants to base.GetElement, along with the
 * element interface it expects, so a button, axis, stick, thumb stick, hat or throttle is looked
 * up by id on every read. No instance state lives here: the constructor hands its payload straight
 * to the base class, which holds whatever the lookups read. Callers reach the properties only
 * through an IGamepadTemplate2 reference, because they are explicit interface implementations.
 */
using System;
using Rewired;
using Rewired.Dev;

/// <summary>
/// This class is here to provide an easy reference for all Controller Elements for a specific Controller Template.
/// </summary>
public sealed class GamepadTemplate : Rewired.ControllerTemplate, IGamepadTemplate2, Rewired.IControllerTemplate
{
	/// <summary>
	/// Identifies this template type. It is static readonly rather than const because C# does not
	/// allow a Guid constant. The string is parsed when the type is initialized, so a malformed
	/// literal would surface as a TypeInitializationException at run time, not as a compile error.
	/// </summary>
	public static readonly System.Guid TemplateGuid = new System.Guid("061a00cf-d8c2-4f8d-8cb5-a15a010bc53e");

	// Element Identifier Id values
	public const int ElementIndex0 = 0;
	/// <summary>
	/// Each constant's value equals the number in its name: ElementIndex1 is 1 and ElementIndex154
	/// is 154. So the id an accessor requests can be read from either the constant or the property
	/// suffix. Lookups below go by value, never by position in this list, which is why the list can
	/// run out of numeric order without effect.
	/// </summary>
	public const int ElementIndex1 = 1;
	public const int ElementIndex2 = 2;
	/// <summary>
	/// Declaration order does not follow numeric order here: 78 to 83 appear between 2 and 3.
	/// Reordering these lines is harmless, but editing a value is not, since the value is the id
	/// handed to the base lookup.
	/// </summary>
	public const int ElementIndex78 = 78;
	public const int ElementIndex79 = 79;
	public const int ElementIndex80 = 80;
	public const int ElementIndex81 = 81;
	public const int ElementIndex82 = 82;
	public const int ElementIndex83 = 83;
	/// <summary>
	/// ElementIndex3 through ElementIndex5 feed the Button3, Button4 and Button5 properties below.
	/// Keep each constant's name and value in step so the property suffix keeps telling which id it
	/// fetches.
	/// </summary>
	public const int ElementIndex3 = 3;
	public const int ElementIndex4 = 4;
	public const int ElementIndex5 = 5;
	/// <summary>
	/// 154 is declared next to 5, matching the Button154 property that sits between Button5 and
	/// Button6 below.
	/// </summary>
	public const int ElementIndex154 = 154;
	public const int ElementIndex6 = 6;
	public const int ElementIndex7 = 7;
	public const int ElementIndex8 = 8;
	public const int ElementIndex9 = 9;
	public const int ElementIndex10 = 10;
	public const int ElementIndex11 = 11;
	public const int ElementIndex12 = 12;
	public const int ElementIndex13 = 13;
	public const int ElementIndex14 = 14;
	public const int ElementIndex15 = 15;
	/// <summary>
	/// The sequence jumps from 15 to 18: no ElementIndex16 or ElementIndex17 is declared, so no
	/// accessor here can request those ids.
	/// </summary>
	public const int ElementIndex18 = 18;
	public const int ElementIndex19 = 19;
	public const int ElementIndex20 = 20;
	public const int ElementIndex21 = 21;
	public const int ElementIndex22 = 22;
	public const int ElementIndex23 = 23;
	public const int ElementIndex24 = 24;
	public const int ElementIndex25 = 25;
	public const int ElementIndex26 = 26;
	public const int ElementIndex27 = 27;
	/// <summary>
	/// Because these are const fields, their values are copied into any compiled code that reads
	/// them. After changing one, assemblies that reference it must be rebuilt, or they keep using
	/// the old number.
	/// </summary>
	public const int ElementIndex161 = 161;
	public const int ElementIndex162 = 162;
	public const int ElementIndex28 = 28;
	public const int ElementIndex29 = 29;
	public const int ElementIndex30 = 30;
	public const int ElementIndex31 = 31;
	public const int ElementIndex32 = 32;
	public const int ElementIndex33 = 33;
	public const int ElementIndex34 = 34;
	public const int ElementIndex35 = 35;
	public const int ElementIndex36 = 36;
	public const int ElementIndex37 = 37;
	public const int ElementIndex38 = 38;
	public const int ElementIndex39 = 39;
	public const int ElementIndex40 = 40;
	public const int ElementIndex41 = 41;
	public const int ElementIndex42 = 42;
	public const int ElementIndex43 = 43;
	/// <summary>
	/// No two constants share a value. If two did, two differently named accessors would fetch the
	/// same element from the base class, and nothing in this class would report it.
	/// </summary>
	public const int ElementIndex84 = 84;
	public const int ElementIndex85 = 85;
	public const int ElementIndex86 = 86;
	public const int ElementIndex87 = 87;
	public const int ElementIndex88 = 88;
	public const int ElementIndex89 = 89;
	public const int ElementIndex90 = 90;
	public const int ElementIndex91 = 91;
	public const int ElementIndex92 = 92;
	public const int ElementIndex93 = 93;
	public const int ElementIndex94 = 94;
	public const int ElementIndex95 = 95;
	public const int ElementIndex96 = 96;
	public const int ElementIndex97 = 97;
	public const int ElementIndex98 = 98;
	public const int ElementIndex99 = 99;
	public const int ElementIndex44 = 44;
	public const int ElementIndex45 = 45;
	public const int ElementIndex46 = 46;
	public const int ElementIndex49 = 49;
	public const int ElementIndex155 = 155;
	public const int ElementIndex166 = 166;
	public const int ElementIndex167 = 167;
	public const int ElementIndex50 = 50;
	public const int ElementIndex51 = 51;
	public const int ElementIndex52 = 52;
	public const int ElementIndex53 = 53;
	public const int ElementIndex54 = 54;
	public const int ElementIndex55 = 55;
	public const int ElementIndex56 = 56;
	public const int ElementIndex57 = 57;
	public const int ElementIndex58 = 58;
	public const int ElementIndex59 = 59;
	public const int ElementIndex60 = 60;
	public const int ElementIndex61 = 61;
	public const int ElementIndex62 = 62;
	public const int ElementIndex63 = 63;
	public const int ElementIndex64 = 64;
	public const int ElementIndex65 = 65;
	public const int ElementIndex66 = 66;
	public const int ElementIndex67 = 67;
	public const int ElementIndex68 = 68;
	public const int ElementIndex69 = 69;
	/// <summary>
	/// 132 to 136 back the Button132 to Button136 properties, which follow Button69 in the accessor
	/// section.
	/// </summary>
	public const int ElementIndex132 = 132;
	public const int ElementIndex133 = 133;
	public const int ElementIndex134 = 134;
	public const int ElementIndex135 = 135;
	public const int ElementIndex136 = 136;
	public const int ElementIndex70 = 70;
	public const int ElementIndex71 = 71;
	public const int ElementIndex72 = 72;
	public const int ElementIndex73 = 73;
	public const int ElementIndex74 = 74;
	/// <summary>
	/// 142 to 144 back axis properties, not buttons. The element kind is decided by the type
	/// argument each accessor passes, not by the constant itself.
	/// </summary>
	public const int ElementIndex142 = 142;
	public const int ElementIndex143 = 143;
	public const int ElementIndex144 = 144;
	public const int ElementIndex75 = 75;
	public const int ElementIndex76 = 76;
	public const int ElementIndex77 = 77;
	public const int ElementIndex145 = 145;
	public const int ElementIndex146 = 146;
	public const int ElementIndex147 = 147;
	public const int ElementIndex148 = 148;
	public const int ElementIndex149 = 149;
	public const int ElementIndex150 = 150;
	public const int ElementIndex151 = 151;
	public const int ElementIndex152 = 152;
	public const int ElementIndex153 = 153;
	public const int ElementIndex100 = 100;
	public const int ElementIndex101 = 101;
	public const int ElementIndex102 = 102;
	public const int ElementIndex103 = 103;
	public const int ElementIndex104 = 104;
	public const int ElementIndex105 = 105;
	public const int ElementIndex106 = 106;
	public const int ElementIndex107 = 107;
	public const int ElementIndex108 = 108;
	public const int ElementIndex109 = 109;
	public const int ElementIndex110 = 110;
	public const int ElementIndex111 = 111;
	public const int ElementIndex112 = 112;
	public const int ElementIndex113 = 113;
	public const int ElementIndex114 = 114;
	public const int ElementIndex115 = 115;
	public const int ElementIndex116 = 116;
	public const int ElementIndex117 = 117;
	public const int ElementIndex118 = 118;
	public const int ElementIndex119 = 119;
	public const int ElementIndex120 = 120;
	public const int ElementIndex121 = 121;
	public const int ElementIndex122 = 122;
	public const int ElementIndex123 = 123;
	public const int ElementIndex124 = 124;
	public const int ElementIndex125 = 125;
	public const int ElementIndex126 = 126;
	public const int ElementIndex127 = 127;
	public const int ElementIndex128 = 128;
	public const int ElementIndex129 = 129;
	public const int ElementIndex130 = 130;
	public const int ElementIndex131 = 131;
	/// <summary>
	/// 168 to 184 back the last accessors: three axes, a stick, thumb sticks, hats and throttles,
	/// in the mixed order they appear below.
	/// </summary>
	public const int ElementIndex168 = 168;
	public const int ElementIndex169 = 169;
	public const int ElementIndex170 = 170;
	public const int ElementIndex171 = 171;
	public const int ElementIndex172 = 172;
	public const int ElementIndex173 = 173;
	public const int ElementIndex174 = 174;
	public const int ElementIndex175 = 175;
	public const int ElementIndex176 = 176;
	public const int ElementIndex177 = 177;
	public const int ElementIndex178 = 178;
	public const int ElementIndex179 = 179;
	public const int ElementIndex180 = 180;
	public const int ElementIndex181 = 181;
	public const int ElementIndex182 = 182;
	public const int ElementIndex183 = 183;
	public const int ElementIndex184 = 184;

	// Element accessors.

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button3
	{
		// Explicit interface implementation: Button3 is not visible on a GamepadTemplate variable,
		// only after casting to IGamepadTemplate2. The getter keeps nothing between calls, so
		// every read repeats the base lookup.
		get
		{
			// GetElement receives the id 3 and, as its type argument, the element interface being
			// requested. The value returned is whatever the base class yields for that pair,
			// passed on unchanged.
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex3);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button4
	{
		get
		{
			// As in every accessor here, the constant passed carries the same number as the
			// property suffix, so Button4 passes 4.
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex4);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button5
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex5);
		}
	}

	/// <summary>
	/// Button154 is declared among the low-numbered buttons yet requests id 154. The property name,
	/// not its position, tells which id it reads.
	/// </summary>
	Rewired.IControllerTemplateButton IGamepadTemplate2.Button154
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex154);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button6
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex6);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button7
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex7);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button8
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex8);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button9
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex9);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button10
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex10);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button11
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex11);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button12
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex12);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button13
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex13);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button14
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex14);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button15
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex15);
		}
	}

	/// <summary>
	/// Button18 follows Button15 directly, mirroring the gap at 16 and 17 in the constants.
	/// </summary>
	Rewired.IControllerTemplateButton IGamepadTemplate2.Button18
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex18);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button19
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex19);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button20
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex20);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button21
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex21);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button22
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex22);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button23
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex23);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button24
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex24);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button25
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex25);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button26
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex26);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button27
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex27);
		}
	}

	/// <summary>
	/// Button161 and Button162 come between Button27 and Button44, matching their place in the
	/// constant list.
	/// </summary>
	Rewired.IControllerTemplateButton IGamepadTemplate2.Button161
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex161);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button162
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex162);
		}
	}

	/// <summary>
	/// Button44 opens a run of three consecutive ids, 44 to 46.
	/// </summary>
	Rewired.IControllerTemplateButton IGamepadTemplate2.Button44
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex44);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button45
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex45);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button46
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex46);
		}
	}

	/// <summary>
	/// Button50 starts the longest unbroken run of button ids, 50 through 69. Each getter differs
	/// from its neighbours only in the constant passed.
	/// </summary>
	Rewired.IControllerTemplateButton IGamepadTemplate2.Button50
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex50);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button51
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex51);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button52
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex52);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button53
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex53);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button54
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex54);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button55
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex55);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button56
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex56);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button57
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex57);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button58
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex58);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button59
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex59);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button60
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex60);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button61
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex61);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button62
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex62);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button63
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex63);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button64
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex64);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button65
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex65);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button66
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex66);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button67
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex67);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button68
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex68);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button69
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex69);
		}
	}

	/// <summary>
	/// Button132 to Button136 form the last run of buttons before the first axis accessors.
	/// </summary>
	Rewired.IControllerTemplateButton IGamepadTemplate2.Button132
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex132);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button133
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex133);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button134
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex134);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button135
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex135);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button136
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex136);
		}
	}

	/// <summary>
	/// Axis70 uses the same GetElement call with IControllerTemplateAxis as the type argument, so
	/// the element for id 70 is requested as an axis rather than a button.
	/// </summary>
	Rewired.IControllerTemplateAxis IGamepadTemplate2.Axis70
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateAxis>(ElementIndex70);
		}
	}

	Rewired.IControllerTemplateAxis IGamepadTemplate2.Axis71
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateAxis>(ElementIndex71);
		}
	}

	Rewired.IControllerTemplateAxis IGamepadTemplate2.Axis72
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateAxis>(ElementIndex72);
		}
	}

	Rewired.IControllerTemplateAxis IGamepadTemplate2.Axis73
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateAxis>(ElementIndex73);
		}
	}

	Rewired.IControllerTemplateAxis IGamepadTemplate2.Axis74
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateAxis>(ElementIndex74);
		}
	}

	/// <summary>
	/// Axis142 follows Axis74: the axis ids run 70 to 74 and then 142 to 144.
	/// </summary>
	Rewired.IControllerTemplateAxis IGamepadTemplate2.Axis142
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateAxis>(ElementIndex142);
		}
	}

	Rewired.IControllerTemplateAxis IGamepadTemplate2.Axis143
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateAxis>(ElementIndex143);
		}
	}

	Rewired.IControllerTemplateAxis IGamepadTemplate2.Axis144
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateAxis>(ElementIndex144);
		}
	}

	/// <summary>
	/// After the axes, the accessor list returns to buttons with ids 145 to 153, each again passing
	/// IControllerTemplateButton.
	/// </summary>
	Rewired.IControllerTemplateButton IGamepadTemplate2.Button145
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex145);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button146
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex146);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button147
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex147);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button148
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex148);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button149
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex149);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button150
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex150);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button151
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex151);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button152
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex152);
		}
	}

	Rewired.IControllerTemplateButton IGamepadTemplate2.Button153
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateButton>(ElementIndex153);
		}
	}

	/// <summary>
	/// Axis168 to Axis170 request axes. From this point on, each group of accessors asks for a
	/// different element interface.
	/// </summary>
	Rewired.IControllerTemplateAxis IGamepadTemplate2.Axis168
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateAxis>(ElementIndex168);
		}
	}

	Rewired.IControllerTemplateAxis IGamepadTemplate2.Axis169
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateAxis>(ElementIndex169);
		}
	}

	Rewired.IControllerTemplateAxis IGamepadTemplate2.Axis170
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateAxis>(ElementIndex170);
		}
	}

	/// <summary>
	/// Stick171 requests id 171 as an IControllerTemplateStick, the only request for that interface
	/// in this class.
	/// </summary>
	Rewired.IControllerTemplateStick IGamepadTemplate2.Stick171
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateStick>(ElementIndex171);
		}
	}

	/// <summary>
	/// ThumbStick172 and ThumbStick173 request IControllerTemplateThumbStick, and ThumbStick180
	/// further down asks for the same interface.
	/// </summary>
	Rewired.IControllerTemplateThumbStick IGamepadTemplate2.ThumbStick172
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateThumbStick>(ElementIndex172);
		}
	}

	Rewired.IControllerTemplateThumbStick IGamepadTemplate2.ThumbStick173
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateThumbStick>(ElementIndex173);
		}
	}

	/// <summary>
	/// Hat174 to Hat177 request IControllerTemplateHat for four consecutive ids.
	/// </summary>
	Rewired.IControllerTemplateHat IGamepadTemplate2.Hat174
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateHat>(ElementIndex174);
		}
	}

	Rewired.IControllerTemplateHat IGamepadTemplate2.Hat175
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateHat>(ElementIndex175);
		}
	}

	Rewired.IControllerTemplateHat IGamepadTemplate2.Hat176
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateHat>(ElementIndex176);
		}
	}

	Rewired.IControllerTemplateHat IGamepadTemplate2.Hat177
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateHat>(ElementIndex177);
		}
	}

	/// <summary>
	/// Throttle178 and Throttle179 are the two IControllerTemplateThrottle requests in this class.
	/// </summary>
	Rewired.IControllerTemplateThrottle IGamepadTemplate2.Throttle178
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateThrottle>(ElementIndex178);
		}
	}

	Rewired.IControllerTemplateThrottle IGamepadTemplate2.Throttle179
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateThrottle>(ElementIndex179);
		}
	}

	/// <summary>
	/// ThumbStick180 comes after the throttles, so accessors of one kind are not grouped together;
	/// callers select them by property name.
	/// </summary>
	Rewired.IControllerTemplateThumbStick IGamepadTemplate2.ThumbStick180
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateThumbStick>(ElementIndex180);
		}
	}

	/// <summary>
	/// Hat181 to Hat184 add a second run of hat requests after id 180.
	/// </summary>
	Rewired.IControllerTemplateHat IGamepadTemplate2.Hat181
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateHat>(ElementIndex181);
		}
	}

	Rewired.IControllerTemplateHat IGamepadTemplate2.Hat182
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateHat>(ElementIndex182);
		}
	}

	Rewired.IControllerTemplateHat IGamepadTemplate2.Hat183
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateHat>(ElementIndex183);
		}
	}

	/// <summary>
	/// Hat184 requests the highest id declared in this class, 184.
	/// </summary>
	Rewired.IControllerTemplateHat IGamepadTemplate2.Hat184
	{
		get
		{
			return base.GetElement<Rewired.IControllerTemplateHat>(ElementIndex184);
		}
	}

    /// <summary>
    /// The payload is passed unchanged to the ControllerTemplate constructor. This class stores
    /// nothing of its own, so every accessor depends on what the base class builds from that
    /// payload.
    /// </summary>
    public GamepadTemplate(object payload) : base(payload)
    {
    }
}
