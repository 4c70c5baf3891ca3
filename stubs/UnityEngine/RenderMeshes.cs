// Stand-in of the Unity engine API (not Unity): Renderer, Mesh, MeshFilter, Light, RenderSettings, GL, Graphics, Gizmos.
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public bool castShadows = true;
		public bool receiveShadows = true;
		[SerializeField] Material[] m_Materials = new Material[1];
		int m_InstancedFor;

		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }

		public Material material
		{
			get { return materials.Length > 0 ? m_Materials[0] : null; }
			set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; }
		}

		public Material[] materials
		{
			get
			{
				if (m_InstancedFor != GetInstanceID())
				{
					if (m_Materials.Length == 0) m_Materials = new Material[1];
					for (int i = 0; i < m_Materials.Length; i++)
					{
						Material m = m_Materials[i];
						m_Materials[i] = m == null ? new Material(Shader.Find("Diffuse")) { name = "Default-Diffuse (Instance)" } : new Material(m) { name = m.name + " (Instance)" };
					}
					m_InstancedFor = GetInstanceID();
				}
				return (Material[])m_Materials.Clone();
			}
			set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); m_InstancedFor = GetInstanceID(); }
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])m_Materials.Clone(); }
			set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); m_InstancedFor = 0; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class TrailRenderer : Renderer
	{
		public float startWidth = 1f;
		public float endWidth = 1f;
	}

	public class Light : Behaviour { }

	public class Mesh : Object
	{
		internal Vector3[] m_Vertices;
		Vector3[] m_Normals;
		Vector2[] m_Uv, m_Uv2;
		int[] m_Triangles;
		Color32[] m_Colors32;

		public Mesh() { Clear(); }

		internal Mesh Copy()
		{
			Mesh m = new Mesh();
			m.name = name + " Instance";
			m.m_Vertices = m_Vertices; m.m_Normals = m_Normals; m.m_Uv = m_Uv; m.m_Uv2 = m_Uv2;
			m.m_Triangles = m_Triangles; m.m_Colors32 = m_Colors32;
			return m;
		}

		static T[] Copy<T>(T[] a) { return a == null ? new T[0] : (T[])a.Clone(); }

		public Vector3[] vertices { get { return Copy(m_Vertices); } set { m_Vertices = Copy(value); } }
		public Vector3[] normals { get { return Copy(m_Normals); } set { m_Normals = Copy(value); } }
		public Vector2[] uv { get { return Copy(m_Uv); } set { m_Uv = Copy(value); } }
		public Vector2[] uv2 { get { return Copy(m_Uv2); } set { m_Uv2 = Copy(value); } }
		public Vector2[] uv1 { get { return uv2; } set { uv2 = value; } }
		public int[] triangles { get { return Copy(m_Triangles); } set { m_Triangles = Copy(value); } }
		public Color32[] colors32 { get { return Copy(m_Colors32); } set { m_Colors32 = Copy(value); } }
		public int vertexCount { get { return m_Vertices.Length; } }
		public int subMeshCount { get { return 1; } }

		public void Clear()
		{
			m_Vertices = new Vector3[0]; m_Normals = new Vector3[0]; m_Uv = new Vector2[0]; m_Uv2 = new Vector2[0];
			m_Triangles = new int[0]; m_Colors32 = new Color32[0];
		}
		public void RecalculateBounds() { }
	}

	public class MeshFilter : Component
	{
		[SerializeField] Mesh m_Mesh;
		int m_OwnedBy;

		public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; m_OwnedBy = 0; } }
		public Mesh mesh
		{
			get
			{
				if (m_OwnedBy != GetInstanceID()) { m_Mesh = m_Mesh == null ? new Mesh() : m_Mesh.Copy(); m_OwnedBy = GetInstanceID(); }
				return m_Mesh;
			}
			set { m_Mesh = value; m_OwnedBy = GetInstanceID(); }
		}
	}

	public static class RenderSettings
	{
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
		public static bool fog;
		public static Color fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
		public static float fogStartDistance;
		public static float fogEndDistance = 300f;
	}

	public static class GL
	{
		public const int QUADS = 7;
		public static void PushMatrix() { }
		public static void PopMatrix() { }
		public static void LoadPixelMatrix(float left, float right, float bottom, float top) { }
		public static void Begin(int mode) { }
		public static void End() { }
		public static void TexCoord(Vector3 v) { }
		public static void Vertex(Vector3 v) { }
	}

	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest)
		{
			if (source == null || dest == null) return;
			Color[] s = source.Pixels, d = dest.Pixels;
			for (int y = 0; y < dest.height; y++)
				for (int x = 0; x < dest.width; x++)
					d[y * dest.width + x] = s[(y * source.height / dest.height) * source.width + x * source.width / dest.width];
		}

		public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder, Color color)
		{
			StandIn.GuiRecord("Texture", screenRect, texture != null ? texture.name : null);
		}
	}

	public static class Gizmos
	{
		public static Color color = Color.white;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}
}
