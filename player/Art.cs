// Placeholder art for the scenes: blank textures named after their fields and simple generated
// meshes with uvs. No art of the app's is shipped.
using UnityEngine;

public static class Art
{
	public static Texture2D Blank(string name) { return Blank(name, 4, 4); }

	public static Texture2D Blank(string name, int w, int h)
	{
		Texture2D t = new Texture2D(w, h, TextureFormat.ARGB32, false);
		Color[] px = new Color[w * h];
		for (int i = 0; i < px.Length; i++) px[i] = Color.white;
		t.SetPixels(px);
		t.Apply();
		t.name = name;
		return t;
	}

	public static Texture2D[] Blanks(string name, int count)
	{
		Texture2D[] all = new Texture2D[count];
		for (int i = 0; i < count; i++) all[i] = Blank(name + (i + 1));
		return all;
	}

	public static GUISkin Skin(string name) { return new GUISkin { name = name }; }

	// A box of the given size around the origin, four vertices and two triangles a side.
	public static Mesh Box(string name, Vector3 size)
	{
		Vector3 h = size * 0.5f;
		Vector3[] n = { Vector3.right, Vector3.left, Vector3.up, -Vector3.up, Vector3.forward, -Vector3.forward };
		Vector3[] v = new Vector3[24];
		Vector2[] uv = new Vector2[24];
		int[] tri = new int[36];
		for (int f = 0; f < 6; f++)
		{
			Vector3 a = n[f], b = Mathf.Abs(a.y) > 0.5f ? Vector3.right : Vector3.up, c = Vector3.Cross(a, b);
			for (int k = 0; k < 4; k++)
			{
				float s = k == 0 || k == 3 ? -1f : 1f, t = k < 2 ? -1f : 1f;
				Vector3 p = a + b * s + c * t;
				v[f * 4 + k] = new Vector3(p.x * h.x, p.y * h.y, p.z * h.z);
				uv[f * 4 + k] = new Vector2((s + 1f) * 0.5f, (t + 1f) * 0.5f);
			}
			int[] q = { 0, 1, 2, 0, 2, 3 };
			for (int k = 0; k < 6; k++) tri[f * 6 + k] = f * 4 + q[k];
		}
		Mesh m = new Mesh { name = name };
		m.vertices = v; m.uv = uv; m.triangles = tri;
		m.RecalculateNormals();
		m.RecalculateBounds();
		return m;
	}

	// An object with a mesh and a material showing a blank texture named after the object.
	public static GameObject Part(string name, Mesh mesh, Transform parent, Vector3 localPosition)
	{
		GameObject go = new GameObject(name, typeof(MeshFilter), typeof(MeshRenderer));
		go.GetComponent<MeshFilter>().sharedMesh = mesh;
		Material mat = new Material(Shader.Find("Diffuse")) { name = name };
		mat.mainTexture = Blank(name, 8, 8);
		go.GetComponent<MeshRenderer>().sharedMaterial = mat;
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = localPosition;
		return go;
	}

	public static GUIText Text(string name)
	{
		GameObject go = new GameObject(name, typeof(GUIText));
		go.guiText.material = new Material(Shader.Find("Font")) { name = name };
		return go.guiText;
	}

	// A sphere of the given radius: rings of latitude from the bottom up by segments of longitude,
	// uvs by angle.
	public static Mesh Sphere(string name, float radius, int rings, int segments)
	{
		Vector3[] v = new Vector3[(rings + 1) * (segments + 1)];
		Vector2[] uv = new Vector2[v.Length];
		for (int r = 0; r <= rings; r++)
			for (int s = 0; s <= segments; s++)
			{
				float lat = Mathf.PI * (rings - r) / rings, lon = 2 * Mathf.PI * s / segments;
				v[r * (segments + 1) + s] = new Vector3(Mathf.Sin(lat) * Mathf.Cos(lon), Mathf.Cos(lat), Mathf.Sin(lat) * Mathf.Sin(lon)) * radius;
				uv[r * (segments + 1) + s] = new Vector2((float)s / segments, (float)r / rings);
			}
		return Grid(name, v, uv, rings, segments);
	}

	// The mesh with its vertices moved by offset, as a part placed off its model's origin is.
	public static Mesh Moved(Mesh m, Vector3 offset)
	{
		Vector3[] v = m.vertices;
		for (int i = 0; i < v.Length; i++) v[i] += offset;
		m.vertices = v;
		m.RecalculateBounds();
		return m;
	}

	// A flat square of the given size in the x-y plane, cells by cells, facing -z (the camera).
	public static Mesh Plane(string name, float size, int cells)
	{
		Vector3[] v = new Vector3[(cells + 1) * (cells + 1)];
		Vector2[] uv = new Vector2[v.Length];
		for (int r = 0; r <= cells; r++)
			for (int s = 0; s <= cells; s++)
			{
				uv[r * (cells + 1) + s] = new Vector2((float)s / cells, (float)r / cells);
				v[r * (cells + 1) + s] = new Vector3(((float)s / cells - 0.5f) * size, ((float)r / cells - 0.5f) * size, 0);
			}
		return Grid(name, v, uv, cells, cells);
	}

	// Two triangles for each cell of a grid of vertices laid out row by row, wound clockwise as seen
	// from the side the rows and columns turn left of (Unity's front face).
	static Mesh Grid(string name, Vector3[] v, Vector2[] uv, int rows, int columns)
	{
		int[] tri = new int[rows * columns * 6];
		int k = 0;
		for (int r = 0; r < rows; r++)
			for (int s = 0; s < columns; s++)
			{
				int a = r * (columns + 1) + s, b = a + 1, c = a + columns + 1, d = c + 1;
				tri[k++] = a; tri[k++] = c; tri[k++] = b;
				tri[k++] = b; tri[k++] = c; tri[k++] = d;
			}
		Mesh m = new Mesh { name = name };
		m.vertices = v; m.uv = uv; m.triangles = tri;
		m.RecalculateNormals();
		m.RecalculateBounds();
		return m;
	}

	// What Unity's serialization gives a script's public fields that the scene left empty: an empty
	// string, array or list.
	public static void Serialize(Component c)
	{
		foreach (System.Reflection.FieldInfo f in c.GetType().GetFields())
		{
			if (f.IsStatic || f.IsInitOnly || f.GetValue(c) != null) continue;
			if (f.FieldType == typeof(string)) f.SetValue(c, "");
			else if (f.FieldType.IsArray && f.FieldType.GetArrayRank() == 1) f.SetValue(c, System.Array.CreateInstance(f.FieldType.GetElementType(), 0));
			else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>)) f.SetValue(c, System.Activator.CreateInstance(f.FieldType));
		}
	}

	// The art of the component's Inspector references that the scene left empty, but for the fields
	// the scripts fill at run time: a blank texture, skin, style, material or sound named after the
	// field.
	public static void Fill(Component c, params string[] runtime)
	{
		foreach (System.Reflection.FieldInfo f in c.GetType().GetFields())
		{
			if (f.IsStatic || System.Array.IndexOf(runtime, f.Name) >= 0 || f.GetValue(c) != null) continue;
			if (f.FieldType == typeof(Texture2D) || f.FieldType == typeof(Texture)) f.SetValue(c, Blank(f.Name));
			else if (f.FieldType == typeof(GUISkin)) f.SetValue(c, Skin(f.Name));
			else if (f.FieldType == typeof(GUIStyle)) f.SetValue(c, new GUIStyle());
			else if (f.FieldType == typeof(Material)) f.SetValue(c, new Material(Shader.Find("Diffuse")) { name = f.Name });
			else if (f.FieldType == typeof(AudioClip)) f.SetValue(c, new AudioClip { name = f.Name });
		}
	}
}
