/// <summary>
/// Maps ViewMode.Default to a fixed GUID string; any other ViewMode value throws
/// ArgumentOutOfRangeException.
/// </summary>
public static class SingleThemeIdExtensions
{
    public static string GetGuid(this ViewMode theme)
    {
        switch (theme)
        {
            case ViewMode.Default: return "40c1d828-64f3-44ee-b323-31efea427bf4";
            default: throw new System.ArgumentOutOfRangeException("theme", theme, null);
        }
    }
}
