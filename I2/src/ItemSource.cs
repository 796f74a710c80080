/*
 * Describes a game source with text fields, media URLs and a tag list. Title, Emulator and
 * IsActive raise their delegate only when the new value differs from the stored one. All other
 * fields are plain public fields. Clone builds a new, inactive copy that has its own tag list.
 */
using System.Collections.Generic;

public class ItemSource {
    public string Name;
    public string Subtitle;
    string title;
    public string Title
    {
        get
        {
            return title;
        }
        set
        {
            // Strings are compared by value, so assigning an equal title is silent.
            if (title != value)
            {
                // The field is updated before the delegate runs, so a listener that reads Title
                // sees the new value.
                title = value;
                if (TitleChanged != null)
                    TitleChanged(title);
            }
        }
    }

    public string Publisher;
    public string Category;
    public List<string> Tags;
    public string Developer;
    public string Overview;
    public string Tagline;
    public string Region;
    public string Series;
    public string Franchise;
    public string Notes;
    string emulator;
    public string Emulator
    {
        get
        {
            return emulator;
        }
        set
        {
            // Follows the same rule as Title: the delegate runs only on a real change, after the
            // field is stored.
            if (emulator != value)
            {
                emulator = value;
                if (EmulatorChanged != null)
                    EmulatorChanged(emulator);
            }
        }
    }

    public string Artwork;
    public string CoverUrl;
    public string VideoUrl;
    public string LogoUrl;
    public string ScreenshotUrl;
    public string MediumUrl;
    public string ArtUrl;
    bool isActive;
    public bool IsActive
    {
        get
        {
            return isActive;
        }
        set
        {
            // A repeated assignment of the same value raises nothing.
            if (isActive != value)
            {
                isActive = value;
                if (ActiveChanged != null)
                    ActiveChanged(isActive);
            }
        }
    }

    /// <summary>
    /// These are public delegate fields, not events, so assigning with = replaces every listener
    /// already attached.
    /// </summary>
    public StringHandler TitleChanged;
    public StringHandler EmulatorChanged;
    public BoolHandler ActiveChanged;
    public ItemSource() { }

    /// <summary>
    /// Clone requires Tags to be non-null, because the List&lt;string&gt; copy constructor throws
    /// on null. The strings are shared, but the list is new, so editing the copy's tags leaves the
    /// source's tags unchanged. isActive is set through its field, not the property, so the copy
    /// always starts inactive. The new object has no listeners, so the Title and Emulator setters
    /// raise nothing while it is built.
    /// </summary>
    public ItemSource Clone()
    {
        return new ItemSource()
        {
            Name = this.Name,
            Subtitle = this.Subtitle,
            Title = this.Title,
            Publisher = this.Publisher,
            Category = this.Category,
            Tags = new List<string>(this.Tags),
            Developer = this.Developer,
            Overview = this.Overview,
            Tagline = this.Tagline,
            Region = this.Region,
            Series = this.Series,
            Franchise = this.Franchise,
            Notes = this.Notes,
            Emulator = this.Emulator,
            Artwork = this.Artwork,
            CoverUrl = this.CoverUrl,
            VideoUrl = this.VideoUrl,
            LogoUrl = this.LogoUrl,
            ScreenshotUrl = this.ScreenshotUrl,
            MediumUrl = this.MediumUrl,
            ArtUrl = this.ArtUrl,
            isActive = false
        };
    }
}
