// Stand-in for Unity's engine (the immediate-mode GUI): it draws nothing. Each control is recorded
// with its screen rectangle and label, so that the player can list them (`show`), and the player's
// click, type and slide lines answer the control they name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public enum ScaleMode { StretchToFill = 0 }
	public enum EventType { MouseDown = 0, MouseUp = 1, MouseDrag = 3, Repaint = 7 }

	public class ScriptableObject : Object { }

	public class GUIStyleState
	{
		public Color textColor = Color.white;
	}

	public class GUIStyle
	{
		public int fontSize { get; set; }
		public bool wordWrap { get; set; }
		public GUIStyleState normal { get; set; }
		public GUIStyleState hover { get; set; }
		public GUIStyleState onHover { get; set; }
		public GUIStyle() { normal = new GUIStyleState(); hover = new GUIStyleState(); onHover = new GUIStyleState(); }
	}

	public class GUISkin : ScriptableObject
	{
		public GUIStyle box { get; set; }
		public GUIStyle button { get; set; }
		public GUIStyle label { get; set; }
		public GUIStyle textArea { get; set; }
		public GUIStyle toggle { get; set; }
		public GUIStyle window { get; set; }
		public GUISkin()
		{
			box = new GUIStyle(); button = new GUIStyle(); label = new GUIStyle(); textArea = new GUIStyle();
			toggle = new GUIStyle(); window = new GUIStyle();
		}
	}

	public class Event
	{
		Vector2 screen;
		public static Event current { get; set; }
		// In the coordinates of the window or scroll view being drawn, as Unity gives it.
		public Vector2 mousePosition { get { return screen - GUI.Offset(); } set { screen = value + GUI.Offset(); } }
		public EventType rawType { get; internal set; }
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		class Control { public string kind, label; public Rect rect; }

		static List<Control> drawn = new List<Control>(), last = new List<Control>();
		static List<Vector2> offsets = new List<Vector2>();
		static List<Rect> clips = new List<Rect>();
		static GUISkin defaultSkin, currentSkin;
		static string command, argument;
		static int wanted, clicks, fields, sliders;
		static bool answered;
		static Rect window;
		static int windowId, draggedWindow = -1;
		// The windows from back to front (a new one goes in front), and where each lay in the last frame.
		static List<int> windowOrder = new List<int>();
		static Dictionary<int, Rect> windowRects = new Dictionary<int, Rect>(), lastWindowRects = new Dictionary<int, Rect>();

		public static Color color = Color.white, contentColor = Color.white, backgroundColor = Color.white;
		public static bool enabled = true;

		public static GUISkin skin
		{
			get { return currentSkin ?? (currentSkin = defaultSkin ?? (defaultSkin = new GUISkin())); }
			set { currentSkin = value; }
		}

		internal static void Reset() { last.Clear(); drawn.Clear(); command = null; currentSkin = null; windowOrder.Clear(); windowRects.Clear(); draggedWindow = -1; }

		// The player's part: this frame's `click NAME N`, `type TEXT N` or `slide VALUE N`.
		public static void Command(string kind, string arg, int n) { command = kind; argument = arg; wanted = n; }

		internal static void BeginFrame()
		{
			drawn.Clear(); offsets.Clear(); clips.Clear();
			lastWindowRects = windowRects;
			windowRects = new Dictionary<int, Rect>();
			clicks = fields = sliders = 0;
			answered = false;
			Vector3 m = Input.mousePosition;
			EventType t = Input.GetMouseButtonDown(0) ? EventType.MouseDown : Input.GetMouseButtonUp(0) ? EventType.MouseUp
				: Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved ? EventType.MouseDrag : EventType.Repaint;
			if (t == EventType.MouseDown) draggedWindow = -1;
			// One event per frame, built from the left button and the first touch; Unity's Layout,
			// KeyDown and other event types never occur here.
			Event.current = new Event { mousePosition = new Vector2(m.x, Screen.height - m.y), rawType = t };
		}

		internal static void EndFrame()
		{
			if (command != null && !answered)
				Engine.Log("(no " + (command == "click" ? "control" : command == "type" ? "text field" : "slider") + " " + (command == "click" ? argument + " " : "") + "#" + wanted + " was drawn)");
			command = null;
			last = new List<Control>(drawn);
		}

		// The controls of the last frame, one line each: kind, screen rectangle, text or texture name.
		public static string Shown()
		{
			StringBuilder sb = new StringBuilder();
			foreach (Control c in last)
				sb.Append(c.kind).Append(' ').Append(c.rect.ToString()).Append(c.label.Length > 0 ? " " + c.label.Replace("\n", "\\n") : "").Append('\n');
			return sb.ToString();
		}

		internal static Vector2 Offset() { return offsets.Count > 0 ? offsets[offsets.Count - 1] : Vector2.zero; }

		static Control Record(string kind, Rect r, string label)
		{
			Vector2 o = Offset();
			Control c = new Control { kind = kind, rect = new Rect(r.x + o.x, r.y + o.y, r.width, r.height), label = label ?? "" };
			drawn.Add(c);
			return c;
		}

		static bool Visible(Control c)
		{
			foreach (Rect clip in clips)
				if (c.rect.xMax <= clip.x || c.rect.x >= clip.xMax || c.rect.yMax <= clip.y || c.rect.y >= clip.yMax) return false;
			return true;
		}

		static string Name(Texture t) { return t ? t.name : ""; }

		static bool Clicked(string kind, Rect r, string label)
		{
			Control c = Record(kind, r, label);
			if (command != "click" || answered || c.label != argument || !enabled || !Visible(c)) return false;
			clicks++;
			return answered = clicks == wanted;
		}

		public static void Label(Rect position, string text) { Record("Label", position, text); }
		public static void Label(Rect position, Texture image) { Record("Label", position, Name(image)); }
		public static void Box(Rect position, string text) { Record("Box", position, text); }
		public static void Box(Rect position, Texture image) { Record("Box", position, Name(image)); }
		public static void DrawTexture(Rect position, Texture image) { Record("Texture", position, Name(image)); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { DrawTexture(position, image); }

		public static bool Button(Rect position, string text) { return Clicked("Button", position, text); }
		public static bool Button(Rect position, Texture image) { return Clicked("Button", position, Name(image)); }
		public static bool RepeatButton(Rect position, Texture image) { return Clicked("RepeatButton", position, Name(image)); }
		public static bool Toggle(Rect position, bool value, string text) { return Clicked(value ? "Toggle[on]" : "Toggle", position, text) ? !value : value; }
		public static bool Toggle(Rect position, bool value, Texture image) { return Clicked(value ? "Toggle[on]" : "Toggle", position, Name(image)) ? !value : value; }

		public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount)
		{
			int rows = (texts.Length + xCount - 1) / Math.Max(1, xCount);
			float w = position.width / Math.Max(1, xCount), h = position.height / Math.Max(1, rows);
			for (int i = 0; i < texts.Length; i++)
			{
				Rect r = new Rect(position.x + (i % xCount) * w, position.y + (i / xCount) * h, w, h);
				if (Clicked(i == selected ? "Grid[on]" : "Grid", r, texts[i])) selected = i;
			}
			return selected;
		}

		public static string TextField(Rect position, string text) { return TextField(position, text, -1); }
		public static string TextField(Rect position, string text, int maxLength)
		{
			Control c = Record("TextField", position, text);
			if (command != "type" || answered) return text;
			fields++;
			if (fields != wanted) return text;
			answered = true;
			// The typed text replaces the whole field, cut to maxLength when one is given, where
			// Unity edits it key by key; with maxLength 3 and the argument hello it returns hel.
			string s = maxLength >= 0 && argument.Length > maxLength ? argument.Substring(0, maxLength) : argument;
			c.label = s;
			return s;
		}

		static float Slider(string kind, Rect position, float value, float a, float b)
		{
			Control c = Record(kind, position, value.ToString("0.###", CultureInfo.InvariantCulture));
			if (command != "slide" || answered) return value;
			sliders++;
			if (sliders != wanted) return value;
			answered = true;
			float v = float.Parse(argument, CultureInfo.InvariantCulture);
			v = Mathf.Clamp(v, Math.Min(a, b), Math.Max(a, b));
			c.label = v.ToString("0.###", CultureInfo.InvariantCulture);
			return v;
		}
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) { return Slider("HorizontalSlider", position, value, leftValue, rightValue); }
		public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue) { return Slider("VerticalSlider", position, value, topValue, bottomValue); }

		// Windows lie on the screen, outside any scroll view; their controls are placed in the window.
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			List<Vector2> savedOffsets = offsets;
			List<Rect> savedClips = clips;
			offsets = new List<Vector2>();
			clips = new List<Rect>();
			Record("Window", clientRect, text);
			if (!windowOrder.Contains(id)) windowOrder.Add(id);
			Rect saved = window;
			int savedId = windowId;
			window = clientRect;
			windowId = id;
			offsets.Add(new Vector2(clientRect.x, clientRect.y));
			try { func(id); }
			finally { offsets = savedOffsets; clips = savedClips; }
			Rect moved = window;
			windowRects[id] = moved;
			window = saved;
			windowId = savedId;
			return moved;
		}

		// A finger that went down on the window's drag area, where no window in front of it lies,
		// moves the window with it until it lifts.
		public static void DragWindow(Rect position)
		{
			// Only the first touch drags, not the mouse, and only a touch that began inside the
			// drag area moves the window.
			if (Input.touchCount == 0) return;
			Touch t = Input.GetTouch(0);
			if (t.phase == TouchPhase.Began)
			{
				Vector2 at = new Vector2(t.position.x, Screen.height - t.position.y);
				if (!new Rect(window.x + position.x, window.y + position.y, position.width, position.height).Contains(at)) return;
				Rect front;
				for (int i = windowOrder.IndexOf(windowId) + 1; i < windowOrder.Count; i++)
					if (lastWindowRects.TryGetValue(windowOrder[i], out front) && front.Contains(at)) return;
				draggedWindow = windowId;
			}
			if (t.phase != TouchPhase.Moved || draggedWindow != windowId) return;
			window.x += t.deltaPosition.x;
			window.y -= t.deltaPosition.y;
		}
		public static void DragWindow() { DragWindow(new Rect(0, 0, 10000, 10000)); }
		public static void BringWindowToFront(int windowID)
		{
			windowOrder.Remove(windowID);
			windowOrder.Add(windowID);
		}

		// The scroll position is kept within the content; the content is drawn shifted by it.
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			// No scrollbar is drawn or can be dragged, so the view scrolls only when the script
			// changes scrollPosition itself, where Unity lets the user scroll it; content 300 high
			// in a view 100 high clamps y to 0 through 200.
			scrollPosition.x = Mathf.Clamp(scrollPosition.x, 0f, Math.Max(viewRect.width - position.width, 0f));
			scrollPosition.y = Mathf.Clamp(scrollPosition.y, 0f, Math.Max(viewRect.height - position.height, 0f));
			Vector2 o = Offset();
			clips.Add(new Rect(position.x + o.x, position.y + o.y, position.width, position.height));
			offsets.Add(new Vector2(o.x + position.x - scrollPosition.x - viewRect.x, o.y + position.y - scrollPosition.y - viewRect.y));
			return scrollPosition;
		}
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical)
		{
			// The two always-show flags are ignored, as no scrollbar is drawn.
			return BeginScrollView(position, scrollPosition, viewRect);
		}
		public static void EndScrollView()
		{
			if (offsets.Count > 0) offsets.RemoveAt(offsets.Count - 1);
			if (clips.Count > 0) clips.RemoveAt(clips.Count - 1);
		}
	}
}
