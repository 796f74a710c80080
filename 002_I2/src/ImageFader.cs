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

    public static void NKLOPIMNJLF(RawImage image, float padding)
    {
        image.FillRawImage(padding);
    }

    /// <summary>
    /// Fits the texture inside a width x height box, keeping its aspect.
    /// </summary>
    public static void ShowFitted(RawImage image, float width, float height, float padding)
    {
        if (image.texture == null)
            return;

        float aspect = (float)image.texture.width / image.texture.height;
        float w = width * (1f - padding);
        float h = w / aspect;
        if (h > height * (1f - padding))
        {
            h = height * (1f - padding);
            w = h * aspect;
        }
        image.rectTransform.sizeDelta = new Vector2(w, h);
    }

    public static void SetUiElementOpacity(Graphic element, float opacity)
    {
        Color color = element.color;
        color.a = opacity;
        element.color = color;
    }
}
