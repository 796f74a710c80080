/// <summary>
/// Maps DisplayMode.Default to a fixed GUID string; any other DisplayMode value throws
/// ArgumentOutOfRangeException.
/// </summary>
public static class ThirdThemeIdExtensions
{
    public static string GetGuid(this DisplayMode theme)
    {
        switch (theme)
        {
            case DisplayMode.Default: return "be6ef4e0-a399-4091-b914-6c04b56fc9d6";
            default: throw new System.ArgumentOutOfRangeException("theme", theme, null);
        }
    }
}
