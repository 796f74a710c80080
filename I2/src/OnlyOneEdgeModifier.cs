/*
 * Corner-radius modifier that rounds only the two corners along one chosen edge with a single
 * radius, leaving the other two square.
 */
using UnityEngine;
using UnityEngine.UI.ProceduralImage;

[ModifierLabel("Only One Edge")]
public class OnlyOneEdgeModifier : ProceduralImageModifier
{
    public enum EdgeSide
    {
        Top,
        Bottom,
        Left,
        Right,
    }

    [SerializeField]
    private float radius;

    [SerializeField]
    private EdgeSide side;

    public float Radius
    {
        get
        {
            return this.radius;
        }
        set
        {
            this.radius = value;
            // Marks vertices dirty so a new radius is redrawn.
            this.Graphic.SetVerticesDirty();
        }
    }

    public EdgeSide Side
    {
        get
        {
            return this.side;
        }
        set
        {
            this.side = value;
        }
    }

    /// <summary>
    /// By this mapping the components run x top-left, y top-right, z bottom-right, w bottom-left;
    /// e.g. Right with radius 8 gives (0, 8, 8, 0).
    /// </summary>
    public override Vector4 CalculateRadius(Rect imageRect)
    {
        switch(this.side)
        {
            case EdgeSide.Top:
                return new Vector4(this.radius, this.radius, 0, 0);
            case EdgeSide.Right:
                return new Vector4(0, this.radius, this.radius, 0);
            case EdgeSide.Bottom:
                return new Vector4(0, 0, this.radius, this.radius);
            case EdgeSide.Left:
                return new Vector4(this.radius, 0, 0, this.radius);
            // Reached only for a value outside the four named sides, giving all square corners.
            default:
                return new Vector4(0, 0, 0, 0);
        }
    }
}
