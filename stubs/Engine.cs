// Stand-in for the Unity engine's player loop (part of the UnityEngine stand-in): the scene
// hierarchy, scene loading from the host's scene table, inspector wiring, Awake/Start/Update,
// coroutines, Instantiate and Destroy, and the simulated clock (1/30 s a frame).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// Scene name -> what builds its objects (player/Scenes.cs).
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		/// "Class.field" -> the object paths an inspector field was wired to ("." the behaviour's own object, "./x" a child of it).
		public static readonly Dictionary<string, string[]> Wiring = new Dictionary<string, string[]>();
		/// Prefab field name -> what the prefab holds.
		public static readonly Dictionary<string, Action<GameObject>> Prefabs = new Dictionary<string, Action<GameObject>>();

		public static readonly List<string> log = new List<string>();
		public static readonly List<string> errors = new List<string>();
		public static string activeScene = "";
		public static bool quitRequested, ended, backKey;
		public static double clock;
		public static int frame;

		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<GameObject> kept = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<GameObject> toDestroy = new List<GameObject>();
		static List<MonoBehaviour> building;
		static string pendingScene;

		/// Clears everything, for a new start in the same process (the tests).
		public static void Reset()
		{
			roots.Clear(); kept.Clear(); behaviours.Clear(); coroutines.Clear(); toDestroy.Clear();
			log.Clear(); errors.Clear();
			activeScene = ""; pendingScene = null; quitRequested = ended = backKey = false;
			PlayerPrefs.Forget(); ES3.Forget();
		}

		public static IEnumerable<GameObject> SceneObjects() { return roots.Concat(kept).ToList().SelectMany(Tree); }
		internal static IEnumerable<GameObject> Tree(GameObject go)
		{
			yield return go;
			foreach (Transform c in go.transform.children.ToList())
				foreach (GameObject g in Tree(c.gameObject)) yield return g;
		}
		public static string PathOf(GameObject go)
		{
			string path = "";
			for (Transform t = go.transform; t != null; t = t.parent) path = "/" + t.gameObject.name + path;
			return path;
		}

		/// <summary>
		/// Unlike Unity's GameObject.Find, which gives null where nothing matches, an unmatched
		/// path is walked from the roots with the missing objects made; null comes only from a
		/// match that is inactive or from an inactive object on the way.
		/// </summary>
		internal static GameObject Find(string path)
		{
			bool absolute = path.StartsWith("/");
			string[] parts = path.Trim('/').Split('/');
			List<GameObject> matches = SceneObjects().Where(g => Matches(g, parts, absolute)).ToList();
			if (matches.Count > 0) return matches.FirstOrDefault(g => g.activeInHierarchy);
			return Walk(null, parts, true);
		}

		static bool Matches(GameObject g, string[] parts, bool absolute)
		{
			Transform t = g.transform;
			for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
				if (t == null || t.gameObject.name != parts[i]) return false;
			return !absolute || t == null;
		}

		/// Walks a path from a root (or from 'from'), making what is missing; with stopAtInactive an inactive object on the way gives null.
		static GameObject Walk(Transform from, string[] parts, bool stopAtInactive)
		{
			Transform t = from;
			foreach (string part in parts)
			{
				GameObject next = (t == null ? roots.Concat(kept) : t.children.Select(c => c.gameObject))
					.FirstOrDefault(g => g.name == part && !g.destroyed);
				if (next == null)
				{
					next = new GameObject(part);
					if (t != null) next.transform.SetParent(t, false);
				}
				else if (stopAtInactive && !next.activeSelf) return null;
				t = next.transform;
			}
			return t.gameObject;
		}

		/// The object at an absolute path, made where missing, active or not (the scene table's objects).
		public static GameObject Obj(string path) { return Walk(null, path.Trim('/').Split('/'), false); }

		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			roots.Remove(go);
			go.asset = true;
			if (Prefabs.TryGetValue(name, out Action<GameObject> build)) build(go);
			return go;
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = go;
			go.components.Add(c);
			if (c is MonoBehaviour mb)
			{
				if (building != null) building.Add(mb);
				else { Wire(mb); Register(mb); }
			}
			return c;
		}

		static void Register(MonoBehaviour mb)
		{
			if (mb.gameObject.asset) return;
			behaviours.Add(mb);
			if (mb.gameObject.activeInHierarchy) Awake(mb);
		}

		static void Awake(MonoBehaviour mb)
		{
			mb.awoken = true;
			Call(mb, "Awake");
		}

		/// Gives each null GameObject or Component field (public or [SerializeField]) the object the inspector would have.
		static void Wire(MonoBehaviour mb)
		{
			foreach (FieldInfo f in mb.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (!f.IsPublic && !f.IsDefined(typeof(SerializeField)) || f.GetValue(mb) != null) continue;
				Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
				if (t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t)) continue;
				Wiring.TryGetValue(mb.GetType().Name + "." + f.Name, out string[] paths);
				if (f.FieldType.IsArray)
				{
					paths = paths ?? new string[0];
					Array a = Array.CreateInstance(t, paths.Length);
					for (int i = 0; i < paths.Length; i++) a.SetValue(As(Resolve(mb, paths[i]), t), i);
					f.SetValue(mb, a);
				}
				else f.SetValue(mb, As(paths != null ? Resolve(mb, paths[0]) : Prefab(f.Name), t));
			}
		}

		static GameObject Resolve(MonoBehaviour mb, string path)
		{
			if (path == ".") return mb.gameObject;
			if (path.StartsWith("./")) return mb.transform.Find(path.Substring(2)).gameObject;
			return Obj(path);
		}

		static object As(GameObject go, Type t) { return t == typeof(GameObject) ? go : (object)go.GetComponent(t); }

		internal static void Activated(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (GameObject g in Tree(go).Where(x => x.activeInHierarchy).ToList())
				foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
					if (!mb.awoken && behaviours.Contains(mb)) Awake(mb);
		}

		internal static void Deactivated(GameObject go)
		{
			foreach (Coroutine c in coroutines) if (!c.owner.gameObject.activeInHierarchy) c.done = true;
		}

		internal static T Copy<T>(T original, Transform parent) where T : Object
		{
			GameObject src = original is Component oc ? oc.gameObject : (GameObject)(Object)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(src, map);
			copy.name = src.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map.ToList())
				if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
			if (parent != null) copy.transform.SetParent(parent, false);
			foreach (GameObject g in Tree(copy).ToList())
				foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList()) Register(mb);
			return (T)map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name);
			go.active = src.active;
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src.components.Where(c => !(c is Transform) && !c.destroyed))
			{
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = go;
				go.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in src.transform.children.Where(c => !c.destroyed))
				CopyTree(child.gameObject, map).transform.SetParent(go.transform, false);
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.Name == "parentT" || f.Name == "children" || f.Name == "awoken" || f.Name == "started") continue;
					object v = f.GetValue(from);
					if (v is Object o && map.TryGetValue(o, out Object mapped)) v = mapped;
					else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
					{
						Array na = (Array)a.Clone();
						for (int i = 0; i < na.Length; i++)
							if (na.GetValue(i) is Object e && map.TryGetValue(e, out Object me)) na.SetValue(me, i);
						v = na;
					}
					else if (v is UnityEngine.Events.UnityEvent) v = Activator.CreateInstance(v.GetType());
					else if (v is IList l && !(v is Array)) v = Activator.CreateInstance(v.GetType(), l);
					f.SetValue(to, v);
				}
		}

		internal static void Destroy(Object obj, bool now)
		{
			if (obj == null) return;
			if (obj is Component c)
			{
				// A component is taken off at once, with OnDestroy called; Unity's Destroy waits
				// until the end of the frame.
				c.gameObject.components.Remove(c);
				Gone(c);
				return;
			}
			GameObject go = (GameObject)obj;
			if (now) DestroyTree(go); else if (!toDestroy.Contains(go)) toDestroy.Add(go);
		}

		static void DestroyTree(GameObject go)
		{
			if (go.destroyed) return;
			foreach (GameObject g in Tree(go).ToList())
			{
				foreach (Component c in g.components.ToList()) Gone(c);
				g.destroyed = true;
			}
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			roots.Remove(go);
			kept.Remove(go);
		}

		static void Gone(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				if (mb.awoken) Call(mb, "OnDestroy");
				behaviours.Remove(mb);
				foreach (Coroutine co in coroutines) if (co.owner == mb) co.done = true;
			}
			c.destroyed = true;
		}

		/// Calls a message method (Awake, Start, Update, OnDestroy, ...) if the behaviour has one.
		static void Call(MonoBehaviour mb, string method, params object[] args)
		{
			MethodInfo m = mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
			if (m == null) return;
			try
			{
				object r = m.Invoke(mb, args.Length == 0 ? null : args);
				if (r is IEnumerator e) StartCoroutine(mb, e, method);
			}
			catch (Exception e) { Error(e); }
		}

		public static void Error(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			string where = (e.StackTrace ?? "").Split('\n').FirstOrDefault(l => l.Contains(" in ")) ?? "";
			errors.Add(e.GetType().Name + ": " + e.Message + " " + where.Trim());
		}

		/// Stops the owner's coroutines that were started by this method name.
		internal static void StopCoroutine(MonoBehaviour owner, string method)
		{
			foreach (Coroutine co in coroutines) if (co.owner == owner && co.method == method) co.done = true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			Coroutine co = new Coroutine { owner = owner, method = method };
			if (!owner.gameObject.activeInHierarchy)
			{
				errors.Add("Coroutine '" + method + "' couldn't be started because the game object '" + owner.name + "' is inactive!");
				co.done = true;
				return co;
			}
			co.stack.Push(routine);
			Step(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			co.waitFor = null;
			while (!co.done)
			{
				if (co.stack.Count == 0) { co.done = true; return; }
				IEnumerator top = co.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Error(e); co.done = true; return; }
				if (!moved) { co.stack.Pop(); continue; }
				object cur = top.Current;
				if (cur is IEnumerator nested) { co.stack.Push(nested); continue; }
				co.resumeFrame = frame + 1;
				co.waitUntil = cur is WaitForSeconds w ? clock + w.seconds - 1e-6 : 0;
				co.waitFor = cur as Coroutine;
				return;
			}
		}

		public static void LoadScene(string name)
		{
			if (!Scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has no entry in the scene table (player/Scenes.cs).");
			pendingScene = name;
		}

		static void DoLoad(string name)
		{
			pendingScene = null;
			foreach (GameObject go in roots.ToList()) DestroyTree(go);
			coroutines.RemoveAll(c => c.done);
			activeScene = name;
			building = new List<MonoBehaviour>();
			List<MonoBehaviour> made = building;
			try { Scenes[name](); }
			finally { building = null; }
			foreach (MonoBehaviour mb in made) Wire(mb);
			foreach (MonoBehaviour mb in made) Register(mb);
		}

		/// Loads the first scene.
		public static void Boot(string scene)
		{
			LoadScene(scene);
			DoLoad(scene);
		}

		/// One frame: pending Starts, Updates, coroutines, destroys, then a pending scene load.
		public static void Frame()
		{
			if (ended) return;
			frame++;
			// Each frame adds exactly 1/30 s whatever the real time, so Run(1) is 30 frames.
			clock += 1.0 / 30.0;
			foreach (MonoBehaviour mb in behaviours.ToList())
				if (!mb.started && mb.awoken && !mb.destroyed && mb.isActiveAndEnabled) { mb.started = true; Call(mb, "Start"); }
			foreach (MonoBehaviour mb in behaviours.ToList())
				if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Call(mb, "Update");
			backKey = false;
			foreach (Coroutine co in coroutines.ToList())
			{
				if (co.done || co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
				if (frame < co.resumeFrame || clock < co.waitUntil || co.waitFor != null && !co.waitFor.done) continue;
				Step(co);
			}
			coroutines.RemoveAll(c => c.done);
			foreach (GameObject go in toDestroy.ToList()) DestroyTree(go);
			toDestroy.Clear();
			if (pendingScene != null) DoLoad(pendingScene);
			if (quitRequested) Shutdown();
		}

		public static void Run(double seconds)
		{
			for (int i = 0; i < (int)Math.Round(seconds * 30) && !ended; i++) Frame();
		}

		/// Ends the game as Unity does on quit: OnApplicationQuit, every object destroyed, PlayerPrefs written.
		public static void Shutdown()
		{
			if (ended) return;
			foreach (MonoBehaviour mb in behaviours.ToList()) Call(mb, "OnApplicationQuit");
			foreach (GameObject go in roots.Concat(kept).ToList()) DestroyTree(go);
			PlayerPrefs.Save();
			ended = true;
		}
	}
}
