// Stand-in for the Unity engine (UnityEngine): cameras, renderers, meshes and materials as state;
// nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed partial class Camera : Behaviour
    {
        // The first enabled camera tagged "MainCamera" on an active object, else the first enabled camera.
        public static Camera main
        {
            get
            {
                Camera[] all = allCameras;
                return all.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? all.FirstOrDefault();
            }
        }
        public static Camera[] allCameras { get { return FindObjectsOfType<Camera>(); } }
    }

    public partial class Renderer : Component
    {
        [SerializeField] Material[] m_Materials = new Material[0];
        [NonSerialized] bool m_Instanced;

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; }
        }

        // As in Unity, reading material(s) gives this renderer its own copies of the shared materials.
        public Material material
        {
            get { Instance(); if (m_Materials.Length == 0) m_Materials = new[] { new Material() }; return m_Materials[0]; }
            set { sharedMaterial = value; }
        }

        void Instance()
        {
            if (m_Instanced) return;
            for (int i = 0; i < m_Materials.Length; i++)
                if (m_Materials[i] != null) m_Materials[i] = new Material(m_Materials[i]) { name = m_Materials[i].name + " (Instance)" };
            m_Instanced = true;
        }
    }

    public partial class MeshRenderer : Renderer { }

    public sealed partial class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public sealed partial class MeshFilter : Component
    {
        [SerializeField] Mesh m_Mesh;
        [NonSerialized] bool m_Instanced;

        public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; m_Instanced = false; } }
        // As in Unity, reading mesh gives this filter its own copy of the shared mesh (a new empty one if none).
        public Mesh mesh
        {
            get
            {
                if (!m_Instanced || m_Mesh == null)
                {
                    m_Mesh = m_Mesh != null ? m_Mesh.Copy(m_Mesh.name + " Instance") : new Mesh();
                    m_Instanced = true;
                }
                return m_Mesh;
            }
            set { m_Mesh = value; m_Instanced = true; }
        }
    }

    public sealed partial class Mesh : Object
    {
        Vector3[] m_Vertices = new Vector3[0];
        Vector3[] m_Normals = new Vector3[0];
        Vector4[] m_Tangents = new Vector4[0];
        Vector2[] m_UV = new Vector2[0];
        int[] m_Triangles = new int[0];

        public Mesh() { }

        internal Mesh Copy(string newName)
        {
            // Arrays are only ever replaced, never written in place, so the copy can share them.
            return new Mesh
            {
                name = newName, m_Vertices = m_Vertices, m_Normals = m_Normals, m_Tangents = m_Tangents, m_UV = m_UV,
                m_Triangles = m_Triangles
            };
        }

        // Arrays are copied in and out, as Unity's are.
        static T[] C<T>(T[] a) { return a == null ? new T[0] : (T[])a.Clone(); }

        public Vector3[] vertices { get { return C(m_Vertices); } set { m_Vertices = C(value); } }
        public Vector3[] normals { get { return C(m_Normals); } set { m_Normals = C(value); } }
        public Vector4[] tangents { get { return C(m_Tangents); } set { m_Tangents = C(value); } }
        public Vector2[] uv { get { return C(m_UV); } set { m_UV = C(value); } }
        public int[] triangles { get { return C(m_Triangles); } set { m_Triangles = C(value); } }
    }

    // Material properties live in one table by name; mainTexture is "_MainTex".
    public partial class Material : Object
    {
        // Replaced on every write, never changed in place, so a shallow copy of a Material stays independent.
        Dictionary<string, object> m_Props = new Dictionary<string, object>();

        internal Material() { name = ""; }
        public Material(Material source)
        {
            name = source.name;
            m_Props = source.m_Props;
        }

        void Set(string name, object value) { m_Props = new Dictionary<string, object>(m_Props) { [name] = value }; }

        T Get<T>(string name, T fallback) { return m_Props.TryGetValue(name, out object v) && v is T t ? t : fallback; }

        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        public void SetTexture(string name, Texture value) { Set(name, value); }
        public Texture GetTexture(string name) { return Get<Texture>(name, null); }
    }
}
