// Stand-in for the Unity engine (UnityEngine): Texture and Texture2D with real pixel arrays (stored as
// the format keeps them: 8 bits a channel, alpha 1 in formats without alpha), and Sprite.
using System;

namespace UnityEngine
{
    public enum TextureFormat
    {
        Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12,
        RGBA4444 = 13, BGRA32 = 14, RGBAHalf = 17, RGBAFloat = 20, PVRTC_RGB4 = 32, PVRTC_RGBA4 = 33, ETC_RGB4 = 34
    }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1 }

    public partial class Texture : Object
    {
        protected int m_Width, m_Height;
        public virtual int width { get { return m_Width; } set { m_Width = value; } }
        public virtual int height { get { return m_Height; } set { m_Height = value; } }
        public TextureWrapMode wrapMode = TextureWrapMode.Repeat;
    }

    public sealed partial class Texture2D : Texture
    {
        Color[] m_Pixels;
        TextureFormat m_Format;
        static Texture2D s_Black;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        /// <summary>
        /// The mipmap argument is ignored and only the one full-size level of pixels is kept; Unity
        /// builds a mip chain when it is true.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            m_Width = width; m_Height = height; m_Format = format;
            // A new texture starts as Unity's grey-white (205, 205, 205, 205).
            m_Pixels = new Color[width * height];
            Color init = Store(new Color(205 / 255f, 205 / 255f, 205 / 255f, 205 / 255f));
            for (int i = 0; i < m_Pixels.Length; i++) m_Pixels[i] = init;
        }

        public TextureFormat format { get { return m_Format; } }
        public override int width { get { return m_Width; } set { throw new Exception("Texture2D width is read-only; use Resize."); } }
        public override int height { get { return m_Height; } set { throw new Exception("Texture2D height is read-only; use Resize."); } }

        // A 4x4 shared texture, as Unity's: black is (0, 0, 0, 0).
        public static Texture2D blackTexture { get { return s_Black ?? (s_Black = Filled("black", new Color(0f, 0f, 0f, 0f))); } }
        static Texture2D Filled(string name, Color c)
        {
            var t = new Texture2D(4, 4, TextureFormat.RGBA32, false) { name = name };
            for (int i = 0; i < t.m_Pixels.Length; i++) t.m_Pixels[i] = c;
            return t;
        }

        bool HasAlpha { get { return m_Format != TextureFormat.RGB24 && m_Format != TextureFormat.RGB565 && m_Format != TextureFormat.DXT1 && m_Format != TextureFormat.PVRTC_RGB4 && m_Format != TextureFormat.ETC_RGB4; } }
        bool IsFloat { get { return m_Format == TextureFormat.RGBAHalf || m_Format == TextureFormat.RGBAFloat; } }

        Color Store(Color c)
        {
            if (!IsFloat) c = (Color)(Color32)c;
            if (m_Format == TextureFormat.Alpha8) c = new Color(1f, 1f, 1f, c.a);
            else if (!HasAlpha) c.a = 1f;
            return c;
        }

        int Wrap(int v, int size)
        {
            if (wrapMode == TextureWrapMode.Clamp) return v < 0 ? 0 : v >= size ? size - 1 : v;
            v %= size;
            return v < 0 ? v + size : v;
        }

        // Out-of-range coordinates are clamped or repeated by wrapMode, as in Unity.
        public Color GetPixel(int x, int y)
        {
            if (m_Width == 0 || m_Height == 0) return Color.clear;
            return m_Pixels[Wrap(y, m_Height) * m_Width + Wrap(x, m_Width)];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= m_Width || y >= m_Height) return;
            m_Pixels[y * m_Width + x] = Store(color);
        }

        // Pixel centres sit at (i + 0.5) / size; neighbours beyond the edge follow wrapMode.
        public Color GetPixelBilinear(float u, float v)
        {
            if (m_Width == 0 || m_Height == 0) return Color.clear;
            float x = u * m_Width - 0.5f, y = v * m_Height - 0.5f;
            int x0 = (int)Math.Floor(x), y0 = (int)Math.Floor(y);
            float fx = x - x0, fy = y - y0;
            Color bottom = Color.Lerp(GetPixel(x0, y0), GetPixel(x0 + 1, y0), fx);
            Color top = Color.Lerp(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), fx);
            return Color.Lerp(bottom, top, fy);
        }

        public Color[] GetPixels() { return (Color[])m_Pixels.Clone(); }

        public void SetPixels(Color[] colors) { SetPixels(0, 0, m_Width, m_Height, colors); }
        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            if (colors == null || colors.Length < blockWidth * blockHeight)
                throw new ArgumentException("Array size must be at least width*height");
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++) m_Pixels[(y + j) * m_Width + x + i] = Store(colors[j * blockWidth + i]);
        }

        // Pixels are always readable here: Apply has nothing to upload.
        public void Apply() { }
    }

    public sealed partial class Sprite : Object
    {
        Texture2D m_Texture;
        Rect m_Rect;
        float m_PixelsPerUnit;

        Sprite() { }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f, 0, SpriteMeshType.Tight, Vector4.zero); }
        /// <summary>
        /// Only texture, rect and pixelsPerUnit are kept, so pivot, extrude, meshType and border
        /// are ignored; Unity's Sprite keeps the pivot and border it was created with.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType, Vector4 border)
        {
            if (texture == null) return null;
            return new Sprite
            {
                m_Texture = texture, m_Rect = rect, m_PixelsPerUnit = pixelsPerUnit, name = texture.name
            };
        }

        public Texture2D texture { get { return m_Texture; } }
        public Rect rect { get { return m_Rect; } }
        public float pixelsPerUnit { get { return m_PixelsPerUnit; } }
    }

    public enum SpriteMeshType { FullRect = 0, Tight = 1 }
}
