// Stand-in for the iTween tween plug-in: each tween is a script on its target, run by the engine stand-in's frame loop.
// Every ease type steps linearly; the last step lands exactly on the end value.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>
/// Each launch adds a Tween component that waits out its delay, reads its start and end values on
/// its first running frame, and then lerps them over a set time, or over distance divided by speed.
/// At the end it loops, ping-pongs, or removes itself and sends oncomplete.
/// </summary>
public class iTween
{
	public enum EaseType
	{
		linear,
		spring,
		easeOutElastic,
		easeInElastic,
		easeInOutSine,
		easeOutSine
	}

	public enum LoopType
	{
		none,
		loop,
		pingPong
	}

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		// An odd trailing argument is silently dropped in this stub, whereas iTween's Hash logs an
		// error and returns null.
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, "scale", args);
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, "move", args);
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		Launch(target, "value", args);
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, "rotate", args);
	}

	public static void RotateAdd(GameObject target, Hashtable args)
	{
		Launch(target, "rotateadd", args);
	}

	public static void Stop(GameObject target)
	{
		foreach (Tween tween in target.ml_components.OfType<Tween>().ToList())
			Engine.DestroyNow(tween);
	}

	// A new tween of the same kind replaces the running one, unless it asks for the very same.
	static void Launch(GameObject target, string kind, Hashtable args)
	{
		foreach (Tween running in target.ml_components.OfType<Tween>().Where(t => t.ms_kind == kind).ToList())
		{
			if (running.mh_args.Count == args.Count && args.Keys.Cast<object>().All(k => running.mh_args.ContainsKey(k) && Equals(running.mh_args[k], args[k])))
				return;
			Engine.DestroyNow(running);
		}
		Tween tween = target.AddComponent<Tween>();
		tween.ms_kind = kind;
		tween.mh_args = args;
	}

	internal class Tween : MonoBehaviour
	{
		internal string ms_kind;
		internal Hashtable mh_args;
		bool mb_begun;
		float mf_delay;
		float mf_time;
		float mf_elapsed;
		Vector3 mv_from;
		Vector3 mv_to;
		float mf_from;
		float mf_to;

		float Number(string key, float otherwise)
		{
			return mh_args.ContainsKey(key) ? Convert.ToSingle(mh_args[key]) : otherwise;
		}

		bool Local
		{
			get { return mh_args.ContainsKey("islocal") && (bool)mh_args["islocal"]; }
		}

		Vector3 Axes(Vector3 start, string whole)
		{
			Vector3 end = mh_args.ContainsKey(whole) ? (Vector3)mh_args[whole] : start;
			return new Vector3(Number("x", end.x), Number("y", end.y), Number("z", end.z));
		}

		void Begin()
		{
			mb_begun = true;
			switch (ms_kind)
			{
				case "scale":
					mv_from = transform.localScale;
					mv_to = Axes(mv_from, "scale");
					break;
				case "move":
					mv_from = Local ? transform.localPosition : transform.position;
					mv_to = Axes(mv_from, "position");
					break;
				case "rotate":
					mv_from = transform.eulerAngles;
					mv_to = Axes(mv_from, "rotation");
					mv_to = mv_from + new Vector3(Mathf.DeltaAngle(mv_from.x, mv_to.x), Mathf.DeltaAngle(mv_from.y, mv_to.y), Mathf.DeltaAngle(mv_from.z, mv_to.z));
					break;
				case "rotateadd":
					mv_from = transform.eulerAngles;
					mv_to = mv_from + Axes(Vector3.zero, "amount");
					break;
				case "value":
					mf_from = Number("from", 0);
					mf_to = Number("to", 0);
					break;
			}
			float distance = ms_kind == "value" ? Math.Abs(mf_to - mf_from) : (mv_to - mv_from).magnitude;
			mf_time = mh_args.ContainsKey("time") ? Number("time", 1) : mh_args.ContainsKey("speed") ? distance / Number("speed", 1) : 1;
		}

		void Apply(float p)
		{
			Vector3 v = Vector3.Lerp(mv_from, mv_to, p);
			switch (ms_kind)
			{
				case "scale":
					transform.localScale = v;
					break;
				case "move":
					if (Local)
						transform.localPosition = v;
					else
						transform.position = v;
					break;
				case "rotate":
				case "rotateadd":
					transform.eulerAngles = v;
					break;
				case "value":
					Callback("onupdate", p >= 1 ? mf_to : mf_from + (mf_to - mf_from) * p);
					break;
			}
		}

		void Callback(string key, object argument)
		{
			if (!mh_args.ContainsKey(key))
				return;
			GameObject target = mh_args[key + "target"] as GameObject ?? gameObject;
			Engine.SendMessage(target, (string)mh_args[key], argument, false);
		}

		void Update()
		{
			if (!mb_begun)
			{
				mf_delay += Time.deltaTime;
				if (mf_delay < Number("delay", 0) - 0.0001f)
					return;
				Begin();
			}
			mf_elapsed += Time.deltaTime;
			float p = mf_time <= 0 ? 1 : Math.Min(1, mf_elapsed / mf_time);
			Apply(p);
			if (p < 1)
				return;
			LoopType loop = mh_args.ContainsKey("looptype") ? (LoopType)mh_args["looptype"] : LoopType.none;
			mf_elapsed = 0;
			if (loop == LoopType.pingPong)
			{
				(mv_from, mv_to) = (mv_to, mv_from);
				(mf_from, mf_to) = (mf_to, mf_from);
			}
			else if (loop == LoopType.none)
			{
				Engine.DestroyNow(this);
				Callback("oncomplete", null);
			}
		}
	}
}
