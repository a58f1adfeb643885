// Stand-in for the community HSBColor struct, written from its callers: a colour as hue,
// saturation, brightness and alpha, each 0 to 1.
using UnityEngine;

public struct HSBColor
{
	public float h, s, b, a;

	public HSBColor(float h, float s, float b, float a) { this.h = h; this.s = s; this.b = b; this.a = a; }
	public HSBColor(Color col) { this = FromColor(col); }

	public static HSBColor FromColor(Color color)
	{
		float max = Mathf.Max(color.r, Mathf.Max(color.g, color.b));
		float min = Mathf.Min(color.r, Mathf.Min(color.g, color.b));
		float d = max - min, h = 0f;
		if (d > 0f)
		{
			if (max == color.r) h = (color.g - color.b) / d;
			else if (max == color.g) h = 2f + (color.b - color.r) / d;
			else h = 4f + (color.r - color.g) / d;
			h = Mathf.Repeat(h / 6f, 1f);
		}
		return new HSBColor(h, max > 0f ? d / max : 0f, max, color.a);
	}

	public Color ToColor()
	{
		float v = b;
		if (s <= 0f) return new Color(v, v, v, a);
		float hh = Mathf.Repeat(h, 1f) * 6f;
		int sector = (int)Mathf.Floor(hh);
		float f = hh - sector, p = v * (1f - s), q = v * (1f - s * f), t = v * (1f - s * (1f - f));
		switch (sector)
		{
			case 0: return new Color(v, t, p, a);
			case 1: return new Color(q, v, p, a);
			case 2: return new Color(p, v, t, a);
			case 3: return new Color(p, q, v, a);
			case 4: return new Color(t, p, v, a);
			default: return new Color(v, p, q, a);
		}
	}
}
