// Stand-in for the Unity engine: renderers, sprites, textures, meshes, text, cameras, particles and audio.
// Nothing is drawn or played: the components hold their values.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Renderer : Component
    {
        bool m_Enabled = true;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public int sortingOrder;
        Material m_Material;
        public Material material { get { return m_Material ?? (m_Material = new Material((Shader)null) { name = "Default" }); } set { m_Material = value; } }
        /// <summary>
        /// Unity returns every material of the renderer. Here the array always holds just the
        /// single material, and setting it keeps only the first entry.
        /// </summary>
        public Material[] materials { get { return new[] { material }; } set { if (value != null && value.Length > 0) material = value[0]; } }
        public bool isVisible { get { return m_Enabled && gameObject.activeInHierarchy; } }
        internal virtual Vector2 LocalSize { get { return Vector2.one; } }
        /// <summary>
        /// Unity fits the bounds to what is drawn, so they move with the sprite's pivot and follow
        /// rotation. Here the box is centred on the transform's position, ignores rotation and
        /// pivot, and has no depth. A 100×100-pixel sprite at 100 pixels per unit under a scale of
        /// (2, 1, 1) gives a 2×1 box.
        /// </summary>
        public Bounds bounds
        {
            get
            {
                var s = transform.lossyScale; var size = LocalSize;
                return new Bounds(transform.position, new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), 0));
            }
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        internal override Vector2 LocalSize { get { return sprite != null ? (Vector2)sprite.bounds.size : Vector2.zero; } }
    }

    public sealed class MeshRenderer : Renderer { }

    public sealed class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public int[] triangles = new int[0];
        public Color[] colors = new Color[0];
        public Vector3[] normals = new Vector3[0];
        public Bounds bounds;
        /// <summary>
        /// Unity derives normals from the triangles. Here every vertex gets Vector3.back, whatever
        /// the mesh's shape.
        /// </summary>
        public void RecalculateNormals() { normals = new Vector3[vertices.Length]; for (int i = 0; i < normals.Length; i++) normals[i] = Vector3.back; }
        public void RecalculateBounds()
        {
            if (vertices.Length == 0) { bounds = new Bounds(); return; }
            var b = new Bounds(vertices[0], Vector3.zero);
            foreach (var v in vertices) b.Encapsulate(v);
            bounds = b;
        }
    }

    public sealed class LineRenderer : Renderer
    {
        Vector3[] m_Positions = new Vector3[2];
        public float startWidth = 1f, endWidth = 1f;
        public Color startColor = Color.white, endColor = Color.white;
        public int positionCount { get { return m_Positions.Length; } set { Array.Resize(ref m_Positions, value); } }
        public void SetVertexCount(int count) { positionCount = count; }
        public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum TextAlignment { Left, Center, Right }
    public enum HorizontalWrapMode { Wrap, Overflow }
    public enum VerticalWrapMode { Truncate, Overflow }

    [RequireComponent(typeof(MeshRenderer))]
    public sealed class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
        public int fontSize;
        public float lineSpacing = 1f;
        public TextAnchor anchor;
        public TextAlignment alignment;
        public Font font;
    }

    public sealed class Font : Object
    {
        public Material material = new Material((Shader)null);
        public Font() { }
    }

    public struct TextGenerationSettings
    {
        public Font font;
        public int fontSize;
        public float lineSpacing;
        public Vector2 generationExtents;
        public HorizontalWrapMode horizontalOverflow;
        public VerticalWrapMode verticalOverflow;
    }

    // Lays text out in lines: a line ends at a newline or, when wrapping, where it would pass the width
    // (a character is taken as fontSize wide, half that for ASCII).
    public sealed class TextGenerator
    {
        public int lineCount { get; private set; }

        public bool Populate(string str, TextGenerationSettings settings)
        {
            int lines = 1; float x = 0; float size = settings.fontSize > 0 ? settings.fontSize : 14;
            float width = settings.generationExtents.x;
            foreach (var ch in str ?? "")
            {
                if (ch == '\n') { lines++; x = 0; continue; }
                float w = ch < 128 ? size / 2 : size;
                if (settings.horizontalOverflow == HorizontalWrapMode.Wrap && width > 0 && x + w > width) { lines++; x = 0; }
                x += w;
            }
            lineCount = lines;
            return true;
        }
    }

    public class Shader : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Shader shader;
        public Material(Shader shader) { this.shader = shader; }
        internal Material() { }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public sealed class Texture2D : Texture
    {
        public Texture2D() : this(2, 2) { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        /// <summary>
        /// The format and mipmap arguments are ignored here. Unity creates the texture with that
        /// format and, when asked, with a mip chain.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

        // A blank (transparent) PNG of the texture's size.
        public byte[] EncodeToPNG()
        {
            int w = Math.Max(1, width), h = Math.Max(1, height);
            var raw = new byte[h * (w * 4 + 1)];
            using var ms = new MemoryStream();
            ms.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var ihdr = new byte[13];
            WriteInt(ihdr, 0, w); WriteInt(ihdr, 4, h); ihdr[8] = 8; ihdr[9] = 6;
            Chunk(ms, "IHDR", ihdr);
            using (var z = new MemoryStream())
            {
                using (var zs = new ZLibStream(z, CompressionLevel.Fastest, true)) zs.Write(raw);
                Chunk(ms, "IDAT", z.ToArray());
            }
            Chunk(ms, "IEND", new byte[0]);
            return ms.ToArray();
        }

        // Reads the size from a PNG's header; the pixels stay blank.
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24 || data[0] != 137 || data[1] != 80) return false;
            width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
            height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            return true;
        }

        static void WriteInt(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var len = new byte[4]; WriteInt(len, 0, data.Length); s.Write(len);
            var td = new byte[4 + data.Length];
            for (int i = 0; i < 4; i++) td[i] = (byte)type[i];
            Buffer.BlockCopy(data, 0, td, 4, data.Length);
            s.Write(td);
            var crc = new byte[4]; WriteInt(crc, 0, (int)Mathf.Crc32(td)); s.Write(crc);
        }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;
        /// <summary>
        /// Unity offsets a sprite's bounds by its pivot. Here they are always centred on the
        /// origin, with the rect size divided by pixels per unit.
        /// </summary>
        public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0)); } }

        public Sprite() { texture = new Texture2D(); rect = new Rect(0, 0, 100, 100); }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f); }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture != null ? texture.name : "" };
        }
    }

    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 3.2f;
        public Rect rect = new Rect(0, 0, 1, 1);
        public int cullingMask = -1;

        public static Camera main
        {
            get
            {
                foreach (var c in FindObjectsOfType<Camera>()) if (c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        public float aspect { get { return Screen.width / (float)Screen.height; } }

        /// <summary>
        /// Unity uses the camera's projection, rotation and viewport rect. Here every camera is
        /// taken as orthographic, unrotated and covering the whole screen.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2f - 1f) * orthographicSize * aspect,
                               c.y + (p.y / Screen.height * 2f - 1f) * orthographicSize, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(((p.x - c.x) / (orthographicSize * aspect) + 1f) / 2f * Screen.width,
                               ((p.y - c.y) / orthographicSize + 1f) / 2f * Screen.height, p.z - c.z);
        }
    }

    public sealed class ParticleSystem : Component
    {
        bool m_Playing;
        public bool enableEmission = true;
        public bool isPlaying { get { return m_Playing; } }
        public void Play() { m_Playing = true; }
        public void Stop() { m_Playing = false; }
    }

    public sealed class Canvas : Behaviour { }

    public sealed class CanvasGroup : Behaviour
    {
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    public sealed class AudioClip : Object { }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute;
        public bool loop;
        bool m_Playing;
        public bool isPlaying { get { return m_Playing; } }
        /// <summary>
        /// Unity clears isPlaying once a clip that does not loop has ended. Here it stays true
        /// until Stop, since nothing plays.
        /// </summary>
        public void Play() { m_Playing = clip != null; }
        public void Stop() { m_Playing = false; }
    }

    public static class Handheld
    {
        /// <summary>The movies asked to play, newest last (nothing is shown).</summary>
        public static readonly System.Collections.Generic.List<string> PlayedMovies = new System.Collections.Generic.List<string>();
        public static bool PlayFullScreenMovie(string path) { PlayedMovies.Add(path); return true; }
    }
}
