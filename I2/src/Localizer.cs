/// <summary>
/// Forwards every call to one shared LocalizationEngine, which it creates on first use from
/// whichever method runs first, so callers need no setup step. Term lookup, translation, reload,
/// readiness and the storage-mode term operations all reach that same instance. This means edits
/// made through one method are seen by the others. The StorageMode value and the refresh flag are
/// passed through unchanged.
/// </summary>
public static class Localizer
{
    /// <summary>
    /// These values are only handed on to the engine; nothing in this class branches on them.
    /// </summary>
    public enum StorageMode
    {
        Raw,
        Persistent,
        Temporal,
        Streaming,
    }

    /// <summary>
    /// Stays null until the first call on any method below, then lives for the rest of the program;
    /// each method repeats the same null check before using it.
    /// </summary>
    private static LocalizationEngine engine;
    public static void SetTranslation(string term, string translation)
    {
        if (engine == null)
        {
            engine = new LocalizationEngine();
        }
        engine.SetTranslation(term, translation);
    }
    public static string GetTranslation(string term, string language)
    {
        if (engine == null)
        {
            engine = new LocalizationEngine();
        }
        return engine.GetTranslation(term, language);
    }
    public static void RemoveTerm(string term)
    {
        if (engine == null)
        {
            engine = new LocalizationEngine();
        }
        engine.RemoveTerm(term);
    }
    public static bool HasTerm(string term)
    {
        if (engine == null)
        {
            engine = new LocalizationEngine();
        }
        return engine.HasTerm(term);
    }
    public static void Reload()
    {
        if (engine == null)
        {
            engine = new LocalizationEngine();
        }
        engine.Reload();
    }
    public static bool IsReady()
    {
        if (engine == null)
        {
            engine = new LocalizationEngine();
        }
        return engine.IsReady();
    }
    public static bool AddTerm(StorageMode mode, string name, string content, bool refresh = true)
    {
        if (engine == null)
        {
            engine = new LocalizationEngine();
        }
        return engine.AddTerm(mode, name, content, refresh);
    }
    public static string GetTerm(StorageMode mode, string name, bool refresh = true)
    {
        if (engine == null)
        {
            engine = new LocalizationEngine();
        }
        return engine.GetTerm(mode, name, refresh);
    }
    public static bool LoadTerm(StorageMode mode, string name, bool refresh = true)
    {
        if (engine == null)
        {
            engine = new LocalizationEngine();
        }
        return engine.LoadTerm(mode, name, refresh);
    }
    public static bool SaveTerm(StorageMode mode, string name, bool refresh = true)
    {
        if (engine == null)
        {
            engine = new LocalizationEngine();
        }
        return engine.SaveTerm(mode, name, refresh);
    }
}

/// <summary>
/// Adds nothing to LocalizationBase except a public parameterless constructor, which is what the
/// lazy creation in Localizer needs.
/// </summary>
public class LocalizationEngine : LocalizationBase
{
    public LocalizationEngine() { }

}
