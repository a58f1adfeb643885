using UnityEngine;

public class ExtrudeMeshC {

	// Moves the object's pivot to the centre of its mesh's bounds; the mesh stays where it was.
	public static void CenterObjectPivot(GameObject go) {
		if (!go) return;
		Mesh mesh = go.GetComponent<MeshFilter>().mesh;
		mesh.RecalculateBounds();
		Vector3 center = mesh.bounds.center;
		Vector3[] v = mesh.vertices;
		for (int i = 0; i < v.Length; i++) v[i] -= center;
		Vector3 world = go.transform.TransformPoint(center);
		mesh.vertices = v;
		mesh.RecalculateBounds();
		go.transform.position = world;
		MeshCollider c = go.GetComponent<MeshCollider>();
		if (c) {
			c.sharedMesh = null;
			c.sharedMesh = mesh;
		}
	}
}
