// Stand-in for MudBun (signed-distance-field brushes): brushes keep their shape settings and the
// renderer keeps the brushes found under it; no mesh is generated.
using System.Collections.Generic;
using UnityEngine;

namespace MudBun
{
    public class MudBrush : MonoBehaviour
    {
    }

    public class MudSphere : MudBrush
    {
        public float Radius = 0.5f;
        public float Blend;
    }

    public class MudRenderer : MonoBehaviour
    {
        private List<MudBrush> brushes = new List<MudBrush>();

        // Collects the brushes under this renderer again after brushes were added or removed.
        public void RescanBrushes()
        {
            brushes = new List<MudBrush>();
            foreach (MudBrush b in GetComponentsInChildren<MudBrush>(true))
                if (b != null) brushes.Add(b);
        }
    }
}
