/*
 * Stand-in for the Unity engine (a host, not rebuilt): textures, render textures, Graphics.Blit,
 * materials and shaders, all as pixels in memory. Row 0 is the bottom row, as in the engine; PNG
 * decoding and encoding is handed on to StbImageSharp and StbImageWriteSharp.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum TextureFormat { RGBA32 }
    public enum TextureWrapMode { Repeat, Clamp }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum RenderTextureFormat { ARGB32 }
    public enum RenderTextureReadWrite { Default, Linear, sRGB }

    public class Texture : Object
    {
        internal Color[] pixels;

        internal Texture(int width, int height, int depth = 1) => Resize(width, height, depth);

        public int width { get; private set; }
        public int height { get; private set; }
        public TextureWrapMode wrapMode { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public int anisoLevel { get; set; } = 1;
        public bool isDataSRGB { get; internal set; } = true;

        internal void Resize(int width, int height, int depth = 1)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height * depth];
        }

        int Wrap(int value, int size) => wrapMode == TextureWrapMode.Clamp
            ? Math.Clamp(value, 0, size - 1)
            : ((value % size) + size) % size;

        internal Color Texel(int x, int y) => pixels[Wrap(y, height) * width + Wrap(x, width)];

        // Samples between the four nearest texel centres of slice 0.
        internal Color Bilinear(float u, float v)
        {
            float x = u * width - 0.5f, y = v * height - 0.5f;
            int x0 = (int)Math.Floor(x), y0 = (int)Math.Floor(y);
            float fx = x - x0, fy = y - y0;
            Color bottom = Lerp(Texel(x0, y0), Texel(x0 + 1, y0), fx);
            Color top = Lerp(Texel(x0, y0 + 1), Texel(x0 + 1, y0 + 1), fx);
            return Lerp(bottom, top, fy);
        }

        static Color Lerp(Color a, Color b, float t) =>
            new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) : base(width, height) { }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && x < width && y >= 0 && y < height) pixels[y * width + x] = color;
        }

        public Color GetPixel(int x, int y) => Texel(x, y);

        public void SetPixels(Color[] colors)
        {
            if (colors.Length < pixels.Length) throw new ArgumentException("Array size must be at least width*height");
            Array.Copy(colors, pixels, pixels.Length);
        }

        public Color[] GetPixels() => (Color[])pixels.Clone();

        /// <summary>
        /// The mipLevel argument is ignored because the stub keeps no mipmaps; Unity samples the
        /// given level.
        /// </summary>
        public Color GetPixelBilinear(float u, float v, int mipLevel) => Bilinear(u, v);

        /// <summary>
        /// Empty here; in Unity Apply uploads the changed pixels to the GPU, while this stub reads
        /// and writes its pixel array directly.
        /// </summary>
        public void Apply() { }

        // Copies the source rectangle of the active render texture to (destX, destY).
        public void ReadPixels(Rect source, int destX, int destY)
        {
            var from = RenderTexture.active;
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                    SetPixel(destX + x, destY + y, from.Texel((int)source.x + x, (int)source.y + y));
        }

        public bool LoadImage(byte[] data)
        {
            var image = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
            Resize(image.Width, image.Height);
            for (int i = 0; i < pixels.Length; i++)
            {
                int row = image.Height - 1 - i / image.Width, offset = (row * image.Width + i % image.Width) * 4;
                pixels[i] = new Color(image.Data[offset] / 255f, image.Data[offset + 1] / 255f, image.Data[offset + 2] / 255f, image.Data[offset + 3] / 255f);
            }
            // Always true in this stub; Unity's LoadImage returns false for data it cannot load.
            return true;
        }

        public byte[] EncodeToPNG()
        {
            var data = new byte[pixels.Length * 4];
            for (int i = 0; i < pixels.Length; i++)
            {
                var c = pixels[i];
                int row = height - 1 - i / width, offset = (row * width + i % width) * 4;
                data[offset] = ToByte(c.r);
                data[offset + 1] = ToByte(c.g);
                data[offset + 2] = ToByte(c.b);
                data[offset + 3] = ToByte(c.a);
            }
            using var stream = new MemoryStream();
            new StbImageWriteSharp.ImageWriter().WritePng(data, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
            return stream.ToArray();
        }

        static byte ToByte(float value) => (byte)Math.Round(Math.Clamp(value, 0f, 1f) * 255f);
    }

    public class Texture2DArray : Texture
    {
        /// <summary>
        /// The format and mipChain arguments are ignored: pixels are always float colours and no
        /// mipmaps are made, unlike Unity.
        /// </summary>
        public Texture2DArray(int width, int height, int depth, TextureFormat textureFormat, bool mipChain) : base(width, height, depth)
        {
            this.depth = depth;
        }

        public int depth { get; }

        public void SetPixels(Color[] colors, int arrayElement) =>
            Array.Copy(colors, 0, pixels, arrayElement * width * height, width * height);

        public Color[] GetPixels(int arrayElement) => pixels.Skip(arrayElement * width * height).Take(width * height).ToArray();

        public void Apply() { }
    }

    public class RenderTexture : Texture
    {
        RenderTexture(int width, int height) : base(width, height) { }

        public static RenderTexture active { get; set; }

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer = 0, RenderTextureFormat format = RenderTextureFormat.ARGB32, RenderTextureReadWrite readWrite = RenderTextureReadWrite.Default) =>
            new RenderTexture(width, height) { isDataSRGB = readWrite != RenderTextureReadWrite.Linear };

        /// <summary>
        /// Empty here; Unity returns the texture to its pool, while GetTemporary here makes a new
        /// one every time.
        /// </summary>
        public static void ReleaseTemporary(RenderTexture temp) { }
    }

    public static class Graphics
    {
        // Fills the target by sampling the source at each target texel's centre; at the same size
        // that is a plain copy. As in a linear colour-space project, an sRGB source is read as
        // linear values and an sRGB target stores them encoded again, so only a mismatch of the
        // two changes the values.
        public static void Blit(Texture source, RenderTexture dest)
        {
            bool sameSize = source.width == dest.width && source.height == dest.height;
            bool convert = source.isDataSRGB != dest.isDataSRGB;
            for (int y = 0; y < dest.height; y++)
                for (int x = 0; x < dest.width; x++)
                {
                    int i = y * dest.width + x;
                    var c = sameSize ? source.pixels[i] : source.Bilinear((x + 0.5f) / dest.width, (y + 0.5f) / dest.height);
                    if (convert)
                        c = new Color(Convert(c.r, source.isDataSRGB), Convert(c.g, source.isDataSRGB), Convert(c.b, source.isDataSRGB), c.a);
                    dest.pixels[i] = c;
                }
        }

        // The sRGB transfer curve, decoding when toLinear is set and encoding otherwise.
        static float Convert(float value, bool toLinear) => toLinear
            ? (value <= 0.04045f ? value / 12.92f : (float)Math.Pow((value + 0.055f) / 1.055f, 2.4))
            : (value <= 0.0031308f ? value * 12.92f : 1.055f * (float)Math.Pow(value, 1 / 2.4) - 0.055f);
    }

    public class Shader : Object
    {
        internal readonly string[] properties;

        // The properties this shader declares; the host gives them as the shader asset would.
        public Shader(string name, params string[] properties)
        {
            this.name = name;
            this.properties = properties;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public Material(Shader shader) => this.shader = shader;

        public Shader shader { get; set; }

        public bool HasProperty(string name) => shader != null && shader.properties.Contains(name);

        public void SetFloat(string name, float value) => values[name] = value;

        public float GetFloat(string name) => values.TryGetValue(name, out var value) ? (float)value : 0f;

        public void SetTexture(string name, Texture value) => values[name] = value;

        public Texture GetTexture(string name) => values.TryGetValue(name, out var value) ? (Texture)value : null;

        public void SetFloatArray(string name, float[] value) => values[name] = value.ToArray();

        public float[] GetFloatArray(string name) => values.TryGetValue(name, out var value) ? ((float[])value).ToArray() : null;

        public Texture mainTexture
        {
            get => GetTexture("_MainTex");
            set => SetTexture("_MainTex", value);
        }

        public Vector2 mainTextureScale { get; set; } = new Vector2(1, 1);
    }
}
