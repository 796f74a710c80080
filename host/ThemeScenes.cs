using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The scenes of the themes other than Base.
    /// </summary>
    public static class ThemeScenes
    {
        public static void Register()
        {
        }

        /// <summary>
        /// A slider of a theme's panel, with the "Background" image its gradient is drawn on; set,
        /// when given, hears its changes.
        /// </summary>
        internal static Slider Slider(GameObject panel, string name, UnityAction<float> set = null, float min = 0f, float max = 1f, bool wholeNumbers = false)
        {
            Slider slider = Scenes.Child<Slider>(panel, name);
            Scenes.Child<Image>(slider.gameObject, "Background");
            slider.minValue = min;
            slider.maxValue = max;
            slider.wholeNumbers = wholeNumbers;
            if (set != null)
                slider.onValueChanged.AddListener(set);
            return slider;
        }
    }
}
