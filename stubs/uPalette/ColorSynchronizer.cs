// Stand-in for uPalette's ColorSynchronizer<T> (uPalette.Runtime.Core.Synchronizer.Color): the
// component that keeps a component's color in step with a palette entry while it is enabled. No
// palette is held here; the scripts only switch these components on and off.
using UnityEngine;

namespace uPalette.Runtime.Core.Synchronizer.Color
{
    public class ColorSynchronizer<T> : MonoBehaviour where T : Component
    {
    }
}
