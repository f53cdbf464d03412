// Stand-in for the iTween tween library: MoveTo, RotateAdd and ValueTo run linearly (easing is ignored),
// step by step on scaled time, and stop when their object is destroyed. Hash keys are read in any case.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween {
	public enum EaseType { linear, easeOutCubic, easeOutBounce }
	public enum LoopType { none, loop }

	internal static List<iTween> tweens = new();

	GameObject target;
	int kind; // 0 move, 1 rotate, 2 value
	Hashtable args;
	float time, elapsed, applied;
	LoopType loop;
	bool begun;
	Vector3 from, to;

	public static Hashtable Hash (params object[] args) {
		Hashtable h = new();
		for (int i = 0; i + 1 < args.Length; i += 2)
			h[args[i]] = args[i + 1];
		return h;
	}

	// "x", "y", "z": world position to reach (missing axes stay), "time", "delay", "loopType".
	public static void MoveTo (GameObject target, Hashtable args) => Launch(target, args, 0);
	// "x", "y", "z": degrees added about the local axes over "time".
	public static void RotateAdd (GameObject target, Hashtable args) => Launch(target, args, 1);
	// "from" to "to" over "time"; "onupdate" gets each value, "oncomplete" is sent at the end.
	public static void ValueTo (GameObject target, Hashtable args) => Launch(target, args, 2);

	public static void Stop (GameObject target) => tweens.RemoveAll(w => ReferenceEquals(w.target, target));

	static void Launch (GameObject target, Hashtable args, int kind) {
		if (target == null)
			throw new NullReferenceException("iTween needs a target");
		iTween w = new iTween { target = target, kind = kind, args = new Hashtable(args, StringComparer.OrdinalIgnoreCase) };
		w.time = w.Number("time", 1);
		w.elapsed = -w.Number("delay", 0);
		if (w.args["looptype"] != null)
			w.loop = (LoopType)Enum.Parse(typeof(LoopType), w.args["looptype"].ToString(), true);
		tweens.Add(w);
	}

	float Number (string key, float value) => args[key] == null ? value : Convert.ToSingle(args[key]);

	internal static void Advance () {
		foreach (iTween w in tweens.ToArray()) {
			if (!w.target)
				tweens.Remove(w);
			else if (tweens.Contains(w) && w.target.activeInHierarchy)
				w.Tick(Time.deltaTime);
		}
	}

	void Tick (float dt) {
		elapsed += dt;
		if (elapsed < 0)
			return;
		Transform t = target.transform;
		if (!begun) {
			begun = true;
			if (kind == 0) {
				from = t.position;
				to = new Vector3(Number("x", from.x), Number("y", from.y), Number("z", from.z));
			} else if (kind == 1) {
				to = new Vector3(Number("x", 0), Number("y", 0), Number("z", 0));
			} else {
				from.x = Number("from", 0);
				to.x = Number("to", 0);
			}
		}
		float f = time > 0 ? Math.Min(1, elapsed / time) : 1;
		if (kind == 0) {
			t.position = from + (to - from) * f;
		} else if (kind == 1) {
			t.Rotate(to * (f - applied));
			applied = f;
		} else if (args["onupdate"] != null) {
			target.SendMessage((string)args["onupdate"], from.x + (to.x - from.x) * f);
		}
		if (f < 1)
			return;
		elapsed -= time;
		applied = 0;
		if (loop == LoopType.none) {
			tweens.Remove(this);
			if (args["oncomplete"] != null)
				target.SendMessage((string)args["oncomplete"]);
		} else if (kind == 0) {
			t.position = from;
		}
	}
}
