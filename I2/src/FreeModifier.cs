/*
 * Corner-radius modifier whose four corner radii are set independently and returned unchanged,
 * whatever the image rectangle.
 */
using UnityEngine;
using UnityEngine.UI.ProceduralImage;

[ModifierLabel("Free")]
public class FreeModifier : ProceduralImageModifier
{
    [SerializeField]
    private Vector4 radius;

    public Vector4 Radius
    {
        get
        {
            return this.radius;
        }
        set
        {
            this.radius = value;
            // Marks the graphic's vertices dirty so the new radii are redrawn.
            this.Graphic.SetVerticesDirty();
        }
    }

    public override Vector4 CalculateRadius(Rect imageRect)
    {
        return this.radius;
    }

    protected void OnValidate()
    {
        // Unity runs OnValidate on inspector edits; negative radii are raised to zero there.
        this.radius.x = Mathf.Max(0, this.radius.x);
        this.radius.y = Mathf.Max(0, this.radius.y);
        this.radius.z = Mathf.Max(0, this.radius.z);
        this.radius.w = Mathf.Max(0, this.radius.w);
    }
}
