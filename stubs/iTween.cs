// Stand-in for the tween plug-in (iTween): FadeTo (material alpha), MoveTo, ScaleTo (x, y,
// "time", "delay", "islocal", "looptype" pingpong, "ignoretimescale") and Stop. A tween is a
// component on its object that moves the value in a straight line as the frames pass; the ease
// types are not followed.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	[NonSerialized] string kind;
	[NonSerialized] Hashtable args;
	[NonSerialized] float elapsed;
	[NonSerialized] bool begun;
	[NonSerialized] Vector3 from;
	[NonSerialized] Vector3 to;

	/// <summary>
	/// An odd trailing argument is dropped without a word here, whereas iTween's Hash logs an error
	/// and returns null.
	/// </summary>
	public static Hashtable Hash (params object[] args) {
		Hashtable hash = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void FadeTo (GameObject target, Hashtable args) { Launch (target, "fade", args); }
	public static void MoveTo (GameObject target, Hashtable args) { Launch (target, "move", args); }
	public static void ScaleTo (GameObject target, Hashtable args) { Launch (target, "scale", args); }

	public static void Stop (GameObject target) {
		foreach (Component c in target.components)
			if (c is iTween tween) {
				tween.enabled = false;
				Destroy (tween);
			}
	}

	static void Launch (GameObject target, string kind, Hashtable args) {
		iTween tween = target.AddComponent<iTween> ();
		tween.kind = kind;
		tween.args = args;
	}

	float Arg (string key, float otherwise) { return args.ContainsKey (key) ? Convert.ToSingle (args[key]) : otherwise; }
	bool Flag (string key) { return args.ContainsKey (key) && (bool)args[key]; }

	Vector3 Value {
		get {
			// Only this object's own material is faded; iTween's FadeTo by default fades the
			// renderers of its children as well.
			if (kind == "fade") return new Vector3 (renderer.material.color.a, 0f, 0f);
			if (kind == "scale") return transform.localScale;
			return Flag ("islocal") ? transform.localPosition : transform.position;
		}
		set {
			if (kind == "fade") {
				Color c = renderer.material.color;
				c.a = value.x;
				renderer.material.color = c;
			} else if (kind == "scale") transform.localScale = value;
			else if (Flag ("islocal")) transform.localPosition = value;
			else transform.position = value;
		}
	}

	void Update () {
		elapsed += Flag ("ignoretimescale") ? Time.unscaledDeltaTime : Time.deltaTime;
		float t = elapsed - Arg ("delay", 0f);
		if (t < 0f) return;
		if (!begun) {
			begun = true;
			from = Value;
			to = kind == "fade" ? new Vector3 (Arg ("alpha", 0f), 0f, 0f) : new Vector3 (Arg ("x", from.x), Arg ("y", from.y), Arg ("z", from.z));
		}
		float time = Arg ("time", 1f);
		float p = time > 0f ? t / time : 1f;
		bool pingpong = (args["looptype"] as string) == "pingpong";
		if (pingpong) p = p % 2f > 1f ? 2f - p % 2f : p % 2f;
		else p = Mathf.Clamp (p, 0f, 1f);
		Value = from + (to - from) * p;
		if (!pingpong && p >= 1f) {
			enabled = false;
			Destroy (this);
		}
	}
}
