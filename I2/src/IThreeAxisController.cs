/*
 * A Rewired controller template that exposes exactly three axes, Axis01 to Axis03.
 */
using Rewired;

public interface IThreeAxisController : IControllerTemplate
{
	IControllerTemplateAxis Axis01 { get; }

	IControllerTemplateAxis Axis02 { get; }

	IControllerTemplateAxis Axis03 { get; }
}
