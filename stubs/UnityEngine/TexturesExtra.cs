// Stand-in for the engine's texture work: Texture2D pixel arrays, Sprite's pixels per unit,
// RenderTexture (active target and temporary pool), Graphics, GL, ImageConversion, ColorUtility
// and ScreenCapture. Textures keep a pixel array of their size; nothing is drawn or decoded, so
// read-back pixels stay as they were.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public partial class Texture2D
    {
        private Color[] pixels;

        // A texture asset a scene refers to, of the engine's placeholder size.
        private Texture2D() : this(8, 8) { }

        private Color[] Pixels()
        {
            int count = Math.Max(0, w) * Math.Max(0, h);
            if (pixels == null || pixels.Length != count)
            {
                Color[] resized = new Color[count];
                if (pixels != null) Array.Copy(pixels, resized, Math.Min(pixels.Length, count));
                pixels = resized;
            }
            return pixels;
        }

        public Color[] GetPixels() { return (Color[])Pixels().Clone(); }

        public void SetPixels(Color[] colors)
        {
            Color[] p = Pixels();
            Array.Copy(colors, p, Math.Min(colors.Length, p.Length));
        }

        public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false) { }

        // New size and format; the old pixels are dropped.
        public bool Reinitialize(int width, int height)
        {
            w = width;
            h = height;
            pixels = null;
            return true;
        }

        // Copies from the active render target, whose content is not kept: the region stays as
        // it was, only the pixel array is sized to the texture.
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
        {
            Pixels();
            renderedText = RenderTexture.active?.renderedText;
        }

        internal override Object CloneAsset()
        {
            Texture2D copy = (Texture2D)base.CloneAsset();
            copy.pixels = pixels == null ? null : (Color[])pixels.Clone();
            return copy;
        }
    }

    public partial class Sprite
    {
        public float pixelsPerUnit { get; private set; } = 100f;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            Sprite sprite = Create(texture, rect, pivot);
            sprite.pixelsPerUnit = pixelsPerUnit;
            return sprite;
        }
    }

    public class RenderTexture : Texture
    {
        private static readonly List<RenderTexture> freeTemporaries = new List<RenderTexture>();
        private bool temporary;
        private int depth;

        public static RenderTexture active { get; set; }

        // A render texture asset a scene refers to, of the engine's default size.
        private RenderTexture() : this(256, 256, 24) { }

        public RenderTexture(int width, int height, int depth)
        {
            w = width;
            h = height;
            this.depth = depth;
        }

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer = 0)
        {
            RenderTexture rt = freeTemporaries.Find(t => t.width == width && t.height == height && t.depth == depthBuffer);
            if (rt != null)
            {
                freeTemporaries.Remove(rt);
                return rt;
            }
            return new RenderTexture(width, height, depthBuffer) { temporary = true, name = "TempBuffer" };
        }

        public static void ReleaseTemporary(RenderTexture temp)
        {
            if (temp == null || !temp.temporary || freeTemporaries.Contains(temp)) return;
            if (active == temp) active = null;
            freeTemporaries.Add(temp);
        }

        // Frees the GPU copy, of which there is none; the object stays usable.
        public void Release() { }
    }

    public static class Graphics
    {
        public static void SetRenderTarget(RenderTexture rt) { RenderTexture.active = rt; }
        public static void DrawTexture(Rect screenRect, Texture texture) { }
    }

    public static class GL
    {
        public static void LoadPixelMatrix(float left, float right, float bottom, float top) { }
        public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) { }
    }

    public static class ImageConversion
    {
        public static bool LoadImage(Texture2D tex, byte[] data) { return tex.LoadImage(data); }
    }

    public static class ColorUtility
    {
        private static readonly Dictionary<string, string> names = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "red", "#FF0000" }, { "cyan", "#00FFFF" }, { "blue", "#0000FF" }, { "darkblue", "#0000A0" },
            { "lightblue", "#ADD8E6" }, { "purple", "#800080" }, { "yellow", "#FFFF00" }, { "lime", "#00FF00" },
            { "fuchsia", "#FF00FF" }, { "white", "#FFFFFF" }, { "silver", "#C0C0C0" }, { "grey", "#808080" },
            { "gray", "#808080" }, { "black", "#000000" }, { "orange", "#FFA500" }, { "brown", "#A52A2A" },
            { "maroon", "#800000" }, { "green", "#008000" }, { "olive", "#808000" }, { "navy", "#000080" },
            { "teal", "#008080" }, { "aqua", "#00FFFF" }, { "magenta", "#FF00FF" }
        };

        // "#RGB", "#RGBA", "#RRGGBB", "#RRGGBBAA" or a colour name.
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = new Color(0, 0, 0, 1);
            if (string.IsNullOrEmpty(htmlString)) return false;
            string s = htmlString.Trim();
            if (names.TryGetValue(s, out string hex)) s = hex;
            if (s[0] != '#') return false;
            s = s.Substring(1);
            if (s.Length == 3 || s.Length == 4)
            {
                string longForm = "";
                foreach (char c in s) longForm += new string(c, 2);
                s = longForm;
            }
            if (s.Length != 6 && s.Length != 8) return false;
            if (!uint.TryParse(s, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint v)) return false;
            if (s.Length == 6) v = (v << 8) | 0xFF;
            color = new Color(((v >> 24) & 0xFF) / 255f, ((v >> 16) & 0xFF) / 255f, ((v >> 8) & 0xFF) / 255f, (v & 0xFF) / 255f);
            return true;
        }
    }

    public static class ScreenCapture
    {
        // Nothing is drawn, so there is no picture to write.
        public static void CaptureScreenshot(string filename, int superSize) { }
    }
}
