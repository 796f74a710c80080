/*
 * Resizes a RawImage's sizeDelta so its texture keeps its aspect ratio relative to the parent
 * rect. FitRawImageInside makes the whole image fit inside the parent, and FillRawImage makes it
 * cover the parent. Both treat padding as a fraction taken off the parent size, and swap the
 * parent's width and height when the image is turned 90 or 270 degrees. Both return the resulting
 * size.
 */
using UnityEngine;
using UnityEngine.UI;

public static class RawImageSizing
{
    public static Vector2 FitRawImageInside(this RawImage image, float padding = 0f)
    {
        RectTransform parentRect = image.transform.parent.GetComponent<RectTransform>();
        RectTransform rectTransform = image.GetComponent<RectTransform>();
        // A texture is needed for an aspect ratio, so without one, or without a parent
        // RectTransform, the current size is returned unchanged.
        if (image.texture == null)
        {
            return rectTransform.sizeDelta;
        }
        if (!parentRect)
        {
            return rectTransform.sizeDelta;
        }

        // The padding becomes a scale factor here: a padding of 0.1 leaves 0.9 of the parent's
        // size.
        padding = 1f - padding;
        float width = 0f, height = 0f;
        float aspect = (float)image.texture.width / (float)image.texture.height;
        Rect rect = new Rect(0f, 0f, parentRect.rect.width, parentRect.rect.height);
        // Rounding first absorbs float noise in eulerAngles, and both 90 and 270 give 90 modulo
        // 180.
        if (Mathf.RoundToInt(rectTransform.eulerAngles.z) % 180 == 90)
        {
            rect.size = new Vector2(rect.height, rect.width);
        }
        height = rect.height * padding;
        width = height * aspect;

        // For example, a 400x300 parent with a 1600x900 texture (aspect 1.78) and no padding works
        // height-first to 533x300. That is wider than 400, so the width becomes 400 and the height
        // 225.
        if (width > rect.width * padding)
        {
            width = rect.width * padding;
            height = width / aspect;
        }
        rectTransform.sizeDelta = new Vector2(width, height);
        return rectTransform.sizeDelta;
    }

    public static Vector2 FillRawImage(this RawImage image, float padding = 0f)
    {
        RectTransform parentRect = image.transform.parent.GetComponent<RectTransform>();
        RectTransform rectTransform = image.GetComponent<RectTransform>();
        if (image.texture == null)
        {
            return rectTransform.sizeDelta;
        }
        if (!parentRect)
        {
            return rectTransform.sizeDelta;
        }

        padding = 1f - padding;
        float width = 0f, height = 0f;
        float aspect = (float)image.texture.width / (float)image.texture.height;
        Rect rect = new Rect(0f, 0f, parentRect.rect.width, parentRect.rect.height);
        if (Mathf.RoundToInt(rectTransform.eulerAngles.z) % 180 == 90)
        {
            rect.size = new Vector2(rect.height, rect.width);
        }
        height = rect.height * padding;
        width = height * aspect;

        // For example, a 400x300 parent with a square texture works height-first to 300x300. That
        // is narrower than 400, so it grows to 400x400 and overflows the parent's height.
        if (width < rect.width * padding)
        {
            width = rect.width * padding;
            height = width / aspect;
        }
        rectTransform.sizeDelta = new Vector2(width, height);
        return rectTransform.sizeDelta;
    }
}
