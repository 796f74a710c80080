/// <summary>
/// Static front for one shared PreferenceBackend. Each public method first creates the backend if
/// it is absent, then forwards its arguments unchanged and returns the backend's result. Key-based
/// calls (SetString, GetString, DeleteKey, HasKey, DeleteAll, Save) and mode-plus-path calls
/// (SetValue, GetValue, DeleteValue, HasValue) all go to the same instance, so whatever state it
/// holds is shared across both groups.
/// </summary>
public static class PreferenceStore
{
    /// <summary>
    /// Null until the first call of any public method. After that, the same instance serves every
    /// later call, since nothing here resets it.
    /// </summary>
    private static PreferenceBackend backend;

    public static void SetString(string key, string value)
    {
        if(backend == null)
        {
            backend = new PreferenceBackend();
        }
        backend.SetString(key, value);
    }

    public static string GetString(string key, string defaultValue)
    {
        if(backend == null)
        {
            backend = new PreferenceBackend();
        }
        return backend.GetString(key, defaultValue);
    }

    public static void DeleteKey(string key)
    {
        if(backend == null)
        {
            backend = new PreferenceBackend();
        }
        backend.DeleteKey(key);
    }

    public static bool HasKey(string key)
    {
        if(backend == null)
        {
            backend = new PreferenceBackend();
        }
        return backend.HasKey(key);
    }

    public static void DeleteAll()
    {
        if(backend == null)
        {
            backend = new PreferenceBackend();
        }
        backend.DeleteAll();
    }

    public static bool Save()
    {
        if(backend == null)
        {
            backend = new PreferenceBackend();
        }
        return backend.Save();
    }

    /// <summary>
    /// These values are only passed through to the backend by the four value methods; this class
    /// attaches no behaviour to the members itself.
    /// </summary>
    public enum StorageMode
    {
        Raw,
        Persistent,
        Temporal,
        Streaming,
    }

    /// <summary>
    /// encrypted defaults to true here and in the other three value methods, so omitting it always
    /// passes true to the backend.
    /// </summary>
    public static bool SetValue(PreferenceStore.StorageMode mode, string path, string content, bool encrypted = true)
    {
        if(backend == null)
        {
            backend = new PreferenceBackend();
        }
        return backend.SetValue(mode, path, content, encrypted);
    }

    public static string GetValue(PreferenceStore.StorageMode mode, string path, bool encrypted = true)
    {
        if(backend == null)
        {
            backend = new PreferenceBackend();
        }
        return backend.GetValue(mode, path, encrypted);
    }

    public static bool DeleteValue(PreferenceStore.StorageMode mode, string path, bool encrypted = true)
    {
        if(backend == null)
        {
            backend = new PreferenceBackend();
        }
        return backend.DeleteValue(mode, path, encrypted);
    }

    public static bool HasValue(PreferenceStore.StorageMode mode, string path, bool encrypted = true)
    {
        if(backend == null)
        {
            backend = new PreferenceBackend();
        }
        return backend.HasValue(mode, path, encrypted);
    }
}
