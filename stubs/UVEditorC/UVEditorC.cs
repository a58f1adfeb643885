// Stand-in for the UVEditorC script, written from its callers (Export.9.cs and PaintVertices): uv
// projections of a whole mesh, and moves of the uvs of the selected vertices (list), or of all of
// them when nothing is selected.
using System.Collections.Generic;
using UnityEngine;

public class UVEditorC
{
	public static List<int> list = new List<int>();
	public static Texture2D texsize;

	static IEnumerable<int> Chosen(int count)
	{
		if (list.Count > 0) { foreach (int i in list) if (i >= 0 && i < count) yield return i; }
		else for (int i = 0; i < count; i++) yield return i;
	}

	// Each vertex is projected along the axis its normal faces most, positions scaled by scale.
	public static void MakeCubic(Mesh mesh, Vector3 scale)
	{
		Vector3[] v = mesh.vertices, n = mesh.normals;
		Vector2[] uv = new Vector2[v.Length];
		for (int i = 0; i < v.Length; i++)
		{
			Vector3 p = Vector3.Scale(v[i], scale), d = i < n.Length ? n[i] : Vector3.up;
			float ax = Mathf.Abs(d.x), ay = Mathf.Abs(d.y), az = Mathf.Abs(d.z);
			uv[i] = ax >= ay && ax >= az ? new Vector2(p.z, p.y) : ay >= az ? new Vector2(p.x, p.z) : new Vector2(p.x, p.y);
		}
		mesh.uv = uv;
	}

	// Projects onto the plane of the two longest sides of the bounds, filling 0 to 1.
	public static void MakePlanar(Mesh mesh)
	{
		mesh.RecalculateBounds();
		Bounds b = mesh.bounds;
		Vector3 s = b.size;
		int drop = s.x <= s.y && s.x <= s.z ? 0 : s.y <= s.z ? 1 : 2;
		int u = drop == 0 ? 2 : 0, w = drop == 1 ? 2 : 1;
		Vector3[] v = mesh.vertices;
		Vector2[] uv = new Vector2[v.Length];
		for (int i = 0; i < v.Length; i++)
		{
			Vector3 p = v[i] - b.min;
			uv[i] = new Vector2(s[u] > 0 ? p[u] / s[u] : 0, s[w] > 0 ? p[w] / s[w] : 0);
		}
		mesh.uv = uv;
	}

	// Longitude and latitude around the centre of the bounds; radius scales the latitude.
	public static void MakeSpherical(Mesh mesh, float radius)
	{
		mesh.RecalculateBounds();
		Vector3 c = mesh.bounds.center;
		Vector3[] v = mesh.vertices;
		Vector2[] uv = new Vector2[v.Length];
		for (int i = 0; i < v.Length; i++)
		{
			Vector3 d = (v[i] - c).normalized;
			uv[i] = new Vector2(0.5f + Mathf.Atan2(d.z, d.x) / (2 * Mathf.PI), 0.5f + radius * (float)System.Math.Asin(Mathf.Clamp(d.y, -1, 1)) / Mathf.PI);
		}
		mesh.uv = uv;
	}

	public static void TranslateUV(Mesh mesh, float x, float y)
	{
		Vector2[] uv = mesh.uv;
		foreach (int i in Chosen(uv.Length)) uv[i] += new Vector2(x, y);
		mesh.uv = uv;
	}

	// Scaled about the uv centre (0.5, 0.5).
	public static void ScaleUV(Mesh mesh, float x, float y)
	{
		Vector2[] uv = mesh.uv;
		foreach (int i in Chosen(uv.Length)) uv[i] = new Vector2((uv[i].x - 0.5f) * x + 0.5f, (uv[i].y - 0.5f) * y + 0.5f);
		mesh.uv = uv;
	}

	// Turned about the uv centre by the Euler angles, in degrees; z turns within the uv plane.
	public static void RotateUV(Mesh mesh, float x, float y, float z)
	{
		Vector2[] uv = mesh.uv;
		Quaternion q = Quaternion.Euler(x, y, z);
		foreach (int i in Chosen(uv.Length))
		{
			Vector3 p = q * new Vector3(uv[i].x - 0.5f, uv[i].y - 0.5f, 0);
			uv[i] = new Vector2(p.x + 0.5f, p.y + 0.5f);
		}
		mesh.uv = uv;
	}
}
