// Stand-in for EnhancedScroller's cell view base (EnhancedUI.EnhancedScroller.EnhancedScrollerCellView):
// the scroller keeps its indices here and recycles it by cellIdentifier.
using System;
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
    public class EnhancedScrollerCellView : MonoBehaviour
    {
        // Views made from prefabs with the same identifier are reused for one another.
        public string cellIdentifier;

        [NonSerialized] public int cellIndex;
        [NonSerialized] public int dataIndex;
        [NonSerialized] public bool active;

        // The prefab this view was made from, to recycle views whose identifier is empty.
        [NonSerialized] internal EnhancedScrollerCellView sourcePrefab;
    }
}
