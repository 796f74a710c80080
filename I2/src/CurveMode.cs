/// <summary>
/// Curve sources are Slider (0, the default), timeline, sun elevation or moon elevation.
/// </summary>
public enum CurveMode
{
	Slider,
	TimelineBasedCurve,
	SunElevationBasedCurve,
	MoonElevationBasedCurve
}
