/// <summary>
/// The one theme that has an identifier here (see SingleThemeIdExtensions).
/// </summary>
public enum ViewMode
{
	Default
}
