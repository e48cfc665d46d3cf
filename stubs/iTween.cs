// Stand-in for iTween, the tweening plug-in: a small working replacement that moves an object or sends
// a value over time, as a component updated each frame with the scaled time.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutSine }

	Hashtable args;
	bool move, local;
	Vector3 from, to;
	float time, elapsed;

	// 同じオブジェクトで動いている MoveTo は止めて置き換える
	public static void MoveTo (GameObject target, Hashtable args)
	{
		foreach (var running in target.components.OfType<iTween> ().Where (t => t.move)) {
			running.enabled = false;
			Destroy (running);
		}
		var tween = Add (target, args);
		tween.move = true;
		tween.local = args ["islocal"] is true;
		tween.from = tween.local ? target.transform.localPosition : target.transform.position;
		tween.to = new Vector3 (Get (args, "x", tween.from.x), Get (args, "y", tween.from.y), tween.from.z);
		var d = tween.to - tween.from;
		if (args.ContainsKey ("speed"))
			tween.time = (float) Math.Sqrt (d.x * d.x + d.y * d.y + d.z * d.z) / Get (args, "speed", 1f);
	}

	public static void ValueTo (GameObject target, Hashtable args)
	{
		var tween = Add (target, args);
		tween.from.x = Get (args, "from", 0f);
		tween.to.x = Get (args, "to", 0f);
	}

	static iTween Add (GameObject target, Hashtable args)
	{
		var tween = target.AddComponent<iTween> ();
		tween.args = args;
		tween.time = Get (args, "time", 1f);
		return tween;
	}

	static float Get (Hashtable args, string key, float fallback)
	{
		return args.ContainsKey (key) ? Convert.ToSingle (args [key]) : fallback;
	}

	void Update ()
	{
		elapsed += Time.deltaTime;
		float t = time > 0f ? Math.Min (elapsed / time, 1f) : 1f;
		if (args ["easetype"] is EaseType.easeOutSine)
			t = (float) Math.Sin (t * Math.PI / 2);
		var value = from + (to - from) * t;
		if (!move)
			gameObject.SendMessage ((string) args ["onupdate"], value.x);
		else if (local)
			transform.localPosition = value;
		else
			transform.position = value;
		if (elapsed < time)
			return;
		enabled = false;
		Destroy (this);
		if (args ["oncomplete"] is string method)
			((GameObject) (args ["oncompletetarget"] ?? gameObject)).SendMessage (method);
	}
}
