// Stand-in for Rewired's controller templates (Rewired.IControllerTemplate, ControllerTemplate and
// the template element interfaces). No joystick is attached, so a template has no elements behind
// it: GetElement answers null.
namespace Rewired
{
    public interface IControllerTemplate
    {
    }

    public interface IControllerTemplateElement
    {
    }

    public interface IControllerTemplateButton : IControllerTemplateElement { }
    public interface IControllerTemplateAxis : IControllerTemplateElement { }
    public interface IControllerTemplateDPad : IControllerTemplateElement { }
    public interface IControllerTemplateHat : IControllerTemplateElement { }
    public interface IControllerTemplateStick : IControllerTemplateElement { }
    public interface IControllerTemplateThumbStick : IControllerTemplateElement { }
    public interface IControllerTemplateStick6D : IControllerTemplateElement { }
    public interface IControllerTemplateThrottle : IControllerTemplateElement { }
    public interface IControllerTemplateYoke : IControllerTemplateElement { }

    public abstract class ControllerTemplate : IControllerTemplate
    {
        protected ControllerTemplate(object payload)
        {
        }

        // The element with that identifier id on the controller behind the template, or null.
        public T GetElement<T>(int elementIdentifierId) where T : IControllerTemplateElement
        {
            return default(T);
        }
    }
}
