// Stand-in for Unity's renderer objects: Shader, Material, Texture2D (a pixel buffer; ReadPixels
// reads the blank screen, EncodeToPNG writes a real PNG), Mesh, MeshFilter, MeshRenderer and
// colliders. Nothing is drawn; each keeps what is set on it.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Shader : Object
    {
        /// <summary>
        /// Every name gives a new Shader here, with no lookup; Unity's Shader.Find returns null for
        /// a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public readonly Shader shader;
        public Texture mainTexture;
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Material(Shader shader) { this.shader = shader; name = shader == null ? "Material" : shader.name; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { float v; return floats.TryGetValue(name, out v) ? v : 0f; }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public enum TextureFormat { RGB24 = 3, DXT1 = 10 }

    public class Texture2D : Texture
    {
        public readonly TextureFormat format;
        byte[] pixels;
        public Texture2D(int w, int h, TextureFormat f, bool mip) { width = w; height = h; format = f; pixels = new byte[w * h * 3]; }

        /// <summary>The screen is blank: the rectangle read is black.</summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            for (int y = destY; y < Math.Min(height, destY + (int)source.height); y++)
                Array.Clear(pixels, (y * width + destX) * 3, Math.Max(0, Math.Min(width - destX, (int)source.width)) * 3);
        }

        /// <summary>
        /// Does nothing here; Unity compresses the texture, changing its format and raw data.
        /// </summary>
        public void Compress(bool highQuality) { }
        /// <summary>Nothing is drawn, so there is no upload to make.</summary>
        public void Apply() { }
        public void LoadRawTextureData(byte[] data) { pixels = (byte[])data.Clone(); }
        public byte[] GetRawTextureData() { return pixels; }

        /// <summary>
        /// Keeps the file bytes themselves as the pixel buffer and only reads width and height from
        /// a PNG or GIF header; Unity decodes PNG or JPG into pixels and does not read GIF.
        /// </summary>
        internal void LoadImage(byte[] data)
        {
            pixels = data ?? new byte[0];
            if (pixels.Length >= 24 && pixels[0] == 0x89 && pixels[1] == (byte)'P')
            {
                width = pixels[16] << 24 | pixels[17] << 16 | pixels[18] << 8 | pixels[19];
                height = pixels[20] << 24 | pixels[21] << 16 | pixels[22] << 8 | pixels[23];
            }
            else if (pixels.Length >= 10 && pixels[0] == (byte)'G' && pixels[1] == (byte)'I' && pixels[2] == (byte)'F')
            {
                width = pixels[6] | pixels[7] << 8;
                height = pixels[8] | pixels[9] << 8;
            }
        }

        /// <summary>An 8-bit RGB PNG of the buffer (rows stored bottom-up, as Unity's are).</summary>
        public byte[] EncodeToPNG()
        {
            MemoryStream raw = new MemoryStream();
            using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
                for (int y = height - 1; y >= 0; y--)
                {
                    z.WriteByte(0);
                    z.Write(pixels, y * width * 3, width * 3);
                }
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
            byte[] header = new byte[13];
            BigEndian(header, 0, width);
            BigEndian(header, 4, height);
            header[8] = 8;
            header[9] = 2;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void BigEndian(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] head = new byte[8];
            BigEndian(head, 0, data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            s.Write(head, 0, 8);
            s.Write(data, 0, data.Length);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= i < 8 ? head[i] : data[i - 8];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            byte[] tail = new byte[4];
            BigEndian(tail, 0, (int)~crc);
            s.Write(tail, 0, 4);
        }
    }

    public class Mesh : Object
    {
        public readonly List<CombineInstance> parts = new List<CombineInstance>();
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes) { parts.Clear(); parts.AddRange(combine); }
    }

    public struct CombineInstance
    {
        public Mesh mesh;
        public Matrix4x4 transform;
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
        public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
    }

    public class Renderer : Component
    {
        public Material[] sharedMaterials = new Material[0];
        public Material sharedMaterial
        {
            get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
            set { sharedMaterials = new Material[] { value }; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }
}
