/// <summary>
/// Theme choices; Original is 0 and therefore the default value.
/// </summary>
public enum ThemeMode
{
	Original,
	Dark,
	Light
}
