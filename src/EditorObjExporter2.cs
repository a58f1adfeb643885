using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

// Writes a model as one OBJ file: a group per part, named after the part, with its vertices in world
// space, uvs, normals and faces. Example2 reads the file back into the same parts through ObjReader.
public class EditorObjExporter2 {

	public static void ExportWholeSelectionToSingle(GameObject go, string path) {
		File.WriteAllText(path + ".obj", ModelToString(go));
	}

	public static string ModelToString(GameObject go) {
		StringBuilder sb = new StringBuilder();
		sb.Append("# ").Append(go.name).Append('\n');
		int offset = 0;
		foreach (MeshFilter mf in go.GetComponentsInChildren<MeshFilter>()) {
			Mesh m = mf.sharedMesh;
			if (!m) continue;
			sb.Append(MeshToString(mf.gameObject.name, m, mf.transform, offset));
			offset += m.vertexCount;
		}
		return sb.ToString();
	}

	// One part's group; face indices count on from the vertices of the parts written before it.
	static string MeshToString(string name, Mesh m, Transform t, int offset) {
		CultureInfo c = CultureInfo.InvariantCulture;
		StringBuilder sb = new StringBuilder();
		Vector3[] v = m.vertices;
		Vector3[] n = m.normals;
		Vector2[] uv = m.uv;
		sb.Append("g ").Append(name).Append('\n');
		foreach (Vector3 p in v) {
			Vector3 w = t.TransformPoint(p);
			sb.Append(string.Format(c, "v {0} {1} {2}\n", w.x, w.y, w.z));
		}
		for (int i = 0; i < v.Length; i++) {
			Vector2 u = i < uv.Length ? uv[i] : Vector2.zero;
			sb.Append(string.Format(c, "vt {0} {1}\n", u.x, u.y));
		}
		for (int i = 0; i < v.Length; i++) {
			Vector3 d = i < n.Length ? t.TransformDirection(n[i]) : Vector3.zero;
			sb.Append(string.Format(c, "vn {0} {1} {2}\n", d.x, d.y, d.z));
		}
		int[] tri = m.triangles;
		for (int i = 0; i + 2 < tri.Length; i += 3) {
			int a = tri[i] + offset + 1, b = tri[i + 1] + offset + 1, d = tri[i + 2] + offset + 1;
			sb.Append(string.Format("f {0}/{0}/{0} {1}/{1}/{1} {2}/{2}/{2}\n", a, b, d));
		}
		return sb.ToString();
	}
}
