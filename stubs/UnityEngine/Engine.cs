// Stand-in for the Unity engine (not Unity's code): the player loop that a host drives frame by
// frame, lifecycle messages by name, coroutines, Instantiate and Destroy, and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Each frame advances time by a fixed 1/60 s times timeScale, where Unity measures the
		/// real frame time. FixedStep matches Unity's default fixed time step.
		/// </summary>
		internal const float FrameTime = 1f / 60, FixedStep = 0.02f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static bool inFixedStep;
		internal static string levelToLoad;
		internal static int levelsLoaded;
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<GameObject> doomed = new List<GameObject>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static float fixedDue;
		static int frame;
		static string root;

		/// <summary>Where reports (scene loads, sounds, URLs, activity calls, exceptions) are printed.</summary>
		public static TextWriter Output = Console.Out;
		public static readonly List<string> Reports = new List<string>();
		public static readonly List<string> Errors = new List<string>();

		sealed class Routine
		{
			public MonoBehaviour owner;
			public string name;
			public IEnumerator body;
			public float until;
			public int frame;
			public bool stopped;
		}

		/// <summary>The folder that holds Scenes/ and Resources/, found upward from here.</summary>
		internal static string Root
		{
			get
			{
				foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
					for (var d = new DirectoryInfo(start); root == null && d != null; d = d.Parent)
						if (Directory.Exists(Path.Combine(d.FullName, "Scenes")) && Directory.Exists(Path.Combine(d.FullName, "Resources")))
							root = d.FullName;
				return root ?? throw new DirectoryNotFoundException("no folder above holds Scenes/ and Resources/");
			}
		}

		internal static void Report(string line)
		{
			Reports.Add(line);
			Output.WriteLine(line);
		}

		/// <summary>Starts the game afresh in a first scene, as a new process would.</summary>
		public static void Start(string firstScene)
		{
			foreach (GameObject o in objects) o.destroyed = true;
			objects.Clear(); routines.Clear(); doomed.Clear(); Reports.Clear(); Errors.Clear();
			Input.down.Clear(); Input.up.Clear(); GUI.click = null;
			Resources.cache.Clear(); Physics.contacts.Clear(); PlayerPrefs.Reload();
			Time.now = 0; Time.timeScale = 1; fixedDue = 0; frame = 0; levelToLoad = null;
			Load(firstScene);
		}

		/// <summary>One frame: Start, fixed steps with physics, Update, coroutines, OnGUI, then the end of frame.</summary>
		public static void Frame()
		{
			frame++;
			Time.frameDelta = FrameTime * Time.timeScale;
			Time.now += Time.frameDelta;
			StartScripts();
			for (fixedDue += Time.frameDelta; fixedDue >= FixedStep - 1e-5f; fixedDue -= FixedStep)
			{
				inFixedStep = true;
				Broadcast("FixedUpdate");
				Physics.Step();
				inFixedStep = false;
			}
			Broadcast("Update");
			foreach (Routine r in routines.ToList()) Resume(r);
			Broadcast("OnGUI");
			GUI.click = null; Input.down.Clear(); Input.up.Clear();
			foreach (GameObject go in doomed.ToList()) DestroyNow(go);
			doomed.Clear();
			if (levelToLoad != null) { string level = levelToLoad; levelToLoad = null; Load(level); }
		}

		public static void Wait(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / FrameTime); i++) Frame();
		}

		/// <summary>The host presses (down) or releases a key; it counts for the next frame only.</summary>
		public static void Key(KeyCode key, bool down) { (down ? Input.down : Input.up).Add(key); }

		/// <summary>A touch at screen point (x, y), from the top left, for the next frame's OnGUI.</summary>
		public static void Click(float x, float y) { GUI.click = new Vector2(x, y); }

		/// <summary>The app goes to the background (true) or comes back.</summary>
		public static void Background(bool paused)
		{
			foreach (MonoBehaviour mb in Scripts().Where(s => s.started).ToList())
			{
				Call(mb, "OnApplicationPause", paused);
				Call(mb, "OnApplicationFocus", !paused);
			}
		}

		static IEnumerable<MonoBehaviour> Scripts()
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>());
		}

		static bool Live(MonoBehaviour mb)
		{
			return mb.enabled && !mb.gameObject.destroyed && mb.gameObject.activeInHierarchy;
		}

		static void StartScripts()
		{
			for (bool more = true; more; )
			{
				more = false;
				foreach (MonoBehaviour mb in Scripts().ToList())
					if (!mb.started && mb.gameObject.awoken && Live(mb))
					{
						mb.started = more = true;
						Call(mb, "Start");
					}
			}
		}

		static void Broadcast(string method)
		{
			foreach (MonoBehaviour mb in Scripts().ToList())
				if (mb.started && Live(mb)) Call(mb, method);
		}

		internal static void Awaken(GameObject go, bool withChildren)
		{
			foreach (GameObject o in withChildren ? go.transform.Descendants().ToList() : new List<GameObject> { go })
				if (!o.awoken && o.activeInHierarchy)
				{
					o.awoken = true;
					foreach (MonoBehaviour mb in o.components.OfType<MonoBehaviour>().ToList()) Call(mb, "Awake");
				}
		}

		static MethodInfo Method(Type type, string name)
		{
			MethodInfo m;
			if (!methods.TryGetValue((type, name), out m))
			{
				for (Type t = type; m == null && t != null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
				methods[(type, name)] = m;
			}
			return m;
		}

		/// <summary>Calls a script's method by name, with the argument when it takes one.</summary>
		internal static bool Call(MonoBehaviour mb, string name, object arg = null)
		{
			MethodInfo m = Method(mb.GetType(), name);
			if (m == null) return false;
			try { m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null); }
			catch (Exception e) { Error(e is TargetInvocationException ? e.InnerException : e); }
			return true;
		}

		static void Error(Exception e)
		{
			Errors.Add(e.ToString());
			Report("exception: " + e);
		}

		internal static void Send(GameObject go, string method, object arg)
		{
			if (!Notify(go, method, arg)) Report("SendMessage " + method + " has no receiver!");
		}

		internal static bool Notify(GameObject go, string method, object arg)
		{
			bool any = false;
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) any |= Call(mb, method, arg);
			return any;
		}

		internal static void StartCoroutine(MonoBehaviour mb, string name)
		{
			var r = new Routine { owner = mb, name = name, body = (IEnumerator)Method(mb.GetType(), name).Invoke(mb, null) };
			routines.Add(r);
			Step(r);
		}

		internal static void StopCoroutine(MonoBehaviour mb, string name)
		{
			foreach (Routine r in routines) if (r.owner == mb && r.name == name) r.stopped = true;
		}

		static void Resume(Routine r)
		{
			if (r.stopped || r.owner.gameObject.destroyed) { routines.Remove(r); return; }
			object wait = r.body.Current;
			if (r.frame == frame || wait is WaitForSeconds && Time.now < r.until) return;
			if (wait is WWW) ((WWW)wait).Finish();
			Step(r);
		}

		static void Step(Routine r)
		{
			bool more = false;
			r.frame = frame;
			try { more = r.body.MoveNext(); }
			catch (Exception e) { Error(e); }
			if (!more || r.stopped) { routines.Remove(r); return; }
			var w = r.body.Current as WaitForSeconds;
			if (w != null) r.until = Time.now + w.seconds - 1e-4f;
		}

		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = original as GameObject;
			// Only a GameObject can be copied in this stub, and any other Object throws, whereas
			// Unity's Instantiate also clones components and assets.
			if (source == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject clone = Clone(source, true, new List<GameObject>());
			clone.name = source.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Awaken(clone, true);
			return clone;
		}

		internal static void Destroy(Object obj)
		{
			var go = obj as GameObject;
			// A component passed to Destroy is ignored in this stub, while Unity removes that
			// component from its object.
			if (go != null && !doomed.Contains(go)) doomed.Add(go);
		}

		static void DestroyNow(GameObject go)
		{
			foreach (GameObject o in go.transform.Descendants().ToList()) { o.destroyed = true; objects.Remove(o); }
			go.transform.SetParent(null);
		}

		static bool Persists(GameObject o)
		{
			return o.persistent || o.transform.parent != null && Persists(o.transform.parent.gameObject);
		}

		/// <summary>Destroys what does not persist, builds Scenes/NAME.txt, wakes it, and tells the survivors.</summary>
		static void Load(string name)
		{
			List<GameObject> survivors = objects.Where(Persists).ToList();
			foreach (GameObject go in objects.Where(o => o.transform.parent == null && !Persists(o)).ToList()) DestroyNow(go);
			Application.loadedLevelName = name;
			levelsLoaded++;
			Report("scene: " + name);
			foreach (GameObject go in SceneFile.Build(Path.Combine(Root, "Scenes", name + ".txt"), true)) Awaken(go, false);
			// OnLevelWasLoaded always gets 0 here, whereas Unity passes the index of the level
			// that was loaded.
			foreach (MonoBehaviour mb in survivors.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList()) Call(mb, "OnLevelWasLoaded", 0);
		}

		/// <summary>Copies an object with its children and components; references inside it follow the copy.</summary>
		internal static GameObject Clone(GameObject source, bool inWorld, List<GameObject> made)
		{
			var map = new Dictionary<Object, Object>();
			var pairs = new List<(Component, Component)>();
			GameObject root = CloneTree(source, inWorld, map, pairs, made);
			foreach (var (from, to) in pairs)
			{
				for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object v = f.GetValue(from);
						Object mapped;
						if (v is Object && map.TryGetValue((Object)v, out mapped)) v = mapped;
						f.SetValue(to, v);
					}
				if (from is Behaviour) ((Behaviour)to).enabled = ((Behaviour)from).enabled;
			}
			return root;
		}

		static GameObject CloneTree(GameObject src, bool inWorld, Dictionary<Object, Object> map, List<(Component, Component)> pairs, List<GameObject> made)
		{
			var go = new GameObject(src.name, inWorld) { tag = src.tag, self = src.self };
			made.Add(go);
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localEulerAngles = src.transform.localEulerAngles;
			go.transform.localScale = src.transform.localScale;
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src.components.Skip(1))
			{
				Component d = go.Add(c.GetType());
				map[c] = d;
				pairs.Add((c, d));
			}
			foreach (Transform child in src.transform.children)
				CloneTree(child.gameObject, inWorld, map, pairs, made).transform.SetParent(go.transform);
			return go;
		}
	}
}
