/*
 * Rounds every corner by half the shorter side, e.g. 200×80 gives 40, making pill or circle
 * shapes.
 */
using UnityEngine;
using UnityEngine.UI.ProceduralImage;

[ModifierLabel("Round")]
public class RoundModifier : ProceduralImageModifier
{
    public override Vector4 CalculateRadius(Rect imageRect)
    {
        var min = Mathf.Min(imageRect.width, imageRect.height);
        var r = min * 0.5f;
        return new Vector4(r, r, r, r);
    }
}
