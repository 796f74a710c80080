// Stand-in for Procedural UI Image (UnityEngine.UI.ProceduralImage): an Image whose corner shape
// comes from a modifier component; the shape is not drawn.
using System;

namespace UnityEngine.UI.ProceduralImage
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ModifierLabel : Attribute
    {
        public string Name;

        public ModifierLabel(string name) { Name = name; }
    }

    public class ProceduralImage : Image
    {
    }

    public abstract class ProceduralImageModifier : MonoBehaviour
    {
        protected Graphic Graphic => GetComponent<Graphic>();

        // The corner radii (x top-left, y top-right, z bottom-right, w bottom-left) for a rect.
        public abstract Vector4 CalculateRadius(Rect imageRect);
    }
}
