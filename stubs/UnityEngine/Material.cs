// Stand-in for Unity's Material, Shader, Texture, Texture2D and RenderTexture: plain state (a
// material's properties by name, a texture's size), nothing reaches a graphics device.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, object> m_properties = new Dictionary<string, object>();
        internal bool m_instance;

        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            shader = source.shader;
            renderQueue = source.renderQueue;
            m_properties = new Dictionary<string, object>(source.m_properties);
            name = source.name;
        }

        public Shader shader { get; set; }
        public int renderQueue { get; set; } = -1;
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        T Get<T>(string name) { return m_properties.TryGetValue(name, out object v) && v is T t ? t : default(T); }
        public bool HasProperty(string name) { return m_properties.ContainsKey(name); }
        public void SetColor(string name, Color value) { m_properties[name] = value; }
        public Color GetColor(string name) { return m_properties.TryGetValue(name, out object v) && v is Color c ? c : Color.white; }
        public void SetFloat(string name, float value) { m_properties[name] = value; }
        public float GetFloat(string name) { return Get<float>(name); }
        public void SetTexture(string name, Texture value) { m_properties[name] = value; }
        public Texture GetTexture(string name) { return Get<Texture>(name); }
    }

    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();
        static readonly HashSet<string> s_keywords = new HashSet<string>();

        Shader() { }

        /// <summary>
        /// Never gives null: an unknown name makes a new shader under that name and keeps it for
        /// later calls, while Unity returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name)
        {
            if (!s_shaders.TryGetValue(name, out Shader s) || !s) s_shaders[name] = s = new Shader { name = name };
            return s;
        }
        public static void EnableKeyword(string keyword) { s_keywords.Add(keyword); }
        public static void DisableKeyword(string keyword) { s_keywords.Remove(keyword); }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        // A blank texture: every pixel clear.
        public Color[] GetPixels() { return new Color[width * height]; }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
        public int depth { get; set; }
        /// <summary>
        /// Empty here, as this texture holds no device memory; Unity frees the render texture's
        /// hardware resources.
        /// </summary>
        public void Release() { }
    }

    public struct LayerMask
    {
        // The project's layer settings are not in the repository: Unity's built-in layers, and a free
        // user layer (8..31) for each other name the code asks for.
        static readonly List<string> s_names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

        public int value { get; set; }
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { value = intVal }; }

        public static int NameToLayer(string layerName)
        {
            int i = s_names.IndexOf(layerName);
            if (string.IsNullOrEmpty(layerName)) return -1;
            if (i >= 0) return i;
            if (s_names.Count >= 32) return -1;
            s_names.Add(layerName);
            return s_names.Count - 1;
        }
        public static string LayerToName(int layer) { return layer >= 0 && layer < s_names.Count ? s_names[layer] : ""; }
    }
}
