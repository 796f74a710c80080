using UnityEngine;

namespace Host
{
    /// <summary>
    /// The main scene's Controllers, Search, Top10, Systems, Menu and Quit panels, with their
    /// pools.
    /// </summary>
    public static class WindowPanels
    {
        public static void Build(GameObject panels, PoolManager pools)
        {
        }
    }
}
