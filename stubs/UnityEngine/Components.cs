// Stand-in for Unity's engine (Camera, Light, audio, GUIText/GUITexture, LineRenderer, GL): it draws
// and plays nothing; cameras project for real, the rest keep the values the scripts give them.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, nearClipPlane = 0.3f, orthographicSize = 5f;
		public bool orthographic;

		// The enabled camera of an active object tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.Objects)
				{
					if (!go || !go.activeInHierarchy || go.tag != "MainCamera") continue;
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		// Half the view's extent at distance 1 (perspective) or in world units (orthographic).
		Vector2 Half()
		{
			float hy = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector2(hy * aspect, hy);
		}
		/// <summary>
		/// Takes the whole screen as the camera's view and ignores any viewport rect, which Unity's
		/// conversions respect.
		/// </summary>
		Vector2 Ndc(Vector3 p) { return new Vector2(2f * p.x / Screen.width - 1f, 2f * p.y / Screen.height - 1f); }

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector2 n = Ndc(position), h = Half();
			Quaternion r = transform.rotation;
			if (orthographic)
				return new Ray(transform.position + r * new Vector3(n.x * h.x, n.y * h.y, nearClipPlane), r * Vector3.forward);
			Vector3 d = r * new Vector3(n.x * h.x, n.y * h.y, 1f);
			return new Ray(transform.position + d * nearClipPlane, d);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector2 n = Ndc(position), h = Half();
			float z = position.z;
			Vector3 local = orthographic ? new Vector3(n.x * h.x, n.y * h.y, z) : new Vector3(n.x * h.x * z, n.y * h.y * z, z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Vector2 h = Half();
			float z = local.z, div = orthographic || Math.Abs(z) < 1e-9f ? 1f : z;
			float nx = local.x / div / h.x, ny = local.y / div / h.y;
			return new Vector3((nx + 1f) * 0.5f * Screen.width, (ny + 1f) * 0.5f * Screen.height, z);
		}

	}



	public class Light : Behaviour { }

	public class AudioClip : Object { }
	public class AudioSource : Behaviour
	{
		public bool mute;
		public void PlayOneShot(AudioClip clip) { }
		public void Stop() { }
	}

	public class GUIElement : Behaviour
	{
		// The element's screen rectangle (bottom-left origin): its position is in viewport units.
		internal virtual Rect ScreenRect() { return new Rect(); }
		public bool HitTest(Vector3 screenPosition) { return enabled && ScreenRect().Contains(screenPosition); }
	}

	public class GUIText : GUIElement
	{
		public string text = "";
		public int fontSize { get; set; }
		public Material material { get; set; }
		public Vector2 pixelOffset { get; set; }
		internal override Rect ScreenRect()
		{
			// The size is guessed at 0.6 of the font size per character of the longest line and
			// the font size per line, 16 when unset, where Unity measures the real glyphs; a
			// 10-character line at size 20 gives 120 by 20 pixels.
			float size = fontSize > 0 ? fontSize : 16f;
			string[] lines = (text ?? "").Split('\n');
			int longest = 0;
			foreach (string l in lines) longest = Math.Max(longest, l.Length);
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelOffset.x, p.y * Screen.height + pixelOffset.y - size * lines.Length, longest * size * 0.6f, size * lines.Length);
		}
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Rect pixelInset { get; set; }
		internal override Rect ScreenRect()
		{
			Vector3 p = transform.position, s = transform.localScale;
			Rect i = pixelInset;
			return new Rect(p.x * Screen.width + i.x - s.x * Screen.width * 0.5f, p.y * Screen.height + i.y - s.y * Screen.height * 0.5f,
				i.width + s.x * Screen.width, i.height + s.y * Screen.height);
		}
		public Rect GetScreenRect() { return ScreenRect(); }
	}

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[0];
		public Color startColor, endColor;
		public float startWidth, endWidth;
		public void SetVertexCount(int count) { Array.Resize(ref positions, Math.Max(0, count)); }
		public void SetPosition(int index, Vector3 position) { if (index >= 0 && index < positions.Length) positions[index] = position; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
	}

	// Immediate-mode lines: the vertices given between Begin and End are kept as the last drawing.
	public static class GL
	{
		public const int LINES = 1;
		public static List<Vector3> Drawn = new List<Vector3>();
		static List<Vector3> current = new List<Vector3>();
		public static UnityEngine.Color CurrentColor = UnityEngine.Color.white;
		public static void Begin(int mode) { current.Clear(); }
		public static void End() { Drawn = new List<Vector3>(current); }
		public static void Vertex3(float x, float y, float z) { current.Add(new Vector3(x, y, z)); }
		public static void Color(UnityEngine.Color c) { CurrentColor = c; }
	}
}
