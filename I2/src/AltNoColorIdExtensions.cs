/// <summary>
/// Extension mapping an AltNoColorKey to a GUID string; every value throws
/// ArgumentOutOfRangeException.
/// </summary>
public static class AltNoColorIdExtensions
{
    public static string GetGuid(this AltNoColorKey entry)
    {
        switch (entry)
        {
            default: throw new System.ArgumentOutOfRangeException("entry", entry, null);
        }
    }
}
