/// <summary>
/// Pairs two strings, Name and Value, with no checks. The two-argument constructor sets both, and
/// the parameterless one leaves both null.
/// </summary>
public class NameValuePair
{
    private string path;

    private string core;

    public string Name
    {
        get
        {
            return path;
        }
        set
        {
            path = value;
        }
    }

    public string Value
    {
        get
        {
            return core;
        }
        set
        {
            core = value;
        }
    }

    public NameValuePair(string _path, string _core)
    {
        Name = _path;
        Value = _core;
    }

    public NameValuePair()
    {
    }
}
