// Stand-in for UnityEngine.Application, Screen, Input, PlayerPrefs, Resources/TextAsset, SystemInfo and SceneManagement.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5, WindowsEditor = 7,
		IPhonePlayer = 8, PS3 = 9, XBOX360 = 10, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17,
		MetroPlayerX86 = 18, WSAPlayerX86 = 18, MetroPlayerX64 = 19, WSAPlayerX64 = 19, MetroPlayerARM = 20, WSAPlayerARM = 20,
		WP8Player = 21, TizenPlayer = 23, PSP2 = 24, PS4 = 25, XboxOne = 27, tvOS = 31, Switch = 32
	}
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum SystemLanguage { English = 10, Thai = 36, Vietnamese = 39, Unknown = 42 }
	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, Landscape = 3, LandscapeRight = 4, AutoRotation = 5 }
	public enum DeviceType { Unknown, Handheld, Console, Desktop }
	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public static class Application
	{
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static bool isEditor => false;
		public static bool isMobilePlatform => true;
		public static bool isPlaying => true;
		public static string identifier => "com.example.spaceshooter";
		public static string bundleIdentifier => identifier;
		public static string version => "1.0";
		public static string productName => "SpaceShooter";
		public static string companyName => "Company";
		public static string dataPath => AppContext.BaseDirectory;
		public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
		public static string temporaryCachePath => Path.GetTempPath();
		public static string persistentDataPath { get; internal set; } = DefaultDataPath();
		public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
		public static SystemLanguage systemLanguage => SystemLanguage.English;
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }
		static string DefaultDataPath()
		{
			string root = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
			string p = Path.Combine(string.IsNullOrEmpty(root) ? Path.GetTempPath() : root, identifier);
			Directory.CreateDirectory(p);
			return p;
		}
		public static void OpenURL(string url) { Engine.OpenedUrls.Add(url); Debug.Log("OpenURL: " + url); }
		public static void Quit() { Engine.QuitRequested = true; }
		[Obsolete] public static string loadedLevelName => SceneManagement.SceneManager.GetActiveScene().name;
		[Obsolete] public static int loadedLevel => Engine.activeScene;
		[Obsolete] public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
		[Obsolete] public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);
		[Obsolete] public static AsyncOperation LoadLevelAsync(string name) => SceneManagement.SceneManager.LoadSceneAsync(name);
	}

	public static class Screen
	{
		public static int width { get; private set; } = 720;
		public static int height { get; private set; } = 1280;
		public static float dpi => 320;
		public static bool fullScreen { get; set; } = true;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
		public static bool autorotateToPortrait { get; set; } = true;
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; }
		public static bool autorotateToLandscapeRight { get; set; }
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier => "5a7d1c3e9b2f4a60";
		public static string deviceModel => "Stand-in Device";
		public static string deviceName => "Stand-in";
		public static DeviceType deviceType => DeviceType.Handheld;
		public static string operatingSystem => "Android OS 10 / API-29";
		public static int systemMemorySize => 4096;
		public static int graphicsMemorySize => 1024;
	}

	public static class Handheld
	{
		public static void Vibrate() { }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Home = 278, End = 279,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308, Menu = 319,
		Mouse0 = 323, Mouse1, Mouse2
	}
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
		public int tapCount;
	}

	public static class Input
	{
		static HashSet<KeyCode> next = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		internal static void Press(KeyCode k) => next.Add(k);
		internal static void Clear() { next.Clear(); down.Clear(); up.Clear(); }
		internal static void BeginFrame() { up = down; down = next; next = new HashSet<KeyCode>(); }
		internal static void EndFrame() { }
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKey(KeyCode key) => down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => up.Contains(key);
		public static bool GetKeyDown(string name) => Enum.TryParse(name, true, out KeyCode k) && GetKeyDown(k);
		public static bool GetKey(string name) => Enum.TryParse(name, true, out KeyCode k) && GetKey(k);
		public static bool GetKeyUp(string name) => Enum.TryParse(name, true, out KeyCode k) && GetKeyUp(k);
		public static bool anyKey => down.Count > 0;
		public static bool anyKeyDown => down.Count > 0;
		public static bool GetMouseButtonDown(int button) => false;
		public static bool GetMouseButton(int button) => false;
		public static bool GetMouseButtonUp(int button) => false;
		public static bool GetButtonDown(string buttonName) => false;
		public static float GetAxis(string axisName) => 0f;
		public static float GetAxisRaw(string axisName) => 0f;
		public static Vector3 mousePosition => Vector3.zero;
		public static int touchCount => 0;
		public static Touch[] touches => new Touch[0];
		public static Touch GetTouch(int index) => throw new ArgumentException("Index out of bounds.");
		public static bool multiTouchEnabled { get; set; } = true;
		public static Vector3 acceleration => Vector3.zero;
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
		public static bool HasKey(string key) => P.ContainsKey(key);
		public static void DeleteKey(string key) => P.Remove(key);
		public static void DeleteAll() => P.Clear();
	}

	public class TextAsset : Object
	{
		readonly byte[] data;
		public TextAsset() : this("") { }
		public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text); }
		internal TextAsset(byte[] bytes) { data = bytes; }
		public string text => new UTF8Encoding(false).GetString(data).TrimStart('\uFEFF');
		public byte[] bytes => data;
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
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (systemTypeInstance.IsAssignableFrom(typeof(GameObject)) && Engine.Prefab(path) is GameObject g) return g;
			if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return File(path);
			return null;
		}
		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true };
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }
	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
		public bool isLoaded => buildIndex >= 0;
		public bool IsValid() => buildIndex >= 0;
	}
	public static class SceneManager
	{
		public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;
		internal static void RaiseLoaded() => sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
		public static int sceneCountInBuildSettings => Engine.scenes.Count;
		public static Scene GetActiveScene()
		{
			int i = Engine.activeScene;
			return new Scene { name = i >= 0 ? Engine.scenes[i].name : "", buildIndex = i };
		}
		static int Index(string name)
		{
			int i = Engine.SceneIndex(name);
			if (i < 0) Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			return i;
		}
		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) { int i = Index(sceneName); if (i >= 0) Engine.RequestLoad(i); }
		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) { if (sceneBuildIndex >= 0 && sceneBuildIndex < Engine.scenes.Count) Engine.RequestLoad(sceneBuildIndex); }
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
