// Stand-in for I2 Localization's LocalizationManager (I2.Loc): the registration of localize
// targets, the localize event and the flags the scripts read; the translations themselves come from
// the program's own localization classes.
using System.Collections.Generic;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        public delegate void OnLocalizeCallback();

        public static event OnLocalizeCallback OnLocalizeEvent;

        private static readonly List<TargetRegistration> targets = new List<TargetRegistration>();
        private static bool changeCultureInfo;

        // Whether the current language is written right to left; none of the program's languages is.
        public static bool IsRight2Left => false;

        // Adds a target kind, replacing one of the same name, and keeps them ordered by Order.
        public static void RegisterTarget(TargetRegistration desc)
        {
            if (desc == null) return;
            targets.RemoveAll(t => t.Name == desc.Name);
            int i = 0;
            while (i < targets.Count && targets[i].Order <= desc.Order) i++;
            targets.Insert(i, desc);
        }

        // Stored only: the thread culture is not changed.
        public static void EnableChangingCultureInfo(bool bEnable)
        {
            changeCultureInfo = bEnable;
        }
    }

    // Describes a kind of target a Localize component can drive (I2's LocalizeTargetDesc).
    public class TargetRegistration
    {
        public string Name;
        public int Order;
    }

    // A target kind bound to a component type T and the LocalizeTarget G that handles it
    // (I2's LocalizeTargetDesc_Type).
    public class TypedTargetRegistration<T, G> : TargetRegistration
        where T : UnityEngine.Object
        where G : LocalizeTarget<T>
    {
    }
}
