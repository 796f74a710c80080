/// <summary>
/// The one theme that has an identifier here (see ThirdThemeIdExtensions).
/// </summary>
public enum DisplayMode
{
	Default
}
