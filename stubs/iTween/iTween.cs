// Stand-in for iTween (Bob Berkebile / Pixelplacement): ScaleTo, MoveTo and ValueTo with easing, delay and callbacks, run frame by frame.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	enum Kind { Scale, Move, Value }

	// Frame times add up with float error; a tween whose time is within this is done.
	const float Epsilon = 0.0001f;

	Kind kind;
	Hashtable args;
	float time = 1f;
	float delay;
	float elapsed;
	bool begun;
	bool done;
	bool isLocal;
	string easeType;
	Vector3 from, to;
	float fromValue, toValue;
	// MoveTo/ScaleTo by single axes: the axes that are tweened (others keep their value).
	bool[] axes = { true, true, true };

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale); }

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }

	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Value); }

	static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
		Hashtable a = tween.args;
		if (a["time"] != null) tween.time = Convert.ToSingle(a["time"]);
		if (a["delay"] != null) tween.delay = Convert.ToSingle(a["delay"]);
		if (a["islocal"] != null) tween.isLocal = Convert.ToBoolean(a["islocal"]);
		tween.easeType = (a["easetype"] != null) ? a["easetype"].ToString().ToLowerInvariant() : "easeoutexpo";
	}

	void Update()
	{
		if (done) return;
		if (delay > Epsilon) {
			delay -= Time.deltaTime;
			return;
		}
		if (!begun) {
			// Like iTween, the start values are taken when the tween begins (after the delay).
			Begin();
			begun = true;
		}
		elapsed += Time.deltaTime;
		if (elapsed >= time - Epsilon) {
			Finish();
			return;
		}
		Apply(Ease(elapsed / time));
	}

	void Begin()
	{
		if (kind == Kind.Value) {
			fromValue = Convert.ToSingle(args["from"]);
			toValue = Convert.ToSingle(args["to"]);
			return;
		}
		from = Current();
		to = from;
		string key = (kind == Kind.Scale) ? "scale" : "position";
		if (args[key] != null) {
			to = (Vector3)args[key];
			return;
		}
		if (args["x"] != null) to.x = Convert.ToSingle(args["x"]); else axes[0] = false;
		if (args["y"] != null) to.y = Convert.ToSingle(args["y"]); else axes[1] = false;
		if (args["z"] != null) to.z = Convert.ToSingle(args["z"]); else axes[2] = false;
	}

	Vector3 Current()
	{
		if (kind == Kind.Scale) return transform.localScale;
		return isLocal ? transform.localPosition : transform.position;
	}

	void Apply(float e)
	{
		if (kind == Kind.Value) {
			SendUpdate(fromValue + (toValue - fromValue) * e);
			return;
		}
		Set(new Vector3(from.x + (to.x - from.x) * e, from.y + (to.y - from.y) * e, from.z + (to.z - from.z) * e));
	}

	// Writes v to the tweened axes; the others keep their current value.
	void Set(Vector3 v)
	{
		Vector3 current = Current();
		if (axes[0]) current.x = v.x;
		if (axes[1]) current.y = v.y;
		if (axes[2]) current.z = v.z;
		if (kind == Kind.Scale) transform.localScale = current;
		else if (isLocal) transform.localPosition = current;
		else transform.position = current;
	}

	void SendUpdate(float value)
	{
		if (args["onupdate"] != null) {
			gameObject.SendMessage((string)args["onupdate"], value, SendMessageOptions.DontRequireReceiver);
		}
	}

	void Finish()
	{
		done = true;
		if (kind == Kind.Value) {
			SendUpdate(toValue);
		} else {
			Set(to);
		}
		if (args["oncomplete"] != null) {
			GameObject target = (args["oncompletetarget"] as GameObject) ?? gameObject;
			string method = (string)args["oncomplete"];
			if (args["oncompleteparams"] != null) target.SendMessage(method, args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
			else target.SendMessage(method, SendMessageOptions.DontRequireReceiver);
		}
		Destroy(this);
	}

	// The easing curves, on a fraction 0..1 (as in iTween's ease functions with start 0, end 1).
	float Ease(float t)
	{
		switch (easeType) {
		case "easeinquad":
			return t * t;
		case "easeoutquad":
			return -t * (t - 2f);
		case "easeoutcubic":
			t -= 1f;
			return t * t * t + 1f;
		case "easeoutback":
			const float s = 1.70158f;
			t -= 1f;
			return t * t * ((s + 1f) * t + s) + 1f;
		case "easeoutexpo":
			return 1f - (float)Math.Pow(2, -10f * t);
		default:
			return t;
		}
	}
}
