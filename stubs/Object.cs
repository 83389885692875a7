// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour): only what the game's scripts call. Lifecycle and messages are run by
// EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public Type type; public RequireComponent(Type t) { type = t; } }
	[AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }

	public class Object {
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool(Object o) { return !IsNull(o); }
		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) {
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other ? this == other : (o == null && IsNull(this)); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static Object Instantiate(Object original) { return Clone.Of(original, null); }
		/// <summary>
		/// The rotation argument is ignored in this stub, unlike Unity, which gives the copy that
		/// rotation; these transforms keep no rotation at all.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone.Of(original, position); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Clone.Of(original, null); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (!IsNull(obj)) EngineHost.ScheduleDestroy(obj, Time.time + t); }
		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) EngineHost.DestroyNow(obj); }
		public static Object FindObjectOfType(Type type) {
			return EngineHost.SceneObjects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(c => type.IsInstanceOfType(c));
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool asset, registered;
		internal int order;
		bool activeSelfValue = true;
		string tagValue = "Untagged";
		readonly Transform transformValue;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] types) {
			asset = EngineHost.buildingAsset;
			base.name = name;
			transformValue = new Transform();
			Attach(transformValue);
			EngineHost.Register(this);
			foreach (Type t in types) AddComponent(t);
		}

		public override string name {
			get { return base.name; }
			set { EngineHost.Rename(this, base.name, value); base.name = value; }
		}
		public string tag { get { return tagValue; } set { tagValue = value; } }
		public Transform transform { get { return transformValue; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy {
			get { return !destroyed && activeSelfValue && (transformValue.parent == null || transformValue.parent.gameObject.activeInHierarchy); }
		}
		public void SetActive(bool value) { activeSelfValue = value; if (value) EngineHost.FlushAwake(); }

		internal void Attach(Component c) { c.go = this; components.Add(c); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) {
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			EngineHost.Added(c);
			return c;
		}

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c)); }
		public T GetComponent<T>() { return (T)(object)components.FirstOrDefault(c => c is T); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
		/// <summary>
		/// Inactive children are searched too in this stub, unlike Unity, whose
		/// GetComponentsInChildren and GetComponentInChildren without includeInactive skip inactive
		/// GameObjects.
		/// </summary>
		public T[] GetComponentsInChildren<T>() {
			List<T> found = new List<T>();
			Collect(this, found);
			return found.ToArray();
		}
		static void Collect<T>(GameObject g, List<T> found) {
			found.AddRange(g.components.OfType<T>());
			foreach (Transform child in g.transform.children) Collect(child.gameObject, found);
		}
		public T GetComponentInParent<T>() {
			for (Transform t = transformValue; t != null; t = t.parent) {
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public static GameObject Find(string name) { return EngineHost.Find(name); }
	}

	public class Component : Object {
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }

		public Renderer renderer { get { return go.renderer; } }
		public Collider2D collider2D { get { return go.collider2D; } }
		public Camera camera { get { return go.camera; } }
		public ParticleEmitter particleEmitter { get { return go.particleEmitter; } }
	}

	public class Behaviour : Component {
		bool enabledValue = true;
		/// <summary>
		/// Setting enabled only stores the flag in this stub, unlike Unity, which also calls
		/// OnEnable or OnDisable on the change.
		/// </summary>
		public bool enabled { get { return enabledValue; } set { enabledValue = value; } }
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine); }
	}

	public class Transform : Component, IEnumerable {
		Transform parentValue;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return parentValue; }
			set { SetParent(value, true); }
		}
		public void SetParent(Transform value, bool worldPositionStays = true) {
			Vector3 world = position;
			if (parentValue != null) parentValue.children.Remove(this);
			parentValue = value;
			if (value != null) value.children.Add(this);
			if (worldPositionStays) position = world;
		}
		internal void SetParentRaw(Transform value) { parentValue = value; value.children.Add(this); }

		public Vector3 position {
			get { return parentValue == null ? localPosition : parentValue.TransformPoint(localPosition); }
			set { localPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
		}
		public Vector3 lossyScale { get { return parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale); } }
		/// <summary>
		/// Points are moved by position and lossy scale only in this stub, with no rotation, unlike
		/// Unity's TransformPoint.
		/// </summary>
		public Vector3 TransformPoint(Vector3 p) { return position + Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 s = lossyScale, d = p - position;
			return new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
		}
		public void Translate(Vector3 v) { position += v; }

		public Transform Find(string n) {
			// Only direct children whose name matches the whole string are found here, unlike
			// Unity, where a name with slashes is followed as a path through descendants.
			foreach (Transform c in children) if (c.name == n) return c;
			return null;
		}
		public Transform FindChild(string n) { return Find(n); }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	static class Clone {
		public static Object Of(Object original, Vector3? position) {
			GameObject source = original is Component c ? c.gameObject : original as GameObject;
			if (source == null) throw new ArgumentException("Instantiate: not a GameObject or Component");
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			EngineHost.suspendAwake++;
			GameObject copy;
			try {
				copy = Tree(source, map);
				copy.name = source.name + "(Clone)";
				foreach (KeyValuePair<Object, Object> pair in map.ToList())
					if (pair.Key is Component from) Fields(from, (Component)pair.Value, map);
				copy.transform.localPosition = position ?? source.transform.position;
			} finally { EngineHost.suspendAwake--; }
			EngineHost.FlushAwake();
			return original is Component ? map[original] : copy;
		}

		static GameObject Tree(GameObject source, Dictionary<Object, Object> map) {
			bool wasAsset = EngineHost.buildingAsset;
			EngineHost.buildingAsset = false;
			GameObject copy = new GameObject(source.name);
			EngineHost.buildingAsset = wasAsset;
			copy.tag = source.tag;
			if (!source.activeSelf) copy.SetActive(false);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components) {
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children)
				Tree(child.gameObject, map).transform.SetParentRaw(copy.transform);
			foreach (Component c in copy.components) if (!(c is Transform)) EngineHost.Added(c);
			return copy;
		}

		static void Fields(Component from, Component to, Dictionary<Object, Object> map) {
			if (from is Transform) return;
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType) {
				if (t == typeof(MonoBehaviour)) continue;
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly)) {
					// Public and SerializeField fields are copied whatever their type, with class
					// instances other than Object and arrays shared by reference; Unity copies
					// only serializable fields and makes new instances of serializable classes.
					if (!engine && !f.IsPublic && f.GetCustomAttributes(typeof(SerializeField), false).Length == 0) continue;
					if (f.IsInitOnly) continue;
					f.SetValue(to, Map(f.GetValue(from), map));
				}
			}
		}

		static object Map(object value, Dictionary<Object, Object> map) {
			// References to objects outside the copied tree are kept, except materials, which are
			// duplicated in this stub; Unity's Instantiate keeps the same material asset.
			if (value is Object o) return map.TryGetValue(o, out Object m) ? m : (value is Material mat ? new Material(mat) : value);
			if (value is Array a && !(value is string)) {
				Array copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Map(copy.GetValue(i), map), i);
				return copy;
			}
			return value;
		}
	}
}
