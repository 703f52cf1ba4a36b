// Stand-in for the Unity engine's player loop: what a host drives instead of Unity (scene builders,
// the frame loop, input, the reset that tests start from). See shared/STANDIN.md, rules 2, 4, 7, 8, 9.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public static class UnityHost
	{
		internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> destroyAtEnd = new List<Object>();
		static readonly List<KeyValuePair<float, Object>> destroyLater = new List<KeyValuePair<float, Object>>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();
		static int outstanding;
		static string pendingScene;
		internal static bool creatingAssets, building;

		/// What the scripts logged; Errors holds Debug.LogError and the exceptions the loop caught, as Unity's console would.
		public static readonly List<string> Log = new List<string>();
		public static readonly List<string> Errors = new List<string>();
		public static bool EchoLog;
		public static string ActiveScene { get; internal set; } = "";
		public static float FrameStep = 1f / 60f;

		/// A fresh engine: no objects, no scenes, a fresh PlayerPrefs folder.
		public static void Reset(string persistentDataPath)
		{
			sceneObjects.Clear(); coroutines.Clear(); destroyAtEnd.Clear(); destroyLater.Clear(); builders.Clear();
			while (posted.TryDequeue(out _)) { }
			outstanding = 0; pendingScene = null; creatingAssets = building = false;
			Log.Clear(); Errors.Clear(); ActiveScene = "";
			Time.time = 0; Time.deltaTime = 0;
			Input.Reset();
			Application.Reset(persistentDataPath);
			PlayerPrefs.Load();
			AndroidJavaObject.Calls.Clear();
		}

		public static void RegisterScene(string name, Action builder) { builders[name] = builder; }

		/// Objects made inside build are prefabs (assets): outside the scene, never started, only instantiated.
		public static GameObject Asset(Func<GameObject> build)
		{
			bool was = creatingAssets;
			creatingAssets = true;
			try { return build(); } finally { creatingAssets = was; }
		}

		/// Loads a scene at once, as the player does with its first scene.
		public static void LoadFirstScene(string name) { pendingScene = name; LoadPending(); }

		internal static void RequestScene(string name) { pendingScene = name; }

		/// Work on another thread (an HTTP call) that will post back to the frame loop.
		public static void BeginBackground() { Interlocked.Increment(ref outstanding); }
		public static void Post(Action a) { posted.Enqueue(a); Interlocked.Decrement(ref outstanding); }

		/// For a host: the scene's object of that name, active or not.
		public static GameObject Named(string name) { return sceneObjects.FirstOrDefault(g => !g.destroyed && g.name == name); }

		internal static void Register(GameObject g) { if (!g.isAsset) sceneObjects.Add(g); }

		public static void Frames(int n) { for (int i = 0; i < n && !Application.quitRequested; i++) Frame(); }

		/// Runs frames until the condition holds, waiting for HTTP answers in between; false when it never did.
		public static bool RunUntil(Func<bool> done, int maxFrames = 2000)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (done()) return true;
				if (outstanding > 0 || coroutines.Any(c => !c.done && c.waitingOn is WWW w && !w.isDone)) Thread.Sleep(2);
				Frame();
			}
			return done();
		}

		/// True while an HTTP call, or the coroutine or posted answer that takes it up, is still on its way.
		public static bool Busy
		{
			get { return outstanding > 0 || !posted.IsEmpty || coroutines.Any(c => !c.done && c.waitingOn is WWW); }
		}

		/// Runs frames until no HTTP answer is on its way, then one more frame.
		public static void Settle(int maxFrames = 3000) { RunUntil(() => !Busy, maxFrames); Frame(); }

		public static void Frame()
		{
			Time.deltaTime = FrameStep;
			Time.time += FrameStep;
			Input.BeginFrame();
			while (posted.TryDequeue(out Action a)) Guard(a);

			for (int pass = 0; pass < 10; pass++)
			{
				List<MonoBehaviour> toStart = Live().Where(m => !m.started).ToList();
				if (toStart.Count == 0) break;
				foreach (MonoBehaviour m in toStart)
					if (!m.started && IsLive(m)) { m.started = true; Call(m, "Start"); }
			}
			foreach (MonoBehaviour m in Live().Where(m => m.started).ToList()) if (IsLive(m)) Call(m, "Update");
			foreach (Coroutine co in coroutines.ToList()) Resume(co);
			coroutines.RemoveAll(c => c.done);
			foreach (MonoBehaviour m in Live().Where(m => m.started).ToList()) if (IsLive(m)) Call(m, "LateUpdate");

			foreach (KeyValuePair<float, Object> kv in destroyLater.Where(kv => kv.Key <= Time.time).ToList())
			{
				destroyLater.Remove(kv);
				destroyAtEnd.Add(kv.Value);
			}
			foreach (Object o in destroyAtEnd.ToList()) DestroyNow(o);
			destroyAtEnd.Clear();
			PlayerPrefs.Flush();
			Input.EndFrame();
			if (pendingScene != null) LoadPending();
		}

		static void LoadPending()
		{
			string name = pendingScene;
			pendingScene = null;
			foreach (GameObject g in sceneObjects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) DestroyNow(g);
			if (!builders.TryGetValue(name, out Action build)) { Debug.LogError("Scene '" + name + "' couldn't be loaded: no builder"); return; }
			ActiveScene = name;
			building = true;
			try { build(); } finally { building = false; }
			foreach (GameObject g in sceneObjects.ToList()) if (g.activeInHierarchy) foreach (MonoBehaviour m in g.GetComponents<MonoBehaviour>()) AwakeAndEnable(m);
		}

		static bool IsLive(MonoBehaviour m) { return !m.destroyed && m.awoken && m.enabled_ && m.gameObject.activeInHierarchy; }
		static IEnumerable<MonoBehaviour> Live()
		{
			return sceneObjects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(IsLive);
		}

		internal static void AwakeAndEnable(MonoBehaviour m)
		{
			if (building || m.gameObject.isAsset || m.destroyed) return;
			if (!m.awoken) { m.awoken = true; Call(m, "Awake"); }
			if (m.enabled_ && m.gameObject.activeInHierarchy) Call(m, "OnEnable");
		}

		internal static List<MonoBehaviour> LiveIn(GameObject g)
		{
			return g.SelfAndDescendants().Where(x => x.activeInHierarchy).SelectMany(x => x.components.OfType<MonoBehaviour>()).Where(IsLive).ToList();
		}

		internal static void Activated(GameObject g)
		{
			if (building) return;
			foreach (GameObject x in g.SelfAndDescendants().ToList())
				if (x.activeInHierarchy) foreach (MonoBehaviour m in x.components.OfType<MonoBehaviour>().ToList()) AwakeAndEnable(m);
		}

		internal static void Disabled(List<MonoBehaviour> wereLive)
		{
			foreach (MonoBehaviour m in wereLive)
				if (!m.gameObject.activeInHierarchy) Disable(m);
		}

		/// Its coroutines stop and OnDisable runs.
		static void Disable(MonoBehaviour m)
		{
			m.StopAllCoroutines();
			Call(m, "OnDisable");
		}

		internal static void ScheduleDestroy(Object o, float t)
		{
			if (t <= 0) destroyAtEnd.Add(o);
			else destroyLater.Add(new KeyValuePair<float, Object>(Time.time + t, o));
		}

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				List<MonoBehaviour> live = LiveIn(g);
				List<GameObject> all = g.SelfAndDescendants().ToList();
				foreach (MonoBehaviour m in live) Disable(m);
				foreach (GameObject x in all) foreach (MonoBehaviour m in x.components.OfType<MonoBehaviour>()) if (m.awoken) Call(m, "OnDestroy");
				g.transform.parent_?.children.Remove(g.transform);
				foreach (GameObject x in all)
				{
					x.destroyed = true;
					foreach (Component c in x.components) c.destroyed = true;
					sceneObjects.Remove(x);
				}
			}
			else if (o is Component c)
			{
				if (c is MonoBehaviour m)
				{
					if (IsLive(m)) Call(m, "OnDisable");
					if (m.awoken) Call(m, "OnDestroy");
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}

		static MethodInfo Find(Type t, string name, int args)
		{
			for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length == args) return mi;
			return null;
		}

		static void Guard(Action a)
		{
			try { a(); }
			catch (Exception e)
			{
				while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
				Debug.LogException(e);
			}
		}

		internal static void Call(MonoBehaviour m, string name)
		{
			MethodInfo mi = Find(m.GetType(), name, 0);
			if (mi != null) Invoke(m, mi, null);
		}

		/// Calls the method; one that returns an IEnumerator runs as a coroutine, as Unity runs Start and messages.
		static void Invoke(MonoBehaviour m, MethodInfo mi, object[] args)
		{
			Guard(() =>
			{
				object r = mi.Invoke(m, args);
				if (r is IEnumerator e) m.StartCoroutine(e);
			});
		}

		/// Rule 5: SendMessage; without a receiver Unity logs an error and goes on.
		internal static void Send(GameObject g, string name, object value, bool hasValue)
		{
			bool received = false;
			foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList())
			{
				MethodInfo mi = (hasValue ? Find(m.GetType(), name, 1) : null) ?? Find(m.GetType(), name, 0);
				if (mi == null) continue;
				received = true;
				Invoke(m, mi, mi.GetParameters().Length == 1 ? new[] { value } : null);
			}
			if (!received) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		internal static void Step(Coroutine co)
		{
			co.waitingOn = null;
			while (co.stack.Count > 0)
			{
				IEnumerator e = co.stack.Peek();
				bool moved = false;
				Guard(() => moved = e.MoveNext());
				if (!moved) { co.stack.Pop(); continue; }
				object y = e.Current;
				if (y is IEnumerator inner) { co.stack.Push(inner); continue; }
				co.waitingOn = y is WaitForSeconds w ? (object)(Time.time + w.seconds) : y;
				return;
			}
			co.done = true;
		}

		static void Resume(Coroutine co)
		{
			if (co.done) return;
			if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; return; }
			object w = co.waitingOn;
			if (w is float until && Time.time < until) return;
			if (w is WWW www && !www.isDone) return;
			if (w is Coroutine other && !other.done) return;
			Step(co);
		}
	}
}
