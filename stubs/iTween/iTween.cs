// Stand-in for iTween and iTweenPath: MoveTo really moves the transform on the frame loop (linear; paths as iTween's Catmull-Rom curve).
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween
{
	/// <summary>
	/// Only linear is defined, unlike iTween's EaseType, which lists many curves.
	/// </summary>
	public enum EaseType { linear }

	class Tween
	{
		public GameObject target;
		public Hashtable args;
		public Vector3[] points;
		public float time = 1, delay, elapsed;
		public bool paused, started;
	}

	static readonly List<Tween> tweens = new List<Tween>();

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }

	public static void MoveTo(GameObject target, Hashtable args)
	{
		if (target == null) return;
		if (args.ContainsKey("path") && args["path"] == null) { Debug.LogError("iTween: path is null"); return; }
		tweens.RemoveAll(t => t.target == target);
		Tween tween = new Tween { target = target, args = args };
		if (args.ContainsKey("time")) tween.time = System.Convert.ToSingle(args["time"]);
		if (args.ContainsKey("delay")) tween.delay = System.Convert.ToSingle(args["delay"]);
		tweens.Add(tween);
		_ = StandIn.Runner;
	}

	public static void Pause(GameObject target) { foreach (Tween t in tweens.Where(t => t.target == target)) t.paused = true; }
	public static void Resume(GameObject target) { foreach (Tween t in tweens.Where(t => t.target == target)) t.paused = false; }

	static Vector3 Interp(Vector3[] pts, float t)
	{
		int sections = pts.Length - 3, i = Mathf.Min(Mathf.FloorToInt(t * sections), sections - 1);
		float u = t * sections - i;
		Vector3 a = pts[i], b = pts[i + 1], c = pts[i + 2], d = pts[i + 3];
		return 0.5f * ((-a + 3f * b - 3f * c + d) * (u * u * u) + (2f * a - 5f * b + 4f * c - d) * (u * u) + (-a + c) * u + 2f * b);
	}

	static void Start(Tween t)
	{
		t.started = true;
		List<Vector3> nodes = new List<Vector3> { t.target.transform.position };
		if (t.args.ContainsKey("path")) nodes.AddRange((Vector3[])t.args["path"]);
		else nodes.Add((Vector3)t.args["position"]);
		int n = nodes.Count;
		nodes.Insert(0, nodes[0] + (nodes[0] - nodes[1]));
		nodes.Add(nodes[n] + (nodes[n] - nodes[n - 1]));
		t.points = nodes.ToArray();
	}

	internal static void Tick()
	{
		foreach (Tween t in tweens.ToList())
		{
			if (t.target == null) { tweens.Remove(t); continue; }
			if (t.paused || !t.target.activeInHierarchy) continue;
			if (t.delay > 0) { t.delay -= Time.deltaTime; continue; }
			if (!t.started) Start(t);
			t.elapsed += Time.deltaTime;
			// Progress is linear in time whatever easetype is passed, and a speed argument is
			// ignored, unlike iTween, whose default ease is easeOutExpo and which can take the
			// duration from speed.
			float pct = t.time <= 0 ? 1 : Mathf.Clamp01(t.elapsed / t.time);
			Transform tr = t.target.transform;
			tr.position = Interp(t.points, pct);
			if (t.args.ContainsKey("orienttopath") && (bool)t.args["orienttopath"] && pct < 1)
			{
				Vector3 before = tr.eulerAngles;
				tr.LookAt(Interp(t.points, Mathf.Min(1, pct + 0.05f)));
				string axis = t.args["axis"] as string;
				Vector3 e = tr.eulerAngles;
				if (axis != null) tr.eulerAngles = new Vector3(axis == "x" ? e.x : before.x, axis == "y" ? e.y : before.y, axis == "z" ? e.z : before.z);
			}
			if (pct < 1) continue;
			tweens.Remove(t);
			if (t.args["oncomplete"] is string method)
			{
				GameObject receiver = t.args["oncompletetarget"] as GameObject ?? t.target;
				if (receiver != null) receiver.SendMessage(method, t.args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}

public class iTweenPath : MonoBehaviour
{
	public static Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();
	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3> { Vector3.zero, Vector3.zero };

	void OnEnable() { paths[pathName.ToLower()] = this; }

	void OnDisable()
	{
		if (paths.TryGetValue(pathName.ToLower(), out iTweenPath p) && p == this) paths.Remove(pathName.ToLower());
	}

	public static Vector3[] GetPath(string requestedName)
	{
		if (requestedName != null && paths.TryGetValue(requestedName.ToLower(), out iTweenPath p) && p != null) return p.nodes.ToArray();
		Debug.Log("No path with that name (" + requestedName + ") exists! Are you sure you wrote it correctly?");
		return null;
	}
}
