// Stand-in for Unity's engine (Mesh, MeshFilter, Renderer, colliders and Physics.Raycast): it draws
// nothing; mesh data, instance copies and ray casts against the baked mesh colliders are real.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public struct CombineInstance
	{
		public Mesh mesh { get; set; }
		public Matrix4x4 transform { get; set; }
	}

	public class Mesh : Object
	{
		Vector3[] v = new Vector3[0], n = new Vector3[0];
		Vector2[] t = new Vector2[0];
		Color[] c = new Color[0];
		int[] tri = new int[0];
		Bounds b;

		internal override Object Copy()
		{
			Mesh m = (Mesh)base.Copy();
			m.v = (Vector3[])v.Clone(); m.n = (Vector3[])n.Clone(); m.t = (Vector2[])t.Clone();
			m.c = (Color[])c.Clone(); m.tri = (int[])tri.Clone();
			return m;
		}

		public int vertexCount { get { return v.Length; } }

		public Vector3[] vertices
		{
			get { return (Vector3[])v.Clone(); }
			set
			{
				value = value ?? new Vector3[0];
				foreach (int i in tri)
					if (i >= value.Length)
					{
						Debug.Log("Mesh.vertices is too small. The supplied vertex array has less vertices than are referenced by the triangles array.");
						return;
					}
				v = (Vector3[])value.Clone();
				if (n.Length != v.Length) n = new Vector3[0];
				if (t.Length != v.Length) t = new Vector2[0];
				if (c.Length != v.Length) c = new Color[0];
				RecalculateBounds();
			}
		}
		public Vector3[] normals { get { return (Vector3[])n.Clone(); } set { n = Sized(value, "normals"); } }
		public Vector2[] uv { get { return (Vector2[])t.Clone(); } set { t = Sized(value, "uv"); } }
		public Color[] colors { get { return (Color[])c.Clone(); } set { c = Sized(value, "colors"); } }

		T[] Sized<T>(T[] value, string what)
		{
			if (value == null || value.Length == 0) return new T[0];
			if (value.Length != v.Length)
			{
				Debug.Log("Mesh." + what + " is out of bounds. The supplied array needs to be the same size as the Mesh.vertices array.");
				return what == "uv" ? (T[])(object)t : what == "normals" ? (T[])(object)n : (T[])(object)c;
			}
			return (T[])value.Clone();
		}

		public int[] triangles
		{
			get { return (int[])tri.Clone(); }
			set
			{
				value = value ?? new int[0];
				if (value.Length % 3 != 0) { Debug.Log("Failed setting triangles. The number of supplied triangle indices must be a multiple of 3."); return; }
				foreach (int i in value)
					if (i < 0 || i >= v.Length) { Debug.Log("Failed setting triangles. Some indices are referencing out of bounds vertices."); return; }
				tri = (int[])value.Clone();
			}
		}

		public Bounds bounds { get { return b; } set { b = value; } }

		public void Clear() { v = new Vector3[0]; n = new Vector3[0]; t = new Vector2[0]; c = new Color[0]; tri = new int[0]; b = new Bounds(); }
		/// <summary>
		/// The body is empty here, whereas Unity's Optimize may reorder the vertex and index data,
		/// so arrays read back after it can differ there.
		/// </summary>
		public void Optimize() { }

		public void RecalculateBounds()
		{
			if (v.Length == 0) { b = new Bounds(); return; }
			Vector3 lo = v[0], hi = v[0];
			foreach (Vector3 p in v)
			{
				lo = new Vector3(Math.Min(lo.x, p.x), Math.Min(lo.y, p.y), Math.Min(lo.z, p.z));
				hi = new Vector3(Math.Max(hi.x, p.x), Math.Max(hi.y, p.y), Math.Max(hi.z, p.z));
			}
			b = new Bounds((lo + hi) * 0.5f, hi - lo);
		}

		// Each vertex gets the normalised sum of the (area-weighted) normals of its triangles.
		public void RecalculateNormals()
		{
			Vector3[] sum = new Vector3[v.Length];
			for (int i = 0; i + 2 < tri.Length; i += 3)
			{
				Vector3 f = Vector3.Cross(v[tri[i + 1]] - v[tri[i]], v[tri[i + 2]] - v[tri[i]]);
				sum[tri[i]] += f; sum[tri[i + 1]] += f; sum[tri[i + 2]] += f;
			}
			for (int i = 0; i < sum.Length; i++) sum[i] = sum[i].normalized;
			n = sum;
		}

		public void CombineMeshes(CombineInstance[] combine)
		{
			List<Vector3> vs = new List<Vector3>(), ns = new List<Vector3>();
			List<Vector2> ts = new List<Vector2>();
			List<int> tr = new List<int>();
			foreach (CombineInstance ci in combine)
			{
				if (!ci.mesh) continue;
				int baseIndex = vs.Count;
				Matrix4x4 m = ci.transform;
				Vector3[] mv = ci.mesh.v, mn = ci.mesh.n;
				for (int i = 0; i < mv.Length; i++)
				{
					vs.Add(m.MultiplyPoint3x4(mv[i]));
					ns.Add(mn.Length == mv.Length ? m.MultiplyVector(mn[i]).normalized : Vector3.zero);
					ts.Add(ci.mesh.t.Length == mv.Length ? ci.mesh.t[i] : Vector2.zero);
				}
				foreach (int i in ci.mesh.tri) tr.Add(i + baseIndex);
			}
			// Clear also empties the colours, and they are not refilled, so the combined mesh has
			// no vertex colours here; Unity's CombineMeshes carries them over.
			Clear();
			v = vs.ToArray(); n = ns.ToArray(); t = ts.ToArray(); tri = tr.ToArray();
			RecalculateBounds();
		}

	}

	public class MeshFilter : Component
	{
		Mesh shared;
		bool own;
		public Mesh sharedMesh { get { return shared; } set { shared = value; own = false; } }
		// The object's own copy of the mesh, made at the first use (an empty mesh when it has none).
		public Mesh mesh
		{
			get
			{
				if (!shared) { shared = new Mesh(); own = true; }
				if (!own)
				{
					Mesh copy = (Mesh)shared.Copy();
					copy.name = shared.name + " Instance";
					shared = copy;
				}
				own = true;
				return shared;
			}
			set { shared = value; own = true; }
		}
		internal override void CopiedFrom(Component original) { own = false; }
	}

	public class Renderer : Component
	{
		Material shared;
		bool own;
		public bool enabled = true;
		public Material sharedMaterial { get { return shared; } set { shared = value; own = false; } }
		// The object's own copy of the material, made at the first read after an assignment; a
		// renderer with no material gets a default one.
		public Material material
		{
			get
			{
				if (shared == null) { shared = new Material(Shader.Find("Diffuse")) { name = "Default-Diffuse" }; own = false; }
				if (!own)
				{
					Material copy = new Material(shared);
					copy.name = shared.name + " (Instance)";
					shared = copy;
				}
				own = true;
				return shared;
			}
			set { shared = value; own = false; }
		}
		internal override void CopiedFrom(Component original) { own = false; }
	}

	public class MeshRenderer : Renderer { }

	public class Collider : Component
	{
		public bool enabled = true;
		internal virtual bool Cast(Ray ray, float maxDistance, out RaycastHit hit) { hit = new RaycastHit(); return false; }
	}

	public class MeshCollider : Collider
	{
		Mesh shared;
		Vector3[] v = new Vector3[0];
		int[] tri = new int[0];
		Vector2[] uv = new Vector2[0];

		// Bakes the mesh: later changes to the mesh reach the collider only when it is assigned again.
		public Mesh sharedMesh
		{
			get { return shared; }
			set
			{
				shared = value;
				v = value ? value.vertices : new Vector3[0];
				tri = value ? value.triangles : new int[0];
				uv = value ? value.uv : new Vector2[0];
			}
		}

		internal override void OnAdded()
		{
			MeshFilter f = GetComponent<MeshFilter>();
			if (f != null && f.sharedMesh) sharedMesh = f.sharedMesh;
		}

		internal override bool Cast(Ray ray, float maxDistance, out RaycastHit hit)
		{
			hit = new RaycastHit();
			if (tri.Length == 0) return false;
			Matrix4x4 toLocal = transform.worldToLocalMatrix, toWorld = transform.localToWorldMatrix;
			Vector3 o = toLocal.MultiplyPoint3x4(ray.origin), d = toLocal.MultiplyVector(ray.direction);
			float best = float.MaxValue;
			int bestTri = -1;
			float bu = 0, bv = 0;
			for (int i = 0; i + 2 < tri.Length; i += 3)
			{
				Vector3 a = v[tri[i]], e1 = v[tri[i + 1]] - a, e2 = v[tri[i + 2]] - a;
				Vector3 p = Vector3.Cross(d, e2);
				float det = Vector3.Dot(e1, p);
				// One-sided, as Unity's mesh colliders are: only a triangle's front face (its
				// vertices clockwise as the ray sees them) is hit.
				if (det < 1e-12f) continue;
				float inv = 1f / det;
				Vector3 s = o - a;
				float u = Vector3.Dot(s, p) * inv;
				if (u < 0f || u > 1f) continue;
				Vector3 q = Vector3.Cross(s, e1);
				float w = Vector3.Dot(d, q) * inv;
				if (w < 0f || u + w > 1f) continue;
				float tt = Vector3.Dot(e2, q) * inv;
				if (tt < 0f || tt >= best) continue;
				best = tt; bestTri = i / 3; bu = u; bv = w;
			}
			if (bestTri < 0) return false;
			Vector3 local = o + d * best, world = toWorld.MultiplyPoint3x4(local);
			float dist = (world - ray.origin).magnitude;
			if (dist > maxDistance) return false;
			int i0 = tri[bestTri * 3], i1 = tri[bestTri * 3 + 1], i2 = tri[bestTri * 3 + 2];
			Vector3 w0 = toWorld.MultiplyPoint3x4(v[i0]), w1 = toWorld.MultiplyPoint3x4(v[i1]), w2 = toWorld.MultiplyPoint3x4(v[i2]);
			Vector3 bary = new Vector3(1f - bu - bv, bu, bv);
			hit = new RaycastHit
			{
				point = world,
				normal = Vector3.Cross(w1 - w0, w2 - w0).normalized,
				distance = dist,
				triangleIndex = bestTri,
				barycentricCoordinate = bary,
				collider = this,
				textureCoord = uv.Length == v.Length ? uv[i0] * bary.x + uv[i1] * bary.y + uv[i2] * bary.z : Vector2.zero,
			};
			return true;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public Vector3 barycentricCoordinate { get; set; }
		public float distance { get; set; }
		public int triangleIndex { get; internal set; }
		public Vector2 textureCoord { get; internal set; }
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~4;

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, distance, layerMask);
		}

		// The nearest hit on an enabled collider of an active object in a layer of the mask.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (GameObject go in Engine.Objects.ToArray())
			{
				if (!go || !go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
				foreach (Component c in go.components)
				{
					Collider col = c as Collider;
					RaycastHit h;
					if (col == null || !col || !col.enabled || !col.Cast(ray, distance, out h)) continue;
					if (!found || h.distance < hitInfo.distance) { hitInfo = h; found = true; }
				}
			}
			return found;
		}
	}
}
