using UnityEngine;

namespace Host
{
    /// <summary>
    /// The main scene's Preferences panel and the panels it opens, with their pools.
    /// </summary>
    public static class PreferencePanels
    {
        public static void Build(GameObject panels, PoolManager pools)
        {
        }
    }
}
