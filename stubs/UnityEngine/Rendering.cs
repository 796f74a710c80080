// Stand-in for the engine's rendering objects (Shader, Material, Renderer and its kinds, MeshFilter,
// Mesh, Light, Camera, ReflectionProbe): they keep what is set on them; nothing is drawn. A material
// keeps its properties by id, so what is set can be read back.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        private static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

        private Shader() { }

        // The same shader object for the same name.
        public static Shader Find(string name)
        {
            if (name == null) return null;
            // Any name gives a shader in this stub, even one never defined; Unity's Shader.Find
            // returns null when no shader has that name.
            if (!shaders.TryGetValue(name, out Shader shader) || shader == null)
            {
                shader = new Shader { name = name };
                shaders[name] = shader;
            }
            return shader;
        }

        // A stable id per property name.
        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name ?? "", out int id))
            {
                id = ids.Count + 1;
                ids[name ?? ""] = id;
            }
            return id;
        }
    }

    [Flags]
    public enum MaterialGlobalIlluminationFlags { None = 0, RealtimeEmissive = 1, BakedEmissive = 2, AnyEmissive = 3, EmissiveIsBlack = 4 }

    public class Material : Object
    {
        private Dictionary<int, float> floats = new Dictionary<int, float>();
        private Dictionary<int, Color> colors = new Dictionary<int, Color>();
        private Dictionary<int, Vector4> vectors = new Dictionary<int, Vector4>();
        private Dictionary<int, Texture> textures = new Dictionary<int, Texture>();
        private Dictionary<int, Vector2> offsets = new Dictionary<int, Vector2>();
        private Dictionary<int, Vector2> scales = new Dictionary<int, Vector2>();
        private HashSet<string> keywords = new HashSet<string>();

        public Shader shader { get; set; }
        public MaterialGlobalIlluminationFlags globalIlluminationFlags { get; set; } = MaterialGlobalIlluminationFlags.EmissiveIsBlack;

        private Material() : this(Shader.Find("Standard")) { }

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            globalIlluminationFlags = source.globalIlluminationFlags;
            CopyPropertiesFrom(source);
        }

        private void CopyPropertiesFrom(Material source)
        {
            floats = new Dictionary<int, float>(source.floats);
            colors = new Dictionary<int, Color>(source.colors);
            vectors = new Dictionary<int, Vector4>(source.vectors);
            textures = new Dictionary<int, Texture>(source.textures);
            offsets = new Dictionary<int, Vector2>(source.offsets);
            scales = new Dictionary<int, Vector2>(source.scales);
            keywords = new HashSet<string>(source.keywords);
        }

        internal override Object CloneAsset()
        {
            Material copy = (Material)base.CloneAsset();
            copy.CopyPropertiesFrom(this);
            return copy;
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public bool HasProperty(string name) { return HasProperty(Shader.PropertyToID(name)); }
        public bool HasProperty(int nameID)
        {
            // Only properties that have been set count here, and unset ones read back as zero,
            // clear or null; in Unity the shader's declared properties count and unset ones give
            // the shader's defaults.
            return floats.ContainsKey(nameID) || colors.ContainsKey(nameID) || vectors.ContainsKey(nameID) || textures.ContainsKey(nameID);
        }

        public void SetFloat(string name, float value) { SetFloat(Shader.PropertyToID(name), value); }
        public void SetFloat(int nameID, float value) { floats[nameID] = value; }
        public float GetFloat(string name) { return GetFloat(Shader.PropertyToID(name)); }
        public float GetFloat(int nameID) { return floats.TryGetValue(nameID, out float v) ? v : 0f; }

        public void SetColor(string name, Color value) { SetColor(Shader.PropertyToID(name), value); }
        public void SetColor(int nameID, Color value) { colors[nameID] = value; }
        public Color GetColor(string name) { return GetColor(Shader.PropertyToID(name)); }
        public Color GetColor(int nameID) { return colors.TryGetValue(nameID, out Color v) ? v : new Color(0, 0, 0, 0); }

        public void SetVector(string name, Vector4 value) { SetVector(Shader.PropertyToID(name), value); }
        public void SetVector(int nameID, Vector4 value) { vectors[nameID] = value; }
        public Vector4 GetVector(string name) { return GetVector(Shader.PropertyToID(name)); }
        public Vector4 GetVector(int nameID) { return vectors.TryGetValue(nameID, out Vector4 v) ? v : new Vector4(0, 0, 0, 0); }

        public void SetTexture(string name, Texture value) { SetTexture(Shader.PropertyToID(name), value); }
        public void SetTexture(int nameID, Texture value) { textures[nameID] = value; }
        public Texture GetTexture(string name) { return GetTexture(Shader.PropertyToID(name)); }
        public Texture GetTexture(int nameID) { return textures.TryGetValue(nameID, out Texture v) ? v : null; }

        public void SetTextureOffset(string name, Vector2 value) { SetTextureOffset(Shader.PropertyToID(name), value); }
        public void SetTextureOffset(int nameID, Vector2 value) { offsets[nameID] = value; }
        public Vector2 GetTextureOffset(string name) { return GetTextureOffset(Shader.PropertyToID(name)); }
        public Vector2 GetTextureOffset(int nameID) { return offsets.TryGetValue(nameID, out Vector2 v) ? v : Vector2.zero; }

        public void SetTextureScale(string name, Vector2 value) { SetTextureScale(Shader.PropertyToID(name), value); }
        public void SetTextureScale(int nameID, Vector2 value) { scales[nameID] = value; }
        public Vector2 GetTextureScale(string name) { return GetTextureScale(Shader.PropertyToID(name)); }
        public Vector2 GetTextureScale(int nameID) { return scales.TryGetValue(nameID, out Vector2 v) ? v : Vector2.one; }
    }

    public class Renderer : Component
    {
        private Material shared;
        [NonSerialized] private Material instance;

        public bool enabled { get; set; } = true;

        // A renderer in a scene has a material; a blank one gets a default material.
        public Material sharedMaterial
        {
            get
            {
                // A renderer added at runtime has no material in Unity, so sharedMaterial is null
                // there, unlike this stub.
                if (ReferenceEquals(shared, null)) shared = new Material(Shader.Find("Standard")) { name = "Default-Material" };
                return shared;
            }
            set { shared = value; }
        }

        // The renderer's own copy of its shared material, made on first use.
        public Material material
        {
            get
            {
                Material source = sharedMaterial;
                if (ReferenceEquals(instance, null) || !ReferenceEquals(instance, source))
                {
                    if (source == null) return null;
                    instance = new Material(source) { name = source.name + " (Instance)" };
                    shared = instance;
                }
                return instance;
            }
            set
            {
                shared = value;
                instance = value;
            }
        }

        /// <summary>
        /// Does nothing in this stub; in Unity it updates the materials' emission for realtime
        /// global illumination.
        /// </summary>
        public void UpdateGIMaterials() { }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Vector2 size { get; set; } = Vector2.one;
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
    }

    public sealed class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }

    public sealed class Light : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public sealed class Camera : Behaviour
    {
        public RenderTexture targetTexture { get; set; }
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;

        // Width over height of what the camera draws into.
        public float aspect
        {
            get
            {
                float w = targetTexture != null ? targetTexture.width : Screen.width;
                float h = targetTexture != null ? targetTexture.height : Screen.height;
                w *= rect.width;
                h *= rect.height;
                return h > 0 ? w / h : 1f;
            }
        }

        // The first enabled camera tagged "MainCamera".
        public static Camera main
        {
            get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
        }

        // Draws the texts below the camera into its target texture (as their text only).
        public void Render()
        {
            if (targetTexture == null) return;
            List<string> texts = new List<string>();
            foreach (TMPro.TMP_Text t in GetComponentsInChildren<TMPro.TMP_Text>()) texts.Add(t.text);
            foreach (UI.Text t in GetComponentsInChildren<UI.Text>()) texts.Add(t.text);
            targetTexture.renderedText = string.Join(" ", texts);
        }
    }

    public sealed class ReflectionProbe : Behaviour
    {
        private int renders;

        /// <summary>
        /// The texture is ignored and nothing is rendered: the id only counts calls, while Unity's
        /// id names a render that IsFinishedRendering can check.
        /// </summary>
        public int RenderProbe(RenderTexture targetTexture = null) { return ++renders; }
    }
}
