// Stand-in for the UI layout of UnityEngine.UI (layout groups, LayoutElement, LayoutRebuilder):
// the components keep their settings; no layout is computed, so a rebuild does nothing.
namespace UnityEngine
{
    public class RectOffset
    {
        public int left { get; set; }
        public int right { get; set; }
        public int top { get; set; }
        public int bottom { get; set; }

        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom)
        {
            this.left = left;
            this.right = right;
            this.top = top;
            this.bottom = bottom;
        }
    }
}

namespace UnityEngine.UI
{
    public class LayoutElement : EventSystems.UIBehaviour
    {
    }

    public abstract class LayoutGroup : EventSystems.UIBehaviour
    {
        [SerializeField] private RectOffset m_Padding = new RectOffset();

        public RectOffset padding { get { return m_Padding; } set { m_Padding = value; } }
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing { get; set; }
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 spacing { get; set; }
    }

    public static class LayoutRebuilder
    {
        /// <summary>
        /// The engine sizes and places the children of layoutRoot at once; here their sizes stay as
        /// they were set.
        /// </summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }
}
