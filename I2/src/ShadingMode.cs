/// <summary>
/// Shading granularity of PerVertex (0, the default) or PerPixel (1).
/// </summary>
public enum ShadingMode
{
	PerVertex,
	PerPixel
}
