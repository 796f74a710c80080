/*
 * Lists six controller template classes and six element types, and builds a template instance from
 * a GUID. CreateController compares the GUID with each template class's TemplateGuid in the fixed
 * order shown and constructs the first match, passing the payload to its constructor.
 */
using System;
using Rewired;

public static class ControllerFactory
{
    static readonly Type[] controllerTypes = new Type[]
    {
        typeof(GamepadTemplate), typeof(KeyboardTemplate), typeof(MouseTemplate),
        typeof(TouchTemplate), typeof(GamepadTemplate2), typeof(GenericTemplate),
    };
    public static Type[] ControllerTypes { get { return controllerTypes; } }

    static readonly Type[] elementTypes = new Type[]
    {
        typeof(IGamepadTemplate), typeof(IGamepadLayout), typeof(IFlightStickTemplate),
        typeof(IJoystickLayout), typeof(GamepadElement), typeof(IFlightLayout),
    };
    public static Type[] ElementTypes { get { return elementTypes; } }

    public static IControllerTemplate CreateController(Guid templateGuid, object payload)
    {
        if(templateGuid == GamepadTemplate.TemplateGuid) { return new GamepadTemplate(payload); }
        if(templateGuid == KeyboardTemplate.TemplateGuid) { return new KeyboardTemplate(payload); }
        if(templateGuid == MouseTemplate.TemplateGuid) { return new MouseTemplate(payload); }
        if(templateGuid == TouchTemplate.TemplateGuid) { return new TouchTemplate(payload); }
        if(templateGuid == GamepadTemplate2.TemplateGuid) { return new GamepadTemplate2(payload); }
        if(templateGuid == GenericTemplate.TemplateGuid) { return new GenericTemplate(payload); }

        // A GUID that matches none of the six yields null rather than an exception, so callers
        // must check the result.
        return null;
    }
}
