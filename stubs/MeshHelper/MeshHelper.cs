// Stand-in for the community MeshHelper script, written from its callers: subdivision of a mesh's
// triangles at their edge midpoints (uvs, normals and colours interpolated).
using System.Collections.Generic;
using UnityEngine;

public class MeshHelper
{
	// Every triangle becomes four.
	public static void Subdivide4(Mesh mesh)
	{
		int[] tri = mesh.triangles;
		List<int> all = new List<int>();
		for (int i = 0; i < tri.Length; i += 3) all.Add(i);
		SubdivideTri2(mesh, all);
	}

	// The triangles that start at the given offsets of the triangles array become four each; a
	// neighbour that shares a split edge is split at the same midpoint, so the surface stays closed.
	public static void SubdivideTri2(Mesh mesh, List<int> triangles)
	{
		List<Vector3> v = new List<Vector3>(mesh.vertices), n = new List<Vector3>(mesh.normals);
		List<Vector2> uv = new List<Vector2>(mesh.uv);
		List<Color> col = new List<Color>(mesh.colors);
		int[] tri = mesh.triangles;
		Dictionary<long, int> mid = new Dictionary<long, int>();
		HashSet<int> chosen = new HashSet<int>();
		foreach (int o in triangles)
			if (o >= 0 && o % 3 == 0 && o + 2 < tri.Length) chosen.Add(o);
		foreach (int o in chosen)
			for (int k = 0; k < 3; k++)
			{
				int a = tri[o + k], b = tri[o + (k + 1) % 3];
				long key = Key(a, b);
				if (mid.ContainsKey(key)) continue;
				mid[key] = v.Count;
				v.Add((v[a] + v[b]) * 0.5f);
				if (n.Count > b) n.Add(((n[a] + n[b]) * 0.5f).normalized);
				if (uv.Count > b) uv.Add((uv[a] + uv[b]) * 0.5f);
				if (col.Count > b) col.Add(Color.Lerp(col[a], col[b], 0.5f));
			}
		List<int> result = new List<int>();
		for (int o = 0; o + 2 < tri.Length; o += 3) Split(tri[o], tri[o + 1], tri[o + 2], mid, result);
		mesh.vertices = v.ToArray();
		if (n.Count == v.Count) mesh.normals = n.ToArray();
		if (uv.Count == v.Count) mesh.uv = uv.ToArray();
		if (col.Count == v.Count) mesh.colors = col.ToArray();
		mesh.triangles = result.ToArray();
		mesh.RecalculateBounds();
	}

	static long Key(int a, int b) { return a < b ? ((long)a << 32) | (uint)b : ((long)b << 32) | (uint)a; }

	// Adds triangle (a, b, c) split at those of its edges that have a midpoint.
	static void Split(int a, int b, int c, Dictionary<long, int> mid, List<int> result)
	{
		int[] p = { a, b, c };
		int[] m = new int[3];
		int count = 0;
		for (int k = 0; k < 3; k++)
		{
			if (!mid.TryGetValue(Key(p[k], p[(k + 1) % 3]), out m[k])) m[k] = -1;
			else count++;
		}
		if (count == 0) { result.AddRange(p); return; }
		if (count == 3)
		{
			result.AddRange(new[] { a, m[0], m[2], m[0], b, m[1], m[2], m[1], c, m[0], m[1], m[2] });
			return;
		}
		// Turn the corners so that edge 0 (p0-p1) is split, and with two splits edge 1 as well.
		int r = 0;
		while (!(m[r] >= 0 && (count == 1 || m[(r + 1) % 3] >= 0))) r++;
		int q0 = p[r], q1 = p[(r + 1) % 3], q2 = p[(r + 2) % 3], m01 = m[r], m12 = m[(r + 1) % 3];
		if (count == 1) result.AddRange(new[] { q0, m01, q2, m01, q1, q2 });
		else result.AddRange(new[] { q0, m01, q2, m01, q1, m12, m01, m12, q2 });
	}
}
