// Stand-in for Unity's engine (the player loop): it draws nothing; it runs the scripts' messages,
// coroutines, Destroy and LoadLevel in Unity's order, one frame per call of Frame().
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine.StandIn
{
	public static class Engine
	{
		public static List<GameObject> Objects = new List<GameObject>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<Object> toDestroy = new List<Object>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static string levelToLoad;
		static MonoBehaviour mouseDownTarget;

		public static TextWriter Out = Console.Out;
		public static bool QuitRequested;
		public static string LoadedLevel = "";

		// Forgets every object, scene and setting: a new run of the player.
		public static void Reset(string dataFolder)
		{
			Objects.Clear(); coroutines.Clear(); toDestroy.Clear(); scenes.Clear();
			levelToLoad = null; mouseDownTarget = null; QuitRequested = false; LoadedLevel = "";
			Application.Reset(dataFolder);
			Time.Reset();
			Input.Reset();
			GUI.Reset();
			PlayerPrefs.Load();
			Screen.Reset();
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		// Takes a hierarchy out of the scene, as a prefab asset is: Instantiate copies it into the scene.
		public static GameObject MakePrefab(GameObject go)
		{
			Objects.Remove(go);
			foreach (Transform t in go.transform.Children()) MakePrefab(t.gameObject);
			return go;
		}
		public static bool HasScene(string name) { return scenes.ContainsKey(name); }

		public static void LoadScene(string name)
		{
			foreach (GameObject go in Objects.ToArray()) go.DestroyNow();
			Objects.Clear(); coroutines.Clear(); toDestroy.Clear();
			mouseDownTarget = null;
			LoadedLevel = name;
			scenes[name]();
		}

		internal static void RequestLevel(string name)
		{
			if (!scenes.ContainsKey(name))
			{
				Debug.Log("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			levelToLoad = name;
		}

		public static void Log(string line) { Out.WriteLine(line); Out.Flush(); }

		public static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name, false);
				if (t != null) return t;
			}
			return null;
		}

		// Calls a message method of a script when it has one; an exception is logged, as Unity does.
		internal static object Call(MonoBehaviour mb, string method, params object[] args)
		{
			MethodInfo m = Method(mb.GetType(), method, args.Length);
			if (m == null) return null;
			try { return m.Invoke(mb, args.Length == 0 ? null : args); }
			catch (TargetInvocationException e) { LogException(e.InnerException); return null; }
		}

		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static MethodInfo Method(Type t, string name, int argc)
		{
			string key = t.FullName + "." + name + "/" + argc;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type k = t; k != null && m == null && k != typeof(MonoBehaviour); k = k.BaseType)
					m = k.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argc);
				methods[key] = m;
			}
			return m;
		}
		internal static bool Has(MonoBehaviour mb, string name) { return Method(mb.GetType(), name, 0) != null; }

		public static void LogException(Exception e)
		{
			// The innermost frame outside the .NET library: where the script's code failed.
			string[] frames = e.StackTrace == null ? new string[0] : e.StackTrace.Split('\n');
			string where = frames.Select(f => f.Trim()).FirstOrDefault(f => !f.StartsWith("at System.")) ?? "";
			Log(e.GetType().Name + ": " + e.Message + " " + where);
		}

		internal static void Awake(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || mb.awoken || !mb.gameObject.activeInHierarchy) return;
			mb.awoken = true;
			Call(mb, "Awake");
		}

		internal static void AwakeHierarchy(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray()) Awake(c);
			foreach (Transform t in go.transform.Children()) AwakeHierarchy(t.gameObject);
		}

		// Points the references that a copied script holds into the copied hierarchy at the copies.
		internal static void Remap(Object copy, Dictionary<Object, Object> map)
		{
			for (Type t = copy.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				{
					Object v = f.GetValue(copy) as Object;
					Object n;
					if (!ReferenceEquals(v, null) && map.TryGetValue(v, out n)) f.SetValue(copy, n);
				}
		}

		internal static void DestroyLater(Object o) { if (!toDestroy.Contains(o)) toDestroy.Add(o); }

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { routine = routine, owner = owner };
			if (routine == null) { c.done = true; return c; }
			Step(c);
			if (!c.done) coroutines.Add(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			try
			{
				if (c.routine.MoveNext()) c.waiting = c.routine.Current;
				else c.done = true;
			}
			catch (Exception e) { LogException(e); c.done = true; }
			if (c.waiting is WaitForSeconds) ((WaitForSeconds)c.waiting).until = Time.time + ((WaitForSeconds)c.waiting).seconds;
		}

		static bool Ready(Coroutine c, bool endOfFrame)
		{
			object w = c.waiting;
			if (w is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (w is WaitForSeconds) return Time.time >= ((WaitForSeconds)w).until - 1e-4f;
			if (w is WWW) return ((WWW)w).isDone;
			if (w is Coroutine) return ((Coroutine)w).done;
			return true;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (!c.owner || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
				if (Ready(c, endOfFrame)) Step(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		static List<MonoBehaviour> Scripts()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in Objects.ToArray())
				if (go && go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour && c && ((MonoBehaviour)c).enabled) list.Add((MonoBehaviour)c);
			return list;
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour mb in Scripts())
				if (mb && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, message);
		}

		// Start for the scripts that are enabled and have not started: before their first Update,
		// LateUpdate or OnGUI, whichever comes first.
		static void StartNew()
		{
			foreach (MonoBehaviour mb in Scripts())
			{
				if (mb.started || !mb) continue;
				Awake(mb);
				mb.started = true;
				object r = Call(mb, "Start");
				if (r is IEnumerator) StartCoroutine(mb, (IEnumerator)r);
			}
		}

		// One frame of the player loop, after the player has set this frame's input.
		public static void Frame()
		{
			// No FixedUpdate or physics step runs here, unlike Unity's loop, and OnGUI is called
			// once per frame, where Unity calls it for layout and for each input event too.
			Time.BeginFrame();
			MouseEvents();
			StartNew();
			Each("Update");
			RunCoroutines(false);
			StartNew();
			Each("LateUpdate");
			foreach (MonoBehaviour mb in Scripts())
				if (mb.GetComponent<Camera>() != null && mb.GetComponent<Camera>().enabled) Call(mb, "OnPostRender");
			StartNew();
			GUI.BeginFrame();
			Each("OnGUI");
			GUI.EndFrame();
			RunCoroutines(true);
			foreach (Object o in toDestroy.ToArray()) if (o) o.DestroyNow();
			toDestroy.Clear();
			Input.EndFrame();
			if (levelToLoad != null)
			{
				string l = levelToLoad;
				levelToLoad = null;
				LoadScene(l);
			}
		}

		// OnMouseDown on the collider under the pointer, OnMouseUp on the same object at release.
		static void MouseEvents()
		{
			// Only OnMouseDown and OnMouseUp are sent, for the left button; Unity also sends
			// OnMouseDrag, OnMouseEnter, OnMouseOver, OnMouseExit and OnMouseUpAsButton. Every
			// script on the hit object that has OnMouseDown gets it, and the last of them becomes
			// the object for OnMouseUp.
			if (Input.GetMouseButtonDown(0))
			{
				Camera cam = Camera.main;
				RaycastHit hit;
				if (cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity))
					foreach (Component c in hit.collider.gameObject.components.ToArray())
						if (c is MonoBehaviour && Has((MonoBehaviour)c, "OnMouseDown"))
						{
							mouseDownTarget = (MonoBehaviour)c;
							Call(mouseDownTarget, "OnMouseDown");
						}
			}
			if (Input.GetMouseButtonUp(0) && mouseDownTarget)
			{
				foreach (Component c in mouseDownTarget.gameObject.components.ToArray())
					if (c is MonoBehaviour) Call((MonoBehaviour)c, "OnMouseUp");
				mouseDownTarget = null;
			}
		}
	}
}
