// Stand-in for the engine's textures, sprites and audio clips: they keep their size (read from the
// image or WAV header) and what is set on them; nothing is decoded or drawn.
using System;

namespace UnityEngine
{
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp, Mirror, MirrorOnce }
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7 }

    public partial class Texture : Object
    {
        protected int w, h;
        public virtual int width { get { return w; } set { w = value; } }
        public virtual int height { get { return h; } set { h = value; } }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;

        // Stand-in only: the text a camera drew into this texture (no pixels are drawn), which the
        // host prints for the image that shows it.
        public string renderedText { get; internal set; }
        public TextureWrapMode wrapMode { get; set; }
    }

    public partial class Texture2D : Texture
    {
        public TextureFormat format { get; private set; }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        /// <summary>
        /// The mipChain argument is ignored and no pixel storage is made, unlike Unity, where this
        /// constructor allocates the texture's pixels and, when mipChain is true, its mipmap
        /// levels.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            w = width;
            h = height;
            format = textureFormat;
        }

        // Takes the size from a PNG, JPEG or GIF header; false for data that is none of these.
        public bool LoadImage(byte[] data)
        {
            // Only the size changes here: format keeps what the constructor set, while Unity's
            // LoadImage decodes the pixels and may change the texture's format to suit the loaded
            // data.
            if (!ImageSize(data, out int width, out int height)) return false;
            renderedText = null;
            w = width;
            h = height;
            return true;
        }

        internal static bool ImageSize(byte[] d, out int width, out int height)
        {
            width = height = 0;
            if (d == null || d.Length < 24) return false;
            if (d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
            {
                width = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
                height = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
                return true;
            }
            if (d[0] == 'G' && d[1] == 'I' && d[2] == 'F')
            {
                width = d[6] | (d[7] << 8);
                height = d[8] | (d[9] << 8);
                return true;
            }
            if (d[0] == 0xFF && d[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < d.Length)
                {
                    if (d[i] != 0xFF) { i++; continue; }
                    byte marker = d[i + 1];
                    int length = (d[i + 2] << 8) | d[i + 3];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        height = (d[i + 5] << 8) | d[i + 6];
                        width = (d[i + 7] << 8) | d[i + 8];
                        return true;
                    }
                    i += 2 + length;
                }
            }
            return false;
        }
    }

    public partial class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture?.name ?? "" };
        }
    }

    public partial class AudioClip : Object
    {
        public int samples { get; private set; }
        public int frequency { get; private set; } = 44100;
        public int channels { get; private set; } = 2;
        public float length => frequency > 0 ? (float)samples / frequency : 0f;

        // A clip with the length a WAV file's header gives.
        internal static AudioClip FromWav(byte[] d)
        {
            AudioClip clip = new AudioClip();
            if (d.Length < 44 || d[0] != 'R' || d[8] != 'W') return clip;
            int pos = 12, bits = 16, dataSize = 0;
            while (pos + 8 <= d.Length)
            {
                string id = System.Text.Encoding.ASCII.GetString(d, pos, 4);
                int size = BitConverter.ToInt32(d, pos + 4);
                if (id == "fmt ")
                {
                    clip.channels = BitConverter.ToInt16(d, pos + 10);
                    clip.frequency = BitConverter.ToInt32(d, pos + 12);
                    bits = BitConverter.ToInt16(d, pos + 22);
                }
                else if (id == "data")
                {
                    dataSize = Math.Min(size, d.Length - pos - 8);
                    break;
                }
                pos += 8 + size + (size & 1);
            }
            int frame = Math.Max(1, clip.channels * bits / 8);
            clip.samples = dataSize / frame;
            return clip;
        }
    }
}
