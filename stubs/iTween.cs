// A small working replacement of the iTween plug-in, written for this project from the calls
// that its scripts make: MoveTo, RotateTo (z) and ScaleTo with their common arguments, and Pause,
// Resume and Stop. Each tween is a component on the object that it moves.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	/// <summary>
	/// Only these eight of real iTween's ease types exist here, so a script using any other one
	/// would not compile.
	/// </summary>
	public enum EaseType
	{
		linear,
		easeOutBounce,
		easeInOutBounce,
		easeOutElastic,
		easeInOutElastic,
		easeOutCirc,
		easeOutExpo,
		easeOutBack
	}

	public enum LoopType
	{
		none,
		loop,
		pingPong
	}

	string kind;
	Hashtable args;
	double delay, time, elapsed;
	bool paused, begun;
	Vector3 from, to;

	/// <summary>Keys are read case-blind.</summary>
	public static Hashtable Hash (params object[] args)
	{
		Hashtable hash = new Hashtable (StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo (GameObject target, Hashtable args)
	{
		Launch (target, "moves", args);
	}

	public static void RotateTo (GameObject target, Hashtable args)
	{
		Launch (target, "turns", args);
	}

	public static void ScaleTo (GameObject target, Hashtable args)
	{
		Launch (target, "scales", args);
	}

	public static void Pause (GameObject target)
	{
		if (Array.Exists (Tweens (target), t => !t.paused))
			Engine.Say (target.name + " pauses");
		foreach (iTween t in Tweens (target))
			t.paused = true;
	}

	public static void Resume (GameObject target)
	{
		foreach (iTween t in Tweens (target))
			t.paused = false;
	}

	public static void Stop (GameObject target)
	{
		if (Tweens (target).Length > 0)
			Engine.Say (target.name + " stops");
		foreach (iTween t in Tweens (target))
			Destroy (t);
	}

	static iTween[] Tweens (GameObject target)
	{
		return target.components.FindAll (c => c is iTween).ConvertAll (c => (iTween)c).ToArray ();
	}

	/// <summary>A new tween takes the place of one of the same kind still on the object.</summary>
	static void Launch (GameObject target, string kind, Hashtable args)
	{
		foreach (iTween old in Tweens (target))
			if (old.kind == kind)
				Destroy (old);
		iTween t = target.AddComponent<iTween> ();
		t.kind = kind;
		t.args = args;
		t.delay = t.Number ("delay", 0);
		t.time = t.Number ("time", 1);
		string line = target.name + " " + kind + " to";
		foreach (string axis in new[] { "x", "y", "z" })
			if (args.ContainsKey (axis))
				line += string.Format (" {0} {1:0.##}", axis, t.Number (axis, 0));
		line += string.Format (" in {0:0.##}s", t.time);
		if (t.delay > 0)
			line += string.Format (" after {0:0.##}s", t.delay);
		if (t.Loop != LoopType.none)
			line += ", " + t.Loop;
		// Real iTween prints nothing. This line is what the tests match, for example "title moves
		// to x 0.07 y 0.76 in 0.5s" for a MoveTo with x and y.
		Engine.Say (line);
	}

	float Number (string key, float otherwise)
	{
		return args.ContainsKey (key) ? Convert.ToSingle (args[key]) : otherwise;
	}

	LoopType Loop
	{
		get { return args.ContainsKey ("looptype") ? (LoopType)args["looptype"] : LoopType.none; }
	}

	Vector3 Value
	{
		get
		{
			if (kind == "turns")
				return transform.localEulerAngles;
			if (kind == "scales")
				return transform.localScale;
			return args.ContainsKey ("islocal") && (bool)args["islocal"] ? transform.localPosition : transform.position;
		}
		set
		{
			if (kind == "turns")
				transform.localEulerAngles = value;
			else if (kind == "scales")
				transform.localScale = value;
			else if (args.ContainsKey ("islocal") && (bool)args["islocal"])
				transform.localPosition = value;
			else
				transform.position = value;
		}
	}

	/// <summary>The value starts from where the object is when the delay ends, and lands exactly on the target.</summary>
	void Update ()
	{
		if (paused)
			return;
		elapsed += Engine.step;
		if (elapsed < delay - Engine.epsilon)
			return;
		if (!begun)
		{
			begun = true;
			from = Value;
			to = new Vector3 (Number ("x", from.x), Number ("y", from.y), Number ("z", from.z));
		}
		if (elapsed < delay + time - Engine.epsilon)
		{
			float p = Ease ((float)((elapsed - delay) / time));
			Value = new Vector3 (from.x + (to.x - from.x) * p, from.y + (to.y - from.y) * p, from.z + (to.z - from.z) * p);
			return;
		}
		Value = to;
		elapsed = delay;
		if (Loop == LoopType.pingPong)
		{
			Vector3 back = from;
			from = to;
			to = back;
		}
		else if (Loop == LoopType.loop)
			Value = from;
		else
		{
			Destroy (this);
			if (args.ContainsKey ("oncomplete"))
				((args["oncompletetarget"] as GameObject) ?? gameObject).SendMessage ((string)args["oncomplete"]);
		}
	}

	float Ease (float t)
	{
		EaseType ease = args.ContainsKey ("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
		switch (ease)
		{
		case EaseType.easeOutBounce:
			return Bounce (t);
		case EaseType.easeInOutBounce:
			return t < 0.5f ? (1 - Bounce (1 - 2 * t)) / 2 : (1 + Bounce (2 * t - 1)) / 2;
		case EaseType.easeOutElastic:
			return (float)(Math.Pow (2, -10 * t) * Math.Sin ((t - 0.075) * 2 * Math.PI / 0.3) + 1);
		case EaseType.easeInOutElastic:
			double u = 2 * t - 1, wave = Math.Sin ((u - 0.1125) * 2 * Math.PI / 0.45);
			return (float)(u < 0 ? -0.5 * Math.Pow (2, 10 * u) * wave : 0.5 * Math.Pow (2, -10 * u) * wave + 1);
		case EaseType.easeOutCirc:
			return (float)Math.Sqrt (1 - (t - 1) * (t - 1));
		case EaseType.easeOutExpo:
			return (float)(1 - Math.Pow (2, -10 * t));
		case EaseType.easeOutBack:
			return (t - 1) * (t - 1) * (2.70158f * (t - 1) + 1.70158f) + 1;
		default:
			return t;
		}
	}

	static float Bounce (float t)
	{
		if (t < 1 / 2.75f)
			return 7.5625f * t * t;
		if (t < 2 / 2.75f)
			return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
		if (t < 2.5f / 2.75f)
			return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
		return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
	}
}
