// Headless stand-in for the game engine's rendering types (renderers, materials, textures, meshes, lights, quality): plain state, no drawing.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Shader : Object
    {
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>();
        readonly Dictionary<string, float> _floats = new Dictionary<string, float>();
        readonly Dictionary<string, Vector4> _vectors = new Dictionary<string, Vector4>();
        readonly Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, Vector2> _offsets = new Dictionary<string, Vector2>();
        readonly Dictionary<string, Vector2> _scales = new Dictionary<string, Vector2>();

        public Material() { name = "Material"; }
        public Material(Material source)
        {
            name = source != null ? source.name : "Material";
            if (source == null) return;
            shader = source.shader;
            renderQueue = source.renderQueue;
            CopyPropertiesFromMaterial(source);
        }

        public Shader shader { get; set; }
        public int renderQueue { get; set; } = -1;
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }

        public void SetColor(string p, Color c) => _colors[p] = c;
        public Color GetColor(string p) => _colors.TryGetValue(p, out Color c) ? c : Color.white;
        public void SetTexture(string p, Texture t) => _textures[p] = t;
        public Texture GetTexture(string p) => _textures.TryGetValue(p, out Texture t) ? t : null;
        public void SetTextureOffset(string p, Vector2 v) => _offsets[p] = v;
        public Vector2 GetTextureOffset(string p) => _offsets.TryGetValue(p, out Vector2 v) ? v : Vector2.zero;
        public void CopyPropertiesFromMaterial(Material m)
        {
            foreach (var kv in m._colors) _colors[kv.Key] = kv.Value;
            foreach (var kv in m._floats) _floats[kv.Key] = kv.Value;
            foreach (var kv in m._vectors) _vectors[kv.Key] = kv.Value;
            foreach (var kv in m._textures) _textures[kv.Key] = kv.Value;
            foreach (var kv in m._offsets) _offsets[kv.Key] = kv.Value;
            foreach (var kv in m._scales) _scales[kv.Key] = kv.Value;
        }
    }

    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, RGBA4444 = 13 }
    public enum TextureWrapMode { Repeat, Clamp }
    public enum FilterMode { Point, Bilinear, Trilinear }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        Color[] _pixels;
        public TextureFormat format { get; private set; }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }
        /// <summary>
        /// The mipmap argument is ignored, and no mip levels are kept; the engine builds a mip
        /// chain when it is true.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            base.width = width; base.height = height; this.format = format;
            _pixels = new Color[Math.Max(0, width * height)];
        }

        /// <summary>
        /// A coordinate outside the texture indexes the flat array directly, so it lands in another
        /// row or throws. The engine clamps or repeats it according to the texture's wrap mode.
        /// </summary>
        public void SetPixel(int x, int y, Color color) => _pixels[y * width + x] = color;
        public void Apply() { }
    }

    public class Mesh : Object
    {
    }

    public class Renderer : Component
    {
        // The material copy each renderer made for itself; a field copy (Instantiate) does not carry it over.
        static readonly ConditionalWeakTable<Renderer, Material> _own = new ConditionalWeakTable<Renderer, Material>();
        Material _material;

        public bool enabled { get; set; } = true;

        // Like the engine: reading `material` gives this renderer its own copy of the shared one.
        public Material material
        {
            get
            {
                if (_material != null && _own.TryGetValue(this, out Material mine) && ReferenceEquals(mine, _material)) return _material;
                _material = _material == null ? new Material() : new Material(_material) { name = _material.name + " (Instance)" };
                _own.AddOrUpdate(this, _material);
                return _material;
            }
            set
            {
                _material = value;
                if (value == null) _own.Remove(this); else _own.AddOrUpdate(this, value);
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        readonly List<Vector3> _positions = new List<Vector3>();
        public float startWidth { get; private set; } = 1f;
        public float endWidth { get; private set; } = 1f;
        public Color startColor { get; private set; } = Color.white;
        public Color endColor { get; private set; } = Color.white;
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
        public void SetVertexCount(int count)
        {
            count = Math.Max(0, count);
            while (_positions.Count < count) _positions.Add(Vector3.zero);
            if (_positions.Count > count) _positions.RemoveRange(count, _positions.Count - count);
        }
        public void SetPosition(int index, Vector3 p)
        {
            if (index < 0 || index >= _positions.Count) throw new ArgumentOutOfRangeException(nameof(index));
            _positions[index] = p;
        }
    }

    public enum LightType { Spot = 0, Directional = 1, Point = 2, Area = 3 }
    public enum LightShadows { None, Hard, Soft }

    public class Light : Behaviour
    {
        public LightType type { get; set; } = LightType.Point;
        public float intensity { get; set; } = 1f;
    }

    public static class QualitySettings
    {
        /// <summary>
        /// The list is fixed at these four names in this order, whatever the project defines; the
        /// engine reads the quality levels from the project's settings.
        /// </summary>
        static readonly string[] _names = { "Good", "Simple", "Fast", "Fastest" };
        static int _level;
        public static string[] names => (string[])_names.Clone();
        public static int GetQualityLevel() => _level;
        public static void SetQualityLevel(int index) => SetQualityLevel(index, true);
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { _level = Mathf.Clamp(index, 0, _names.Length - 1); }
        public static int antiAliasing { get; set; }
    }
}
