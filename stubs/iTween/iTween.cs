// Stand-in for iTween: MoveTo and ScaleTo add an iTween component to the target that moves its world
// position (or local scale) toward the goal frame by frame, eased, over "time" seconds; at the end it
// sends "oncomplete" to the target. A new tween of the same kind on an object stops the old one.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutExpo, easeOutBounce }

	static List<iTween> running = new List<iTween>();

	string tweenName, kind, onComplete;
	EaseType easeType;
	float time, elapsed;
	Vector3 from, to;

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "move", target.transform.position, Goal(args, "position", target.transform.position));
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "scale", target.transform.localScale, Goal(args, "scale", target.transform.localScale));
	}

	// The goal is given as a Vector3 or a Transform (its position or scale, by key), then x/y/z override it.
	static Vector3 Goal(Hashtable args, string key, Vector3 goal)
	{
		object value = args[key];
		if (value is Transform) goal = key == "scale" ? ((Transform)value).localScale : ((Transform)value).position;
		else if (value is Vector3) goal = (Vector3)value;
		return Axes(args, goal);
	}

	public static void StopByName(string name)
	{
		foreach (iTween t in running.ToArray())
			if (t == null || t.tweenName == name) t.Stop();
	}

	static Vector3 Axes(Hashtable args, Vector3 v)
	{
		if (args.Contains("x")) v.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y")) v.y = Convert.ToSingle(args["y"]);
		if (args.Contains("z")) v.z = Convert.ToSingle(args["z"]);
		return v;
	}

	static void Launch(GameObject target, Hashtable args, string kind, Vector3 from, Vector3 to)
	{
		foreach (iTween old in running.ToArray())
			if (old == null || (old.gameObject == target && old.kind == kind)) old.Stop();
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.from = from;
		t.to = to;
		t.tweenName = (string)args["name"];
		t.onComplete = (string)args["oncomplete"];
		t.time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
		t.easeType = args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
		running.Add(t);
	}

	void Stop()
	{
		running.Remove(this);
		if (this != null) Destroy(this);
	}

	void Update()
	{
		if (!running.Contains(this)) return;
		elapsed += Time.deltaTime;
		float p = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		Vector3 v = p >= 1f ? to : Vector3.Lerp(from, to, Ease(p));
		if (kind == "move") transform.position = v;
		else transform.localScale = v;
		if (p < 1f) return;
		Stop();
		if (onComplete != null) gameObject.SendMessage(onComplete, SendMessageOptions.DontRequireReceiver);
	}

	float Ease(float p)
	{
		switch (easeType)
		{
		case EaseType.easeOutExpo:
			return 1f - Mathf.Pow(2f, -10f * p);
		case EaseType.easeOutBounce:
			if (p < 1f / 2.75f) return 7.5625f * p * p;
			if (p < 2f / 2.75f) { p -= 1.5f / 2.75f; return 7.5625f * p * p + 0.75f; }
			if (p < 2.5f / 2.75f) { p -= 2.25f / 2.75f; return 7.5625f * p * p + 0.9375f; }
			p -= 2.625f / 2.75f;
			return 7.5625f * p * p + 0.984375f;
		default:
			return p;
		}
	}
}
