// Stand-in for UnityEngine.Application, Screen, Input, PlayerPrefs, Resources/TextAsset, SystemInfo and SceneManagement.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXPlayer = 1, IPhonePlayer = 8, Android = 11, MetroPlayerX86 = 18, MetroPlayerX64 = 19, MetroPlayerARM = 20, WP8Player = 21 }
	public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4 }
	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class Application
	{
		// GAME_PLATFORM (e.g. IPhonePlayer) sets it; Android by default.
		public static RuntimePlatform platform => Enum.TryParse(Environment.GetEnvironmentVariable("GAME_PLATFORM"), out RuntimePlatform p) ? p : RuntimePlatform.Android;
		/// <summary>
		/// A fixed value here; Unity gives the bundle identifier set in the player settings.
		/// </summary>
		public static string identifier => "com.example.spaceshooter";
		public static string persistentDataPath { get; internal set; } = DefaultDataPath();
		static string DefaultDataPath()
		{
			string p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), identifier);
			Directory.CreateDirectory(p);
			return p;
		}
		/// <summary>
		/// Only records the URL in Engine.OpenedUrls and logs it, where Unity hands it to the
		/// system to open.
		/// </summary>
		public static void OpenURL(string url) { Engine.OpenedUrls.Add(url); Debug.Log("OpenURL: " + url); }
		/// <summary>
		/// Only sets a flag, which Engine acts on at the end of the frame by sending
		/// OnApplicationQuit and saving PlayerPrefs; Unity shuts the player down.
		/// </summary>
		public static void Quit() { Engine.QuitRequested = true; }
		[Obsolete] public static string loadedLevelName => SceneManagement.SceneManager.GetActiveScene().name;
		[Obsolete] public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at portrait 720 by 1280 and read-only, where Unity reports the device's actual
		/// screen size and orientation.
		/// </summary>
		public static int width { get; } = 720;
		public static int height { get; } = 1280;
		public static ScreenOrientation orientation { get; } = ScreenOrientation.Portrait;
		public static int sleepTimeout { get; set; }
	}

	public static class SystemInfo
	{
		/// <summary>
		/// The same for every run, where Unity gives a value that differs from device to device.
		/// </summary>
		public static string deviceUniqueIdentifier => "5a7d1c3e9b2f4a60";
	}

	public enum KeyCode { Escape = 27, Space = 32 }

	public static class Input
	{
		static HashSet<KeyCode> next = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		internal static void Press(KeyCode k) => next.Add(k);
		internal static void Clear() { next.Clear(); down.Clear(); point = null; held = wasHeld = false; }
		// The held pointer is a world point (see Engine.Drag); mousePosition gives its screen pixels through the main camera.
		static Vector3? point;
		static bool held, wasHeld;
		internal static void Hold(Vector3? worldPoint) => point = worldPoint;
		internal static void BeginFrame() { down = next; next = new HashSet<KeyCode>(); wasHeld = held; held = point != null; }
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		/// <summary>
		/// Only button 0 is ever pressed here, and only through Engine.Drag and Release rather than
		/// a real pointer.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => button == 0 && held && !wasHeld;
		public static bool GetMouseButton(int button) => button == 0 && held;
		public static bool GetMouseButtonUp(int button) => button == 0 && !held && wasHeld;
		public static Vector3 mousePosition => point == null ? Vector3.zero : Camera.main ? Camera.main.WorldToScreenPoint(point.Value) : point.Value;
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		static bool loaded;
		static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.txt");
		static Dictionary<string, object> P { get { if (!loaded) Reload(); return prefs; } }
		internal static void Reload()
		{
			loaded = true;
			prefs.Clear();
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] f = line.Split('\t');
				if (f.Length != 3) continue;
				string k = Uri.UnescapeDataString(f[1]), v = Uri.UnescapeDataString(f[2]);
				prefs[k] = f[0] == "i" ? int.Parse(v) : f[0] == "f" ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : (object)v;
			}
		}
		public static void Save()
		{
			var sb = new StringBuilder();
			foreach (var kv in P)
			{
				string t = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = kv.Value is float f ? f.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString();
				sb.Append(t).Append('\t').Append(Uri.EscapeDataString(kv.Key)).Append('\t').Append(Uri.EscapeDataString(v)).Append('\n');
			}
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, sb.ToString());
		}
		public static void SetInt(string key, int value) => P[key] = value;
		public static void SetFloat(string key, float value) => P[key] = value;
		public static void SetString(string key, string value) => P[key] = value ?? "";
		public static int GetInt(string key, int defaultValue = 0) => P.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => P.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static string GetString(string key, string defaultValue = "") => P.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
	}

	public class TextAsset : Object
	{
		readonly byte[] data;
		internal TextAsset(byte[] bytes) { data = bytes; }
		public string text => new UTF8Encoding(false).GetString(data).TrimStart('\uFEFF');
		public override string ToString() => text;
	}

	public static class Resources
	{
		// Unity's resource paths ignore case.
		static TextAsset File(string path)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			string[] parts = path.Split('/');
			for (int i = 0; i < parts.Length && dir != null; i++)
			{
				string found = null;
				if (Directory.Exists(dir))
					foreach (string e in i < parts.Length - 1 ? Directory.GetDirectories(dir) : Directory.GetFiles(dir))
						if (string.Equals(i < parts.Length - 1 ? Path.GetFileName(e) : Path.GetFileNameWithoutExtension(e), parts[i], StringComparison.OrdinalIgnoreCase) && !e.EndsWith(".meta")) { found = e; break; }
				dir = found;
			}
			return dir == null ? null : new TextAsset(System.IO.File.ReadAllBytes(dir)) { name = parts[parts.Length - 1] };
		}
		public static Object Load(string path) => Load(path, typeof(Object));
		/// <summary>
		/// Only a GameObject registered with Engine.RegisterPrefab or a text file under Resources
		/// can be loaded; any other asset type gives null, where Unity would load it.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (systemTypeInstance.IsAssignableFrom(typeof(GameObject)) && Engine.Prefab(path) is GameObject g) return g;
			if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return File(path);
			return null;
		}
		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single }
	public struct Scene
	{
		public string name { get; internal set; }
	}
	public static class SceneManager
	{
		public static Scene GetActiveScene()
		{
			int i = Engine.activeScene;
			return new Scene { name = i >= 0 ? Engine.scenes[i].name : "" };
		}
		static int Index(string name)
		{
			int i = Engine.SceneIndex(name);
			if (i < 0) Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			return i;
		}
		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) { int i = Index(sceneName); if (i >= 0) Engine.RequestLoad(i); }
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => LoadSceneAsync(Index(sceneName), mode);
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
		{
			if (sceneBuildIndex < 0 || sceneBuildIndex >= Engine.scenes.Count) return null;
			var op = new AsyncOperation { sceneIndex = sceneBuildIndex, dueFrame = Time.frameCount + 1 };
			Engine.asyncLoads.Add(op);
			return op;
		}
	}
}
