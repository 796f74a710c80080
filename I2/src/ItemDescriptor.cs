/*
 * Describes one item with a title, a tag list, a list of NamedEntry records, notes, a path, a
 * status and a selection flag. The Path, Status and IsSelected setters call their handler with the
 * new value, but only when the value really changes and a handler is attached. The other
 * properties simply store what they are given. Clone builds a copy with new lists that hold the
 * same NamedEntry objects, and the copy starts unselected.
 */
using System.Collections.Generic;

public class ItemDescriptor
{
    private string m3u;

    private List<string> paths;

    private List<NamedEntry> pathDetail;

    private string retroarchCore;

    /// <summary>
    /// Public delegate fields called by the Path, Status and IsSelected setters. Assigning one with
    /// = replaces any handler already there.
    /// </summary>
    public TextHandler2 pathChanged;

    public LabelHandler statusChanged;

    public BoolHandler selectedChanged;

    private string m3uIcon;

    private string overrideSettingsFile;

    private bool m3uOpen;

    public string Title
    {
        get
        {
            return m3u;
        }
        set
        {
            m3u = value;
        }
    }

    public List<string> Tags
    {
        get
        {
            return paths;
        }
        set
        {
            paths = value;
        }
    }

    public List<NamedEntry> Entries
    {
        get
        {
            return pathDetail;
        }
        set
        {
            pathDetail = value;
        }
    }

    public string Notes
    {
        get
        {
            return retroarchCore;
        }
        set
        {
            retroarchCore = value;
        }
    }

    public string Path
    {
        get
        {
            return m3uIcon;
        }
        set
        {
            // Nothing happens when the value is equal to the old one. String != compares content,
            // so a different string instance with the same text fires no handler either.
            if (m3uIcon != value)
            {
                m3uIcon = value;
                if (pathChanged != null)
                {
                    pathChanged(m3uIcon);
                }
            }
        }
    }

    public string Status
    {
        get
        {
            return overrideSettingsFile;
        }
        set
        {
            if (overrideSettingsFile != value)
            {
                overrideSettingsFile = value;
                if (statusChanged != null)
                {
                    statusChanged(overrideSettingsFile);
                }
            }
        }
    }

    public bool IsSelected
    {
        get
        {
            return m3uOpen;
        }
        set
        {
            if (m3uOpen != value)
            {
                m3uOpen = value;
                if (selectedChanged != null)
                {
                    selectedChanged.Invoke(m3uOpen);
                }
            }
        }
    }

    public ItemDescriptor()
    {
    }

    /// <summary>
    /// The second argument goes to Path, the fifth to Status and the sixth to Notes, which is not
    /// the order the properties are declared in. No handler can be attached yet while the
    /// constructor runs, so nothing fires here.
    /// </summary>
    public ItemDescriptor(string _m3u, string _m3uIcon, List<string> _paths, List<NamedEntry> _pathDetail, string _overrideSettingsFile, string _retroarchCore)
    {
        Title = _m3u;
        Path = _m3uIcon;
        Tags = _paths;
        Entries = _pathDetail;
        Status = _overrideSettingsFile;
        Notes = _retroarchCore;
    }

    public ItemDescriptor Clone()
    {
        // Tags and Entries must not be null, because the List copy constructor throws on a null
        // source. The copy gets none of the handlers, so the setters in this initializer fire
        // nothing, and setting IsSelected to its default false is no change.
        return new ItemDescriptor
        {
            Title = Title,
            Path = Path,
            Tags = new List<string>(Tags),
            Entries = new List<NamedEntry>(Entries),
            Status = Status,
            Notes = Notes,
            IsSelected = false
        };
    }
}
