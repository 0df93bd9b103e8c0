// Replaces the LeanTween plug-in: scale and move tweens with their eases and a completion call.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only four ease types exist here; the plug-in's LeanTweenType has many more.
/// </summary>
public enum LeanTweenType { linear, easeOutBack, easeInBack, easeOutElastic }

/// <summary>
/// Only setEase and setOnComplete exist here, while the plug-in's descriptor also offers delay,
/// loop and other setters.
/// </summary>
public class LTDescr
{
	internal GameObject obj;
	internal bool scale;
	internal Vector3 from, to;
	internal float time, passed;
	internal LeanTweenType ease = LeanTweenType.linear;
	internal Action onComplete;
	public LTDescr setEase (LeanTweenType easeType) { ease = easeType; return this; }
	public LTDescr setOnComplete (Action onComplete) { this.onComplete = onComplete; return this; }
	internal Vector3 value {
		get { return scale ? obj.transform.localScale : obj.transform.position; }
		set { if (scale) obj.transform.localScale = value; else obj.transform.position = value; }
	}
}

public class LeanTween
{
	internal static List<LTDescr> tweens = new List<LTDescr> ();

	public static LTDescr scale (GameObject gameObject, Vector3 to, float time) { return Add (gameObject, true, to, time); }
	public static LTDescr move (GameObject gameObject, Vector3 to, float time) { return Add (gameObject, false, to, time); }

	static LTDescr Add (GameObject gameObject, bool scale, Vector3 to, float time)
	{
		LTDescr d = new LTDescr { obj = gameObject, scale = scale, to = to, time = time };
		d.from = d.value;
		tweens.Add (d);
		return d;
	}

	/// <summary>Run by the engine's frame: each tween moves along its ease from where it was toward its target.</summary>
	internal static void Update (float dt)
	{
		foreach (LTDescr d in tweens.ToArray ()) {
			d.passed = Math.Min (d.passed + dt, d.time);
			float t = d.time <= 0 ? 1 : d.passed / d.time;
			d.value = d.from + (d.to - d.from) * Ease (d.ease, t);
			if (t < 1) continue;
			tweens.Remove (d);
			if (d.onComplete != null) d.onComplete ();
		}
	}

	static float Ease (LeanTweenType type, float t)
	{
		const float s = 1.70158f;
		switch (type) {
		case LeanTweenType.easeOutBack:
			t -= 1;
			return 1 + (s + 1) * t * t * t + s * t * t;
		case LeanTweenType.easeInBack:
			return (s + 1) * t * t * t - s * t * t;
		case LeanTweenType.easeOutElastic:
			return t >= 1 ? 1 : (float)(Math.Pow (2, -10 * t) * Math.Sin ((t * 10 - 0.75) * 2 * Math.PI / 3) + 1);
		default:
			return t;
		}
	}
}
