// Replacement for iTween (a tweening library that can't be had here): Hash builds the argument
// table and ScaleTo eases the target's x/y scale to the given values over "time" seconds through
// the frame loop.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 from, to;
	float duration, elapsed;

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		foreach (var old in target.GetComponents<iTween>()) Destroy(old);
		var tween = target.AddComponent<iTween>();
		Vector3 scale = target.transform.localScale;
		tween.from = scale;
		tween.to = new Vector3(Value(args, "x", scale.x), Value(args, "y", scale.y), Value(args, "z", scale.z));
		tween.duration = Value(args, "time", 1f);
	}

	static float Value(Hashtable args, string key, float fallback) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
		t = t * t * (3 - 2 * t);
		transform.localScale = from + (to - from) * t;
		if (t >= 1) Destroy(this);
	}
}
