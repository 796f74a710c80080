// Stand-in for I2 Localization's LocalizeTarget<T> (I2.Loc): the base of the classes that apply a
// translation to one kind of component, and the kinds of term they take.
using UnityEngine;

namespace I2.Loc
{
    public enum LocalizationTargetType { Text, Font, Texture, GameObject, Sprite, Video }

    public abstract class LocalizeTarget<T> : ScriptableObject where T : Object
    {
        // The component this target localizes.
        public T mTarget;

        public virtual bool CanUseSecondaryTerm(Localize cmp) { return false; }
        public abstract LocalizationTargetType GetPrimaryType(Localize cmp);
        public abstract LocalizationTargetType GetSecondaryType(Localize cmp);
        public abstract bool AllowsAlignmentFix();
        public abstract bool AllowsFontFix();
        public abstract bool AllowsSecondaryOverride();
        public abstract void GetTermAndSecondary(Localize cmp, string Main, string Secondary, out string primaryTerm, out string secondaryTerm);
        public abstract void ApplyTerm(Localize cmp, string mainTranslation, string secondaryTranslation);
    }
}
