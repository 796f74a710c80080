/// <summary>
/// Holds one binding record: an ItemSource, an IntRecord target, an index, twelve boolean flags,
/// five strings and a Scope. Each value sits in a private field behind a property that stores and
/// returns it with no checks, conversion or change notification. One constructor sets every value
/// at once. The other leaves all of them at their defaults, to be filled in later through the
/// properties.
/// </summary>
public class ItemBinding
{
    /// <summary>
    /// Both references keep whatever the caller passed, and nothing here checks them for null.
    /// </summary>
    private ItemSource source;
    private IntRecord target;

    /// <summary>
    /// The index has no range check, so negative or large values are stored exactly as given.
    /// </summary>
    private int index;

    /// <summary>
    /// The twelve flags are independent of one another, and no code here keeps pairs such as
    /// IsVisible and IsHidden consistent.
    /// </summary>
    private bool isEnabled;

    private bool isVisible;

    private bool isInteractable;

    private bool isLooping;

    private bool isMuted;

    private bool isLocked;

    private bool isHidden;

    private bool isSelectable;

    private bool isDirty;

    private bool isReady;

    private bool isReversed;

    private bool isPending;

    /// <summary>
    /// The five strings accept null or empty values, and Path and Url are neither parsed nor
    /// validated.
    /// </summary>
    private string name;

    private string description;

    private string path;

    private string url;

    private string tag;

    private Scope options;

    /// <summary>
    /// Every property below only passes its field through, so setting one does not change IsDirty
    /// or any other flag.
    /// </summary>
    public ItemSource Source
    {
        get
        {
            return source;
        }
        set
        {
            source = value;
        }
    }

    public IntRecord Target
    {
        get
        {
            return target;
        }
        set
        {
            target = value;
        }
    }

    public int Index
    {
        get
        {
            return index;
        }
        set
        {
            index = value;
        }
    }

    public bool IsEnabled
    {
        get
        {
            return isEnabled;
        }
        set
        {
            isEnabled = value;
        }
    }

    public bool IsVisible
    {
        get
        {
            return isVisible;
        }
        set
        {
            isVisible = value;
        }
    }

    public bool IsInteractable
    {
        get
        {
            return isInteractable;
        }
        set
        {
            isInteractable = value;
        }
    }

    public bool IsLooping
    {
        get
        {
            return isLooping;
        }
        set
        {
            isLooping = value;
        }
    }

    public bool IsMuted
    {
        get
        {
            return isMuted;
        }
        set
        {
            isMuted = value;
        }
    }

    public bool IsLocked
    {
        get
        {
            return isLocked;
        }
        set
        {
            isLocked = value;
        }
    }

    public bool IsHidden
    {
        get
        {
            return isHidden;
        }
        set
        {
            isHidden = value;
        }
    }

    public bool IsSelectable
    {
        get
        {
            return isSelectable;
        }
        set
        {
            isSelectable = value;
        }
    }

    public bool IsDirty
    {
        get
        {
            return isDirty;
        }
        set
        {
            isDirty = value;
        }
    }

    public bool IsReady
    {
        get
        {
            return isReady;
        }
        set
        {
            isReady = value;
        }
    }

    public bool IsReversed
    {
        get
        {
            return isReversed;
        }
        set
        {
            isReversed = value;
        }
    }

    public bool IsPending
    {
        get
        {
            return isPending;
        }
        set
        {
            isPending = value;
        }
    }

    public string Name
    {
        get
        {
            return name;
        }
        set
        {
            name = value;
        }
    }

    public string Description
    {
        get
        {
            return description;
        }
        set
        {
            description = value;
        }
    }

    public string Path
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

    public string Url
    {
        get
        {
            return url;
        }
        set
        {
            url = value;
        }
    }

    public string Tag
    {
        get
        {
            return tag;
        }
        set
        {
            tag = value;
        }
    }

    public Scope Options
    {
        get
        {
            return options;
        }
        set
        {
            options = value;
        }
    }

    /// <summary>
    /// The parameters follow the field order and include twelve bools in a row, so a positional
    /// call can silently swap two flags. Named arguments make the mapping visible. Values are
    /// assigned through the property setters, so the setters run during construction as well as for
    /// later changes.
    /// </summary>
    public ItemBinding(ItemSource source, IntRecord target, int index, bool isEnabled, bool isVisible, bool isInteractable, bool isLooping, bool isMuted, bool isLocked, bool isHidden, bool isSelectable, bool isDirty, bool isReady, bool isReversed, bool isPending, string name, string description, string path, string url, string tag, Scope options)
    {
        Source = source;
        Target = target;
        Index = index;
        IsEnabled = isEnabled;
        IsVisible = isVisible;
        IsInteractable = isInteractable;
        IsLooping = isLooping;
        IsMuted = isMuted;
        IsLocked = isLocked;
        IsHidden = isHidden;
        IsSelectable = isSelectable;
        IsDirty = isDirty;
        IsReady = isReady;
        IsReversed = isReversed;
        IsPending = isPending;
        Name = name;
        Description = description;
        Path = path;
        Url = url;
        Tag = tag;
        Options = options;
    }

    /// <summary>
    /// Leaves the references and strings null, Index at 0 and every flag false. Callers then fill
    /// in the values through the properties.
    /// </summary>
    public ItemBinding()
    {
    }
}
