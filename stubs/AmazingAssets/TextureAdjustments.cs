// Stand-in for Amazing Assets Texture Adjustments (AmazingAssets.TextureAdjustments): the filters
// and generators work on the pixels for real (on the CPU) and leave the result in a RenderTexture,
// whose pixels this file keeps; ToTexture2D copies them into a new Texture2D.
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace AmazingAssets.TextureAdjustments
{
    // The pixels (rows from the bottom, as Texture2D.GetPixels gives them) and size of an image.
    internal sealed class PixelImage
    {
        public int width;
        public int height;
        public Color[] pixels;

        public PixelImage(int width, int height)
        {
            this.width = Math.Max(1, width);
            this.height = Math.Max(1, height);
            pixels = new Color[this.width * this.height];
        }

        public Color Get(int x, int y)
        {
            x = Mathf.Clamp(x, 0, width - 1);
            y = Mathf.Clamp(y, 0, height - 1);
            return pixels[y * width + x];
        }

        // Bilinear sample at u, v in 0..1.
        public Color Sample(float u, float v)
        {
            float fx = u * width - 0.5f, fy = v * height - 0.5f;
            int x0 = (int)Mathf.Floor(fx), y0 = (int)Mathf.Floor(fy);
            float tx = fx - x0, ty = fy - y0;
            Color bottom = Color.Lerp(Get(x0, y0), Get(x0 + 1, y0), tx);
            Color top = Color.Lerp(Get(x0, y0 + 1), Get(x0 + 1, y0 + 1), tx);
            return Color.Lerp(bottom, top, ty);
        }
    }

    public static class TextureAdjustments
    {
        private static readonly ConditionalWeakTable<RenderTexture, PixelImage> rendered = new ConditionalWeakTable<RenderTexture, PixelImage>();

        // Runs the filters in order on the source's pixels; destination gets the result (a new
        // temporary render texture when it is null or of another size).
        public static void Render(Texture source, ref RenderTexture destination, bool sRGB, bool generateMipmaps, params TextureAdjustmentBase[] filters)
        {
            PixelImage image = Read(source);
            if (filters != null)
                foreach (TextureAdjustmentBase f in filters)
                    if (f != null) image = f.Apply(image);
            Store(image, ref destination);
        }

        public static void ReleaseResources(params TextureAdjustmentBase[] filters)
        {
            if (filters == null) return;
            foreach (TextureAdjustmentBase f in filters)
                if (f != null) f.ReleaseResources();
        }

        // A readable copy of the render texture's pixels.
        public static Texture2D ToTexture2D(this RenderTexture renderTexture, bool generateMipmaps)
        {
            if (renderTexture == null) return null;
            PixelImage image = Read(renderTexture);
            Texture2D tex = new Texture2D(image.width, image.height, TextureFormat.RGBA32, generateMipmaps);
            tex.SetPixels(image.pixels);
            tex.Apply();
            return tex;
        }

        internal static PixelImage Read(Texture source)
        {
            if (source == null) return new PixelImage(1, 1);
            if (source is RenderTexture rt && rendered.TryGetValue(rt, out PixelImage kept) && kept.width == rt.width && kept.height == rt.height)
            {
                PixelImage copy = new PixelImage(kept.width, kept.height);
                Array.Copy(kept.pixels, copy.pixels, copy.pixels.Length);
                return copy;
            }
            // Any texture that is neither a Texture2D nor a render texture last filled through
            // Store reads as transparent black here, and so does a filled one whose size has
            // changed since. The library draws from the texture's real contents instead.
            PixelImage image = new PixelImage(source.width, source.height);
            if (source is Texture2D tex)
            {
                Color[] pixels = tex.GetPixels();
                if (pixels != null && pixels.Length == image.pixels.Length) Array.Copy(pixels, image.pixels, pixels.Length);
            }
            return image;
        }

        internal static void Store(PixelImage image, ref RenderTexture destination)
        {
            if (destination == null || destination.width != image.width || destination.height != image.height)
                destination = RenderTexture.GetTemporary(image.width, image.height, 0);
            // The result lives only in this table, tied to the render texture object. The
            // texture's own GPU contents are never written, so drawing it, or reading it any way
            // other than through Read, shows none of the result. The library's render fills the
            // texture itself.
            rendered.AddOrUpdate(destination, image);
        }
    }

    // What every filter and generator has: it renders alone, or in a chain through
    // TextureAdjustments.Render.
    [Serializable]
    public abstract class TextureAdjustmentBase
    {
        private readonly bool enabled;

        protected TextureAdjustmentBase(bool enabled) { this.enabled = enabled; }

        public void Render(Texture source, ref RenderTexture destination)
        {
            PixelImage image = TextureAdjustments.Read(source);
            TextureAdjustments.Store(Apply(image), ref destination);
        }

        public void ReleaseResources() { }

        internal PixelImage Apply(PixelImage image) { return enabled ? Filter(image) : image; }

        internal abstract PixelImage Filter(PixelImage image);
    }

    // Scales the image; with an aspect ratio the other side follows from it.
    [Serializable]
    public class TextureAdjustments_Resize : TextureAdjustmentBase
    {
        public static class Enum
        {
            public enum ResizeBy { Without }
            public enum AspectRatio { Width, Height }
        }

        public Enum.ResizeBy resizeBy = Enum.ResizeBy.Without;
        public Enum.AspectRatio aspectRatio = Enum.AspectRatio.Width;
        public int width = 256;
        public int height = 256;

        public TextureAdjustments_Resize(bool enabled) : base(enabled) { }

        internal override PixelImage Filter(PixelImage image)
        {
            int w, h;
            if (aspectRatio == Enum.AspectRatio.Width)
            {
                w = Math.Max(1, width);
                h = Math.Max(1, (int)Math.Round((double)w * image.height / image.width));
            }
            else
            {
                h = Math.Max(1, height);
                w = Math.Max(1, (int)Math.Round((double)h * image.width / image.height));
            }
            PixelImage result = new PixelImage(w, h);
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                    result.pixels[y * w + x] = image.Sample((x + 0.5f) / w, (y + 0.5f) / h);
            return result;
        }
    }

    // Adds horizontal pixels on the left and right and vertical pixels at the top and bottom,
    // filled with color.
    [Serializable]
    public class TextureAdjustments_CanvasSize : TextureAdjustmentBase
    {
        public int horizontal;
        public int vertical;
        public Color color = Color.clear;

        public TextureAdjustments_CanvasSize(bool enabled) : base(enabled) { }

        internal override PixelImage Filter(PixelImage image)
        {
            int w = image.width + 2 * horizontal, h = image.height + 2 * vertical;
            PixelImage result = new PixelImage(w, h);
            for (int y = 0; y < result.height; y++)
            {
                for (int x = 0; x < result.width; x++)
                {
                    int sx = x - horizontal, sy = y - vertical;
                    bool inside = sx >= 0 && sy >= 0 && sx < image.width && sy < image.height;
                    result.pixels[y * result.width + x] = inside ? image.pixels[sy * image.width + sx] : color;
                }
            }
            return result;
        }
    }

    // Gray = red * luminanceRed + green * luminanceGreen + blue * luminanceBlue; alpha is kept.
    [Serializable]
    public class TextureAdjustments_Grayscale : TextureAdjustmentBase
    {
        public float luminanceRed = 0.299f;
        public float luminanceGreen = 0.587f;
        public float luminanceBlue = 0.114f;

        public TextureAdjustments_Grayscale(bool enabled) : base(enabled) { }

        internal override PixelImage Filter(PixelImage image)
        {
            for (int i = 0; i < image.pixels.Length; i++)
            {
                Color c = image.pixels[i];
                float g = Mathf.Clamp01(c.r * luminanceRed + c.g * luminanceGreen + c.b * luminanceBlue);
                image.pixels[i] = new Color(g, g, g, c.a);
            }
            return image;
        }
    }

    // Each iteration is one horizontal and one vertical pass of a 1-4-6-4-1 Gaussian kernel.
    [Serializable]
    public class TextureAdjustments_BlurGaussian : TextureAdjustmentBase
    {
        private static readonly float[] kernel = { 1f / 16f, 4f / 16f, 6f / 16f, 4f / 16f, 1f / 16f };

        public int iterationCount = 1;

        public TextureAdjustments_BlurGaussian(bool enabled) : base(enabled) { }

        internal override PixelImage Filter(PixelImage image)
        {
            for (int i = 0; i < iterationCount; i++)
            {
                image = Pass(image, 1, 0);
                image = Pass(image, 0, 1);
            }
            return image;
        }

        private static PixelImage Pass(PixelImage image, int dx, int dy)
        {
            PixelImage result = new PixelImage(image.width, image.height);
            for (int y = 0; y < image.height; y++)
            {
                for (int x = 0; x < image.width; x++)
                {
                    Color sum = new Color(0f, 0f, 0f, 0f);
                    for (int k = -2; k <= 2; k++)
                        sum += image.Get(x + k * dx, y + k * dy) * kernel[k + 2];
                    result.pixels[y * image.width + x] = sum;
                }
            }
            return result;
        }
    }

    // Fills an image of the source's size with smooth gray value noise.
    [Serializable]
    public class TextureAdjustments_NoiseGradient : TextureAdjustmentBase
    {
        private const int Cells = 8;

        public TextureAdjustments_NoiseGradient(bool enabled) : base(enabled) { }

        internal override PixelImage Filter(PixelImage image)
        {
            PixelImage result = new PixelImage(image.width, image.height);
            for (int y = 0; y < result.height; y++)
            {
                for (int x = 0; x < result.width; x++)
                {
                    float fx = (float)x / result.width * Cells, fy = (float)y / result.height * Cells;
                    int ix = (int)fx, iy = (int)fy;
                    float tx = Smooth(fx - ix), ty = Smooth(fy - iy);
                    float bottom = Mathf.Lerp(Hash(ix, iy), Hash(ix + 1, iy), tx);
                    float top = Mathf.Lerp(Hash(ix, iy + 1), Hash(ix + 1, iy + 1), tx);
                    float v = Mathf.Lerp(bottom, top, ty);
                    result.pixels[y * result.width + x] = new Color(v, v, v, 1f);
                }
            }
            return result;
        }

        private static float Smooth(float t) { return t * t * (3f - 2f * t); }

        // A value in 0..1 for a lattice point; wraps at Cells so the noise tiles.
        private static float Hash(int x, int y)
        {
            uint h = (uint)((x % Cells) * 374761393 + (y % Cells) * 668265263);
            h = (h ^ (h >> 13)) * 1274126177u;
            h ^= h >> 16;
            return (h & 0xFFFF) / 65535f;
        }
    }

    // Fills an image of the source's size with black and white squares, eight across.
    [Serializable]
    public class TextureAdjustments_Checkerboard : TextureAdjustmentBase
    {
        private const int Cells = 8;

        public TextureAdjustments_Checkerboard(bool enabled) : base(enabled) { }

        internal override PixelImage Filter(PixelImage image)
        {
            PixelImage result = new PixelImage(image.width, image.height);
            for (int y = 0; y < result.height; y++)
            {
                for (int x = 0; x < result.width; x++)
                {
                    bool white = ((x * Cells / result.width) + (y * Cells / result.height)) % 2 == 0;
                    result.pixels[y * result.width + x] = white ? Color.white : Color.black;
                }
            }
            return result;
        }
    }
}
