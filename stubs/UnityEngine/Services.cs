// Stand-in for the Unity engine's services (Time, Input, Camera, Screen, Application, Debug,
// PlayerPrefs, JsonUtility, WWW, assets) and the Android bridge classes: shared/STANDIN.md, rules 9-15 and 17.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public enum KeyCode { None, Escape }

	/// Rule 10: the host sets what the pointer and keys do in the next frame; Down and Up come from the change between frames.
	public static class Input
	{
		static bool hostButton, button, lastButton;
		static readonly HashSet<KeyCode> hostKeys = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>();
		static Vector3 hostMouse;
		public static Vector3 mousePosition { get; private set; }

		public static void SetPointer(float x, float y, bool pressed) { hostMouse = new Vector3(x, y, 0); hostButton = pressed; }
		public static void SetKey(KeyCode k, bool pressed) { if (pressed) hostKeys.Add(k); else hostKeys.Remove(k); }

		internal static void Reset() { hostButton = button = lastButton = false; hostKeys.Clear(); keys.Clear(); lastKeys.Clear(); hostMouse = mousePosition = Vector3.zero; }
		internal static void BeginFrame()
		{
			button = hostButton; mousePosition = hostMouse;
			keys.Clear(); keys.UnionWith(hostKeys);
		}
		internal static void EndFrame() { lastButton = button; lastKeys.Clear(); lastKeys.UnionWith(keys); }

		/// <summary>
		/// Only button 0 has a state in this stub, so buttons 1 and 2 always read false, while
		/// Unity reports the right and middle buttons too.
		/// </summary>
		public static bool GetMouseButton(int b) { return b == 0 && button; }
		public static bool GetMouseButtonDown(int b) { return b == 0 && button && !lastButton; }
		public static bool GetMouseButtonUp(int b) { return b == 0 && !button && lastButton; }
		public static bool GetKey(KeyCode k) { return keys.Contains(k); }
		public static bool GetKeyUp(KeyCode k) { return !keys.Contains(k) && lastKeys.Contains(k); }
	}

	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class Screen
	{
		/// <summary>
		/// Plain fields that a host can assign, while Unity's Screen.width and height are read-only
		/// and come from the display.
		/// </summary>
		public static int width = 1080, height = 1920;
		public static int sleepTimeout;
	}

	/// Rule 10: an orthographic camera; world units per screen pixel follow orthographicSize.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public static Camera main
		{
			get
			{
				GameObject g = UnityHost.sceneObjects.FirstOrDefault(o => o.activeInHierarchy && o.tag == "MainCamera" && o.GetComponent<Camera>() != null);
				return g == null ? null : g.GetComponent<Camera>();
			}
		}
		float UnitsPerPixel { get { return 2 * orthographicSize / Screen.height; } }
		/// <summary>
		/// Ignores the camera's rotation and returns p.z unchanged as the world z, while Unity
		/// takes p.z as the distance in front of the camera.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 c = transform.position;
			return new Vector3((w.x - c.x) / UnitsPerPixel + Screen.width / 2f, (w.y - c.y) / UnitsPerPixel + Screen.height / 2f, w.z - c.z);
		}
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	/// Rule 15.
	public static class Application
	{
		public static string persistentDataPath { get; private set; } = "";
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static bool quitRequested { get; private set; }
		public static readonly List<string> OpenedUrls = new List<string>();

		internal static void Reset(string path)
		{
			persistentDataPath = path;
			Directory.CreateDirectory(path);
			quitRequested = false;
			internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			OpenedUrls.Clear();
		}
		/// <summary>
		/// Only records and prints the URL, while Unity hands it to the device to open.
		/// </summary>
		public static void OpenURL(string url) { OpenedUrls.Add(url); Console.WriteLine("OpenURL: " + url); }
		/// <summary>
		/// Only sets a flag that stops UnityHost.Frames, while Unity's Quit ends the player.
		/// </summary>
		public static void Quit() { quitRequested = true; }
		[Obsolete] public static void LoadLevel(string name) { UnityHost.RequestScene(name); }
	}

	public static class Debug
	{
		static void Add(string s) { UnityHost.Log.Add(s); if (UnityHost.EchoLog) Console.WriteLine(s); }
		public static void Log(object message) { Add(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message)
		{
			string s = message == null ? "Null" : message.ToString();
			UnityHost.Errors.Add(s);
			Add("Error: " + s);
		}
		public static void LogException(Exception e) { LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
	}

	/// Rule 11: ints and strings kept in a file under Application.persistentDataPath.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();
		static bool dirty;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		internal static void Load()
		{
			values = new Dictionary<string, object>();
			dirty = false;
			if (!File.Exists(FilePath)) return;
			foreach (JProperty p in JObject.Parse(File.ReadAllText(FilePath)).Properties())
				values[p.Name] = p.Value.Type == JTokenType.Integer ? (object)(int)p.Value : (string)p.Value;
		}
		/// <summary>
		/// Runs at the end of every host frame, so each change reaches the file within one frame,
		/// while Unity writes only on Save or when the player quits.
		/// </summary>
		internal static void Flush() { if (dirty) Save(); }

		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; dirty = true; }
		public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value ?? ""; dirty = true; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); dirty = true; }
		public static void Save()
		{
			if (Application.persistentDataPath == "") return;
			File.WriteAllText(FilePath, JsonConvert.SerializeObject(values));
			dirty = false;
		}
	}

	/// Rule 12: public fields of [Serializable] types, through Newtonsoft.Json; a missing or null string reads back as "".
	public static class JsonUtility
	{
		class FieldsOnly : DefaultContractResolver
		{
			protected override List<MemberInfo> GetSerializableMembers(Type t)
			{
				return t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField), true)).Where(f => !f.IsNotSerialized).Cast<MemberInfo>().ToList();
			}
			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization ms)
			{
				JsonProperty p = base.CreateProperty(member, ms);
				p.Readable = p.Writable = true;
				return p;
			}
		}
		static readonly JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new FieldsOnly() };

		public static T FromJson<T>(string json)
		{
			T o = JsonConvert.DeserializeObject<T>(json, settings);
			Fill(o);
			return o;
		}
		public static string ToJson(object o)
		{
			Fill(o);
			return JsonConvert.SerializeObject(o, settings);
		}
		static void Fill(object o)
		{
			if (o == null) return;
			if (o is IList l) { foreach (object e in l) Fill(e); return; }
			Type t = o.GetType();
			if (t.IsPrimitive || o is string || t.IsEnum) return;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				object v = f.GetValue(o);
				if (v == null && (f.FieldType == typeof(string) || f.FieldType.IsDefined(typeof(SerializableAttribute), false) && f.FieldType.IsClass || f.FieldType.IsGenericType))
					f.SetValue(o, v = Cloner.DefaultFor(f.FieldType));
				if (v != null && !f.FieldType.IsValueType && !(v is string)) Fill(v);
			}
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string name, string value) { fields.Add(new KeyValuePair<string, string>(name, value ?? "")); }
		public void AddField(string name, int value) { AddField(name, value.ToString()); }
	}

	/// Rule 14: a real HTTP POST of the form, url-encoded. error is empty on success, text the body.
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
		readonly Task task;
		public string text { get; private set; } = "";
		public string error { get; private set; } = "";
		public string url { get; private set; }
		public bool isDone { get { return task.IsCompleted; } }

		public WWW(string url, WWWForm form)
		{
			this.url = url;
			task = Run(form);
		}
		async Task Run(WWWForm form)
		{
			try
			{
				HttpResponseMessage r = await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
				text = await r.Content.ReadAsStringAsync();
				if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
			}
			catch (Exception e) { error = e.Message; }
		}
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }
		public TextAsset(string text) { this.text = text; }
	}
	public class Sprite : Object { }
	public class Texture : Object { }
	public class Texture2D : Texture { public Texture2D(int w, int h) { width = w; height = h; } public int width, height; }
	public class AudioClip : Object { }

	/// Rule 17: the Android device. Each call is recorded; a call that asks for an AndroidJavaObject gets a new one.
	public class AndroidJavaObject : IDisposable
	{
		public static readonly List<string> Calls = new List<string>();
		public readonly string className;
		public AndroidJavaObject(string className, params object[] args) { this.className = className; Record("new", args); }
		AndroidJavaObject(string name, bool answer) { className = name; }
		protected void Record(string method, object[] args)
		{
			Calls.Add(className + "." + method + "(" + string.Join(", ", args.Select(a => a is AndroidJavaObject j ? j.className : a is AndroidJavaProxy p ? p.javaInterface : a?.ToString() ?? "null")) + ")");
		}
		/// What a call answers: a new object, named after the call that gave it, or the type's default.
		T Answer<T>(string method) { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + method, true) : default(T); }
		public void Call(string method, params object[] args) { Record(method, args); }
		public T Call<T>(string method, params object[] args) { Record(method, args); return Answer<T>(method); }
		public void CallStatic(string method, params object[] args) { Record(method, args); }
		public T CallStatic<T>(string method, params object[] args) { Record(method, args); return Answer<T>(method); }
		public T GetStatic<T>(string field) { Record(field, new object[0]); return Answer<T>(field); }
		/// <summary>
		/// Empty in this stub, while Unity's Dispose releases the Java object reference.
		/// </summary>
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string className) : base(className) { } }
	public class AndroidJavaProxy
	{
		public readonly string javaInterface;
		public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }
	}
}
