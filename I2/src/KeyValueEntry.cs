/// <summary>
/// Stores four strings, Key, Value, Kind and Group, each behind a pass-through property with no
/// validation or change notification.
/// </summary>
public class KeyValueEntry
{
    private string key;

    private string value;

    private string kind;

    private string group;

    public string Key
    {
        get
        {
            return key;
        }
        set
        {
            key = value;
        }
    }

    public string Value
    {
        get
        {
            return this.value;
        }
        set
        {
            // The this. prefix selects the field, because a plain value here would mean the
            // setter's implicit parameter.
            this.value = value;
        }
    }

    public string Kind
    {
        get
        {
            return kind;
        }
        set
        {
            kind = value;
        }
    }

    public string Group
    {
        get
        {
            return group;
        }
        set
        {
            group = value;
        }
    }

    public KeyValueEntry(string key, string value, string kind, string group)
    {
        Key = key;
        Value = value;
        Kind = kind;
        Group = group;
    }

    /// <summary>
    /// Leaves all four strings null until the properties are set.
    /// </summary>
    public KeyValueEntry()
    {
    }
}
