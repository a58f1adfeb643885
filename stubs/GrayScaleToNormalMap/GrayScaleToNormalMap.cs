// Stand-in for the third-party GrayScaleToNormalMap script, written from its callers (main.cs,
// Export.6.cs, changebumpmap.cs): reads the source's grey levels as heights and returns their normal map.
using UnityEngine;

public class GrayScaleToNormalMap
{
	// Each pixel's normal leans down the local slope of the grey levels, the slope scaled by contrast;
	// a grey-level step smaller than threshold counts as flat. Normals are stored as colour n * 0.5 + 0.5.
	public static Texture2D CreateDOT3(Texture2D source, float contrast, float threshold)
	{
		int w = source.width, h = source.height;
		Color[] src = source.GetPixels();
		Color[] dst = new Color[w * h];
		for (int y = 0; y < h; y++)
			for (int x = 0; x < w; x++)
			{
				float dx = Step(src, w, Mathf.Max(x - 1, 0), y, Mathf.Min(x + 1, w - 1), y, threshold);
				float dy = Step(src, w, x, Mathf.Max(y - 1, 0), x, Mathf.Min(y + 1, h - 1), threshold);
				Vector3 n = new Vector3(-dx * contrast, -dy * contrast, 1f).normalized;
				dst[y * w + x] = new Color(n.x * 0.5f + 0.5f, n.y * 0.5f + 0.5f, n.z * 0.5f + 0.5f, 1f);
			}
		Texture2D result = new Texture2D(w, h, TextureFormat.ARGB32, true);
		result.SetPixels(dst);
		result.Apply();
		return result;
	}

	// Half the grey-level change from the first pixel to the second, or 0 below the threshold.
	static float Step(Color[] src, int w, int x0, int y0, int x1, int y1, float threshold)
	{
		float d = src[y1 * w + x1].grayscale - src[y0 * w + x0].grayscale;
		return Mathf.Abs(d) < threshold ? 0f : d * 0.5f;
	}
}
