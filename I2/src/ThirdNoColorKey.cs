/// <summary>
/// No entry has an identifier yet (see ThirdNoColorIdExtensions).
/// </summary>
public enum ThirdNoColorKey
{
}
