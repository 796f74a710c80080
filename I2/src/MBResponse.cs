/*
 * Plain data classes that Newtonsoft.Json fills from JSON. CoverArtResponse, CoverImage and
 * CoverThumbnails hold a cover art archive reply, and RecordingSearchResult, Recording,
 * ArtistCreditEntry and Release hold a MusicBrainz recording search reply. JsonProperty attributes
 * tie each JSON key to a property, so the C# names can differ from the keys. A key that is absent
 * leaves its property at the default, null for lists and strings and false for front.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Root of a release's cover art reply; MusicBrainzBrowser walks images looking for entries with
/// front set.
/// </summary>
public class CoverArtResponse
{
    private List<CoverImage> _images;
    [Newtonsoft.Json.JsonProperty("images")]
    public List<CoverImage> images
    {
        get { return _images; }
        set { _images = value; }
    }
}

public class CoverImage
{
    private string _image;
    private CoverThumbnails _thumbnails;
    private bool _front;
    [Newtonsoft.Json.JsonProperty("image")]
    public string image
    {
        get { return _image; }
        set { _image = value; }
    }

    [Newtonsoft.Json.JsonProperty("thumbnails")]
    public CoverThumbnails thumbnails
    {
        get { return _thumbnails; }
        set { _thumbnails = value; }
    }

    [Newtonsoft.Json.JsonProperty("front")]
    public bool front
    {
        get { return _front; }
        set { _front = value; }
    }
}

/// <summary>
/// The keys "250" and "500" are not valid C# identifiers, so the attributes map them onto
/// Thumbnail250 and Thumbnail500.
/// </summary>
public class CoverThumbnails
{
    private string _thumbnail250;
    private string _thumbnail500;
    private string _large;
    private string _small;

    [Newtonsoft.Json.JsonProperty("250")]
    public string Thumbnail250
    {
        get { return _thumbnail250; }
        set { _thumbnail250 = value; }
    }
    [Newtonsoft.Json.JsonProperty("500")]
    public string Thumbnail500
    {
        get { return _thumbnail500; }
        set { _thumbnail500 = value; }
    }
    [Newtonsoft.Json.JsonProperty("large")]
    public string large
    {
        get { return _large; }
        set { _large = value; }
    }
    [Newtonsoft.Json.JsonProperty("small")]
    public string small
    {
        get { return _small; }
        set { _small = value; }
    }
}

/// <summary>
/// Root of the recording search reply; recordings stays null if the key is missing.
/// </summary>
public class RecordingSearchResult
{
    private List<Recording> _recordings;
    [Newtonsoft.Json.JsonProperty("recordings")]
    public List<Recording> recordings
    {
        get { return _recordings; }
        set { _recordings = value; }
    }
}

public class Recording
{
    /// <summary>
    /// The JSON key "artist-credit" contains a hyphen, so the attribute is needed to bind it to
    /// ArtistCredit.
    /// </summary>
    private List<ArtistCreditEntry> _Artistcredit;
    private List<Release> _releases;
    [Newtonsoft.Json.JsonProperty("artist-credit")]
    public List<ArtistCreditEntry> ArtistCredit
    {
        get { return _Artistcredit; }
        set { _Artistcredit = value; }
    }
    [Newtonsoft.Json.JsonProperty("releases")]
    public List<Release> releases
    {
        get { return _releases; }
        set { _releases = value; }
    }

}

public class ArtistCreditEntry
{
    private string _name;

    [Newtonsoft.Json.JsonProperty("name")]
    public string name
    {
        get { return _name; }
        set { _name = value; }
    }
}

/// <summary>
/// Only the release id is kept; MusicBrainzBrowser appends it to the cover art archive URL.
/// </summary>
public class Release
{
    private string _id;

    [Newtonsoft.Json.JsonProperty("id")]
    public string id
    {
        get { return _id; }
        set { _id = value; }
    }

}
