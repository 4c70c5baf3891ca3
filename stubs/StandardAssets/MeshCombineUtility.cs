// Stand-in for the engine's standard-asset MeshCombineUtility: merges the given meshes into one, each placed by its matrix.
using System.Collections.Generic;
using UnityEngine;

public class MeshCombineUtility
{
	public struct MeshInstance
	{
		public Mesh mesh;
		public int subMeshIndex;
		public Matrix4x4 transformMtx;
	}

	/// <summary>
	/// Vertices and normals go through each instance's matrix, uvs are copied, and triangles are
	/// shifted past the vertices of the instances before. Engine meshes here hold one submesh, so
	/// subMeshIndex selects the whole triangle list. The result is always a triangle list;
	/// generateStrips changes nothing.
	/// </summary>
	public static Mesh Combine(MeshInstance[] combines, bool generateStrips)
	{
		List<Vector3> vertices = new List<Vector3>();
		List<Vector3> normals = new List<Vector3>();
		List<Vector2> uv = new List<Vector2>();
		List<int> triangles = new List<int>();
		foreach (MeshInstance combine in combines)
		{
			if (combine.mesh == null) continue;
			Vector3[] v = combine.mesh.vertices;
			Vector3[] n = combine.mesh.normals;
			Vector2[] t = combine.mesh.uv;
			int offset = vertices.Count;
			for (int i = 0; i < v.Length; i++)
			{
				vertices.Add(combine.transformMtx.MultiplyPoint3x4(v[i]));
				normals.Add(n != null && i < n.Length ? combine.transformMtx.MultiplyVector(n[i]).normalized : Vector3.zero);
				uv.Add(t != null && i < t.Length ? t[i] : Vector2.zero);
			}
			foreach (int index in combine.mesh.triangles) triangles.Add(index + offset);
		}
		Mesh mesh = new Mesh();
		mesh.name = "Combined Mesh";
		mesh.vertices = vertices.ToArray();
		mesh.normals = normals.ToArray();
		mesh.uv = uv.ToArray();
		mesh.triangles = triangles.ToArray();
		return mesh;
	}
}
