/// <summary>
/// Sky colour source; ColorField is 0, followed by three gradient modes.
/// </summary>
public enum SkyMode
{
	ColorField,
	TimelineBasedGradient,
	SunElevationBasedGradient,
	MoonElevationBasedGradient
}
