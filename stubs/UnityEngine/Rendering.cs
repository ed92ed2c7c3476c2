// Headless stand-in for the game engine's rendering types (renderers, materials, textures, meshes, lights, quality): plain state, no drawing.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
        public int renderQueue { get; set; } = 2000;
        public bool isSupported => true;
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
        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : "Material"; }
        public Material(string contents) { name = "Material"; }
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
        public Vector2 mainTextureScale { get => GetTextureScale("_MainTex"); set => SetTextureScale("_MainTex", value); }

        public void SetColor(string p, Color c) => _colors[p] = c;
        public Color GetColor(string p) => _colors.TryGetValue(p, out Color c) ? c : Color.white;
        public void SetFloat(string p, float v) => _floats[p] = v;
        public float GetFloat(string p) => _floats.TryGetValue(p, out float v) ? v : 0f;
        public void SetInt(string p, int v) => _floats[p] = v;
        public int GetInt(string p) => (int)GetFloat(p);
        public void SetVector(string p, Vector4 v) => _vectors[p] = v;
        public Vector4 GetVector(string p) => _vectors.TryGetValue(p, out Vector4 v) ? v : Vector4.zero;
        public void SetTexture(string p, Texture t) => _textures[p] = t;
        public Texture GetTexture(string p) => _textures.TryGetValue(p, out Texture t) ? t : null;
        public void SetTextureOffset(string p, Vector2 v) => _offsets[p] = v;
        public Vector2 GetTextureOffset(string p) => _offsets.TryGetValue(p, out Vector2 v) ? v : Vector2.zero;
        public void SetTextureScale(string p, Vector2 v) => _scales[p] = v;
        public Vector2 GetTextureScale(string p) => _scales.TryGetValue(p, out Vector2 v) ? v : Vector2.one;
        public bool HasProperty(string p) => true;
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
        public TextureWrapMode wrapMode { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public int anisoLevel { get; set; } = 1;
        public float mipMapBias { get; set; }
    }

    public class Texture2D : Texture
    {
        Color[] _pixels;
        public TextureFormat format { get; private set; }
        public int mipmapCount => 1;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            base.width = width; base.height = height; this.format = format;
            _pixels = new Color[Math.Max(0, width * height)];
        }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear) : this(width, height, format, mipmap) { }

        int Index(int x, int y) => Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1);
        public void SetPixel(int x, int y, Color c) { if (_pixels.Length > 0) _pixels[Index(x, y)] = c; }
        public Color GetPixel(int x, int y) => _pixels.Length > 0 ? _pixels[Index(x, y)] : Color.clear;
        public Color GetPixelBilinear(float u, float v) => GetPixel((int)(u * width), (int)(v * height));
        public void SetPixels(Color[] colors) { if (colors != null) Array.Copy(colors, _pixels, Math.Min(colors.Length, _pixels.Length)); }
        public Color[] GetPixels() => (Color[])_pixels.Clone();
        public void SetPixels32(Color32[] colors) { if (colors != null) for (int i = 0; i < Math.Min(colors.Length, _pixels.Length); i++) _pixels[i] = colors[i]; }
        public Color32[] GetPixels32() { var r = new Color32[_pixels.Length]; for (int i = 0; i < r.Length; i++) r[i] = _pixels[i]; return r; }
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
        public bool Resize(int w, int h) { width = w; height = h; _pixels = new Color[Math.Max(0, w * h)]; return true; }
        public bool Resize(int w, int h, TextureFormat f, bool mipmap) { format = f; return Resize(w, h); }
        public bool LoadImage(byte[] data) => data != null && data.Length > 0;
        public byte[] EncodeToPNG() => new byte[0];
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public Vector4[] tangents { get; set; } = new Vector4[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Vector2[] uv2 { get; set; } = new Vector2[0];
        public Color[] colors { get; set; } = new Color[0];
        public Color32[] colors32 { get; set; } = new Color32[0];
        public int[] triangles { get; set; } = new int[0];
        public Bounds bounds { get; set; }
        public int vertexCount => vertices.Length;
        public int subMeshCount { get; set; } = 1;
        public void Clear() { vertices = new Vector3[0]; normals = new Vector3[0]; uv = new Vector2[0]; colors = new Color[0]; triangles = new int[0]; }
        public void Clear(bool keepVertexLayout) => Clear();
        public void RecalculateBounds()
        {
            if (vertices.Length == 0) { bounds = new Bounds(); return; }
            var b = new Bounds(vertices[0], Vector3.zero);
            foreach (var v in vertices) b.Encapsulate(v);
            bounds = b;
        }
        public void RecalculateNormals() { normals = new Vector3[vertices.Length]; }
        public void Optimize() { }
        public void MarkDynamic() { }
        public void SetTriangles(int[] tris, int submesh) { triangles = tris; }
        public int[] GetTriangles(int submesh) => triangles;
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
        public Mesh sharedMesh { get => mesh; set => mesh = value; }
    }

    public class Renderer : Component
    {
        // The material copy each renderer made for itself; a field copy (Instantiate) does not carry it over.
        static readonly ConditionalWeakTable<Renderer, Material> _own = new ConditionalWeakTable<Renderer, Material>();
        Material _material;
        Material[] _extra = new Material[0];

        public bool enabled { get; set; } = true;
        public bool castShadows { get; set; } = true;
        public bool receiveShadows { get; set; } = true;
        public bool isVisible => enabled;
        public int lightmapIndex { get; set; } = -1;
        public int sortingOrder { get; set; }
        public Bounds bounds => new Bounds(transform != null ? transform.position : Vector3.zero, Vector3.one);

        public Material sharedMaterial { get => _material; set => _material = value; }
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
        public Material[] sharedMaterials
        {
            get { var r = new Material[_extra.Length + 1]; r[0] = _material; Array.Copy(_extra, 0, r, 1, _extra.Length); return r; }
            set
            {
                _material = value != null && value.Length > 0 ? value[0] : null;
                _extra = value != null && value.Length > 1 ? value[1..] : new Material[0];
            }
        }
        public Material[] materials
        {
            get { var r = sharedMaterials; r[0] = material; return r; }
            set => sharedMaterials = value;
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
        public bool updateWhenOffscreen { get; set; }
    }

    public class LineRenderer : Renderer
    {
        readonly List<Vector3> _positions = new List<Vector3>();
        public bool useWorldSpace { get; set; } = true;
        public float startWidth { get; private set; } = 1f;
        public float endWidth { get; private set; } = 1f;
        public Color startColor { get; private set; } = Color.white;
        public Color endColor { get; private set; } = Color.white;
        public int positionCount => _positions.Count;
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
        public Vector3 GetPosition(int index) => _positions[index];
    }

    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public bool autodestruct { get; set; }
    }

    public enum LightType { Spot = 0, Directional = 1, Point = 2, Area = 3 }
    public enum LightShadows { None, Hard, Soft }

    public class Light : Behaviour
    {
        public LightType type { get; set; } = LightType.Point;
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
        public float range { get; set; } = 10f;
        public float spotAngle { get; set; } = 30f;
        public LightShadows shadows { get; set; }
        public int cullingMask { get; set; } = -1;
    }

    public static class QualitySettings
    {
        static readonly string[] _names = { "Good", "Simple", "Fast", "Fastest" };
        static int _level;
        public static string[] names => (string[])_names.Clone();
        public static int GetQualityLevel() => _level;
        public static void SetQualityLevel(int index) => SetQualityLevel(index, true);
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { _level = Mathf.Clamp(index, 0, _names.Length - 1); }
        public static void IncreaseLevel() => SetQualityLevel(_level + 1);
        public static void DecreaseLevel() => SetQualityLevel(_level - 1);
        public static int antiAliasing { get; set; }
        public static int vSyncCount { get; set; } = 1;
        public static int pixelLightCount { get; set; } = 1;
        public static int masterTextureLimit { get; set; }
        public static float shadowDistance { get; set; } = 40f;
    }
}
