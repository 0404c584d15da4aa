// Stand-in for the Unity engine (UnityEngine): objects, game objects, components and their lifecycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		/// <summary>
		/// Returns just the name, where Unity's ToString also appends the type in brackets.
		/// </summary>
		public override string ToString() { return name; }

		/// <summary>
		/// Only game objects can be cloned here; passing a component throws InvalidCastException,
		/// where Unity clones the component's game object and returns the copied component.
		/// </summary>
		public static Object Instantiate(Object original) { return Scene.Clone((GameObject)original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Scene.Clone((GameObject)original, position, rotation);
		}
		/// <summary>Done at the end of the frame.</summary>
		public static void Destroy(Object o) { if (o) Scene.pendingDestroy.Add(o); }

		public static Object[] FindObjectsOfType(Type type) { return Scene.Find(type).ToArray(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return Scene.Find(typeof(T)).ConvertAll(o => (T)o).ToArray(); }
		public static T FindObjectOfType<T>() where T : Object
		{
			List<Object> all = Scene.Find(typeof(T));
			return all.Count > 0 ? (T)all[0] : null;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool asset;
		bool activeField = true;
		/// <summary>
		/// Any string is accepted, where Unity throws when the tag is not defined in its tag list.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			components.Add(new Transform { go = this });
			if (inScene) Scene.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeField; } }
		public bool activeInHierarchy { get { return activeField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		internal void SetActiveQuiet(bool value) { activeField = value; }

		public void SetActive(bool value)
		{
			if (activeField == value) return;
			activeField = value;
			Scene.Refresh(this);
		}

		public T AddComponent<T>() where T : Component, new() { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.go = this;
			components.Add(c);
			if (c is Behaviour) Scene.Refresh((Behaviour)c);
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components) if (!c.destroyed && c is T) return c as T;
			return null;
		}
		public T[] GetComponents<T>() where T : class
		{
			return components.FindAll(c => !c.destroyed && c is T).ConvertAll(c => c as T).ToArray();
		}
		public T GetComponentInChildren<T>() where T : class
		{
			T[] all = GetComponentsInChildren<T>(false);
			return all.Length > 0 ? all[0] : null;
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class
		{
			List<T> found = new List<T>();
			foreach (GameObject g in Scene.Tree(this)) {
				if (includeInactive || g.activeInHierarchy) found.AddRange(g.GetComponents<T>());
			}
			return found.ToArray();
		}

		/// <summary>Calls the named method on every script of this object (the host uses it for clicks).</summary>
		public void SendMessage(string methodName, params object[] args) { Scene.Send(this, methodName, args); }

		public static GameObject Find(string name)
		{
			return Scene.objects.Find(g => !g.destroyed && g.name == name && g.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public override string name { get { return go.name; } set { go.name = value; } }

		public T GetComponent<T>() where T : class { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : class { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : class { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class { return go.GetComponentsInChildren<T>(includeInactive); }

		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public NetworkView networkView { get { return GetComponent<NetworkView>(); } }
	}

	public class Behaviour : Component
	{
		internal bool enabledField = true, awoken, running, started;
		public bool enabled { get { return enabledField; } set { enabledField = value; Scene.Refresh(this); } }
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) { Scene.invokes.Add(new Scene.Call { target = this, method = methodName, time = Time.time + time }); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class HideInInspector : Attribute { }
	public class SerializeField : Attribute { }
	public class RPC : Attribute { }

	/// <summary>The scene and its frame loop. Frame, Run and Clear are host-side members, not Unity's.</summary>
	public static class Scene
	{
		internal class Call { public MonoBehaviour target; public string method; public float time; }
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> pendingDestroy = new List<Object>();
		internal static List<Call> invokes = new List<Call>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static HashSet<string> logged = new HashSet<string>();
		static float fixedClock;

		/// <summary>Host-side: runs one frame of Time.frameTime seconds.</summary>
		public static void Frame()
		{
			Time.frameCount++;
			Time.time += Time.frameTime;
			RunStarts();
			fixedClock += Time.frameTime;
			while (fixedClock >= Time.fixedDeltaTime - 1e-6f) {
				fixedClock -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Each("FixedUpdate");
				Physics.Step();
			}
			Time.deltaTime = Time.frameTime;
			RunStarts();
			Each("Update");
			foreach (Call c in invokes.FindAll(c => c.time <= Time.time)) {
				invokes.Remove(c);
				if (c.target) Invoke(c.target, c.method, new object[0]);
			}
			Each("LateUpdate");
			EndFrame();
			Input.EndFrame();
		}

		/// <summary>Host-side: runs frames for the given number of seconds.</summary>
		public static void Run(float seconds)
		{
			for (int i = 0; i < Mathf.RoundToInt(seconds / Time.frameTime); i++) Frame();
		}

		/// <summary>Host-side: empties the scene, the assets, time, input, stored prefs and the network.</summary>
		public static void Clear()
		{
			Unload();
			Resources.assets.Clear();
			invokes.Clear();
			pendingDestroy.Clear();
			Time.time = 0;
			Time.frameCount = 0;
			fixedClock = 0;
			Random.rng = new System.Random(1);
			Input.Clear();
			PlayerPrefs.DeleteAll();
			Application.Clear();
			Network.Clear();
		}

		internal static void Unload()
		{
			foreach (GameObject g in objects) Kill(g);
			objects.Clear();
			Physics.overlaps.Clear();
		}

		static void RunStarts()
		{
			foreach (Behaviour b in Running()) {
				if (!b.started && b.running) { b.started = true; Invoke(b, "Start", new object[0]); }
			}
		}

		static void Each(string method)
		{
			foreach (Behaviour b in Running()) if (b.running && b.started && !b.destroyed) Invoke(b, method, new object[0]);
		}

		static List<Behaviour> Running()
		{
			List<Behaviour> all = new List<Behaviour>();
			foreach (GameObject g in objects.ToArray()) {
				foreach (Component c in g.components) if (c is MonoBehaviour && ((Behaviour)c).running) all.Add((Behaviour)c);
			}
			return all;
		}

		static void EndFrame()
		{
			List<Object> dead = new List<Object>(pendingDestroy);
			pendingDestroy.Clear();
			// Destroyed scripts get OnDisable but never OnDestroy, which Unity also calls.
			foreach (Object o in dead) {
				if (o.destroyed) continue;
				if (o is GameObject) {
					GameObject g = (GameObject)o;
					if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
					foreach (GameObject t in Tree(g)) { Kill(t); objects.Remove(t); }
				} else {
					Component c = (Component)o;
					Disable(c);
					c.destroyed = true;
					c.go.components.Remove(c);
				}
			}
		}

		static void Kill(GameObject g)
		{
			foreach (Component c in g.components) { Disable(c); c.destroyed = true; }
			g.destroyed = true;
		}

		static void Disable(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b != null && b.running) { b.running = false; Invoke(b, "OnDisable", new object[0]); }
		}

		internal static List<GameObject> Tree(GameObject root)
		{
			List<GameObject> all = new List<GameObject> { root };
			for (int i = 0; i < all.Count; i++) {
				foreach (Transform t in all[i].transform.children) all.Add(t.gameObject);
			}
			return all;
		}

		internal static void Refresh(GameObject root)
		{
			foreach (GameObject g in Tree(root)) {
				foreach (Component c in g.components.ToArray()) if (c is Behaviour) Refresh((Behaviour)c);
			}
		}

		/// <summary>Awake once the object is first active, then OnEnable / OnDisable as it starts or stops running.</summary>
		internal static void Refresh(Behaviour b)
		{
			if (b.destroyed || b.go.destroyed) return;
			bool active = !b.go.asset && b.go.activeInHierarchy;
			if (active && !b.awoken) { b.awoken = true; Invoke(b, "Awake", new object[0]); }
			bool run = active && b.enabledField;
			if (run && !b.running) { b.running = true; Invoke(b, "OnEnable", new object[0]); }
			else if (!run && b.running) { b.running = false; Invoke(b, "OnDisable", new object[0]); }
		}

		internal static List<Object> Find(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject g in objects) {
				if (g.destroyed || !g.activeInHierarchy) continue;
				foreach (Component c in g.components) if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
			}
			return found;
		}

		/// <summary>
		/// A method name that no script on the object has is skipped silently, where Unity's
		/// SendMessage logs an error for a missing receiver by default.
		/// </summary>
		internal static void Send(GameObject g, string method, object[] args)
		{
			foreach (Component c in g.components.ToArray()) if (c is MonoBehaviour && !c.destroyed) Invoke(c, method, args);
		}

		/// <summary>Finds a message method by name, private ones too, as Unity does.</summary>
		internal static void Invoke(Component target, string method, object[] args)
		{
			string key = target.GetType().FullName + "." + method + "/" + args.Length;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m)) {
				for (Type t = target.GetType(); t != null && m == null; t = t.BaseType) {
					foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (mi.Name == method && mi.GetParameters().Length == args.Length) { m = mi; break; }
					}
				}
				methods[key] = m;
			}
			if (m == null) return;
			try {
				m.Invoke(target, args);
			} catch (TargetInvocationException e) {
				string text = target.GetType().Name + "." + method + ": " + e.InnerException.GetType().Name + ": " + e.InnerException.Message;
				// Each distinct error text is logged only once per run, where Unity logs every
				// thrown exception.
				if (logged.Add(text)) Debug.LogError(text + "\n" + e.InnerException.StackTrace);
			}
		}

		/// <summary>Clones the tree, points references inside it at the clones, then lets it join the scene.</summary>
		internal static GameObject Clone(GameObject original, Vector3? position, Quaternion? rotation, Action<GameObject> beforeStart = null)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(original, null, map);
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			}
			copy.name = original.name + "(Clone)";
			copy.transform.position = position ?? original.transform.position;
			copy.transform.rotation = rotation ?? original.transform.rotation;
			if (beforeStart != null) beforeStart(copy);
			objects.AddRange(Tree(copy));
			Refresh(copy);
			return copy;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(source.name, false) { tag = source.tag, layer = source.layer };
			g.SetActiveQuiet(source.activeSelf);
			map[source] = g;
			Transform st = source.transform, t = g.transform;
			map[st] = t;
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			if (parent != null) { t.parentField = parent; parent.children.Add(t); }
			foreach (Component c in source.components) {
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType());
				n.go = g;
				g.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in st.children) CloneTree(child.gameObject, t, map);
			return g;
		}

		/// <summary>Scripts keep their public and [SerializeField] fields; the engine's own parts keep all.</summary>
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour) ((Behaviour)to).enabledField = ((Behaviour)from).enabledField;
			for (Type t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
				bool engine = t.Assembly == typeof(Component).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (engine || f.IsPublic || f.IsDefined(typeof(SerializeField), false)) f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (!ReferenceEquals(o, null)) return map.ContainsKey(o) ? map[o] : o;
			if (value is Array) {
				Array a = (Array)((Array)value).Clone();
				for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
				return a;
			}
			if (value is IList && value.GetType().IsGenericType) {
				IList list = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value) list.Add(Remap(item, map));
				return list;
			}
			return value;
		}
	}
}
