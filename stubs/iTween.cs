// Stand-in for the iTween tweening plug-in: each tween is an iTween component on its target that
// steps in its own Update with Time.deltaTime (easing is linear) and calls onstart / onupdate /
// oncomplete on the target through gameObject.SendMessage.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, spring, easeOutBounce, easeInBack }
	public enum LoopType { none, loop, pingPong }

	enum Kind { Move, Scale, Rotate, Value, Punch }

	Kind kind;
	float time, delay, elapsed;
	LoopType loop;
	string onStart, onUpdate, onComplete;
	Vector3 from, to;
	bool hasX, hasY, hasZ, isRunning, stopped;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		// An odd count silently drops the last argument, unlike iTween, which logs an error and
		// returns null.
		for (int i = 0; i + 1 < args.Length; i += 2)
			h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween t = Launch(target, Kind.Move, args);
		if (args.Contains("position"))
		{
			t.to = (Vector3)args["position"];
			t.hasX = t.hasY = t.hasZ = true;
			return;
		}
		t.hasX = args.Contains("x");
		t.hasY = args.Contains("y");
		t.hasZ = args.Contains("z");
		t.to = new Vector3(t.hasX ? ToFloat(args["x"]) : 0f, t.hasY ? ToFloat(args["y"]) : 0f, t.hasZ ? ToFloat(args["z"]) : 0f);
	}

	public static void MoveUpdate(GameObject target, Vector3 position, float time)
	{
		Transform tr = target.transform;
		if (time <= Time.deltaTime)
			tr.position = position;
		else
			tr.position = Vector3.Lerp(tr.position, position, Time.deltaTime / time);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Scale, args).to = (Vector3)args["scale"];
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		ScaleTo(target, Hash("scale", scale, "time", time));
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Rotate, args).to = (Vector3)args["rotation"];
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween t = Launch(target, Kind.Value, args);
		t.from = new Vector3(ToFloat(args["from"]), 0f, 0f);
		t.to = new Vector3(ToFloat(args["to"]), 0f, 0f);
	}

	public static void PunchScale(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Punch, args).to = (Vector3)args["amount"];
	}

	// Removes the object's tweens at once; no callback is called.
	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>())
			t.Kill();
	}

	static iTween Launch(GameObject target, Kind kind, Hashtable args)
	{
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.time = args.Contains("time") ? ToFloat(args["time"]) : 1f;
		t.delay = args.Contains("delay") ? ToFloat(args["delay"]) : 0f;
		t.loop = args.Contains("looptype") ? (LoopType)args["looptype"] : LoopType.none;
		// Only onstart, onupdate and oncomplete are read here: keys such as oncompletetarget,
		// islocal or ignoretimescale are ignored, so callbacks always go to the target itself,
		// unlike iTween, which can send them to another object.
		t.onStart = args["onstart"] as string;
		t.onUpdate = args["onupdate"] as string;
		t.onComplete = args["oncomplete"] as string;
		return t;
	}

	static float ToFloat(object o)
	{
		return Convert.ToSingle(o, System.Globalization.CultureInfo.InvariantCulture);
	}

	void Kill()
	{
		if (stopped) return;
		stopped = true;
		Destroy(this);
	}

	void Update()
	{
		if (stopped) return;
		float dt = Time.deltaTime;
		if (!isRunning)
		{
			if (delay > 0f)
			{
				delay -= dt;
				if (delay > 0f) return;
				dt = -delay;
			}
			Begin();
			if (stopped) return;
		}
		elapsed += dt;
		float p;
		bool done = false;
		if (time <= 0f)
		{
			p = 1f;
			done = loop == LoopType.none;
		}
		else if (loop == LoopType.loop)
			p = (elapsed % time) / time;
		else if (loop == LoopType.pingPong)
		{
			p = (elapsed % time) / time;
			if (((int)(elapsed / time)) % 2 == 1) p = 1f - p;
		}
		else
		{
			p = Mathf.Clamp01(elapsed / time);
			done = p >= 1f;
		}
		Apply(p);
		if (onUpdate != null)
		{
			if (kind == Kind.Value) gameObject.SendMessage(onUpdate, Mathf.Lerp(from.x, to.x, p));
			else gameObject.SendMessage(onUpdate);
		}
		if (done && !stopped)
		{
			Kill();
			if (onComplete != null) gameObject.SendMessage(onComplete);
		}
	}

	// Starts after the delay: takes the start values and replaces older tweens of the same kind.
	void Begin()
	{
		isRunning = true;
		if (kind != Kind.Value)
			foreach (iTween t in GetComponents<iTween>())
				if (t != this && t.kind == kind && t.isRunning) t.Kill();
		Transform tr = transform;
		if (kind == Kind.Move)
		{
			from = tr.position;
			to = new Vector3(hasX ? to.x : from.x, hasY ? to.y : from.y, hasZ ? to.z : from.z);
		}
		else if (kind == Kind.Scale || kind == Kind.Punch)
			from = tr.localScale;
		else if (kind == Kind.Rotate)
			from = new Vector3(0f, 0f, tr.eulerAngles.z);
		if (onStart != null) gameObject.SendMessage(onStart);
	}

	void Apply(float p)
	{
		Transform tr = transform;
		if (kind == Kind.Move)
			tr.position = Vector3.Lerp(from, to, p);
		else if (kind == Kind.Scale)
			tr.localScale = Vector3.Lerp(from, to, p);
		else if (kind == Kind.Rotate)
		{
			// The shorter way round, as a turn to 0 from 350 degrees takes 10 degrees.
			float turn = Mathf.Repeat(to.z - from.z + 180f, 360f) - 180f;
			tr.rotation = Quaternion.Euler(0f, 0f, from.z + turn * p);
		}
		else if (kind == Kind.Punch)
			tr.localScale = from + to * (Mathf.Sin(p * Mathf.PI * 4f) * (1f - p));
	}
}
