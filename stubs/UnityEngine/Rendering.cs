// Stand-in for the Unity engine: rendering types that keep their state and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RenderTextureFormat { ARGB32, ARGBHalf, Default }

    public enum TextureWrapMode { Repeat, Clamp }

    public class Texture
    {
        public TextureWrapMode wrapMode;
    }

    public class Texture2D : Texture
    {
        /// <summary>
        /// Unity's blackTexture is a small texture with black pixels; this one holds no image data.
        /// </summary>
        public static readonly Texture2D blackTexture = new Texture2D();
    }

    public class RenderTexture : Texture
    {
        public int width;
        public int height;
        public int depth;
        public RenderTextureFormat format;
        bool m_Created;

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
            this.format = format;
        }

        public bool Create() { return m_Created = true; }
        public bool IsCreated() { return m_Created; }
        public void Release() { m_Created = false; }
    }

    public class Sprite
    {
    }

    public class Material
    {
        internal Renderer m_Owner;
        HashSet<string> m_Keywords = new HashSet<string>();
        Dictionary<int, Color> m_Colors = new Dictionary<int, Color>();

        public Shader shader;

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            shader = source.shader;
            m_Keywords = new HashSet<string>(source.m_Keywords);
            m_Colors = new Dictionary<int, Color>(source.m_Colors);
        }

        public void EnableKeyword(string keyword) { m_Keywords.Add(keyword); }
        public void DisableKeyword(string keyword) { m_Keywords.Remove(keyword); }
        public bool IsKeywordEnabled(string keyword) { return m_Keywords.Contains(keyword); }

        public void SetColor(int id, Color value) { m_Colors[id] = value; }
        public void SetColor(string name, Color value) { SetColor(Shader.PropertyToID(name), value); }

        // Unset colours read as zero.
        public Color GetColor(int id)
        {
            Color c;
            m_Colors.TryGetValue(id, out c);
            return c;
        }

        public Color GetColor(string name) { return GetColor(Shader.PropertyToID(name)); }
    }

    public class Shader
    {
        static readonly Dictionary<string, object> s_Globals = new Dictionary<string, object>();

        public string name;

        /// <summary>
        /// Unity returns null for a shader it cannot find and the same object on repeated finds;
        /// this stub always makes a new Shader, whether the name exists or not.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }

        public static int PropertyToID(string name) { return name.GetHashCode(); }
        public static void SetGlobalTexture(string name, Texture value) { s_Globals[name] = value; }
        public static void SetGlobalVector(string name, Vector4 value) { s_Globals[name] = value; }

        public static Texture GetGlobalTexture(string name)
        {
            object v;
            return s_Globals.TryGetValue(name, out v) ? v as Texture : null;
        }

        public static Vector4 GetGlobalVector(string name)
        {
            object v;
            return s_Globals.TryGetValue(name, out v) ? (Vector4)v : new Vector4();
        }

        internal static void Reset() { s_Globals.Clear(); }
    }

    public static class Graphics
    {
        // Draws nothing.
        public static void Blit(Texture source, RenderTexture dest, Material mat = null)
        {
        }
    }

    public static class SystemInfo
    {
        // Every format is supported, so callers keep their own first choice.
        public static bool SupportsRenderTextureFormat(RenderTextureFormat format) { return true; }
    }

    public static class QualitySettings
    {
        const int DefaultLevel = 2;
        static int s_Level = DefaultLevel;

        public static string[] names { get { return new[] { "Low", "Medium", "High" }; } }

        public static int GetQualityLevel() { return s_Level; }

        /// <summary>
        /// applyExpensiveChanges is ignored here; in Unity it decides whether costly settings such
        /// as anti-aliasing are applied at once.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true)
        {
            s_Level = System.Math.Clamp(index, 0, names.Length - 1);
        }

        internal static void Reset() { s_Level = DefaultLevel; }
    }

    public class Renderer : Component
    {
        Material m_Material;

        public Bounds bounds { get; set; }

        // Like Unity, reading material first gives this renderer its own copy.
        public Material material
        {
            get
            {
                if (m_Material == null || m_Material.m_Owner != this)
                {
                    m_Material = m_Material == null ? new Material((Shader)null) : new Material(m_Material);
                    m_Material.m_Owner = this;
                }
                return m_Material;
            }
            set { m_Material = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TrailRenderer : Renderer
    {
        // No trail points are kept, so there is nothing to clear.
        public void Clear()
        {
        }
    }
}
