using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

// The component on every model part: undo and redo of the part's mesh, pose and texture, the undo
// buttons of the selected part, smoothing and the extrusion of the selected triangles.
[System.Serializable]
public class statusholder : MonoBehaviour {

	public GameObject cam;
	public Texture2D UndoButton;
	public Texture2D RedoButton;
	public Texture2D SaveIcon;
	public GUISkin StatusGuiSkin;
	public Texture2D minus;
	public Texture2D plus;
	public bool Showmenu = true;

	public List<int> tricount = new List<int>();
	public bool extruded;
	public float maxTriangleSize = 0.1f;

	public bool selectBump;
	public Texture2D bumpMap;
	public Texture2D generatedNormal;
	public bool bumpy;
	public Vector2[] origUV;

	// One undo state: a mesh, a pose or a texture, as it was before a change.
	class State {
		public Vector3[] vertices, normals;
		public Vector2[] uv;
		public int[] triangles;
		public bool pose;
		public Vector3 position, scale;
		public Quaternion rotation;
		public Color[] pixels;
		public int width, height;
	}

	List<State> undo = new List<State>();
	List<State> redo = new List<State>();
	const int maxStates = 20;
	// The texture as the last backup saw it: the state that the next texture backup's change left.
	State lastTexture;

	public virtual void Start () {
		if (origUV == null || origUV.Length == 0) origUV = GetComponent<MeshFilter>().mesh.uv;
		lastTexture = TextureState();
	}

	Transform Posed () {
		return transform.parent != null ? transform.parent : transform;
	}

	State MeshState () {
		Mesh m = GetComponent<MeshFilter>().mesh;
		return new State { vertices = m.vertices, normals = m.normals, uv = m.uv, triangles = m.triangles };
	}

	State PoseState () {
		Transform t = Posed();
		return new State { pose = true, position = t.position, rotation = t.rotation, scale = t.localScale };
	}

	State TextureState () {
		Texture2D tex = renderer.material.mainTexture as Texture2D;
		if (!tex) return null;
		return new State { pixels = tex.GetPixels(), width = tex.width, height = tex.height };
	}

	void Push (State s) {
		if (s == null) return;
		undo.Add(s);
		if (undo.Count > maxStates) undo.RemoveAt(0);
		redo.Clear();
	}

	public virtual void backupmesh () {
		Push(MeshState());
	}

	public virtual void backupposition () {
		Push(PoseState());
	}

	// Called after a paint stroke: keeps the texture as it was before the stroke, so that Undo can
	// go back to it. With Texture AutoSave on, the painted texture is also saved as a PNG.
	public virtual IEnumerator backuptexture () {
		yield return new WaitForEndOfFrame();
		State now = TextureState();
		if (lastTexture != null && now != null) Push(lastTexture);
		lastTexture = now;
		if (PlayerPrefs.GetInt("AutoSave") > 0) SaveTexture();
	}

	// The state that a restore replaces, of the same kind, so that the step can be taken back.
	State Current (State s) {
		if (s.pose) return PoseState();
		if (s.pixels != null) return TextureState();
		return MeshState();
	}

	void Restore (State s) {
		if (s.pose) {
			Transform t = Posed();
			t.position = s.position;
			t.rotation = s.rotation;
			t.localScale = s.scale;
		} else if (s.pixels != null) {
			Texture2D tex = renderer.material.mainTexture as Texture2D;
			if (!tex) return;
			if (tex.width != s.width || tex.height != s.height) tex.Resize(s.width, s.height);
			tex.SetPixels(s.pixels);
			tex.Apply();
			lastTexture = s;
		} else {
			Mesh m = GetComponent<MeshFilter>().mesh;
			m.Clear();
			m.vertices = s.vertices;
			m.uv = s.uv;
			m.triangles = s.triangles;
			m.normals = s.normals;
			m.RecalculateBounds();
			Rebake(m);
		}
	}

	bool Undo () { return Step(undo, redo); }

	bool Redo () { return Step(redo, undo); }

	// Restores the last state of one list, keeping the state it replaces on the other.
	bool Step (List<State> from, List<State> to) {
		if (from.Count == 0) return false;
		State s = from[from.Count - 1];
		from.RemoveAt(from.Count - 1);
		to.Add(Current(s));
		Restore(s);
		return true;
	}

	// The part's texture as a PNG named after the part, in the Default folder.
	void SaveTexture () {
		Texture2D tex = renderer.material.mainTexture as Texture2D;
		string folder = PlayerPrefs.GetString("Default");
		if (!tex || string.IsNullOrEmpty(folder)) return;
		Directory.CreateDirectory(folder);
		string file = Path.Combine(folder, name.Replace("(Clone)", string.Empty) + ".png");
		File.WriteAllBytes(file, tex.EncodeToPNG());
		print("Saved " + file);
	}

	void Rebake (Mesh m) {
		MeshCollider c = GetComponent<MeshCollider>();
		if (c) {
			c.sharedMesh = null;
			c.sharedMesh = m;
		}
	}

	// Drawn for the part that the editor has selected, while both menus show.
	public virtual void OnGUI () {
		if (!Showmenu || !cam) return;
		PaintVertices pv = cam.GetComponent<PaintVertices>();
		Export ex = cam.GetComponent<Export>();
		if (!pv || pv.plane != gameObject || (ex && !ex.Showmenu)) return;
		if (StatusGuiSkin) GUI.skin = StatusGuiSkin;
		float w = Screen.width * 0.08f, h = Screen.height * 0.1f;
		if (GUI.Button(new Rect(0, Screen.height - h, w, h), UndoButton)) Undo();
		if (GUI.Button(new Rect(w, Screen.height - h, w, h), RedoButton)) Redo();
		if (GUI.Button(new Rect(w * 2, Screen.height - h, w, h), SaveIcon)) SaveTexture();
		if (GUI.Button(new Rect(w * 3, Screen.height - h, w * 0.6f, h), minus)) maxTriangleSize = Mathf.Max(0.01f, maxTriangleSize / 2);
		GUI.Label(new Rect(w * 3.6f, Screen.height - h, w, h), maxTriangleSize.ToString("0.###"));
		if (GUI.Button(new Rect(w * 4.6f, Screen.height - h, w * 0.6f, h), plus)) maxTriangleSize = maxTriangleSize * 2;
	}

	// Moves each vertex halfway to the mean of its neighbours; vertices that share a position move
	// together, so seams stay closed.
	public virtual void smooth () {
		Mesh m = GetComponent<MeshFilter>().mesh;
		Vector3[] v = m.vertices;
		int[] tri = m.triangles;
		Dictionary<Vector3, int> ids = new Dictionary<Vector3, int>();
		int[] id = new int[v.Length];
		List<Vector3> pos = new List<Vector3>();
		for (int i = 0; i < v.Length; i++) {
			int k;
			if (!ids.TryGetValue(v[i], out k)) {
				k = pos.Count;
				ids[v[i]] = k;
				pos.Add(v[i]);
			}
			id[i] = k;
		}
		List<HashSet<int>> near = new List<HashSet<int>>();
		for (int i = 0; i < pos.Count; i++) near.Add(new HashSet<int>());
		for (int i = 0; i + 2 < tri.Length; i += 3)
			for (int a = 0; a < 3; a++)
				for (int b = 0; b < 3; b++)
					if (a != b) near[id[tri[i + a]]].Add(id[tri[i + b]]);
		Vector3[] moved = new Vector3[pos.Count];
		for (int i = 0; i < pos.Count; i++) {
			if (near[i].Count == 0) {
				moved[i] = pos[i];
				continue;
			}
			Vector3 sum = Vector3.zero;
			foreach (int n in near[i]) sum += pos[n];
			moved[i] = Vector3.Lerp(pos[i], sum / near[i].Count, 0.5f);
		}
		for (int i = 0; i < v.Length; i++) v[i] = moved[id[i]];
		m.vertices = v;
		m.RecalculateNormals();
		m.RecalculateBounds();
		Rebake(m);
	}

	// Lifts the triangles in tricount off the surface by their mean edge length, along their mean
	// normal, and closes the sides with walls. The selected triangles keep their vertices, which
	// become the lifted cap; the surface around them gets copies that stay in place.
	public virtual void ExtrudeSelection () {
		if (tricount.Count == 0) return;
		backupmesh();
		Mesh m = GetComponent<MeshFilter>().mesh;
		List<Vector3> v = new List<Vector3>(m.vertices);
		List<Vector2> uv = new List<Vector2>(m.uv);
		int[] tri = m.triangles;
		HashSet<int> selected = new HashSet<int>(), capVerts = new HashSet<int>();
		foreach (int t in tricount)
			if (t >= 0 && 3 * t + 2 < tri.Length) selected.Add(t);
		Vector3 normal = Vector3.zero;
		float edges = 0;
		Dictionary<long, int> edgeUse = new Dictionary<long, int>();
		foreach (int t in selected) {
			Vector3 a = v[tri[3 * t]], b = v[tri[3 * t + 1]], c = v[tri[3 * t + 2]];
			normal += Vector3.Cross(b - a, c - a);
			edges += (b - a).magnitude + (c - b).magnitude + (a - c).magnitude;
			for (int k = 0; k < 3; k++) {
				int p = tri[3 * t + k], q = tri[3 * t + (k + 1) % 3];
				capVerts.Add(p);
				long key = (long)Mathf.Min(p, q) << 32 | (long)Mathf.Max(p, q);
				int count;
				edgeUse.TryGetValue(key, out count);
				edgeUse[key] = count + 1;
			}
		}
		Vector3 lift = normal.normalized * (edges / (3 * selected.Count));
		Dictionary<int, int> baseOf = new Dictionary<int, int>();
		foreach (int p in capVerts) {
			baseOf[p] = v.Count;
			v.Add(v[p]);
			uv.Add(p < uv.Count ? uv[p] : Vector2.zero);
			v[p] = v[p] + lift;
		}
		List<int> result = new List<int>(tri);
		for (int t = 0; 3 * t < tri.Length; t++) {
			if (selected.Contains(t)) continue;
			for (int k = 0; k < 3; k++) {
				int b;
				if (baseOf.TryGetValue(tri[3 * t + k], out b)) result[3 * t + k] = b;
			}
		}
		foreach (int t in selected)
			for (int k = 0; k < 3; k++) {
				int p = tri[3 * t + k], q = tri[3 * t + (k + 1) % 3];
				long key = (long)Mathf.Min(p, q) << 32 | (long)Mathf.Max(p, q);
				if (edgeUse[key] != 1) continue;
				result.AddRange(new int[] { baseOf[p], baseOf[q], q, baseOf[p], q, p });
			}
		m.vertices = v.ToArray();
		m.uv = uv.ToArray();
		m.triangles = result.ToArray();
		m.RecalculateNormals();
		m.RecalculateBounds();
		Rebake(m);
		extruded = true;
	}
}
