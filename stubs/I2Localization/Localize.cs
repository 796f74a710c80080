// Stand-in for I2 Localization's Localize component (I2.Loc): finds the assets a translation names.
using UnityEngine;

namespace I2.Loc
{
    public class Localize : MonoBehaviour
    {
        public bool CorrectAlignmentForRTL = true;

        // The asset a translation names (the part after the last category separator), from Resources.
        public T FindTranslatedObject<T>(string value) where T : Object
        {
            if (string.IsNullOrEmpty(value)) return null;
            T asset = Resources.Load<T>(value);
            if (asset == null)
            {
                int idx = value.LastIndexOfAny(LanguageSourceData.CategorySeparators);
                if (idx >= 0) asset = Resources.Load<T>(value.Substring(idx + 1));
            }
            return asset;
        }

        // The font the secondary translation names, or null when it names none.
        public T FindAndCacheFontForLanguage<T>(ref string mainTranslation, ref string secondaryTranslation) where T : Object
        {
            if (string.IsNullOrEmpty(secondaryTranslation)) return null;
            return FindTranslatedObject<T>(secondaryTranslation);
        }
    }
}
