// Replaces the iTween tween plugin: a small working tween written from its callers (JumpTest,
// iTweenTest), not from the plugin. Each tween is a component on its object that moves it by
// increments on game time, so tweens on one object add up.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInQuad }

	static readonly List<iTween> running = new List<iTween>();
	bool scale;
	Vector3 target, delta;
	bool fromTarget;
	float duration = 1, elapsed, done;
	EaseType ease;

	/// <summary>Pairs of key and value; keys in any letter case.</summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2)
			h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveBy(GameObject target, Hashtable args) =>
		Launch(target, args, false, new Vector3(Number(args, "x"), Number(args, "y"), Number(args, "z")), false);

	public static void MoveTo(GameObject target, Hashtable args) => Launch(target, args, false, (Vector3)args["position"], true);

	public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, args, true, (Vector3)args["scale"], true);

	/// <summary>Ends every running tween.</summary>
	public static void Stop()
	{
		foreach (iTween t in running)
			Destroy(t);
		running.Clear();
	}

	/// <summary>Ends the tweens running on one object.</summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>())
			Destroy(t);
		running.RemoveAll(t => t.gameObject == target);
	}

	static float Number(Hashtable args, string key) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : 0;

	static void Launch(GameObject go, Hashtable args, bool scale, Vector3 value, bool absolute)
	{
		iTween t = go.AddComponent<iTween>();
		t.scale = scale;
		t.target = value;
		t.fromTarget = absolute;
		t.delta = value;
		if (args.ContainsKey("time"))
			t.duration = Number(args, "time");
		if (args.ContainsKey("easetype"))
			t.ease = Enum.Parse<EaseType>(args["easetype"].ToString(), true);
		running.Add(t);
	}

	void Start()
	{
		if (fromTarget)
			delta = target - (scale ? transform.localScale : transform.position);
	}

	void Update()
	{
		if (!running.Contains(this))
			return;
		elapsed = Math.Min(elapsed + Time.deltaTime, duration);
		float f = elapsed / duration;
		f = ease == EaseType.easeInQuad ? f * f : f;
		Vector3 step = delta * (f - done);
		done = f;
		if (scale)
			transform.localScale += step;
		else
			transform.position += step;
		if (elapsed >= duration)
		{
			running.Remove(this);
			Destroy(this);
		}
	}
}
