/// <summary>
/// Names four ambient sources. None is value 0, so it is the default.
/// </summary>
public enum AmbientSource
{
	None,
	Atmosphere,
	Directional,
	Gradient
}
