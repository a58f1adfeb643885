// Stand-in for the ObjReader plugin, written from its callers (Example1, Example2): parses OBJ text
// into one Mesh per object or group ("o" or "g"), with uvs and normals where the file gives them.
// Faces of more than three corners are split into a fan of triangles.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class Result
{
	public string objName = "";
	public Mesh objMesh;
	public bool succeeded;
	public string warnMessage = "";
	public string errorMessage = "";
}

public class ObjReader
{
	public static ObjReader use = new ObjReader();

	class Group
	{
		public string name = "";
		public List<Vector3> v = new List<Vector3>(), n = new List<Vector3>();
		public List<Vector2> t = new List<Vector2>();
		public List<int> tri = new List<int>();
		public Dictionary<string, int> corners = new Dictionary<string, int>();
		public int faults;
	}

	public Result[] ReadFile(string objText)
	{
		List<Vector3> v = new List<Vector3>(), vn = new List<Vector3>();
		List<Vector2> vt = new List<Vector2>();
		List<Group> groups = new List<Group>();
		Group g = new Group();
		groups.Add(g);
		int unknown = 0;
		foreach (string raw in (objText ?? "").Split('\n'))
		{
			string line = raw.Trim();
			if (line.Length == 0 || line[0] == '#') continue;
			string[] p = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			switch (p[0])
			{
				case "v": v.Add(new Vector3(F(p, 1), F(p, 2), F(p, 3))); break;
				case "vt": vt.Add(new Vector2(F(p, 1), F(p, 2))); break;
				case "vn": vn.Add(new Vector3(F(p, 1), F(p, 2), F(p, 3))); break;
				case "o":
				case "g":
					g = new Group { name = p.Length > 1 ? string.Join(" ", p, 1, p.Length - 1) : "" };
					groups.Add(g);
					break;
				case "f":
					List<int> face = new List<int>();
					for (int i = 1; i < p.Length; i++)
					{
						int c = Corner(g, p[i], v, vt, vn);
						if (c < 0) { g.faults++; face = null; break; }
						face.Add(c);
					}
					if (face != null)
						for (int i = 1; i + 1 < face.Count; i++) g.tri.AddRange(new[] { face[0], face[i], face[i + 1] });
					break;
				default: unknown++; break;
			}
		}
		List<Result> results = new List<Result>();
		foreach (Group gr in groups)
		{
			if (gr.tri.Count == 0 && gr.faults == 0) continue;
			Result r = new Result { objName = gr.name };
			if (gr.tri.Count == 0)
			{
				r.errorMessage = "Object " + gr.name + ": no face could be read";
				results.Add(r);
				continue;
			}
			Mesh m = new Mesh { name = gr.name };
			m.vertices = gr.v.ToArray();
			if (gr.t.Count == gr.v.Count) m.uv = gr.t.ToArray();
			m.triangles = gr.tri.ToArray();
			if (gr.n.Count == gr.v.Count && vn.Count > 0) m.normals = gr.n.ToArray();
			else m.RecalculateNormals();
			m.RecalculateBounds();
			r.objMesh = m;
			r.succeeded = true;
			if (gr.faults > 0) r.warnMessage = "Object " + gr.name + ": " + gr.faults + " faces with bad indices were left out";
			results.Add(r);
		}
		if (results.Count == 0) results.Add(new Result { errorMessage = "No faces found in the OBJ text" });
		if (unknown > 0 && results[0].succeeded && results[0].warnMessage == "")
			results[0].warnMessage = unknown + " lines of unknown kind were ignored";
		return results.ToArray();
	}

	static float F(string[] p, int i)
	{
		float f;
		return i < p.Length && float.TryParse(p[i], NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : 0f;
	}

	// A face corner "v", "v/vt", "v//vn" or "v/vt/vn" (1-based, or negative from the end) as a
	// vertex of the group, made once per distinct corner; -1 when an index is out of range.
	static int Corner(Group g, string spec, List<Vector3> v, List<Vector2> vt, List<Vector3> vn)
	{
		int found;
		if (g.corners.TryGetValue(spec, out found)) return found;
		string[] s = spec.Split('/');
		int iv = Index(s[0], v.Count), it = s.Length > 1 && s[1] != "" ? Index(s[1], vt.Count) : -2, inn = s.Length > 2 && s[2] != "" ? Index(s[2], vn.Count) : -2;
		if (iv < 0 || it == -1 || inn == -1) return -1;
		g.v.Add(v[iv]);
		g.t.Add(it >= 0 ? vt[it] : Vector2.zero);
		g.n.Add(inn >= 0 ? vn[inn] : Vector3.zero);
		g.corners[spec] = g.v.Count - 1;
		return g.v.Count - 1;
	}

	static int Index(string s, int count)
	{
		int i;
		if (!int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i) || i == 0) return -1;
		i = i > 0 ? i - 1 : count + i;
		return i >= 0 && i < count ? i : -1;
	}
}
