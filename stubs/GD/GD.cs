// Plain stand-in for the GD half-edge mesh library (GDController, HEMesh, MeshBuildThreaded,
// MeshBuildUtil, MeshSelection), which cannot be had: the types keep the mesh, its vertex count and
// the selection; extrude lifts the selected triangles along their normal, with side walls.
using System.Collections.Generic;
using UnityEngine;

public class MeshSelection
{
	public List<int> selectedTriangles = new List<int>();
}

public class HEMesh
{
	public int vertexCount;

	public HEMesh(Mesh mesh) { vertexCount = mesh ? mesh.vertexCount : 0; }

	public class HEMeshUtils
	{
		// The selected triangles get corners of their own, lifted along the selection's normal by
		// its mean edge length; each edge that only one of them has gets a wall down to the old
		// corners. The result is written back to controller.mesh.
		public static HEMesh extrude(GDController controller, List<int> triangles)
		{
			Mesh m = controller.mesh;
			List<Vector3> v = new List<Vector3>(m.vertices);
			int[] tri = m.triangles;
			List<int> result = new List<int>(tri);
			Vector3 normal = Vector3.zero;
			float edges = 0;
			Dictionary<long, int> edgeUse = new Dictionary<long, int>();
			foreach (int t in triangles)
			{
				Vector3 a = v[tri[3 * t]], b = v[tri[3 * t + 1]], c = v[tri[3 * t + 2]];
				normal += Vector3.Cross(b - a, c - a);
				edges += (b - a).magnitude + (c - b).magnitude + (a - c).magnitude;
				for (int k = 0; k < 3; k++)
				{
					long key = Edge(tri[3 * t + k], tri[3 * t + (k + 1) % 3]);
					int count;
					edgeUse.TryGetValue(key, out count);
					edgeUse[key] = count + 1;
				}
			}
			Vector3 lift = normal.normalized * (edges / (3 * triangles.Count));
			Dictionary<int, int> top = new Dictionary<int, int>();
			foreach (int t in triangles)
				for (int k = 0; k < 3; k++)
				{
					int p = tri[3 * t + k];
					if (!top.ContainsKey(p)) { top[p] = v.Count; v.Add(v[p] + lift); }
					result[3 * t + k] = top[p];
				}
			foreach (int t in triangles)
				for (int k = 0; k < 3; k++)
				{
					int p = tri[3 * t + k], q = tri[3 * t + (k + 1) % 3];
					if (edgeUse[Edge(p, q)] == 1) result.AddRange(new int[] { p, q, top[q], p, top[q], top[p] });
				}
			m.vertices = v.ToArray();
			m.triangles = result.ToArray();
			m.RecalculateNormals();
			m.RecalculateBounds();
			return controller.hemesh = new HEMesh(m);
		}

		static long Edge(int p, int q) { return (long)Mathf.Min(p, q) << 32 | (long)Mathf.Max(p, q); }
	}
}

public class GDController
{
	public Mesh mesh;
	public HEMesh hemesh;
	public MeshSelection selection = new MeshSelection();

	public GDController(GameObject go)
	{
		MeshFilter f = go ? go.GetComponent<MeshFilter>() : null;
		mesh = f ? f.mesh : null;
	}
}

public class MeshBuildThreaded
{
	public Mesh m;
	public HEMesh BuildThreaded() { return new HEMesh(m); }
}

namespace GD.Meshes.Generic
{
	public class MeshBuildUtil
	{
		public static HEMesh Build(Mesh mesh, HEMesh target) { return new HEMesh(mesh); }
		public static HEMesh BuildThreaded(Mesh mesh, HEMesh target) { return new HEMesh(mesh); }
	}
}
