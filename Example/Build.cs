// The host's part of a scene: one short call an object, as the scene file would hold it.
using System;
using UnityEngine;

static class Build
{
	// An object under parent (null: a root), with its tag, its active state and its local position.
	public static GameObject Obj(string name, GameObject parent = null, string tag = null, bool active = true, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		if (tag != null) go.tag = tag;
		if (!active) go.SetActive(false);
		return go;
	}

	// A component on go, with its inspector settings.
	public static T Add<T>(GameObject go, Action<T> set = null) where T : Component
	{
		T c = go.AddComponent<T>();
		if (set != null) set(c);
		return c;
	}

	public static T Add<T>(string name, GameObject parent, Action<T> set = null) where T : Component { return Add(Obj(name, parent), set); }

	// An NGUI button that sends func to target.
	public static GameObject Button(string name, GameObject parent, GameObject target, string func, bool active = true)
	{
		GameObject go = Obj(name, parent, null, active);
		Add<UIButtonMessage>(go, b => { b.target = target; b.functionName = func; });
		return go;
	}

	public static UILabel Label(string name, GameObject parent, string text = "") { return Add<UILabel>(name, parent, l => l.text = text); }

	public static AudioSource Sound(string name, GameObject parent) { return Add<AudioSource>(name, parent); }

	public static AnimationClip Clip(string name, float length = 1f) { return new AnimationClip { name = name, length = length }; }

	// A placed object: a transform the scripts move things to.
	public static Transform Spot(string name, GameObject parent, float x, float y, float z, float yRot = 0)
	{
		GameObject go = Obj(name, parent, null, true, x, y, z);
		go.transform.localRotation = Quaternion.Euler(0, yRot, 0);
		return go.transform;
	}
}
