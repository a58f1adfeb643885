/*
 * Plain serializable record of one trail sample: point, matrix and time.
 */
using UnityEngine;

[System.Serializable]
public class ExtrudedTrailSection {
	public Vector3 point;
	public Matrix4x4 matrix;
	public float time;
}
