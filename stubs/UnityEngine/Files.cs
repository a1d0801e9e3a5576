// Stand-in for the Unity engine (not Unity's code): scenes and prefabs read from plain text files,
// Resources read from the Resources/ folder, PlayerPrefs kept in a file, and Application.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		/// <summary>Loads the scene at the end of this frame.</summary>
		public static void LoadLevel(string name) { Engine.levelToLoad = name; }
		/// <summary>
		/// The URL is only printed here; Unity opens it in the device's browser.
		/// </summary>
		public static void OpenURL(string url) { Engine.Report("url: " + url); }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		/// <summary>Resources/PATH.*, loaded once; null when there is no such file.</summary>
		public static Object Load(string path)
		{
			Object found;
			if (cache.TryGetValue(path, out found)) return found;
			string full = Path.Combine(Engine.Root, "Resources", path), dir = Path.GetDirectoryName(full);
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(full)) : null;
			switch (file == null ? "" : Path.GetExtension(file))
			{
				case ".png":
					byte[] png = File.ReadAllBytes(file);
					found = new Texture2D { width = BigEndian(png, 16), height = BigEndian(png, 20) };
					break;
				// Material, sound and skin files are only found by name and their contents are
				// never read. A loaded material is therefore plain white with no textures, unlike
				// Unity, which loads what the asset holds.
				case ".mat": found = new Material(); break;
				case ".wav": found = new AudioClip(); break;
				case ".guiskin": found = new GUISkin(); break;
				case ".txt": found = SceneFile.Build(file, false)[0]; break;
			}
			if (found != null) found.name = Path.GetFileName(path);
			return cache[path] = found;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object o = Load(path);
			return systemTypeInstance.IsInstanceOfType(o) ? o : null;
		}

		static int BigEndian(byte[] b, int at) { return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]; }
	}

	/// <summary>
	/// A scene file: one line an object, `PATH : Component Component`; one line a value,
	/// `PATH.Component.member = value` or `PATH.member = value`; `PATH &lt; PREFAB` places a prefab
	/// from Resources under PATH. Parents are made as needed.
	/// </summary>
	internal static class SceneFile
	{
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		internal static List<GameObject> Build(string file, bool inWorld)
		{
			var made = new List<GameObject>();
			var byPath = new Dictionary<string, GameObject>();
			var values = new List<string>();
			foreach (string line in File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l != "" && !l.StartsWith("#")))
			{
				int place = line.IndexOf(" < ");
				if (line.Contains(" = ")) values.Add(line);
				else if (place >= 0)
				{
					GameObject prefab = (GameObject)Resources.Load(line.Substring(place + 3));
					Engine.Clone(prefab, inWorld, made).transform.SetParent(Make(line.Substring(0, place), inWorld, made, byPath).transform);
					foreach (GameObject o in made) byPath[o.transform.Path] = o;
				}
				else
				{
					string[] parts = line.Split(" : ");
					GameObject go = Make(parts[0], inWorld, made, byPath);
					if (parts.Length > 1)
						foreach (string type in parts[1].Split(' ', StringSplitOptions.RemoveEmptyEntries)) go.Add(TypeNamed(type));
				}
			}
			foreach (string line in values) Assign(line, byPath);
			return made;
		}

		static GameObject Make(string path, bool inWorld, List<GameObject> made, Dictionary<string, GameObject> byPath)
		{
			GameObject go = null;
			string at = null;
			foreach (string part in path.Split('/'))
			{
				at = at == null ? part : at + "/" + part;
				GameObject next;
				if (!byPath.TryGetValue(at, out next))
				{
					next = byPath[at] = new GameObject(part, inWorld);
					next.transform.SetParent(go == null ? null : go.transform);
					made.Add(next);
				}
				go = next;
			}
			return go;
		}

		static Type TypeNamed(string name)
		{
			Type t;
			if (!types.TryGetValue(name, out t))
			{
				try { Assembly.Load("Assembly-CSharp"); } catch (FileNotFoundException) { }
				t = types[name] = AppDomain.CurrentDomain.GetAssemblies()
					.Where(a => a == typeof(Engine).Assembly || a.GetReferencedAssemblies().Any(r => r.Name == typeof(Engine).Assembly.GetName().Name))
					.SelectMany(a => a.GetTypes()).FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x))
					?? throw new InvalidDataException("no component " + name);
			}
			return t;
		}

		static void Assign(string line, Dictionary<string, GameObject> byPath)
		{
			int eq = line.IndexOf(" = ");
			string[] names = line.Substring(0, eq).Split('.');
			string text = line.Substring(eq + 3);
			GameObject go = byPath[names[0]];
			if (names.Length == 2)
			{
				if (names[1] == "tag") go.tag = text;
				else go.self = (bool)Parse(text, typeof(bool), byPath);
				return;
			}
			Component c = go.components.First(x => x.GetType().Name == names[1]);
			FieldInfo f = c.GetType().GetField(names[2], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			PropertyInfo p = f == null ? c.GetType().GetProperty(names[2]) : null;
			object value = Parse(text, f != null ? f.FieldType : p.PropertyType, byPath);
			if (f != null) f.SetValue(c, value); else p.SetValue(c, value);
		}

		static object Parse(string text, Type type, Dictionary<string, GameObject> byPath)
		{
			if (type == typeof(string)) return text;
			if (type == typeof(bool)) return text == "1" || text == "true";
			if (type == typeof(int)) return int.Parse(text);
			if (type == typeof(float)) return float.Parse(text, CultureInfo.InvariantCulture);
			if (type == typeof(Vector3))
			{
				float[] n = text.Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
				return new Vector3(n[0], n[1], n[2]);
			}
			if (type == typeof(GameObject)) return byPath[text];
			if (typeof(Component).IsAssignableFrom(type)) return byPath[text].GetComponent(type);
			return Resources.Load(text, type);
		}
	}

	/// <summary>Saved values, kept in the file the PLAYERPREFS_FILE setting names (default PlayerPrefs.txt here).</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static string File { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt"; } }

		/// <summary>Read again from the file at the next use.</summary>
		internal static void Reload() { values = null; }

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (System.IO.File.Exists(File))
					foreach (string line in System.IO.File.ReadAllLines(File))
					{
						int space = line.IndexOf(' '), eq = line.IndexOf(" = ");
						if (space < 0 || eq < space) continue;
						string key = line.Substring(space + 1, eq - space - 1), text = line.Substring(eq + 3);
						values[key] = line.StartsWith("int ") ? (object)int.Parse(text) : text;
					}
				return values;
			}
		}

		static void Save()
		{
			// Every set or delete rewrites the whole file at once, whereas Unity keeps changes in
			// memory until PlayerPrefs.Save is called or the application quits.
			System.IO.File.WriteAllLines(File, values.Select(kv => (kv.Value is int ? "int " : "string ") + kv.Key + " = " + kv.Value));
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static string GetString(string key) { object v; return Values.TryGetValue(key, out v) ? v as string ?? "" : ""; }
		public static void SetInt(string key, int value) { Values[key] = value; Save(); }
		public static void SetString(string key, string value) { Values[key] = value; Save(); }
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
	}
}
