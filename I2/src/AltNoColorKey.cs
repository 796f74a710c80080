/// <summary>
/// No entry has an identifier yet (see AltNoColorIdExtensions).
/// </summary>
public enum AltNoColorKey
{
}
