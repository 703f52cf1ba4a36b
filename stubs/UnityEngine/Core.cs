// Stand-in for the Unity engine's object model (Object, GameObject, Component, MonoBehaviour,
// Transform): life cycle, Instantiate, Destroy, SendMessage and Find as shared/STANDIN.md, rules 1-8, ask.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		/// <summary>
		/// Compares references only, so a destroyed object never equals null here, whereas Unity's
		/// Equals, like its == operator, counts a destroyed object as equal to null.
		/// </summary>
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Gives the bare name in this stub, whereas Unity's Object.ToString appends the type in
		/// parentheses, as in "Cube (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return name; }

		/// Rule 4: takes effect at the end of the frame, or t seconds of game time later.
		public static void Destroy(Object obj, float t = 0f) { if (!ReferenceEquals(obj, null)) UnityHost.ScheduleDestroy(obj, t); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static T Instantiate<T>(T original) where T : Object { return Cloner.Clone(original, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return Cloner.Clone(original, position, rotation); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf_ = true;
		internal bool keepOnLoad;
		internal bool isAsset;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			isAsset = UnityHost.creatingAssets;
			bool rect = types.Contains(typeof(RectTransform));
			Transform t = rect ? new RectTransform() : new Transform();
			t.gameObject = this;
			components.Add(t);
			UnityHost.Register(this);
			foreach (Type ty in types) if (ty != typeof(RectTransform) && ty != typeof(Transform)) AddComponent(ty);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelf_; } }
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || isAsset || !activeSelf_) return false;
				Transform p = transform.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (value == activeSelf_) return;
			List<MonoBehaviour> live = UnityHost.LiveIn(this);
			activeSelf_ = value;
			if (value) UnityHost.Activated(this);
			else UnityHost.Disabled(live);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type t)
		{
			Component c = (Component)Activator.CreateInstance(t);
			c.gameObject = this;
			Cloner.ApplySerializerDefaults(c);
			components.Add(c);
			if (c is MonoBehaviour mb && activeInHierarchy) UnityHost.AwakeAndEnable(mb);
			return c;
		}

		public T GetComponent<T>() { return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>()
		{
			foreach (GameObject g in SelfAndDescendants())
			{
				if (!g.activeInHierarchy) continue;
				T c = g.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}
		internal IEnumerable<GameObject> SelfAndDescendants()
		{
			yield return this;
			foreach (Transform ch in transform.children.ToList())
				foreach (GameObject g in ch.gameObject.SelfAndDescendants()) yield return g;
		}
		/// Rule 5: every MonoBehaviour of the object that has the method, public or not.
		public void SendMessage(string methodName) { UnityHost.Send(this, methodName, null, false); }
		public void SendMessage(string methodName, object value) { UnityHost.Send(this, methodName, value, true); }

		/// Rule 6: active objects in the loaded scene by name, or by tag.
		public static GameObject Find(string name)
		{
			// Matches the whole name only, so a path such as "Canvas/Panel" finds nothing here,
			// whereas Unity reads a name containing '/' as a path and walks the hierarchy.
			return UnityHost.sceneObjects.FirstOrDefault(g => !g.destroyed && g.name == name && g.activeInHierarchy);
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that was never defined gives an empty array in this stub, whereas Unity throws
			// a UnityException for an undefined tag.
			return UnityHost.sceneObjects.Where(g => !g.destroyed && g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		internal bool enabled_ = true;
		public bool enabled
		{
			get { return enabled_; }
			set
			{
				if (value == enabled_) return;
				enabled_ = value;
				if (this is MonoBehaviour mb && gameObject.activeInHierarchy && mb.awoken)
				{
					if (value) UnityHost.Call(mb, "OnEnable");
					else UnityHost.Call(mb, "OnDisable");
				}
			}
		}
	}

	public class Coroutine
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal MonoBehaviour owner;
		internal object waitingOn;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		/// <summary>
		/// Runs the routine's first step at once even when the game object is inactive, whereas
		/// Unity logs an error for an inactive game object and starts nothing.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = this };
			co.stack.Push(routine);
			UnityHost.Step(co);
			if (!co.done) UnityHost.coroutines.Add(co);
			return co;
		}
		public void StopAllCoroutines()
		{
			foreach (Coroutine c in UnityHost.coroutines.Where(c => c.owner == this)) c.done = true;
		}
		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component
	{
		internal Transform parent_;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parent_; } set { SetParent(value, true); } }
		public Transform root { get { return parent_ == null ? this : parent_.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int i) { return children[i]; }

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			bool before = gameObject.activeInHierarchy;
			List<MonoBehaviour> live = UnityHost.LiveIn(gameObject);
			parent_?.children.Remove(this);
			parent_ = p;
			p?.children.Add(this);
			if (worldPositionStays)
			{
				rotation = rot;
				position = pos;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
			}
			if (!before && gameObject.activeInHierarchy) UnityHost.Activated(gameObject);
			else if (before && !gameObject.activeInHierarchy) UnityHost.Disabled(live);
		}

		public Quaternion rotation
		{
			get { return parent_ == null ? localRotation : parent_.rotation * localRotation; }
			set { localRotation = parent_ == null ? value : parent_.rotation.inverse * value; }
		}
		public Vector3 lossyScale { get { return parent_ == null ? localScale : Vector3.Scale(parent_.lossyScale, localScale); } }
		public Vector3 position
		{
			get { return parent_ == null ? localPosition : parent_.position + parent_.rotation * Vector3.Scale(parent_.lossyScale, localPosition); }
			set
			{
				if (parent_ == null) { localPosition = value; return; }
				Vector3 d = parent_.rotation.inverse * (value - parent_.position), s = parent_.lossyScale;
				localPosition = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
			}
		}
		public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }
		/// <summary>
		/// On an object without a parent these do nothing and the sibling index reads 0, whereas
		/// Unity reorders and counts such an object among the scene's root objects.
		/// </summary>
		public void SetAsFirstSibling() { if (parent_ != null) { parent_.children.Remove(this); parent_.children.Insert(0, this); } }
		public void SetAsLastSibling() { if (parent_ != null) { parent_.children.Remove(this); parent_.children.Add(this); } }
		public int GetSiblingIndex() { return parent_ == null ? 0 : parent_.children.IndexOf(this); }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}

	/// Rules 1 and 3: the serializer's defaults, and Instantiate's copy of a hierarchy.
	internal static class Cloner
	{
		static bool Serialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized) return false;
			if (f.DeclaringType.Assembly == typeof(Object).Assembly) return true;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
		}

		internal static IEnumerable<FieldInfo> Fields(Type t)
		{
			for (; t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (Serialized(f) && !typeof(Delegate).IsAssignableFrom(f.FieldType)) yield return f;
		}

		static bool PlainSerializable(Type t)
		{
			return t.IsClass && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false)
				&& !typeof(IEnumerable).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t);
		}

		internal static object DefaultFor(Type t)
		{
			if (t == typeof(string)) return "";
			if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
			if (PlainSerializable(t))
			{
				object o = t.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(t)
					: System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (Serialized(f) && f.FieldType != t && f.GetValue(o) == null) f.SetValue(o, DefaultFor(f.FieldType));
				return o;
			}
			return null;
		}

		internal static void ApplySerializerDefaults(Component c)
		{
			if (c.GetType().Assembly == typeof(Object).Assembly) return;
			foreach (FieldInfo f in Fields(c.GetType()))
				if (f.GetValue(c) == null) f.SetValue(c, DefaultFor(f.FieldType));
		}

		internal static GameObject GameObjectOf(Object o) { return o as GameObject ?? ((Component)o).gameObject; }

		internal static T Clone<T>(T original, Vector3? pos, Quaternion? rot) where T : Object
		{
			GameObject src = GameObjectOf(original);
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			bool wasCreating = UnityHost.creatingAssets;
			UnityHost.creatingAssets = false;
			GameObject root = Copy(src, null, map);
			UnityHost.creatingAssets = wasCreating;
			root.name = src.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> kv in map)
				if (kv.Key is Component sc && !(kv.Key is Transform))
					foreach (FieldInfo f in Fields(sc.GetType()))
						f.SetValue(kv.Value, CopyValue(f.GetValue(sc), f.FieldType, map));
			root.transform.localPosition = pos ?? src.transform.position;
			root.transform.localRotation = rot ?? src.transform.rotation;
			root.transform.localScale = src.transform.lossyScale;
			if (root.activeInHierarchy) UnityHost.Activated(root);
			if (original is GameObject) return (T)(Object)root;
			return (T)map[original];
		}

		static GameObject Copy(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
			g.activeSelf_ = false;
			g.tag = src.tag;
			map[src] = g;
			map[src.transform] = g.transform;
			Transform t = g.transform, st = src.transform;
			t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
			if (st is RectTransform sr) ((RectTransform)t).sizeDelta = sr.sizeDelta;
			if (parent != null) { t.parent_ = parent; parent.children.Add(t); }
			foreach (Component sc in src.components.Skip(1).Where(c => !c.destroyed))
			{
				Component c = (Component)Activator.CreateInstance(sc.GetType());
				c.gameObject = g;
				if (sc is Behaviour sb) ((Behaviour)c).enabled_ = sb.enabled_;
				g.components.Add(c);
				map[sc] = c;
			}
			foreach (Transform ch in st.children) Copy(ch.gameObject, t, map);
			g.activeSelf_ = src.activeSelf_;
			return g;
		}

		static object CopyValue(object v, Type declared, Dictionary<Object, Object> map)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType) return v;
			if (v is Array a)
			{
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), t.GetElementType(), map), i);
				return n;
			}
			if (v is IList l && t.IsGenericType)
			{
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object e in l) n.Add(CopyValue(e, t.GetGenericArguments()[0], map));
				return n;
			}
			if (PlainSerializable(t))
			{
				object n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					f.SetValue(n, CopyValue(f.GetValue(v), f.FieldType, map));
				return n;
			}
			// A field of a type the serializer skips, such as a Dictionary or a class without
			// [Serializable], hands back the same instance, so the clone shares the source's
			// object; Unity does not copy such a field, and the clone keeps the value its own
			// initializer gave.
			return v;
		}
	}
}
