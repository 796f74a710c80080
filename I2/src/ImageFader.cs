using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sizes a RawImage to its texture: fitted inside its parent or a given box, or filling its parent
/// (padding: the fraction left free on each side); and sets an element's opacity.
/// </summary>
public static class ImageFader
{
    public static void ShowAspectFitted(RawImage image, float padding)
    {
        image.FitRawImageInside(padding);
    }

    public static void ShowAspectFilled(RawImage image, float padding)
    {
        image.FillRawImage(padding);
    }

    /// <summary>
    /// Fits the texture inside a width x height box, keeping its aspect: the box is the image's
    /// parent, given that size.
    /// </summary>
    public static void ShowFitted(RawImage image, float width, float height, float padding)
    {
        ((RectTransform)image.transform.parent).sizeDelta = new Vector2(width, height);
        image.FitRawImageInside(padding);
    }

    public static void SetUiElementOpacity(Graphic element, float opacity)
    {
        Color color = element.color;
        color.a = opacity;
        element.color = color;
    }
}
