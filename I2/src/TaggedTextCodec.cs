/// <summary>
/// Packs several variants of one string into a single text, each variant starting with a marker
/// "[i2s_Name]". Text before the first marker is the default variant, keyed "Any". SplitTags turns
/// the text into a name-to-text dictionary, and ComposeTags joins such a dictionary back into a
/// string. SetTagText uses that round trip to replace one variant. ExtractTagText picks one variant
/// by scanning the text directly. It uses the shared Instance to pick the current variant and its
/// fallbacks.
/// </summary>
public class TaggedTextCodec : CodecBase
{
    private TaggedTextCodec() { InitializeSpecializations(); }

    public static string ExtractTagText(string text, string tag = null)
    {
        // Text without any marker has only the default variant, so it comes back unchanged
        // whatever tag is asked for.
        int firstMarker = text.IndexOf("[i2s_", System.StringComparison.Ordinal);
        if (firstMarker < 0)
        {
            return text;
        }

        if (string.IsNullOrEmpty(tag))
        {
            tag = Instance.GetCurrentSpecialization();
        }
        // Example: for "Hi[i2s_PC]Click[i2s_Touch]Tap" and tag "PC", the marker is found and
        // "Click" is returned. If the tag is absent, Instance supplies another tag to try, until a
        // match is found or the tag becomes empty or "Any".
        while (!string.IsNullOrEmpty(tag) && tag != "Any")
        {
            string marker = "[i2s_" + tag + "]";
            int start = text.IndexOf(marker, System.StringComparison.Ordinal);
            if (start < 0)
            {
                tag = Instance.GetFallbackSpecialization(tag);
                continue;
            }

            start += marker.Length;
            int end = text.IndexOf("[i2s_", start, System.StringComparison.Ordinal);
            if (end < 0)
            {
                end = text.Length;
            }

            return text.Substring(start, end - start);
        }
        // When no tag matched, the default variant is returned: "Hi" in the example above.
        return text.Substring(0, firstMarker);
    }

    public static string SetTagText(string text, string value, string tag)
    {
        if (string.IsNullOrEmpty(tag))
        {
            tag = "Any";
        }

        // With no markers and the default tag, the whole text is just the default, so the new
        // value replaces it outright.
        if ((text == null || !text.Contains("[i2s_")) && tag == "Any")
        {
            return value;
        }

        System.Collections.Generic.Dictionary<string, string> tags = SplitTags(text, null);
        tags[tag] = value;
        return ComposeTags(tags);
    }

    public static string ComposeTags(System.Collections.Generic.Dictionary<string, string> tags)
    {
        // The default text always comes first with no marker; other variants follow in the
        // dictionary's enumeration order.
        if (!tags.TryGetValue("Any", out var value))
        {
            value = string.Empty;
        }

        foreach (System.Collections.Generic.KeyValuePair<string, string> item in tags)
        {
            // A variant with an empty value gets no marker, so setting a variant to "" drops it
            // from the result.
            if (item.Key != "Any" && !string.IsNullOrEmpty(item.Value))
            {
                value = value + "[i2s_" + item.Key + "]" + item.Value;
            }
        }

        return value;
    }

    /// <summary>
    /// A dictionary passed in is cleared and reused, and it keeps its own key comparer. Example:
    /// "Hi[i2s_PC]Click" gives Any="Hi" and PC="Click". If a name repeats, the later text replaces
    /// the earlier one.
    /// </summary>
    public static System.Collections.Generic.Dictionary<string, string> SplitTags(string text, System.Collections.Generic.Dictionary<string, string> tags = null)
    {
        if (tags == null)
        {
            tags = new System.Collections.Generic.Dictionary<string, string>(System.StringComparer.Ordinal);
        }
        else
        {
            tags.Clear();
        }

        if (text == null)
        {
            tags["Any"] = "";
            return tags;
        }

        int position = 0;
        int next = text.IndexOf("[i2s_", System.StringComparison.Ordinal);
        if (next < 0)
        {
            next = text.Length;
        }

        tags["Any"] = text.Substring(0, next);
        position = next;
        while (position < text.Length)
        {
            position += "[i2s_".Length;
            int close = text.IndexOf(']', position);
            // A marker with no closing bracket ends parsing, so the text from that marker on is
            // not stored under any key.
            if (close < 0)
            {
                break;
            }

            string key = text.Substring(position, close - position);
            position = close + 1;
            next = text.IndexOf("[i2s_", position, System.StringComparison.Ordinal);
            if (next < 0)
            {
                next = text.Length;
            }

            string value = text.Substring(position, next - position);
            tags[key] = value;
            position = next;
        }

        return tags;
    }

    /// <summary>
    /// Adds "Any" first if it is absent, then adds each marker name found in the text. Names
    /// already in the list are not added again, and null text adds nothing, not even "Any".
    /// </summary>
    public static void CollectTagNames(string text, System.Collections.Generic.List<string> names = null)
    {
        if (text == null)
        {
            return;
        }

        if (names == null)
        {
            names = new System.Collections.Generic.List<string>();
        }

        if (!names.Contains("Any"))
        {
            names.Add("Any");
        }

        int length = "[i2s_".Length;
        int i = 0;
        while (i < text.Length)
        {
            i = text.IndexOf("[i2s_", i, System.StringComparison.Ordinal);
            if (i < 0)
            {
                break;
            }

            i += length;
            int close = text.IndexOf(']', i);
            if (close < 0)
            {
                break;
            }

            string tagName = text.Substring(i, close - i);
            if (!names.Contains(tagName))
            {
                names.Add(tagName);
            }
        }
    }

    /// <summary>
    /// Is shared by ExtractTagText, which asks it for the current variant and its fallbacks.
    /// </summary>
    public static TaggedTextCodec Instance = new TaggedTextCodec();
}
