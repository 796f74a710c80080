/*
 * Corner-radius modifier that applies one stored radius to all four corners, ignoring the image
 * rectangle.
 */
using UnityEngine;
using UnityEngine.UI.ProceduralImage;

[ModifierLabel("Uniform")]
public class UniformModifier : ProceduralImageModifier
{
    [SerializeField]
    private float radius;

    public float Radius
    {
        get
        {
            return this.radius;
        }
        set
        {
            this.radius = value;
            // Marks vertices dirty so the new radius is redrawn.
            this.Graphic.SetVerticesDirty();
        }
    }

    public override Vector4 CalculateRadius(Rect imageRect)
    {
        var r = this.radius;
        return new Vector4(r, r, r, r);
    }
}
