using UnityEngine;

public static class TextureExtensions
{
    /// <summary>
    /// The mean colour of all the texture's pixels, alpha included.
    /// </summary>
    public static Color GetAverageColor(this Texture2D texture)
    {
        Color[] pixels = texture.GetPixels();
        Color sum = Color.clear;
        foreach (Color pixel in pixels)
        {
            sum += pixel;
        }
        return sum / pixels.Length;
    }
}
