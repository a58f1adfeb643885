// Stand-in for Unity's engine (Texture2D, Material, Shader): it draws nothing; pixels are kept,
// read and written for real (PNG and JPEG through StbImageSharp and StbImageWriteSharp).
using System;
using System.Collections.Generic;
using System.IO;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
	public enum TextureFormat { RGB24 = 3, ARGB32 = 5 }
	public enum TextureWrapMode { Clamp = 1 }

	public class Texture : Object
	{
		internal int w, h;
		public virtual int width { get { return w; } set { w = value; } }
		public virtual int height { get { return h; } set { h = value; } }
		public TextureWrapMode wrapMode { get; set; }
	}

	public class Texture2D : Texture
	{
		// Rows from the bottom, as Unity keeps them.
		Color[] px;
		public TextureFormat format { get; private set; }

		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }
		/// <summary>
		/// The mipmap argument is ignored and only one level of pixels is kept, where Unity builds
		/// a mip chain when it is true.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			w = Math.Max(1, width); h = Math.Max(1, height);
			this.format = format;
			px = new Color[w * h];
		}

		internal override Object Copy()
		{
			Texture2D t = (Texture2D)base.Copy();
			t.px = (Color[])px.Clone();
			return t;
		}

		Color Store(Color c)
		{
			c = new Color(Q(c.r), Q(c.g), Q(c.b), format == TextureFormat.RGB24 ? 1f : Q(c.a));
			return c;
		}
		static float Q(float v) { return (float)Math.Round(Mathf.Clamp01(v) * 255f) / 255f; }

		int Wrap(int v, int size)
		{
			if (wrapMode == TextureWrapMode.Clamp) return v < 0 ? 0 : v >= size ? size - 1 : v;
			v %= size;
			return v < 0 ? v + size : v;
		}

		public Color GetPixel(int x, int y) { return px[Wrap(y, h) * w + Wrap(x, w)]; }
		// A point outside the texture wraps or clamps by wrapMode, as GetPixel's does.
		public void SetPixel(int x, int y, Color c) { px[Wrap(y, h) * w + Wrap(x, w)] = Store(c); }

		public Color GetPixelBilinear(float u, float v)
		{
			float fx = u * w - 0.5f, fy = v * h - 0.5f;
			int x0 = (int)Math.Floor(fx), y0 = (int)Math.Floor(fy);
			float tx = fx - x0, ty = fy - y0;
			Color a = Color.Lerp(GetPixel(x0, y0), GetPixel(x0 + 1, y0), tx);
			Color b = Color.Lerp(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), tx);
			return Color.Lerp(a, b, ty);
		}

		public Color[] GetPixels() { return (Color[])px.Clone(); }
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			if (x < 0 || y < 0 || blockWidth < 0 || blockHeight < 0 || x + blockWidth > w || y + blockHeight > h)
				throw new ArgumentException("Texture rectangle is out of bounds (" + x + " + " + blockWidth + " > " + w + ")");
			Color[] r = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				Array.Copy(px, (y + j) * w + x, r, j * blockWidth, blockWidth);
			return r;
		}

		public void SetPixels(Color[] colors) { SetPixels(0, 0, w, h, colors); }
		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors) { SetPixels(x, y, blockWidth, blockHeight, colors, 0); }
		/// <summary>
		/// The miplevel argument is ignored and level 0 is always written, where Unity writes the
		/// pixels of the given mip level.
		/// </summary>
		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors, int miplevel)
		{
			if (x < 0 || y < 0 || x + blockWidth > w || y + blockHeight > h)
				throw new ArgumentException("Texture rectangle is out of bounds (" + x + " + " + blockWidth + " > " + w + ")");
			if (colors.Length < blockWidth * blockHeight)
				throw new ArgumentException("Array size must be at least width*height");
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++) px[(y + j) * w + x + i] = Store(colors[j * blockWidth + i]);
		}

		/// <summary>
		/// The body is empty because SetPixel and SetPixels already change what GetPixel returns,
		/// while Unity needs Apply to upload the changes to the GPU before they are drawn.
		/// </summary>
		public void Apply() { }

		public bool Resize(int width, int height)
		{
			if (width < 1 || height < 1) throw new ArgumentException("Texture has out of range width / height");
			w = width; h = height;
			px = new Color[w * h];
			return true;
		}

		// There is no renderer: the frame that ReadPixels reads is blank (opaque black).
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int j = 0; j < (int)source.height; j++)
				for (int i = 0; i < (int)source.width; i++) SetPixel(destX + i, destY + j, Color.black);
		}

		public bool LoadImage(byte[] data)
		{
			ImageResult img;
			try { img = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha); }
			catch (Exception) { return false; }
			if (img == null || img.Width < 1) return false;
			w = img.Width; h = img.Height;
			format = img.SourceComp == StbImageSharp.ColorComponents.RedGreenBlueAlpha ? TextureFormat.ARGB32 : TextureFormat.RGB24;
			px = new Color[w * h];
			for (int y = 0; y < h; y++)
				for (int x = 0; x < w; x++)
				{
					int s = ((h - 1 - y) * w + x) * 4;
					px[y * w + x] = new Color(img.Data[s] / 255f, img.Data[s + 1] / 255f, img.Data[s + 2] / 255f, img.Data[s + 3] / 255f);
				}
			return true;
		}

		public byte[] EncodeToPNG()
		{
			byte[] raw = new byte[w * h * 4];
			for (int y = 0; y < h; y++)
				for (int x = 0; x < w; x++)
				{
					Color c = px[(h - 1 - y) * w + x];
					int d = (y * w + x) * 4;
					raw[d] = (byte)Math.Round(Mathf.Clamp01(c.r) * 255f);
					raw[d + 1] = (byte)Math.Round(Mathf.Clamp01(c.g) * 255f);
					raw[d + 2] = (byte)Math.Round(Mathf.Clamp01(c.b) * 255f);
					raw[d + 3] = (byte)Math.Round(Mathf.Clamp01(c.a) * 255f);
				}
			using (MemoryStream ms = new MemoryStream())
			{
				new ImageWriter().WritePng(raw, w, h, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, ms);
				return ms.ToArray();
			}
		}
	}

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new Shader with that name, where Unity returns null for a shader it
		/// cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
		public Shader shader { get; set; }
		public Color color = Color.white;

		public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
		/// <summary>
		/// The text is not compiled and the whole of it becomes the shader's name, where Unity
		/// builds a shader from the source.
		/// </summary>
		public Material(string contents) { shader = new Shader { name = contents }; }
		public Material(Material source)
		{
			shader = source.shader; color = source.color; name = source.name;
			textures = new Dictionary<string, Texture>(source.textures);
			scales = new Dictionary<string, Vector2>(source.scales);
		}

		internal override Object Copy() { Material m = new Material(this); return m; }

		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
		public Texture GetTexture(string propertyName) { Texture t; return textures.TryGetValue(propertyName, out t) ? t : null; }
		public void SetTextureScale(string propertyName, Vector2 scale) { scales[propertyName] = scale; }
		public Vector2 GetTextureScale(string propertyName) { Vector2 s; return scales.TryGetValue(propertyName, out s) ? s : new Vector2(1, 1); }
		/// <summary>
		/// Nothing is set up and true comes back for any pass number, where Unity readies that
		/// shader pass for drawing.
		/// </summary>
		public bool SetPass(int pass) { return true; }
	}
}
