// Stand-in for Unity's engine (Object, GameObject, Component, Behaviour, MonoBehaviour): it draws
// nothing; objects, components, activation, Instantiate and Destroy behave as the engine's do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public enum HideFlags { HideAndDontSave = 13 }

	public class Object
	{
		static int nextId = 1;
		int id = nextId++;
		internal bool destroyed;
		string objectName = "";
		public virtual string name { get { return objectName; } set { objectName = value; } }
		/// <summary>
		/// The value is only stored and nothing here reads it, whereas in Unity flags such as
		/// HideAndDontSave keep the object out of the hierarchy and out of saved scenes.
		/// </summary>
		public HideFlags hideFlags { get; set; }

		public int GetInstanceID() { return id; }
		/// <summary>
		/// The type is given by its short name, as "Cube (GameObject)", where Unity prints the full
		/// name, as "Cube (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && destroyed); }
		public override int GetHashCode() { return id; }

		static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (Dead(a) || Dead(b)) return Dead(a) && Dead(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		/// <summary>
		/// The delay t is never passed on, so the object is handled as if there were no delay,
		/// while Unity waits t seconds before destroying it.
		/// </summary>
		public static void Destroy(Object obj, float t) { if (obj) Engine.DestroyLater(obj); }
		public static void DestroyImmediate(Object obj) { if (obj) obj.DestroyNow(); }

		// Frees the object now; GameObjects and components override this to leave the scene.
		internal virtual void DestroyNow() { destroyed = true; }

		// A copy of the object: assets copy their data, scene objects their whole hierarchy.
		internal virtual Object Copy() { Object o = (Object)MemberwiseClone(); o.id = nextId++; return o; }

		public static Object Instantiate(Object original)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			Object copy = original.Copy();
			copy.name = original.name + "(Clone)";
			if (copy is GameObject) Engine.AwakeHierarchy((GameObject)copy);
			else if (copy is Component) Engine.AwakeHierarchy(((Component)copy).gameObject);
			return copy;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			Object copy = original.Copy();
			copy.name = original.name + "(Clone)";
			GameObject go = copy is GameObject ? (GameObject)copy : copy is Component ? ((Component)copy).gameObject : null;
			if (go != null)
			{
				go.transform.position = position;
				go.transform.rotation = rotation;
				Engine.AwakeHierarchy(go);
			}
			return copy;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.Objects.ToArray())
			{
				if (!go || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components) if (type.IsInstanceOfType(c)) found.Add(c);
			}
			Array arr = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) arr.SetValue(found[i], i);
			return (Object[])arr;
		}

	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0;
		/// <summary>
		/// Only the one-type constructor exists here, unlike Unity's attribute, which also takes
		/// two or three required types.
		/// </summary>
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		bool activeSelfFlag = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name) : this(name, new Type[0]) { }
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			components.Add(new Transform { gameObject = this });
			Engine.Objects.Add(this);
			foreach (Type t in types) AddComponent(t);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)components[0]; } }

		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy
		{
			get { return activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelfFlag = value;
			if (!was && activeInHierarchy) Engine.AwakeHierarchy(this);
		}
		public void SetActiveRecursively(bool state)
		{
			activeSelfFlag = state;
			foreach (Transform c in transform.Children()) c.gameObject.SetActiveRecursively(state);
			if (activeInHierarchy) Engine.AwakeHierarchy(this);
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			if (type == typeof(Transform)) return transform;
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			c.OnAdded();
			if (activeInHierarchy) Engine.Awake(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (c && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components) if (c && c is T) return c as T;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in components) if (c && c.GetType().Name == type) return c;
			return null;
		}
		public Component[] GetComponents(Type type) { return components.Where(c => c && type.IsInstanceOfType(c)).ToArray(); }
		public T[] GetComponentsInChildren<T>() where T : class
		{
			List<T> found = new List<T>();
			foreach (Component c in components) if (c && c is T) found.Add(c as T);
			foreach (Transform t in transform.Children())
				if (t.gameObject.activeInHierarchy) found.AddRange(t.gameObject.GetComponentsInChildren<T>());
			return found.ToArray();
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public Light light { get { return GetComponent<Light>(); } }

		public static GameObject Find(string name)
		{
			string[] path = name.Trim('/').Split('/');
			foreach (GameObject go in Engine.Objects)
			{
				if (!go || !go.activeInHierarchy || go.name != path[path.Length - 1]) continue;
				Transform t = go.transform;
				bool ok = true;
				for (int i = path.Length - 2; i >= 0 && ok; i--)
				{
					t = t.parent;
					ok = t != null && t.gameObject.name == path[i];
				}
				if (ok) return go;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// Any tag string is accepted, and an undefined tag just finds no objects, while Unity
			// throws a UnityException for a tag that is not defined in the project.
			return Engine.Objects.Where(g => g && g.activeInHierarchy && g.tag == tag).ToArray();
		}

		internal override void DestroyNow()
		{
			if (destroyed) return;
			foreach (Transform c in transform.Children()) c.gameObject.DestroyNow();
			foreach (Component c in components) c.destroyed = true;
			destroyed = true;
			if (transform.parent != null) transform.parent.children.Remove(transform);
			Engine.Objects.Remove(this);
		}

		internal override Object Copy()
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(map, null);
			foreach (Object o in map.Values)
				if (o is MonoBehaviour) Engine.Remap(o, map);
			return copy;
		}

		GameObject CopyTree(Dictionary<Object, Object> map, Transform parent)
		{
			GameObject copy = (GameObject)base.Copy();
			map[this] = copy;
			copy.components = new List<Component>();
			foreach (Component c in components)
			{
				if (!c) continue;
				Component cc = c.CopyInto(copy);
				map[c] = cc;
				copy.components.Add(cc);
			}
			Transform ct = copy.transform;
			ct.parentT = parent;
			ct.children = new List<Transform>();
			if (parent != null) parent.children.Add(ct);
			Engine.Objects.Add(copy);
			foreach (Transform child in transform.Children()) child.gameObject.CopyTree(map, ct);
			return copy;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } internal set { go = value; } }
		public Transform transform { get { return go.transform; } }
		// A component's name is its object's.
		public override string name { get { return go != null ? go.name : base.name; } set { if (go != null) go.name = value; else base.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		internal virtual void OnAdded() { }

		internal virtual Component CopyInto(GameObject owner)
		{
			Component c = (Component)base.Copy();
			c.go = owner;
			c.CopiedFrom(this);
			return c;
		}
		internal virtual void CopiedFrom(Component original) { }

		internal override void DestroyNow()
		{
			if (this is Transform) return;
			destroyed = true;
			go.components.Remove(this);
		}
		internal override Object Copy() { return go.Copy() is GameObject g ? g.GetComponent(GetType()) : null; }

		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() where T : class { return go.GetComponent<T>(); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public T[] GetComponentsInChildren<T>() where T : class { return go.GetComponentsInChildren<T>(); }
		public Renderer renderer { get { return go.renderer; } }
		public Camera camera { get { return go.camera; } }
		public AudioSource audio { get { return go.audio; } }
	}

	public class Behaviour : Component
	{
		bool on = true;
		public bool enabled
		{
			get { return on; }
			set { on = value; if (value && this is MonoBehaviour) Engine.Awake(this); }
		}
	}

	public class YieldInstruction { }
	public class Coroutine : YieldInstruction
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal object waiting;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
	}
}
