// Stand-in for the iTween tween library: MoveTo slides an object in a straight line to the
// position given, a step each frame, as a component on that object.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInBack }
	public enum LoopType { none }

	Vector3 from, to;
	float time, elapsed;

	public static Hashtable Hash (params object[] args)
	{
		var table = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	/// <summary>To the "x", "y" and "z" given (the others stay) over "time" seconds.</summary>
	public static void MoveTo (GameObject target, Hashtable args)
	{
		var tween = target.AddComponent<iTween> ();
		tween.from = target.transform.position;
		tween.to = new Vector3 (Get (args, "x", tween.from.x), Get (args, "y", tween.from.y), Get (args, "z", tween.from.z));
		tween.time = Get (args, "time", 1);
	}

	static float Get (Hashtable args, string key, float otherwise) => args.ContainsKey (key) ? Convert.ToSingle (args[key]) : otherwise;

	void Update ()
	{
		elapsed += Time.deltaTime;
		transform.position = elapsed >= time ? to : from + (to - from) * (elapsed / time);
		if (elapsed >= time)
			gameObject.components.Remove (this);
	}
}
