// Stand-in for the community Mathfx script, written from its callers.
using UnityEngine;

public class Mathfx
{
	// The point of the segment from lineStart to lineEnd nearest to point.
	public static Vector2 NearestPointStrict(Vector2 lineStart, Vector2 lineEnd, Vector2 point)
	{
		Vector2 d = lineEnd - lineStart;
		float len2 = d.sqrMagnitude;
		if (len2 < 1e-12f) return lineStart;
		float t = Mathf.Clamp01(((point.x - lineStart.x) * d.x + (point.y - lineStart.y) * d.y) / len2);
		return lineStart + d * t;
	}

	// A bell-shaped weight: 1 at distance 0, about 0.02 at inRadius.
	public static float GaussFalloff(float distance, float inRadius)
	{
		float t = distance / inRadius;
		return Mathf.Clamp01((float)System.Math.Exp(-4.0 * t * t));
	}
}
