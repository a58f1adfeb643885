// Stand-in for Unity's engine (Input, Touch, KeyCode): there is no device; the player sets each
// frame's finger, mouse button and keys from its input lines.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		Menu = 319,
	}

	public struct Touch
	{
		public int fingerId { get; internal set; }
		public Vector2 position { get; internal set; }
		public Vector2 deltaPosition { get; internal set; }
		public float deltaTime { get; internal set; }
		public int tapCount { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public static class Input
	{
		static List<Touch> touchList = new List<Touch>();
		static HashSet<string> keysDown = new HashSet<string>();
		static Vector3 mouse;
		static Vector2 mouseDelta;
		static bool held, down, up;

		public static Vector3 mousePosition { get { return mouse; } }
		public static int touchCount { get { return touchList.Count; } }
		public static Touch[] touches { get { return touchList.ToArray(); } }
		public static Touch GetTouch(int index) { return touchList[index]; }

		/// <summary>
		/// Only button 0 is ever reported, and it follows the first finger; any other button number
		/// gives false here, unlike Unity, which reads every mouse button.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

		// Unity's key names: letters and digits as themselves, the rest in lower case.
		public static string KeyName(string k)
		{
			KeyCode code;
			if (k.Length > 1 && Enum.TryParse(k, true, out code)) return KeyName(code);
			return k.ToLowerInvariant();
		}
		static string KeyName(KeyCode k)
		{
			if (k >= KeyCode.Alpha0 && k <= KeyCode.Alpha9) return ((int)k - (int)KeyCode.Alpha0).ToString();
			if (k == KeyCode.UpArrow) return "up";
			if (k == KeyCode.DownArrow) return "down";
			if (k == KeyCode.LeftArrow) return "left";
			if (k == KeyCode.RightArrow) return "right";
			return k.ToString().ToLowerInvariant();
		}

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(KeyName(key)); }
		public static bool GetKeyDown(string name) { return keysDown.Contains(KeyName(name)); }
		/// <summary>
		/// True only in a frame where the key was pressed, because the keys are cleared each frame;
		/// Unity's GetKey stays true for every frame the key is held.
		/// </summary>
		public static bool GetKey(string name) { return GetKeyDown(name); }

		public static float GetAxis(string axisName)
		{
			switch (axisName)
			{
				case "Mouse X": return mouseDelta.x * 0.1f;
				case "Mouse Y": return mouseDelta.y * 0.1f;
				case "Horizontal": return (GetKey("right") || GetKey("d") ? 1f : 0f) - (GetKey("left") || GetKey("a") ? 1f : 0f);
				case "Vertical": return (GetKey("up") || GetKey("w") ? 1f : 0f) - (GetKey("down") || GetKey("s") ? 1f : 0f);
				default: return 0f;
			}
		}

		// The player's part: this frame's keys and fingers (the first finger also drives mouse button 0).
		public static void PressKey(string name) { keysDown.Add(KeyName(name)); }

		static Vector2[] lastFingers = new Vector2[1];

		public static void SetFingers(TouchPhase phase, params Vector2[] pos)
		{
			touchList.Clear();
			for (int i = 0; i < pos.Length; i++)
			{
				Vector2 delta = phase == TouchPhase.Began ? Vector2.zero : pos[i] - lastFingers[i];
				touchList.Add(new Touch { fingerId = i, position = pos[i], deltaPosition = delta, deltaTime = Time.deltaTime, tapCount = 1, phase = phase });
			}
			lastFingers = pos;
			mouseDelta = touchList[0].deltaPosition;
			mouse = new Vector3(pos[0].x, pos[0].y, 0);
			down = phase == TouchPhase.Began;
			up = phase == TouchPhase.Ended || phase == TouchPhase.Canceled;
			held = !up;
		}

		internal static void EndFrame()
		{
			keysDown.Clear();
			touchList.Clear();
			mouseDelta = Vector2.zero;
			down = up = held = false;
		}

		internal static void Reset() { EndFrame(); mouse = Vector3.zero; lastFingers = new Vector2[1]; }
	}
}
