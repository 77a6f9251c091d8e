// Stand-in for UnityEngine's rendering types (the engine can't be had): Camera, Renderer,
// MeshRenderer, MeshFilter, Mesh, Material, Shader, textures, Graphics, ParticleSystem, Canvas
// and LayerMask. They keep their values and draw nothing; the camera's matrices and screen
// rays are real math from its transform.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Rendering types that keep their settings and draw nothing. The camera's projection, view
    /// matrix and screen rays are worked out from its transform and the screen size. The frame's
    /// render step sends OnPreRender and OnPostRender to the behaviours on each camera object.
    /// </summary>
    public enum CameraType { Game = 1, SceneView = 2, Reflection = 8 }
    public enum RenderTextureFormat { ARGBHalf = 2, Default = 7 }
    public enum FilterMode { Point, Bilinear }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Field of view and both clip planes are fixed and read-only in this stub, unlike Unity,
        /// where a script can set them.
        /// </summary>
        public float fieldOfView { get; } = 60;
        public float nearClipPlane { get; } = 0.3f;
        public float farClipPlane { get; } = 1000;
        public float aspect { get { return (float)Screen.width / Screen.height; } }
        public CameraType cameraType { get; } = CameraType.Game;
        public RenderTexture targetTexture { get; set; }

        /// <summary>The first live enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.s_all)
                    if (!go.m_destroyed && go.CompareTag("MainCamera") && go.activeInHierarchy && go.GetComponent<Camera>() is Camera c && c.enabled)
                        return c;
                return null;
            }
        }

        /// <summary>The camera whose OnPreRender/OnPostRender messages are running.</summary>
        public static Camera current { get; private set; }

        /// <summary>An OpenGL-style perspective matrix (camera looks down -z).</summary>
        public Matrix4x4 projectionMatrix
        {
            get
            {
                float f = 1 / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2), n = nearClipPlane, r = farClipPlane;
                return new Matrix4x4 { m00 = f / aspect, m11 = f, m22 = -(r + n) / (r - n), m23 = -2 * r * n / (r - n), m32 = -1 };
            }
        }

        /// <summary>World to camera space, with the camera's forward as -z.</summary>
        public Matrix4x4 worldToCameraMatrix
        {
            get
            {
                Quaternion inv = Quaternion.Inverse(transform.rotation);
                Matrix4x4 m = Matrix4x4.TRS(-(inv * transform.position), inv, Vector3.one);
                m.m20 = -m.m20; m.m21 = -m.m21; m.m22 = -m.m22; m.m23 = -m.m23;
                return m;
            }
        }

        /// <summary>A ray from the near plane through the screen point (pixels, origin bottom left).</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float t = Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            Vector3 local = new Vector3((2 * position.x / Screen.width - 1) * t * aspect, (2 * position.y / Screen.height - 1) * t, 1);
            Vector3 dir = transform.rotation * local;
            return new Ray(transform.position + dir * nearClipPlane, dir);
        }

        /// <summary>The frame's render step: each enabled camera's behaviours get OnPreRender, then OnPostRender.</summary>
        internal static void RenderAll()
        {
            foreach (GameObject go in GameObject.s_all.ToArray())
            {
                Camera cam = go.activeInHierarchy ? go.GetComponent<Camera>() : null;
                if (cam == null || !cam.enabled)
                    continue;
                current = cam;
                foreach (string message in new[] { "OnPreRender", "OnPostRender" })
                    foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
                        if (PlayerLoop.Live(b))
                            b.RunMessage(message);
                current = null;
            }
        }
    }

    public class Renderer : Component
    {
        Material[] m_materials = new Material[0];
        bool m_instanced;

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public Material sharedMaterial { get { return m_materials.Length > 0 ? m_materials[0] : null; } set { sharedMaterials = new[] { value }; } }
        public Material[] sharedMaterials { get { return (Material[])m_materials.Clone(); } set { m_materials = (Material[])(value ?? new Material[0]).Clone(); m_instanced = false; } }

        /// <summary>The renderer's own copies of its materials, made on first use.</summary>
        public Material[] materials
        {
            get
            {
                if (!m_instanced)
                {
                    m_materials = Array.ConvertAll(m_materials, m => m == null ? null : new Material(m) { name = m.name + " (Instance)" });
                    m_instanced = true;
                }
                return (Material[])m_materials.Clone();
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class ParticleSystemRenderer : Renderer { }

    [RequireComponent(typeof(ParticleSystemRenderer))]
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Play and Stop only flip isPlaying in this stub; Unity's particle system also starts or
        /// stops emitting particles.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class MeshFilter : Component
    {
        Mesh m_mesh;
        public Mesh mesh { get { return m_mesh ?? (m_mesh = new Mesh()); } set { m_mesh = value; } }
        public Mesh sharedMesh { get { return m_mesh; } }
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }
    }

    public class Mesh : Object
    {
        Vector3[] m_vertices = new Vector3[0], m_normals = new Vector3[0];
        Vector2[] m_uv = new Vector2[0];
        int[] m_triangles = new int[0];

        public Vector3[] vertices { get { return (Vector3[])m_vertices.Clone(); } set { m_vertices = (Vector3[])value.Clone(); } }
        public Vector3[] normals { get { return (Vector3[])m_normals.Clone(); } set { m_normals = (Vector3[])value.Clone(); } }
        public Vector2[] uv { get { return (Vector2[])m_uv.Clone(); } set { m_uv = (Vector2[])value.Clone(); } }
        /// <summary>Setting the triangles recalculates the bounds, as the engine does.</summary>
        public int[] triangles { get { return (int[])m_triangles.Clone(); } set { m_triangles = (int[])value.Clone(); RecalculateBounds(); } }
        public Bounds bounds { get; set; }

        /// <summary>Each vertex normal is the normalised sum of its triangles' face normals.</summary>
        public void RecalculateNormals()
        {
            Vector3[] n = new Vector3[m_vertices.Length];
            for (int i = 0; i + 2 < m_triangles.Length; i += 3)
            {
                int a = m_triangles[i], b = m_triangles[i + 1], c = m_triangles[i + 2];
                Vector3 face = Vector3.Cross(m_vertices[b] - m_vertices[a], m_vertices[c] - m_vertices[a]);
                n[a] += face; n[b] += face; n[c] += face;
            }
            for (int i = 0; i < n.Length; i++)
                n[i] = n[i].normalized;
            m_normals = n;
        }

        public void RecalculateBounds()
        {
            if (m_vertices.Length == 0)
            {
                bounds = new Bounds();
                return;
            }
            Vector3 min = m_vertices[0], max = m_vertices[0];
            foreach (Vector3 v in m_vertices)
            {
                min = Vector3.Min(min, v);
                max = Vector3.Max(max, v);
            }
            bounds = new Bounds((min + max) * 0.5f, max - min);
        }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_found = new Dictionary<string, Shader>();
        static readonly Dictionary<string, int> s_ids = new Dictionary<string, int>();

        /// <summary>Stand-in only: names that Find treats as not built into the player.</summary>
        public static readonly HashSet<string> missing = new HashSet<string>();

        internal Shader() { }

        /// <summary>The same Shader for a name on every call; null for an empty or missing name.</summary>
        public static Shader Find(string name)
        {
            // Any non-empty name not listed in missing gives a shader in this stub, unlike Unity,
            // which returns null for a shader it cannot find.
            if (string.IsNullOrEmpty(name) || missing.Contains(name))
                return null;
            if (!s_found.TryGetValue(name, out Shader shader) || shader == null)
                s_found[name] = shader = new Shader { name = name };
            return shader;
        }

        public static int PropertyToID(string name)
        {
            lock (s_ids)
            {
                if (!s_ids.TryGetValue(name, out int id))
                    s_ids[name] = id = s_ids.Count + 1;
                return id;
            }
        }
    }

    public class Material : Object
    {
        readonly Dictionary<int, object> m_values = new Dictionary<int, object>();

        internal Material() { }
        public Material(Shader shader) { this.shader = shader; name = shader == null ? string.Empty : shader.name; }
        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            renderQueue = source.renderQueue;
            m_values = new Dictionary<int, object>(source.m_values);
        }

        public Shader shader { get; set; }
        public int renderQueue { get; set; } = 2000;

        public void SetFloat(string name, float value) { m_values[Shader.PropertyToID(name)] = value; }
        public void SetFloat(int id, float value) { m_values[id] = value; }
        public float GetFloat(string name) { return m_values.TryGetValue(Shader.PropertyToID(name), out object v) && v is float f ? f : 0; }
        public void SetVector(string name, Vector4 value) { m_values[Shader.PropertyToID(name)] = value; }
        public void SetVector(int id, Vector4 value) { m_values[id] = value; }
        public Vector4 GetVector(string name) { return m_values.TryGetValue(Shader.PropertyToID(name), out object v) && v is Vector4 f ? f : default(Vector4); }
        public void SetColor(int id, Color value) { SetVector(id, value); }
        public void SetTexture(int id, Texture value) { m_values[id] = value; }
        public Texture GetTexture(int id) { return m_values.TryGetValue(id, out object v) ? v as Texture : null; }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
    }

    public class Texture2D : Texture
    {
        internal Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class RenderTexture : Texture
    {
        internal static int s_temporary;
        bool m_temporary;

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format = RenderTextureFormat.Default)
        {
            this.width = width;
            this.height = height;
            this.format = format;
        }

        public RenderTextureFormat format { get; set; }
        /// <summary>Stand-in only: temporaries handed out and not yet released.</summary>
        public static int temporaryCount { get { return s_temporary; } }

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer = 0, RenderTextureFormat format = RenderTextureFormat.Default)
        {
            s_temporary++;
            return new RenderTexture(width, height, depthBuffer, format) { name = "TempBuffer " + s_temporary, m_temporary = true };
        }

        public static void ReleaseTemporary(RenderTexture temp)
        {
            // A released temporary is marked destroyed in this stub; Unity instead keeps it in a
            // pool that later GetTemporary calls can hand back.
            if (!IsNull(temp) && temp.m_temporary)
            {
                s_temporary--;
                temp.m_destroyed = true;
            }
        }
    }

    /// <summary>
    /// Blit leaves dest untouched in this stub, whereas Unity copies source into dest, through the
    /// material's shader when one is given.
    /// </summary>
    public static class Graphics
    {
        /// <summary>Draws nothing.</summary>
        public static void Blit(Texture source, RenderTexture dest, Material mat = null, int pass = -1)
        {
        }
    }

    public struct LayerMask
    {
        static readonly string[] s_names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
        /// <summary>
        /// Only the built-in layer names in slots 0 to 5 are known here, so a layer named in the
        /// project's settings gives -1, unlike Unity.
        /// </summary>
        public static int NameToLayer(string layerName) { return layerName == null ? -1 : Array.IndexOf(s_names, layerName); }
    }
}
