// Stand-in for LeanTween: move/moveY/scale/alpha really change the object over time on the frame loop (easing ignored: linear).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum LeanTweenType { easeInOutExpo, easeInOutElastic }

public class LTDescr
{
	internal GameObject target;
	internal float time, elapsed;
	internal Action init;
	internal Action<float> apply;
	internal bool started;
	public LTDescr setEase(LeanTweenType easeType) { return this; }
}

public static class LeanTween
{
	static readonly List<LTDescr> tweens = new List<LTDescr>();

	static LTDescr Add(GameObject target, float time, Action init, Action<float> apply)
	{
		LTDescr d = new LTDescr { target = target, time = time, init = init, apply = apply };
		tweens.Add(d);
		_ = StandIn.Runner;
		return d;
	}

	public static LTDescr move(GameObject gameObject, Vector3 to, float time)
	{
		Transform t = gameObject.transform;
		Vector3 from = Vector3.zero;
		return Add(gameObject, time, () => from = t.position, p => t.position = from + (to - from) * p);
	}

	public static LTDescr moveY(GameObject gameObject, float to, float time)
	{
		Transform t = gameObject.transform;
		float from = 0;
		return Add(gameObject, time, () => from = t.position.y, p => { Vector3 v = t.position; v.y = from + (to - from) * p; t.position = v; });
	}

	public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
	{
		Transform t = gameObject.transform;
		Vector3 from = Vector3.zero;
		return Add(gameObject, time, () => from = t.localScale, p => t.localScale = from + (to - from) * p);
	}

	public static LTDescr alpha(GameObject gameObject, float to, float time)
	{
		// Only the object's own SpriteRenderer fades here; an object without one still counts as
		// tweening but nothing changes, whereas LeanTween also fades the colour of other
		// renderers' materials.
		SpriteRenderer r = gameObject.GetComponent<SpriteRenderer>();
		float from = 0;
		return Add(gameObject, time, () => { if (r != null) from = r.color.a; }, p => { if (r == null) return; Color c = r.color; c.a = from + (to - from) * p; r.color = c; });
	}

	public static bool isTweening(GameObject gameObject) { return tweens.Any(d => d.target == gameObject); }

	public static void cancel(GameObject gameObject) { tweens.RemoveAll(d => d.target == gameObject); }

	internal static void Tick()
	{
		foreach (LTDescr d in tweens.ToList())
		{
			if (d.target == null) { tweens.Remove(d); continue; }
			if (!d.started) { d.init(); d.started = true; }
			d.elapsed += Time.deltaTime;
			float p = d.time <= 0 ? 1 : Mathf.Clamp01(d.elapsed / d.time);
			d.apply(p);
			if (p >= 1) tweens.Remove(d);
		}
	}
}
