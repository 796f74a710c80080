/// <summary>
/// Marks a parameter as holding a float or a color.
/// </summary>
public enum ParameterKind
{
	Float,
	Color
}
