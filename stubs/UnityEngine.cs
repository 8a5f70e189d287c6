// Stand-in for the Unity engine (UnityEngine): a plain runtime with only the members the scripts
// in src/ call. Objects, components, the scene hierarchy, coroutines, time, the device and the
// save folder work as the scripts expect of Unity; nothing is drawn and no sound is played.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
	public class SerializeField : Attribute { }

	public class Object
	{
		string objName;
		internal bool destroyed;

		public string name
		{
			get { return this is Component c ? c.gameObject.name : objName; }
			set { if (this is Component c) c.gameObject.name = value; else objName = value; }
		}

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object u ? this == u : o == null && IsNull(this); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static void Destroy(Object obj) { Engine.Destroy(obj, false); }
		public static void DestroyImmediate(Object obj) { Engine.Destroy(obj, true); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component c ? c.gameObject : (GameObject)target;
			Transform root = go.transform;
			while (root.parent != null) root = root.parent;
			Engine.roots.Remove(root.gameObject);
			if (!Engine.kept.Contains(root.gameObject)) Engine.kept.Add(root.gameObject);
		}

		public static T Instantiate<T>(T original) where T : Object { return Engine.Copy(original, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			// The rotation argument is not applied here; Unity's Instantiate sets both position
			// and rotation.
			T copy = Engine.Copy(original, null);
			(copy is Component c ? c.transform : ((GameObject)(Object)copy).transform).position = position;
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool asset;
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new RectTransform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.roots.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			if (value) Engine.Activated(this); else Engine.Deactivated(this);
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			Component found = components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
			// Where no component of a concrete type is on the object, one is added and returned;
			// Unity's GetComponent returns null.
			if (found != null || type.IsAbstract) return found;
			return AddComponent(type);
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) { return Engine.AddComponent(this, type); }
		public T[] GetComponents<T>() { return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray(); }
		public T GetComponentInChildren<T>()
		{
			foreach (GameObject go in Engine.Tree(this))
			{
				if (!go.activeInHierarchy) continue;
				Component c = go.components.FirstOrDefault(x => x is T && !x.destroyed);
				if (c != null) return (T)(object)c;
			}
			// With nothing in the children it falls back to GetComponent, which adds the component
			// here; Unity returns null.
			return GetComponent<T>();
		}

		public static GameObject Find(string name) { return Engine.Find(name); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
		public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
	}

	public class Transform : Component, IEnumerable
	{
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		/// <summary>
		/// World position is the local position here, parents ignored; in Unity it includes the
		/// parents' transforms.
		/// </summary>
		public Vector3 position { get { return localPosition; } set { localPosition = value; } }
		public Quaternion rotation { get; set; } = Quaternion.identity;

		public Transform parent { get { return parentT; } set { SetParent(value); } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public void SetSiblingIndex(int index)
		{
			List<Transform> list = parentT != null ? parentT.children : null;
			if (list == null) return;
			list.Remove(this);
			list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
		}

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (parentT != null) parentT.children.Remove(this);
			else { Engine.roots.Remove(gameObject); Engine.kept.Remove(gameObject); }
			parentT = p;
			if (p != null) p.children.Add(this);
			else if (!gameObject.asset) Engine.roots.Add(gameObject);
		}

		/// Finds a child by a relative path, inactive ones included; the scene would hold a missing one, so it is made.
		public Transform Find(string path)
		{
			// Unity's Transform.Find returns null for a missing child.
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = t.children.FirstOrDefault(c => c.gameObject.name == part && !c.destroyed);
				if (next == null)
				{
					GameObject go = new GameObject(part);
					go.asset = gameObject.asset;
					go.transform.SetParent(t, false);
					next = go.transform;
				}
				t = next;
			}
			return t;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public void StopCoroutine(string methodName) { Engine.StopCoroutine(this, methodName); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.First(x => x.Name == methodName && x.GetParameters().Length == (value == null ? 0 : 1)
					|| x.Name == methodName && x.GetParameters().Length == 1);
			object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
			return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, args), methodName);
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string method;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal double waitUntil;
		internal int resumeFrame;
		internal Coroutine waitFor;
		internal bool done;
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b) : this(r, g, b, 1f) { }
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1); } }
		public static bool operator ==(Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
		public static bool operator !=(Color x, Color y) { return !(x == y); }
		public override bool Equals(object o) { return o is Color c && c == this; }
		public override int GetHashCode() { return (r, g, b, a).GetHashCode(); }
		public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public class Sprite : Object { }
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float volume { get; set; } = 1f;
		public AudioClip clip { get; set; } = new AudioClip { name = "clip" };
		public void Play() { }
		public void Pause() { }
		public void PlayOneShot(AudioClip clip) { }
	}

	public class Animator : Behaviour
	{
		internal readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public void SetInteger(string name, int value) { ints[name] = value; }
	}

	public static class Resources
	{
		public static T Load<T>(string path) where T : Object
		{
			// Any path gives a new object named by the path; Unity's Resources.Load returns null
			// where no asset is there.
			T asset = Activator.CreateInstance<T>();
			asset.name = path;
			return asset;
		}
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at one thirtieth of a second, the engine's frame step; Unity's varies with the
		/// real frame time.
		/// </summary>
		public static float deltaTime { get { return 1f / 30f; } }
		public static float time { get { return (float)Engine.clock; } }
	}

	public enum SystemLanguage { English, Japanese, Greek, Spanish, Slovak, Slovenian, German, Finnish, French, Portuguese, Latvian, Lithuanian }
	public enum RuntimePlatform { Android }
	public enum KeyCode { Escape }

	public static class Application
	{
		static readonly string[] codes = { "en", "ja", "el", "es", "sk", "sl", "de", "fi", "fr", "pt", "lv", "lt" };
		/// The device language from LANG (ja_JP.UTF-8 is Japanese); English where LANG names no other.
		public static SystemLanguage systemLanguage
		{
			get
			{
				string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
				return (SystemLanguage)Math.Max(0, Array.IndexOf(codes, lang.Length >= 2 ? lang.Substring(0, 2) : lang));
			}
		}
		/// <summary>
		/// Always Android here, whatever the host.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static int targetFrameRate { get; set; }
		/// The save folder: the environment variable GAME_SAVE_DIR, or "save" in the working directory.
		public static string persistentDataPath
		{
			get { return Path.GetFullPath(Environment.GetEnvironmentVariable("GAME_SAVE_DIR") ?? "save"); }
		}
		public static void Quit() { Engine.quitRequested = true; }
	}

	public static class QualitySettings { public static int vSyncCount { get; set; } }

	public static class Screen
	{
		/// <summary>
		/// Fixed screen size and dpi, not the host's.
		/// </summary>
		public static int width { get { return 1080; } }
		public static int height { get { return 1920; } }
		public static float dpi { get { return 420f; } }
	}

	public static class Input
	{
		public static bool multiTouchEnabled { get; set; }
		/// <summary>
		/// The key is ignored: true until Frame clears Engine.backKey after the Updates that follow
		/// the host's back command.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) { return Engine.backKey; }
	}

	public static class Mathf
	{
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static int Max(int a, int b) { return Math.Max(a, b); }
		public static int Min(int a, int b) { return Math.Min(a, b); }
	}

	public static class Random
	{
		internal static System.Random rng = new System.Random();
		public static void InitState(int seed) { rng = new System.Random(seed); }
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		/// <summary>
		/// NextDouble never gives 1, so max itself never comes back; Unity's float Range includes
		/// max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.log.Add(Convert.ToString(message)); }
	}

	/// JsonUtility: public and [SerializeField] fields to and from JSON.
	public static class JsonUtility
	{
		static IEnumerable<FieldInfo> Fields(Type t)
		{
			return t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)));
		}
		public static string ToJson(object obj)
		{
			JsonObject o = new JsonObject();
			foreach (FieldInfo f in Fields(obj.GetType())) o[f.Name] = JsonSerializer.SerializeToNode(f.GetValue(obj), f.FieldType);
			return o.ToJsonString();
		}
		public static T FromJson<T>(string json)
		{
			T obj = Activator.CreateInstance<T>();
			JsonObject o = JsonNode.Parse(json).AsObject();
			foreach (FieldInfo f in Fields(typeof(T)))
				if (o.TryGetPropertyValue(f.Name, out JsonNode n) && n != null) f.SetValue(obj, n.Deserialize(f.FieldType));
			return obj;
		}
	}

	/// PlayerPrefs: kept in PlayerPrefs.json in the save folder, written on Save() and on quit.
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> data;
		static string loadedFrom;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
		static Dictionary<string, JsonElement> Data
		{
			get
			{
				if (data == null || loadedFrom != FilePath)
				{
					loadedFrom = FilePath;
					data = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) : new Dictionary<string, JsonElement>();
				}
				return data;
			}
		}
		static T Get<T>(string key, T defaultValue) { return Data.TryGetValue(key, out JsonElement e) ? e.Deserialize<T>() : defaultValue; }
		static void Set<T>(string key, T value) { Data[key] = JsonSerializer.SerializeToElement(value); }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
		}
		internal static void Forget() { data = null; }
	}
}
