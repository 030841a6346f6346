// Stand-in for the Unity player loop: the host/test API (Engine.*) plus object registry, lifecycle, coroutines, scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static partial class Engine
	{
		/// <summary>
		/// Every frame advances time by this fixed step, scaled by Time.timeScale for game time,
		/// where Unity measures the real time between frames.
		/// </summary>
		public static float FrameDelta = 0.02f;
		public static bool QuitRequested { get; internal set; }
		public static readonly List<string> Logs = new List<string>();
		public static readonly List<string> OpenedUrls = new List<string>();

		internal sealed class Invocation { public MonoBehaviour owner; public string method; public double due; public float repeat; }
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		internal static readonly List<AsyncOperation> asyncLoads = new List<AsyncOperation>();
		internal static int building, buildingAsset, activeScene = -1;
		static readonly List<(Object obj, double due)> destroyQueue = new List<(Object, double)>();
		static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, GameObject> prefabCache = new Dictionary<string, GameObject>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static int pendingScene = -1, loading;
		static bool inFrame, quitSent;

		static Engine() => GameServerRequests.Install();

		// ---- host / test API ----
		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray()) if (!g.destroyed && g.transform.parent == null) DestroyNow(g);
			foreach (GameObject g in prefabCache.Values) g.destroyed = true;
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear();
			asyncLoads.Clear(); prefabCache.Clear(); Physics2D.contacts.Clear();
			pendingScene = -1; activeScene = -1; loading = building = buildingAsset = 0;
			Time.t = Time.ut = Time.fixedT = Time.levelStart = 0; Time.frameCount = 0; Time.deltaTime = 0;
			Time.timeScale = 1; Time.fixedDeltaTime = 0.02f;
			QuitRequested = quitSent = false;
			lock (Logs) Logs.Clear();
			OpenedUrls.Clear();
			Input.Clear(); AudioListener.pause = false;
			Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "engine-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Application.persistentDataPath);
			PlayerPrefs.Reload();
		}
		public static void RegisterScene(string name, Action build)
		{
			int i = SceneIndex(name);
			if (i >= 0) scenes[i] = (name, build); else scenes.Add((name, build));
		}
		public static void RegisterPrefab(string name, Func<GameObject> build) { prefabs[name] = build; prefabCache.Remove(name); }
		public static void LoadScene(string name) => SceneManagement.SceneManager.LoadScene(name);
		public static void Step(int frames = 1) { for (int i = 0; i < frames; i++) Frame(); }
		public static void Run(float seconds) { double end = Time.ut + seconds; while (Time.ut + 1e-6 < end && !QuitRequested) Frame(); }
		public static void PressKey(KeyCode key) => Input.Press(key);
		/// <summary>Holds the pointer over the world point (x, y) for the frames that follow, until Release.</summary>
		public static void Drag(float x, float y) => Input.Hold(new Vector3(x, y));
		public static void Release() => Input.Hold(null);
		public static void Pause(bool paused) => Broadcast("OnApplicationPause", paused);
		public static void Focus(bool focused) => Broadcast("OnApplicationFocus", focused);
		public static void Quit() { QuitRequested = true; SendQuit(); }
		/// <summary>Presses a Button as a tap would: only when it is active and interactable. Returns whether it was pressed.</summary>
		public static bool Click(UI.Button button)
		{
			if (!button || !button.IsActive() || !button.IsInteractable()) return false;
			try { button.onClick.Invoke(); } catch (Exception e) { Report(e); }
			return true;
		}

		// ---- logging ----
		internal static void Log(string line)
		{
			lock (Logs) Logs.Add(line);
			Console.WriteLine(line);
		}
		internal static void Report(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Log(e.GetType().Name + ": " + e.Message);
			Console.Error.WriteLine(e);
		}

		// ---- reflection calls ----
		internal static MethodInfo Method(Type t, string name)
		{
			if (methods.TryGetValue((t, name), out MethodInfo m)) return m;
			for (Type b = t; m == null && b != null && b != typeof(MonoBehaviour); b = b.BaseType)
				foreach (MethodInfo mi in b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && !mi.IsGenericMethodDefinition && (m == null || mi.GetParameters().Length > 0)) m = mi;
			return methods[(t, name)] = m;
		}
		internal static object Call(MonoBehaviour mb, string name, params object[] args)
		{
			MethodInfo m = Method(mb.GetType(), name);
			if (m == null) return null;
			ParameterInfo[] ps = m.GetParameters();
			object[] a = null;
			if (ps.Length > 0)
			{
				a = new object[ps.Length];
				for (int i = 0; i < a.Length; i++)
					a[i] = args != null && i < args.Length ? args[i] : ps[i].ParameterType.IsValueType ? Activator.CreateInstance(ps[i].ParameterType) : null;
			}
			try { return m.Invoke(mb, a); }
			catch (Exception e) { Report(e); return null; }
		}
		static void Broadcast(string name, params object[] args)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray()) if (mb.awoken && !mb.destroyed && mb.go.activeInHierarchy) Call(mb, name, args);
		}
		static void Each(string name)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.live && mb.started && !mb.destroyed && Method(mb.GetType(), name) != null) Call(mb, name);
		}

		// ---- activation ----
		internal static void Sync(MonoBehaviour mb)
		{
			if (mb.destroyed || mb.go == null || mb.go.isAsset || building > 0) return;
			bool act = mb.go.activeInHierarchy;
			if (act && !mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake");
				if (mb.destroyed) return;
				act = mb.go.activeInHierarchy;
			}
			bool want = act && mb.enabled;
			if (want != mb.live) { mb.live = want; Call(mb, want ? "OnEnable" : "OnDisable"); }
			if (!mb.go.activeInHierarchy) mb.StopAllCoroutines();
		}
		internal static void Refresh(GameObject g)
		{
			if (g.isAsset || building > 0 || g.destroyed) return;
			foreach (Component c in g.components.ToArray()) if (c is MonoBehaviour mb) Sync(mb);
			foreach (Transform t in g.transform.children.ToArray()) Refresh(t.gameObject);
		}
		static void WakeAll() { foreach (MonoBehaviour mb in behaviours.ToArray()) Sync(mb); }
		static void RunStarts()
		{
			for (bool again = true; again;)
			{
				again = false;
				foreach (MonoBehaviour mb in behaviours.ToArray())
					if (mb.live && !mb.started && !mb.destroyed)
					{
						mb.started = again = true;
						if (Call(mb, "Start") is IEnumerator e && mb.go.activeInHierarchy) mb.StartCoroutine(e);
					}
			}
		}

		// ---- destruction ----
		internal static void QueueDestroy(Object obj, float t) => destroyQueue.Add((obj, Time.t + t));
		static void Subtree(GameObject g, List<GameObject> l) { l.Add(g); foreach (Transform c in g.transform.children) Subtree(c.gameObject, l); }
		static void Kill(MonoBehaviour mb, bool callDestroy)
		{
			mb.StopAllCoroutines(); mb.CancelInvoke();
			if (callDestroy && mb.awoken) Call(mb, "OnDestroy");
			mb.destroyed = true;
			behaviours.Remove(mb);
		}
		internal static void DestroyNow(Object o)
		{
			if (o is null || o.destroyed) return;
			if (o is GameObject g)
			{
				var all = new List<GameObject>();
				Subtree(g, all);
				foreach (GameObject x in all)
					foreach (Component c in x.components.ToArray())
						if (c is MonoBehaviour mb && mb.live) { mb.live = false; Call(mb, "OnDisable"); }
				foreach (GameObject x in all)
					foreach (Component c in x.components.ToArray())
					{
						if (c is MonoBehaviour mb) Kill(mb, true);
						c.destroyed = true;
					}
				foreach (GameObject x in all) { x.destroyed = true; objects.Remove(x); }
				g.transform._parent?.children.Remove(g.transform);
			}
			else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted.");
			else if (o is Component c)
			{
				if (c is MonoBehaviour mb)
				{
					if (mb.live) { mb.live = false; Call(mb, "OnDisable"); }
					Kill(mb, true);
				}
				c.destroyed = true;
				c.go?.components.Remove(c);
			}
			else o.destroyed = true;
		}

		// ---- coroutines ----
		internal static void Advance(Coroutine c)
		{
			if (c.done) return;
			c.wait = null; c.until = double.MinValue; c.endOfFrame = false; c.lastFrame = Time.frameCount;
			bool more;
			try { more = c.routine.MoveNext(); } catch (Exception e) { Report(e); more = false; }
			if (!more || c.done) { Finish(c); return; }
			switch (c.routine.Current)
			{
				case WaitForSeconds w: c.until = Time.t + w.seconds; break;
				case WaitForEndOfFrame _: c.endOfFrame = true; break;
				case Coroutine sub: if (!sub.done) c.wait = sub; break;
				case AsyncOperation op: if (!op.isDone) c.wait = op; break;
				case IEnumerator e:
					Coroutine child = c.owner.StartCoroutine(e);
					if (child != null && !child.done) c.wait = child;
					break;
			}
		}
		static void Finish(Coroutine c)
		{
			c.done = true;
			foreach (Coroutine p in coroutines.ToArray()) if (p.wait == c && !p.done) Advance(p);
		}
		static bool Ready(Coroutine c)
		{
			if (c.endOfFrame || c.lastFrame == Time.frameCount) return false;
			if (c.wait is Coroutine s) return s.done;
			if (c.wait is AsyncOperation op) return op.isDone;
			return Time.t + 1e-5 >= c.until;
		}
		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { c.done = true; continue; }
				if (endOfFrame ? c.endOfFrame : Ready(c)) Advance(c);
			}
			coroutines.RemoveAll(c => c.done);
		}
		static void RunInvokes()
		{
			foreach (Invocation inv in invokes.ToArray())
			{
				if (!invokes.Contains(inv)) continue;
				if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
				if (Time.t + 1e-5 < inv.due) continue;
				if (inv.repeat < 0) invokes.Remove(inv); else inv.due += Math.Max(inv.repeat, 1e-5f);
				Call(inv.owner, inv.method);
			}
		}

		// ---- scenes and prefabs ----
		internal static int SceneIndex(string name) => scenes.FindIndex(s => s.name == name);
		internal static void RequestLoad(int index)
		{
			// Outside a frame the scene is built at once, and during one it waits until that
			// frame's end; Unity's LoadScene finishes on the next frame instead.
			if (inFrame || loading > 0) pendingScene = index; else LoadNow(index);
		}
		static void LoadNow(int index)
		{
			loading++;
			try
			{
				foreach (GameObject g in objects.ToArray()) if (!g.destroyed && g.transform.parent == null && !g.dontDestroy) DestroyNow(g);
				var survivors = behaviours.ToArray();
				activeScene = index; Time.levelStart = Time.t;
				building++;
				try { scenes[index].build?.Invoke(); } catch (Exception e) { Report(e); } finally { building--; }
				WakeAll();
				foreach (MonoBehaviour mb in survivors) if (mb.awoken && !mb.destroyed && mb.go.activeInHierarchy) Call(mb, "OnLevelWasLoaded", index);
			}
			finally { loading--; }
		}
		internal static GameObject Prefab(string name)
		{
			if (prefabCache.TryGetValue(name, out GameObject g)) return g;
			if (!prefabs.TryGetValue(name, out Func<GameObject> build)) return null;
			buildingAsset++;
			try { g = build(); } catch (Exception e) { Report(e); } finally { buildingAsset--; }
			return prefabCache[name] = g;
		}

		// ---- the frame ----
		static void SendQuit()
		{
			if (quitSent) return;
			quitSent = true;
			Broadcast("OnApplicationQuit");
			PlayerPrefs.Save();
		}
		static void Frame()
		{
			inFrame = true;
			try
			{
				Time.frameCount++;
				float dt = Time.deltaTime = FrameDelta * Time.timeScale;
				Time.ut += FrameDelta; Time.t += dt;
				Input.BeginFrame();
				RunStarts();
				for (int n = 0; Time.fixedT + Time.fixedDeltaTime <= Time.t + 1e-5; n++)
				{
					// At most ten fixed steps run per frame, after which fixed time jumps to game
					// time; Unity caps this with its Maximum Allowed Timestep setting instead.
					// Example: with FrameDelta 0.02 and timeScale 20, dt is 0.4, so twenty steps
					// are due but only ten run.
					if (n == 10) { Time.fixedT = Time.t; break; }
					Time.fixedT += Time.fixedDeltaTime;
					Time.deltaTime = Time.fixedDeltaTime;
					Each("FixedUpdate");
					Physics2D.Simulate(Time.fixedDeltaTime);
				}
				Time.deltaTime = dt;
				RunStarts();
				Each("Update");
				RunInvokes();
				RunCoroutines(false);
				Each("LateUpdate");
				// OnGUI runs once per frame with no input event, where Unity calls it once for
				// each GUI event, often several times a frame.
				Each("OnGUI");
				RunCoroutines(true);
				if (QuitRequested) SendQuit();
				foreach (var d in destroyQueue.ToArray())
					if (d.due <= Time.t + 1e-6) { destroyQueue.Remove(d); DestroyNow(d.obj); }
				if (pendingScene >= 0) { int i = pendingScene; pendingScene = -1; LoadNow(i); }
				// An async load builds its whole scene in the frame its dueFrame is reached, one
				// frame after the request, with progress set straight to 0.9; Unity loads in the
				// background over several frames.
				foreach (AsyncOperation op in asyncLoads.ToArray())
				{
					if (Time.frameCount < op.dueFrame) continue;
					op._progress = 0.9f;
					asyncLoads.Remove(op);
					LoadNow(op.sceneIndex);
					op.Complete();
				}
			}
			finally { inFrame = false; }
		}
	}
}
