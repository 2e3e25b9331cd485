// Stand-in for Unity's rendering types (engine not served here): renderers, materials, shaders, meshes and lights hold
// their data and draw nothing. Renderer.material gives the renderer its own copy of the shared material, as in Unity.
// A renderer of a placeholder object (made from a prefab) draws with a blank placeholder material: the art is missing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        internal bool m_Enabled = true;
        internal Material m_SharedMaterial;
        [System.NonSerialized]
        internal bool m_MaterialIsInstance;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        /// <summary>
        /// Always false here, because nothing is rendered; in Unity this is true while any camera,
        /// including the scene view's, can see the renderer.
        /// </summary>
        public bool isVisible { get { return false; } }

        public bool castShadows { get; set; } = true;
        public bool receiveShadows { get; set; } = true;

        public Material sharedMaterial
        {
            get
            {
                if ((object)m_SharedMaterial == null && (object)gameObject != null && gameObject.m_Placeholder)
                    m_SharedMaterial = new Material((Shader)null) { name = "placeholder" };
                return m_SharedMaterial;
            }
            set
            {
                m_SharedMaterial = value;
                m_MaterialIsInstance = false;
            }
        }

        // The renderer's own material: the first access copies the shared one.
        public Material material
        {
            get
            {
                if ((object)sharedMaterial == null) return null;
                if (!m_MaterialIsInstance)
                {
                    Material copy = new Material(m_SharedMaterial);
                    copy.name = m_SharedMaterial.name + " (Instance)";
                    m_SharedMaterial = copy;
                    m_MaterialIsInstance = true;
                }
                return m_SharedMaterial;
            }
            set
            {
                m_SharedMaterial = value;
                m_MaterialIsInstance = true;
            }
        }

        // World bounds of the object's mesh (a point at the object when it has none).
        public Bounds bounds
        {
            get
            {
                MeshFilter mf = gameObject.FindComponent(typeof(MeshFilter)) as MeshFilter;
                Mesh mesh = (object)mf == null ? null : mf.sharedMesh;
                if ((object)mesh == null) return new Bounds(transform.position, Vector3.zero);
                return Geometry.TransformBounds(mesh.bounds, transform.localToWorldMatrix);
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        List<Vector3> m_Positions = new List<Vector3>();

        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public bool useWorldSpace { get; set; } = true;

        public int positionCount
        {
            get { return m_Positions.Count; }
            set
            {
                while (m_Positions.Count < value) m_Positions.Add(Vector3.zero);
                if (m_Positions.Count > value) m_Positions.RemoveRange(value, m_Positions.Count - value);
            }
        }

        // Unity 5.3's name for positionCount.
        public void SetVertexCount(int count) { positionCount = count; }

        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= m_Positions.Count) return;
            m_Positions[index] = position;
        }

        public void SetPositions(Vector3[] positions)
        {
            for (int i = 0; i < positions.Length && i < m_Positions.Count; i++) m_Positions[i] = positions[i];
        }

        public Vector3 GetPosition(int index) { return m_Positions[index]; }

        public void SetWidth(float start, float end)
        {
            startWidth = start;
            endWidth = end;
        }
    }

    public class TrailRenderer : Renderer
    {
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public float time { get; set; } = 5f;
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> m_Props = new Dictionary<string, object>();

        public Material(Shader shader)
        {
            this.shader = shader;
            if ((object)shader != null) m_Name = shader.name;
        }

        public Material(Material source)
        {
            if ((object)source == null) return;
            shader = source.shader;
            m_Name = source.m_Name;
            foreach (KeyValuePair<string, object> kv in source.m_Props) m_Props[kv.Key] = kv.Value;
            m_Keywords.UnionWith(source.m_Keywords);
        }

        internal Material() { }

        internal override Object CloneAsset() { return new Material(this); }

        public Shader shader { get; set; }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public int renderQueue { get; set; } = 2000;

        /// <summary>
        /// True only for a name that was set through one of this material's Set calls or copied
        /// from its source material; Unity instead checks whether the shader declares the property,
        /// so a new material can report shader properties there but not here.
        /// </summary>
        public bool HasProperty(string propertyName) { return m_Props.ContainsKey(propertyName); }

        readonly HashSet<string> m_Keywords = new HashSet<string>();

        public void EnableKeyword(string keyword) { m_Keywords.Add(keyword); }
        public void DisableKeyword(string keyword) { m_Keywords.Remove(keyword); }

        public void SetColor(string propertyName, Color color) { m_Props[propertyName] = color; }
        public Color GetColor(string propertyName)
        {
            object v;
            return m_Props.TryGetValue(propertyName, out v) && v is Color ? (Color)v : Color.white;
        }

        public void SetFloat(string propertyName, float value) { m_Props[propertyName] = value; }
        public float GetFloat(string propertyName)
        {
            object v;
            return m_Props.TryGetValue(propertyName, out v) && v is float ? (float)v : 0f;
        }

        public void SetInt(string propertyName, int value) { m_Props[propertyName] = (float)value; }
        public int GetInt(string propertyName) { return (int)GetFloat(propertyName); }

        public void SetVector(string propertyName, Vector4 vector) { m_Props[propertyName] = vector; }
        public Vector4 GetVector(string propertyName)
        {
            object v;
            return m_Props.TryGetValue(propertyName, out v) && v is Vector4 ? (Vector4)v : Vector4.zero;
        }

        public void SetTexture(string propertyName, Texture texture) { m_Props[propertyName] = texture; }
        public Texture GetTexture(string propertyName)
        {
            object v;
            return m_Props.TryGetValue(propertyName, out v) ? v as Texture : null;
        }

        public void SetTextureScale(string propertyName, Vector2 scale) { m_Props[propertyName + "_ST.scale"] = scale; }
        public Vector2 GetTextureScale(string propertyName)
        {
            object v;
            return m_Props.TryGetValue(propertyName + "_ST.scale", out v) && v is Vector2 ? (Vector2)v : Vector2.one;
        }

        public void SetTextureOffset(string propertyName, Vector2 offset) { m_Props[propertyName + "_ST.offset"] = offset; }
        public Vector2 GetTextureOffset(string propertyName)
        {
            object v;
            return m_Props.TryGetValue(propertyName + "_ST.offset", out v) && v is Vector2 ? (Vector2)v : Vector2.zero;
        }

        // Nothing is drawn: a pass is always "set".
        public bool SetPass(int pass) { return true; }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
        static readonly Dictionary<string, object> s_Globals = new Dictionary<string, object>();

        internal Shader() { }

        // Any shader name is found: a blank shader of that name (the same one each time).
        public static Shader Find(string name)
        {
            if (name == null) return null;
            Shader s;
            if (!s_Shaders.TryGetValue(name, out s) || !s)
            {
                s = new Shader();
                s.m_Name = name;
                s_Shaders[name] = s;
            }
            return s;
        }

        /// <summary>
        /// Always true here; in Unity this depends on whether the shader can run on the current
        /// graphics hardware.
        /// </summary>
        public bool isSupported { get { return true; } }

        public static void SetGlobalFloat(string propertyName, float value) { s_Globals[propertyName] = value; }
        public static float GetGlobalFloat(string propertyName)
        {
            object v;
            return s_Globals.TryGetValue(propertyName, out v) && v is float ? (float)v : 0f;
        }

        public static void SetGlobalTexture(string propertyName, Texture tex) { s_Globals[propertyName] = tex; }
        public static Texture GetGlobalTexture(string propertyName)
        {
            object v;
            return s_Globals.TryGetValue(propertyName, out v) ? v as Texture : null;
        }
    }

    public class Mesh : Object
    {
        Vector3[] m_Vertices = new Vector3[0];
        Vector3[] m_Normals = new Vector3[0];
        Vector2[] m_Uv = new Vector2[0];
        Color32[] m_Colors32 = new Color32[0];
        int[] m_Triangles = new int[0];
        Bounds m_Bounds;

        public Mesh() { }

        public Vector3[] vertices
        {
            get { return (Vector3[])m_Vertices.Clone(); }
            set
            {
                m_Vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone();
                RecalculateBounds();
            }
        }

        public Vector3[] normals
        {
            get { return (Vector3[])m_Normals.Clone(); }
            set { m_Normals = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
        }

        public Vector2[] uv
        {
            get { return (Vector2[])m_Uv.Clone(); }
            set { m_Uv = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
        }

        public Color32[] colors32
        {
            get { return (Color32[])m_Colors32.Clone(); }
            set { m_Colors32 = value == null ? new Color32[0] : (Color32[])value.Clone(); }
        }

        public int[] triangles
        {
            get { return (int[])m_Triangles.Clone(); }
            // In Unity, assigning triangles also recalculates the bounds; here only the vertices
            // setter does that.
            set { m_Triangles = value == null ? new int[0] : (int[])value.Clone(); }
        }

        public int vertexCount { get { return m_Vertices.Length; } }

        public Bounds bounds
        {
            get { return m_Bounds; }
            set { m_Bounds = value; }
        }

        public void Clear() { Clear(true); }

        public void Clear(bool keepVertexLayout)
        {
            m_Vertices = new Vector3[0];
            m_Normals = new Vector3[0];
            m_Uv = new Vector2[0];
            m_Colors32 = new Color32[0];
            m_Triangles = new int[0];
            m_Bounds = new Bounds();
        }

        public void RecalculateBounds()
        {
            if (m_Vertices.Length == 0)
            {
                m_Bounds = new Bounds();
                return;
            }
            Bounds b = new Bounds(m_Vertices[0], Vector3.zero);
            for (int i = 1; i < m_Vertices.Length; i++) b.Encapsulate(m_Vertices[i]);
            m_Bounds = b;
        }

        public void MarkDynamic() { }

        internal override Object CloneAsset()
        {
            Mesh m = (Mesh)base.CloneAsset();
            m.m_Vertices = (Vector3[])m_Vertices.Clone();
            m.m_Normals = (Vector3[])m_Normals.Clone();
            m.m_Uv = (Vector2[])m_Uv.Clone();
            m.m_Colors32 = (Color32[])m_Colors32.Clone();
            m.m_Triangles = (int[])m_Triangles.Clone();
            return m;
        }
    }

    public class MeshFilter : Component
    {
        Mesh m_Mesh;
        [System.NonSerialized]
        bool m_IsInstance;

        public Mesh sharedMesh
        {
            get { return m_Mesh; }
            set
            {
                m_Mesh = value;
                m_IsInstance = false;
            }
        }

        // The filter's own mesh: the first access copies the shared one (or makes an empty one).
        public Mesh mesh
        {
            get
            {
                if ((object)m_Mesh == null)
                {
                    m_Mesh = new Mesh();
                    m_IsInstance = true;
                }
                else if (!m_IsInstance)
                {
                    Mesh copy = (Mesh)m_Mesh.CloneAsset();
                    copy.name = m_Mesh.name + " Instance";
                    m_Mesh = copy;
                    m_IsInstance = true;
                }
                return m_Mesh;
            }
            set
            {
                m_Mesh = value;
                m_IsInstance = true;
            }
        }
    }

    public enum LightType
    {
        Spot = 0,
        Directional = 1,
        Point = 2,
        Area = 3
    }

    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
        public Color color { get; set; } = Color.white;
        public float range { get; set; } = 10f;
        public LightType type { get; set; } = LightType.Point;
    }

    public struct LOD
    {
        public float screenRelativeTransitionHeight;
        public Renderer[] renderers;

        public LOD(float screenRelativeTransitionHeight, Renderer[] renderers)
        {
            this.screenRelativeTransitionHeight = screenRelativeTransitionHeight;
            this.renderers = renderers;
        }
    }

    public class LODGroup : Component
    {
        LOD[] m_Lods = new LOD[0];

        public int lodCount { get { return m_Lods.Length; } }
        public bool enabled { get; set; } = true;
        public float size { get; set; } = 1f;

        public void SetLODs(LOD[] lods) { m_Lods = lods == null ? new LOD[0] : (LOD[])lods.Clone(); }
        public LOD[] GetLODs() { return (LOD[])m_Lods.Clone(); }

        public void RecalculateBounds()
        {
            Bounds b = new Bounds(transform.position, Vector3.zero);
            foreach (LOD lod in m_Lods)
            {
                if (lod.renderers == null) continue;
                foreach (Renderer r in lod.renderers) if (r) b.Encapsulate(r.bounds);
            }
            size = Mathf.Max(b.size.x, Mathf.Max(b.size.y, b.size.z));
        }
    }

    public enum GradientMode
    {
        Blend = 0,
        Fixed = 1
    }

    public struct GradientColorKey
    {
        public Color color;
        public float time;

        public GradientColorKey(Color col, float time) { color = col; this.time = time; }
    }

    public struct GradientAlphaKey
    {
        public float alpha;
        public float time;

        public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
    }

    // Real colour/alpha key interpolation; a new gradient is white from 0 to 1, as in Unity.
    [System.Serializable]
    public class Gradient
    {
        GradientColorKey[] m_ColorKeys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
        GradientAlphaKey[] m_AlphaKeys = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

        public GradientColorKey[] colorKeys
        {
            get { return (GradientColorKey[])m_ColorKeys.Clone(); }
            set { if (value != null && value.Length > 0) m_ColorKeys = (GradientColorKey[])value.Clone(); }
        }

        public GradientAlphaKey[] alphaKeys
        {
            get { return (GradientAlphaKey[])m_AlphaKeys.Clone(); }
            set { if (value != null && value.Length > 0) m_AlphaKeys = (GradientAlphaKey[])value.Clone(); }
        }

        public GradientMode mode { get; set; }

        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
        {
            this.colorKeys = colorKeys;
            this.alphaKeys = alphaKeys;
        }

        public Color Evaluate(float time)
        {
            Color c = EvaluateColor(time);
            c.a = EvaluateAlpha(time);
            return c;
        }

        Color EvaluateColor(float t)
        {
            GradientColorKey[] k = m_ColorKeys;
            if (t <= k[0].time) return k[0].color;
            for (int i = 1; i < k.Length; i++)
            {
                if (t <= k[i].time)
                {
                    if (mode == GradientMode.Fixed) return k[i].color;
                    float span = k[i].time - k[i - 1].time;
                    return Color.Lerp(k[i - 1].color, k[i].color, span <= 0f ? 1f : (t - k[i - 1].time) / span);
                }
            }
            return k[k.Length - 1].color;
        }

        float EvaluateAlpha(float t)
        {
            GradientAlphaKey[] k = m_AlphaKeys;
            if (t <= k[0].time) return k[0].alpha;
            for (int i = 1; i < k.Length; i++)
            {
                if (t <= k[i].time)
                {
                    if (mode == GradientMode.Fixed) return k[i].alpha;
                    float span = k[i].time - k[i - 1].time;
                    return Mathf.Lerp(k[i - 1].alpha, k[i].alpha, span <= 0f ? 1f : (t - k[i - 1].time) / span);
                }
            }
            return k[k.Length - 1].alpha;
        }
    }

    public static class Graphics
    {
        // Nothing is drawn.
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) { }
    }

    public static class GL
    {
        public const int TRIANGLES = 4;
        public const int TRIANGLE_STRIP = 5;
        public const int QUADS = 7;
        public const int LINES = 1;

        // Immediate-mode drawing draws nothing.
        public static void Begin(int mode) { }
        public static void End() { }
        public static void Vertex3(float x, float y, float z) { }
        public static void Vertex(Vector3 v) { }
        public static void Color(Color c) { }
        public static void TexCoord2(float x, float y) { }
        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void LoadOrtho() { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        // Editor drawing: nothing is drawn.
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    internal static class Geometry
    {
        // The axis-aligned box around a local box moved by a matrix.
        internal static Bounds TransformBounds(Bounds local, Matrix4x4 m)
        {
            Vector3 c = m.MultiplyPoint3x4(local.center);
            Vector3 e = local.extents;
            Vector3 ax = m.MultiplyVector(new Vector3(e.x, 0f, 0f));
            Vector3 ay = m.MultiplyVector(new Vector3(0f, e.y, 0f));
            Vector3 az = m.MultiplyVector(new Vector3(0f, 0f, e.z));
            Vector3 ext = new Vector3(
                Mathf.Abs(ax.x) + Mathf.Abs(ay.x) + Mathf.Abs(az.x),
                Mathf.Abs(ax.y) + Mathf.Abs(ay.y) + Mathf.Abs(az.y),
                Mathf.Abs(ax.z) + Mathf.Abs(ay.z) + Mathf.Abs(az.z));
            return new Bounds(c, ext * 2f);
        }
    }
}
