// Stand-in for Unity's services: Time, Input (driven by the host), Debug (the player log on
// standard error), PlayerPrefs (in memory, kept in the file named by FilePath), Resources
// (host-registered prefabs, .txt and .png files of EngineHost.ResourcesPath), Application,
// SystemInfo and WWW (answered by the host's registered stand-in servers; no network).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine {

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; } = EngineHost.StepSeconds;
		public static float fixedDeltaTime { get { return EngineHost.StepSeconds; } }
	}

	public static class Input {
		static bool down;
		static Vector3 position;
		public static Vector3 mousePosition { get { return position; } }
		/// <summary>
		/// Only the left button, 0, can read as held in this stub, unlike Unity, which also reports
		/// buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && down; }
		internal static void Press(Vector3 p) { position = p; down = true; }
		internal static void MoveBy(Vector3 d) { position += d; }
		internal static void Release() { down = false; }
		internal static void Reset() { down = false; position = Vector3.zero; }
	}

	public static class Debug {
		public static void Log(object message) { EngineHost.Log.WriteLine(message); }
		public static void LogWarning(object message) { EngineHost.Log.WriteLine("Warning: " + message); }
		public static void LogError(object message) { EngineHost.Log.WriteLine("Error: " + message); }
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string filePath;

		public static string FilePath {
			get { return filePath; }
			set {
				filePath = value;
				values.Clear();
				if (value == null || !File.Exists(value)) return;
				foreach (string line in File.ReadAllLines(value, Encoding.UTF8)) {
					string[] p = line.Split('\t');
					if (p.Length != 3) continue;
					string key = Unescape(p[1]);
					if (p[0] == "i") values[key] = int.Parse(p[2], CultureInfo.InvariantCulture);
					else values[key] = Unescape(p[2]);
				}
			}
		}

		public static void Save() {
			if (filePath == null) return;
			File.WriteAllLines(filePath, values.Select(kv =>
				(kv.Value is int ? "i" : "s") + "\t" + Escape(kv.Key) + "\t" +
				(kv.Value is string s ? Escape(s) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture))), Encoding.UTF8);
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s) {
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
				char c = s[++i];
				b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return b.ToString();
		}

		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value ?? ""; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Resources {
		internal static readonly Dictionary<string, object> cache = new Dictionary<string, object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type type) {
			if (path == null) return null;
			if (EngineHost.prefabs.TryGetValue(path, out Object prefab) && type.IsInstanceOfType(prefab)) return prefab;
			if (type.IsAssignableFrom(typeof(TextAsset))) {
				string text = File(path, ".txt") is byte[] b ? Encoding.UTF8.GetString(b) : null;
				if (text != null) return new TextAsset { name = path, text = text.TrimStart('\uFEFF') };
			}
			Texture2D texture = Texture(path);
			if (texture == null) return null;
			if (type.IsAssignableFrom(typeof(Texture2D))) return texture;
			if (type == typeof(Sprite)) return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
			return null;
		}

		/// <summary>
		/// Sprites are cut here as square frames as tall as the image, left to right, not from the
		/// slices set on import as in Unity; a 96 by 32 image gives three 32 by 32 sprites named
		/// path_0 to path_2.
		/// </summary>
		public static T[] LoadAll<T>(string path) where T : Object {
			Texture2D texture = Texture(path);
			if (texture == null || typeof(T) != typeof(Sprite)) return new T[0];
			int side = Math.Max(1, texture.height);
			List<T> slices = new List<T>();
			for (int i = 0; i * side < texture.width; i++) {
				Sprite s = Sprite.Create(texture, new Rect(i * side, 0, side, side), Vector2.zero);
				s.name = path + "_" + i;
				slices.Add(s as T);
			}
			return slices.ToArray();
		}

		static Texture2D Texture(string path) {
			string key = "png:" + path;
			if (!cache.TryGetValue(key, out object t)) cache[key] = t = Texture2D.FromPng(path, File(path, ".png"));
			return (Texture2D)t;
		}
		static byte[] File(string path, string extension) {
			string full = Path.Combine(EngineHost.ResourcesPath, path + extension);
			return System.IO.File.Exists(full) ? System.IO.File.ReadAllBytes(full) : null;
		}
	}

	public enum SystemLanguage { English, French }

	public static class Application {
		public static SystemLanguage systemLanguage {
			get {
				string lang = Environment.GetEnvironmentVariable("LANG") ?? CultureInfo.CurrentUICulture.Name;
				// Any language other than French reads as English in this stub; Unity reports the
				// device's own language among many.
				return lang.StartsWith("fr", StringComparison.OrdinalIgnoreCase) ? SystemLanguage.French : SystemLanguage.English;
			}
		}
		public static string loadedLevelName { get; internal set; } = "";
		public static void LoadLevel(string name) { EngineHost.RequestLevel(name); }
	}

	public static class SystemInfo {
		public static string deviceName { get { return Environment.MachineName; } }
	}

	public class WWW {
		public string url { get; private set; }
		public string error { get; private set; }
		public bool isDone { get; private set; }
		public byte[] bytes { get; private set; }
		public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture { get { return Texture2D.FromPng(url, bytes) ?? new Texture2D(8, 8); } }

		/// <summary>
		/// The request is answered inside the constructor, so isDone is already true; Unity's WWW
		/// loads in the background and is polled or yielded on.
		/// </summary>
		public WWW(string url) {
			this.url = url;
			Uri uri;
			if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || !EngineHost.servers.TryGetValue(uri.Host, out Func<string, byte[]> server))
				error = "Couldn't resolve host name";
			else if ((bytes = server(url)) == null)
				error = "404 Not Found";
			isDone = true;
		}

		public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? "").Replace("%20", "+"); }
	}
}
