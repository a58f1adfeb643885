/*
 * Adds a LineRenderer at start, then each frame lays its points along x at 0.5 spacing with y =
 * cos(i + time), so a cosine wave scrolls along the line.
 */
using UnityEngine;

[System.Serializable]
public class WaveLine: MonoBehaviour {
	public Color StartColor = Color.yellow;
	public Color EndColor = Color.red;
	public int lengthOfLineRenderer = 20;

	public void Start() {
		LineRenderer lineRenderer = gameObject.AddComponent<LineRenderer>();
		lineRenderer.material = new Material(Shader.Find("Particles/Additive"));
		lineRenderer.SetColors(StartColor, EndColor);
		lineRenderer.SetWidth(0.2f, 0.2f);
		lineRenderer.SetVertexCount(lengthOfLineRenderer);
	}

	public void Update() {
		// Relies on Start having added the LineRenderer.
		LineRenderer lineRenderer = GetComponent<LineRenderer>();
		for (int i = 0; i < lengthOfLineRenderer; i++) {
			Vector3 pos = new Vector3(i * 0.5f, Mathf.Cos(i + Time.time), 0);
			lineRenderer.SetPosition(i, pos);
		}
	}

	public void Main () {
	}
}
