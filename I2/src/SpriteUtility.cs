/*
 * Loads the default background sprite from Resources once, caches it in a static field, and
 * compares sprites against it.
 */
using UnityEngine;

public static class SpriteUtility
{
    private static Sprite m_Background;

    public static Sprite Background()
    {
        if (m_Background == null)
        {
            m_Background = Resources.Load<Sprite>("procedural_ui_image_default_sprite");
        }
        return m_Background;
    }

    public static bool IsDefaultBackground(Sprite s)
    {
        return Background() == s;
    }
}
