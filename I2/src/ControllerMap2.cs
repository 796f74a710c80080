/*
 * Presents a Rewired controller template as a gamepad with four stick axes, thirty-seven buttons
 * and a directional pad, each reached through a fixed element index. The constants name those
 * indices. Each interface property passes its index to the inherited GetElement along with the
 * element interface it expects, so these numbers must match the element layout the base class
 * holds. The properties are explicit interface implementations, so callers reach them only through
 * an IGamepadTemplate3 reference, not through a ControllerMap2 variable. The class holds no
 * instance state of its own; construction just forwards an untyped payload to the base class.
 */
using UnityEngine;
using Rewired;
using Rewired.Data.Mapping;

/// <summary>
/// Sealed, so no subclass can override the mapping. Everything it reads at run time comes from the
/// inherited ControllerTemplate.
/// </summary>
public sealed class ControllerMap2 : ControllerTemplate, IGamepadTemplate3 {

    /// <summary>
    /// Indices 0 to 3 are the axis elements, read as left stick X, left stick Y, right stick X and
    /// right stick Y, in that order.
    /// </summary>
    public const int AxisIndex0 = 0;
    public const int AxisIndex1 = 1;
    public const int AxisIndex2 = 2;
    public const int AxisIndex3 = 3;
    /// <summary>
    /// Button elements start right after the axes. Up to GamepadButton32, a button's element index
    /// is its number plus three: GamepadButton01 reads element 4 and GamepadButton32 reads element
    /// 35.
    /// </summary>
    public const int ButtonIndex4 = 4;
    public const int ButtonIndex5 = 5;
    public const int ButtonIndex6 = 6;
    public const int ButtonIndex7 = 7;
    public const int ButtonIndex8 = 8;
    public const int ButtonIndex9 = 9;
    public const int ButtonIndex10 = 10;
    public const int ButtonIndex11 = 11;
    public const int ButtonIndex12 = 12;
    public const int ButtonIndex13 = 13;
    public const int ButtonIndex14 = 14;
    public const int ButtonIndex15 = 15;
    public const int ButtonIndex16 = 16;
    public const int ButtonIndex17 = 17;
    public const int ButtonIndex18 = 18;
    public const int ButtonIndex19 = 19;
    public const int ButtonIndex20 = 20;
    public const int ButtonIndex21 = 21;
    public const int ButtonIndex22 = 22;
    public const int ButtonIndex23 = 23;
    public const int ButtonIndex24 = 24;
    public const int ButtonIndex25 = 25;
    public const int ButtonIndex26 = 26;
    public const int ButtonIndex27 = 27;
    public const int ButtonIndex28 = 28;
    public const int ButtonIndex29 = 29;
    public const int ButtonIndex30 = 30;
    public const int ButtonIndex31 = 31;
    public const int ButtonIndex32 = 32;
    public const int ButtonIndex33 = 33;
    public const int ButtonIndex34 = 34;
    public const int ButtonIndex35 = 35;
    /// <summary>
    /// Sits out of numeric order beside ButtonIndex35. GamepadButton33 reads this element 44, not
    /// element 36, so the plus-three rule stops at this button.
    /// </summary>
    public const int ButtonIndex44 = 44;
    /// <summary>
    /// GamepadButton34 to GamepadButton36 read elements 36 to 38, so for them the index is the
    /// button number plus two.
    /// </summary>
    public const int ButtonIndex36 = 36;
    public const int ButtonIndex37 = 37;
    public const int ButtonIndex38 = 38;
    /// <summary>
    /// GamepadButton37 reads element 43, not the 39 that the plus-two pattern above would give.
    /// </summary>
    public const int ButtonIndex43 = 43;
    public const int ButtonIndex39 = 39;
    public const int ButtonIndex40 = 40;
    public const int ButtonIndex41 = 41;
    public const int ButtonIndex42 = 42;
    /// <summary>
    /// The directional pad is one element at 45, one above the highest button index, and is read as
    /// a whole rather than as separate buttons.
    /// </summary>
    public const int DPadIndex = 45;

    /// <summary>
    /// Static readonly, so every instance and caller sees the same Guid, created once when the
    /// class is first used. Changing the literal gives the template a different identifier.
    /// </summary>
    public static readonly System.Guid TemplateId = new System.Guid("104e31d8-9115-4dd5-a398-2e54d35e6c83");

    // interface properties

    IControllerTemplateAxis IGamepadTemplate3.LeftStickX {
        // The axis properties pass the literals 0 to 3, which equal AxisIndex0 to AxisIndex3.
        // Editing one of those constants would not move these lookups.
        get { return GetElement<IControllerTemplateAxis>(0); }
    }

    IControllerTemplateAxis IGamepadTemplate3.LeftStickY {
        get { return GetElement<IControllerTemplateAxis>(1); }
    }

    IControllerTemplateAxis IGamepadTemplate3.RightStickX {
        get { return GetElement<IControllerTemplateAxis>(2); }
    }

    IControllerTemplateAxis IGamepadTemplate3.RightStickY {
        get { return GetElement<IControllerTemplateAxis>(3); }
    }

    IControllerTemplateButton IGamepadTemplate3.GamepadButton01 {
        // GamepadButton01 to GamepadButton06 likewise use the literals 4 to 9 instead of
        // ButtonIndex4 to ButtonIndex9. Any change to this part of the layout must be made in both
        // places.
        get { return GetElement<IControllerTemplateButton>(4); }
    }

    IControllerTemplateButton IGamepadTemplate3.GamepadButton02 {
        get { return GetElement<IControllerTemplateButton>(5); }
    }

    IControllerTemplateButton IGamepadTemplate3.GamepadButton03 {
        get { return GetElement<IControllerTemplateButton>(6); }
    }

    IControllerTemplateButton IGamepadTemplate3.GamepadButton04 {
        get { return GetElement<IControllerTemplateButton>(7); }
    }

    IControllerTemplateButton IGamepadTemplate3.GamepadButton05 {
        get { return GetElement<IControllerTemplateButton>(8); }
    }

    IControllerTemplateButton IGamepadTemplate3.GamepadButton06 {
        get { return GetElement<IControllerTemplateButton>(9); }
    }

    IControllerTemplateButton IGamepadTemplate3.GamepadButton07 {
        // From here on the lookups go through the named constants, so they follow any edit to the
        // constant values.
        get { return GetElement<IControllerTemplateButton>(ButtonIndex10); }
    }

    IControllerTemplateButton IGamepadTemplate3.GamepadButton08 {
        get { return GetElement<IControllerTemplateButton>(ButtonIndex11); }
    }

    IControllerTemplateButton IGamepadTemplate3.GamepadButton09 {
        get { return GetElement<IControllerTemplateButton>(ButtonIndex12); }
    }

    IControllerTemplateButton IGamepadTemplate3.GamepadButton10 {
        get { return GetElement<IControllerTemplateButton>(ButtonIndex13); }
    }

    IControllerTemplateButton IGamepadTemplate3.GamepadButton11 {
        get { return GetElement<IControllerTemplateButton>(ButtonIndex14); }
    }

    IControllerTemplateButton IGamepadTemplate3.GamepadButton12 {
        get { return GetElement<IControllerTemplateButton>(ButtonIndex15); }
    }

    IControllerTemplateButton IGamepadTemplate3.GamepadButton13 {
        get { return GetElement<IControllerTemplateButton>(ButtonIndex16); }
    }

    IControllerTemplateButton IGamepadTemplate3.GamepadButton14 {
        get { return GetElement<IControllerTemplateButton>(ButtonIndex17); }
    }

    IControllerTemplateButton IGamepadTemplate3.GamepadButton15 {
        get { return GetElement<IControllerTemplateButton>(ButtonIndex18); }
    }

    IControllerTemplateButton IGamepadTemplate3.GamepadButton16 {
        get { return GetElement<IControllerTemplateButton>(ButtonIndex19); }
    }

    IControllerTemplateButton IGamepadTemplate3.GamepadButton17 {
        get { return GetElement<IControllerTemplateButton>(ButtonIndex20); }
    }

    IControllerTemplateButton IGamepadTemplate3.GamepadButton18 {
        get { return GetElement<IControllerTemplateButton>(ButtonIndex21); }
    }

    IControllerTemplateButton IGamepadTemplate3.GamepadButton19 {
        get { return GetElement<IControllerTemplateButton>(ButtonIndex22); }
    }

    IControllerTemplateButton IGamepadTemplate3.GamepadButton20 {
        get { return GetElement<IControllerTemplateButton>(ButtonIndex23); }
    }

    IControllerTemplateButton IGamepadTemplate3.GamepadButton21 {
        get { return GetElement<IControllerTemplateButton>(ButtonIndex24); }
    }

    IControllerTemplateButton IGamepadTemplate3.GamepadButton22 {
        get { return GetElement<IControllerTemplateButton>(ButtonIndex25); }
    }

    IControllerTemplateButton IGamepadTemplate3.GamepadButton23 {
        get { return GetElement<IControllerTemplateButton>(ButtonIndex26); }
    }

    IControllerTemplateButton IGamepadTemplate3.GamepadButton24 {
        get { return GetElement<IControllerTemplateButton>(ButtonIndex27); }
    }

    IControllerTemplateButton IGamepadTemplate3.GamepadButton25 {
        get { return GetElement<IControllerTemplateButton>(ButtonIndex28); }
    }

    IControllerTemplateButton IGamepadTemplate3.GamepadButton26 {
        get { return GetElement<IControllerTemplateButton>(ButtonIndex29); }
    }

    IControllerTemplateButton IGamepadTemplate3.GamepadButton27 {
        get { return GetElement<IControllerTemplateButton>(ButtonIndex30); }
    }

    IControllerTemplateButton IGamepadTemplate3.GamepadButton28 {
        get { return GetElement<IControllerTemplateButton>(ButtonIndex31); }
    }

    IControllerTemplateButton IGamepadTemplate3.GamepadButton29 {
        get { return GetElement<IControllerTemplateButton>(ButtonIndex32); }
    }

    IControllerTemplateButton IGamepadTemplate3.GamepadButton30 {
        get { return GetElement<IControllerTemplateButton>(ButtonIndex33); }
    }

    IControllerTemplateButton IGamepadTemplate3.GamepadButton31 {
        get { return GetElement<IControllerTemplateButton>(ButtonIndex34); }
    }

    IControllerTemplateButton IGamepadTemplate3.GamepadButton32 {
        get { return GetElement<IControllerTemplateButton>(ButtonIndex35); }
    }

    IControllerTemplateButton IGamepadTemplate3.GamepadButton33 {
        get { return GetElement<IControllerTemplateButton>(ButtonIndex44); }
    }

    IControllerTemplateButton IGamepadTemplate3.GamepadButton34 {
        get { return GetElement<IControllerTemplateButton>(ButtonIndex36); }
    }

    IControllerTemplateButton IGamepadTemplate3.GamepadButton35 {
        get { return GetElement<IControllerTemplateButton>(ButtonIndex37); }
    }

    IControllerTemplateButton IGamepadTemplate3.GamepadButton36 {
        get { return GetElement<IControllerTemplateButton>(ButtonIndex38); }
    }

    IControllerTemplateButton IGamepadTemplate3.GamepadButton37 {
        get { return GetElement<IControllerTemplateButton>(ButtonIndex43); }
    }

    IControllerTemplateDPad IGamepadTemplate3.DPad {
        // The generic argument tells GetElement which element interface to return. The axis,
        // button and pad properties differ only in that type and in the index.
        get { return GetElement<IControllerTemplateDPad>(DPadIndex); }
    }

    /// <summary>
    /// The payload is handed to the base constructor exactly as received; this class does no
    /// checking or parsing of it.
    /// </summary>
    public ControllerMap2(object payload) : base(payload) {}
}
