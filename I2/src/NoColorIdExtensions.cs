public static class NoColorIdExtensions
{
    /// <summary>
    /// The switch has no cases, so every value, defined or not, throws.
    /// </summary>
    public static string GetGuid(this NoColorKey entry)
    {
        switch (entry)
        {
            default: throw new System.ArgumentOutOfRangeException("entry", entry, null);
        }
    }
}
