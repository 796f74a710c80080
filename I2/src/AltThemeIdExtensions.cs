/// <summary>
/// Maps PresetKind.Default to a fixed GUID string; any other PresetKind value throws
/// ArgumentOutOfRangeException.
/// </summary>
public static class AltThemeIdExtensions
{
    public static string GetGuid(this PresetKind theme)
    {
        switch (theme)
        {
            case PresetKind.Default: return "b60784d2-0c8a-4cbd-9bde-8678469e106e";
            default: throw new System.ArgumentOutOfRangeException("theme", theme, null);
        }
    }
}
