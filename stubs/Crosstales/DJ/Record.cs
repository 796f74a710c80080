// Stand-in for Crosstales DJ's record model (Crosstales.DJ.Model.Record): an audio file whose
// artist, title, album, embedded cover and duration are read through TagLibSharp. A file without
// tags takes "Artist - Title" from its name.
using System;
using UnityEngine;

namespace Crosstales.DJ.Model
{
    public class Record
    {
        private readonly string path;
        private readonly byte[] coverData;
        private Sprite cover;
        private bool coverMade;

        // Why the file could not be read, or null.
        internal readonly string Error;

        public CTTagLib.Tag Tag { get; private set; }
        public string Title { get; private set; }
        public string Artist { get; private set; }
        public string Album { get; private set; }
        public float Duration { get; private set; }

        public string TrackInfo
        {
            get { return string.IsNullOrEmpty(Artist) ? Title : Artist + " - " + Title; }
        }

        // The first embedded picture, or null.
        public Sprite CoverAsSprite
        {
            get
            {
                if (!coverMade)
                {
                    coverMade = true;
                    if (coverData != null)
                    {
                        Texture2D tex = new Texture2D(2, 2);
                        if (tex.LoadImage(coverData))
                        {
                            tex.name = System.IO.Path.GetFileNameWithoutExtension(path);
                            cover = Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
                        }
                    }
                }
                return cover;
            }
        }

        public Record(string path)
        {
            this.path = path;
            Tag = new CTTagLib.Tag();
            Artist = string.Empty;
            Album = string.Empty;
            string fileName = string.IsNullOrEmpty(path) ? string.Empty : System.IO.Path.GetFileNameWithoutExtension(path);
            Title = fileName;
            int dash = fileName.IndexOf(" - ", StringComparison.Ordinal);
            if (dash > 0)
            {
                Artist = fileName.Substring(0, dash).Trim();
                Title = fileName.Substring(dash + 3).Trim();
            }
            try
            {
                using (TagLib.File file = TagLib.File.Create(path))
                {
                    TagLib.Tag tag = file.Tag;
                    Tag = new CTTagLib.Tag(tag);
                    if (!string.IsNullOrEmpty(tag.Title)) Title = tag.Title;
                    if (!string.IsNullOrEmpty(tag.JoinedPerformers)) Artist = tag.JoinedPerformers;
                    else if (!string.IsNullOrEmpty(tag.FirstAlbumArtist)) Artist = tag.FirstAlbumArtist;
                    if (!string.IsNullOrEmpty(tag.Album)) Album = tag.Album;
                    if (tag.Pictures != null && tag.Pictures.Length > 0 && tag.Pictures[0].Data != null)
                        coverData = tag.Pictures[0].Data.Data;
                    if (file.Properties != null) Duration = (float)file.Properties.Duration.TotalSeconds;
                }
            }
            catch (Exception e)
            {
                Error = "Could not read '" + path + "': " + e.Message;
            }
        }
    }
}
