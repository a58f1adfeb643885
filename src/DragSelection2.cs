using System.Collections.Generic;
using UnityEngine;

// The vertices inside the editor's drag rectangle (PaintVertices.startX/startY/endX/endY, in GUI
// coordinates from the top-left) as the main camera sees them. A rectangle without area (no drag,
// or one just released) leaves the last selection as it was.
public class DragSelection2 {

	public static List<int> Vertcount = new List<int>();
	// The screen distance of each selected vertex from the point where the drag ended.
	public static List<float> distcount = new List<float>();

	public static void DragSelectionVert(GameObject go, Mesh mesh) {
		Camera cam = Camera.main;
		PaintVertices pv = cam ? cam.GetComponent<PaintVertices>() : null;
		if (!pv || !go || pv.startX == pv.endX || pv.startY == pv.endY) return;
		Vertcount = new List<int>();
		distcount = new List<float>();
		float x0 = Mathf.Min(pv.startX, pv.endX), x1 = Mathf.Max(pv.startX, pv.endX);
		float y0 = Mathf.Min(pv.startY, pv.endY), y1 = Mathf.Max(pv.startY, pv.endY);
		Vector3[] v = mesh.vertices;
		for (int i = 0; i < v.Length; i++) {
			Vector3 s = cam.WorldToScreenPoint(go.transform.TransformPoint(v[i]));
			float gy = Screen.height - s.y;
			if (s.z > 0 && s.x >= x0 && s.x <= x1 && gy >= y0 && gy <= y1) {
				Vertcount.Add(i);
				distcount.Add(new Vector2(s.x - pv.endX, gy - pv.endY).magnitude);
			}
		}
	}
}
