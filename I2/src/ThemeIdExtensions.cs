/// <summary>
/// Maps each of ThemeMode's Original, Dark and Light values to its own fixed GUID string; any other
/// value throws ArgumentOutOfRangeException naming parameter theme.
/// </summary>
public static class ThemeIdExtensions
{
    public static string GetGuid(this ThemeMode theme)
    {
        switch(theme)
        {
            case ThemeMode.Original: return "d6e5c3d7-d4f6-4d2b-ab02-74a48fc49b27";
            case ThemeMode.Dark: return "06f36a26-d8d6-4ed6-b4f9-5e43ae165423";
            case ThemeMode.Light: return "dc80b0fd-07dc-43d3-aa1d-7d35f601126e";
            default: throw new System.ArgumentOutOfRangeException("theme", theme, null);
        }
    }
}
