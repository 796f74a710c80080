/*
 * Holds a set of text details for a game, together with a lock flag. The eleven string properties
 * and the bool each read and write their backing field directly, with no checks and no change
 * notifications. The constructor sets every string to empty and the flag to false, so no property
 * reads null unless null is assigned later.
 */
using System;

/// <summary>
/// Unlike ItemSource, this class raises no events, so anything shown from it must be refreshed by
/// whoever changes it.
/// </summary>
public class GameDetails2 {
    string release;
    public string Release
    {
        get
        {
            return release;
        }
        // The setter stores any value as given, including null.
        set
        {
            release = value;
        }
    }

    string summary;
    public string Summary
    {
        get
        {
            return summary;
        }
        set
        {
            summary = value;
        }
    }

    string version;
    public string Version
    {
        get
        {
            return version;
        }
        set
        {
            version = value;
        }
    }

    string genre;
    public string Genre
    {
        get
        {
            return genre;
        }
        set
        {
            genre = value;
        }
    }

    string players;
    public string Players
    {
        get
        {
            return players;
        }
        set
        {
            players = value;
        }
    }

    string overview;
    public string Overview
    {
        get
        {
            return overview;
        }
        set
        {
            overview = value;
        }
    }

    string language;
    public string Language
    {
        get
        {
            return language;
        }
        set
        {
            language = value;
        }
    }

    string region;
    public string Region
    {
        get
        {
            return region;
        }
        set
        {
            region = value;
        }
    }

    string series;
    public string Series
    {
        get
        {
            return series;
        }
        set
        {
            series = value;
        }
    }

    string franchise;
    public string Franchise
    {
        get
        {
            return franchise;
        }
        set
        {
            franchise = value;
        }
    }

    string notes;
    public string Notes
    {
        get
        {
            return notes;
        }
        set
        {
            notes = value;
        }
    }


    /// <summary>
    /// A plain flag that notifies no one when it changes.
    /// </summary>
    bool isLocked;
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
    /// <summary>
    /// Sets the values through the properties; since the setters only assign, the result is the
    /// same as setting the fields directly.
    /// </summary>
    public GameDetails2()
    {
        Release = string.Empty;
        Summary = string.Empty;
        Version = string.Empty;
        Genre = string.Empty;
        Players = string.Empty;
        Overview = string.Empty;
        Language = string.Empty;
        Region = string.Empty;
        Series = string.Empty;
        Franchise = string.Empty;
        Notes = string.Empty;
        IsLocked = false;
    }
}
