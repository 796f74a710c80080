/// <summary>
/// Background styles; None is 0 and so is the default value.
/// </summary>
public enum BackgroundType
{
	None,
	Color,
	Gradient,
	Spherical
}
