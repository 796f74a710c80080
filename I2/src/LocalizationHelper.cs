using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Looks the interface texts up by key in the table of the UI language (Resources
/// Languages/&lt;language&gt;, a key = value table; English when the language has none).
/// </summary>
public static class LocalizationHelper
{
    private static string language = "en";
    private static Dictionary<string, string> table;

    /// <summary>
    /// The UI language, such as "en".
    /// </summary>
    public static string CurrentLanguage
    {
        get { return language; }
        set
        {
            language = value;
            table = null;
        }
    }

    /// <summary>
    /// The translation of Term, or null when the table has no such term. The other parameters are
    /// those of the callers' lookup (right-to-left fixing, parameters, override language).
    /// </summary>
    public static string GetTranslation(string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0, bool ignoreRTLnumbers = true, bool applyParameters = false, GameObject localParametersRoot = null, string overrideLanguage = null, bool allowLocalizedParameters = true)
    {
        Dictionary<string, string> terms = overrideLanguage == null ? Table() : LoadTable(overrideLanguage);
        string translation;
        return Term != null && terms.TryGetValue(Term, out translation) ? translation : null;
    }

    private static Dictionary<string, string> Table()
    {
        if (table == null)
            table = LoadTable(language);
        return table;
    }

    private static Dictionary<string, string> LoadTable(string lang)
    {
        TextAsset asset = Resources.Load<TextAsset>("Languages/" + lang) ?? Resources.Load<TextAsset>("Languages/en");
        return asset == null ? new Dictionary<string, string>() : TextTableLoader.LoadKeyValueTable(asset);
    }

    /// <summary>
    /// The text with its first letter in capitals, and the rest in lower case when restLower.
    /// </summary>
    public static string firstLetterCaps(string text, bool restLower)
    {
        if (string.IsNullOrEmpty(text))
            return text;
        string rest = text.Substring(1);
        return char.ToUpper(text[0]) + (restLower ? rest.ToLower() : rest);
    }
}
