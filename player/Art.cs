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
			int[] q = { 0, 2, 1, 0, 3, 2 };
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
}
