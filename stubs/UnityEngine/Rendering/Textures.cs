// Part of the Unity engine stand-in: textures, sprites, materials and shaders as blank placeholders that keep what is set.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Textures, sprites, materials and shaders only keep the values set on them; no pixels are
    /// loaded or drawn.
    /// </summary>
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; }
        public TextureWrapMode wrapMode { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// A new blank texture on each read, unlike Unity's single shared white one.
        /// </summary>
        public static Texture2D whiteTexture { get { return new Texture2D(4, 4); } }

        /// <summary>
        /// True for any non-null bytes without decoding or resizing; Unity decodes PNG or JPG data,
        /// resizes the texture and gives false on bad data.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            return data != null;
        }

        public void Apply()
        {
        }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
            : this(width, height, depth, RenderTextureFormat.Default)
        {
        }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
            this.format = format;
        }

        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }
        public static RenderTexture active { get; set; }

        /// <summary>
        /// Always a new texture with no pooling, and ReleaseTemporary does nothing, unlike Unity's
        /// pool.
        /// </summary>
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format)
        {
            return new RenderTexture(width, height, depthBuffer, format);
        }

        public static RenderTexture GetTemporary(int width, int height)
        {
            return new RenderTexture(width, height, 0);
        }

        public static void ReleaseTemporary(RenderTexture temp)
        {
        }

        public void Release()
        {
        }
    }

    public enum RenderTextureFormat
    {
        ARGB32 = 0,
        Depth = 1,
        Default = 7
    }

    public enum FilterMode
    {
        Point = 0,
        Bilinear = 1,
        Trilinear = 2
    }

    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / 100f, rect.height / 100f, 0f)); } }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite s = new Sprite();
            s.texture = texture;
            s.rect = rect;
            s.pivot = pivot;
            s.name = texture != null ? texture.name : "";
            return s;
        }
    }

    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, int> s_Ids = new Dictionary<string, int>();

        /// <summary>
        /// Never null here; Unity gives null for a shader it can't find.
        /// </summary>
        public static Shader Find(string name)
        {
            Shader s = new Shader();
            s.name = name;
            return s;
        }

        public static int PropertyToID(string name)
        {
            int id;
            if (!s_Ids.TryGetValue(name, out id))
            {
                id = s_Ids.Count + 1;
                s_Ids[name] = id;
            }
            return id;
        }

        internal static string IdToName(int id)
        {
            foreach (KeyValuePair<string, int> p in s_Ids)
            {
                if (p.Value == id)
                {
                    return p.Key;
                }
            }
            return "#" + id;
        }

        public static void WarmupAllShaders()
        {
        }
    }

    public class Material : Object
    {
        private Dictionary<string, object> m_Properties = new Dictionary<string, object>();

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader != null ? shader.name : "";
        }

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

        public Vector2 mainTextureOffset
        {
            get { return Get("_MainTex_ST_Offset", Vector2.zero); }
            set { m_Properties["_MainTex_ST_Offset"] = value; }
        }

        private T Get<T>(string name, T fallback)
        {
            object v;
            return m_Properties.TryGetValue(name, out v) && v is T ? (T)v : fallback;
        }

        /// <summary>
        /// True only for a property set on this material; Unity answers from the shader's
        /// properties.
        /// </summary>
        public bool HasProperty(string name) { return m_Properties.ContainsKey(name); }
        public bool HasProperty(int nameID) { return HasProperty(Shader.IdToName(nameID)); }
        public void SetFloat(string name, float value) { m_Properties[name] = value; }
        public void SetFloat(int nameID, float value) { SetFloat(Shader.IdToName(nameID), value); }
        public float GetFloat(string name) { return Get(name, 0f); }
        public float GetFloat(int nameID) { return GetFloat(Shader.IdToName(nameID)); }
        public void SetColor(string name, Color value) { m_Properties[name] = value; }
        public void SetColor(int nameID, Color value) { SetColor(Shader.IdToName(nameID), value); }
        public Color GetColor(string name) { return Get(name, Color.white); }
        public void SetVector(string name, Vector4 value) { m_Properties[name] = value; }
        public void SetVector(int nameID, Vector4 value) { SetVector(Shader.IdToName(nameID), value); }
        public void SetTexture(string name, Texture value) { m_Properties[name] = value; }
        public void SetTexture(int nameID, Texture value) { SetTexture(Shader.IdToName(nameID), value); }
        public Texture GetTexture(string name) { return Get<Texture>(name, null); }
        public void SetTextureOffset(string name, Vector2 value) { m_Properties[name + "_ST_Offset"] = value; }
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; }
        public int[] triangles { get; set; }
        public Vector2[] uv { get; set; }

        public void Clear()
        {
            // Leaves null arrays; a cleared Unity mesh gives empty ones.
            vertices = null;
            triangles = null;
            uv = null;
        }
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Vector3 normal;
        public Color32 color;
        public Vector2 uv0;
        public Vector2 uv1;
        public Vector4 tangent;

        public static UIVertex simpleVert
        {
            get
            {
                UIVertex v = new UIVertex();
                v.normal = Vector3.back;
                v.tangent = new Vector4(1f, 0f, 0f, -1f);
                v.color = new Color32(255, 255, 255, 255);
                return v;
            }
        }
    }
}
