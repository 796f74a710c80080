/// <summary>
/// No entry has an identifier yet (see NoColorIdExtensions).
/// </summary>
public enum NoColorKey
{
}
