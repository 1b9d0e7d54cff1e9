using System;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-in engine's state is shared, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test starts from empty preferences and an empty scene, with the log captured.</summary>
public abstract class EngineTest
{
	protected readonly StringWriter log = new StringWriter ();

	protected EngineTest ()
	{
		PlayerPrefs.DeleteAll ();
		Engine.Clear ();
		Console.SetOut (log);
	}

	protected static GameObject Make (string name, float x = 0, float y = 0, float z = 0, string tag = "Untagged", Transform parent = null)
	{
		var obj = new GameObject (name) { tag = tag };
		obj.transform.position = new Vector3 (x, y, z);
		obj.transform.parent = parent;
		return obj;
	}

	protected static GameObject Button (string name, float x, float y, string tag = "Untagged")
	{
		var button = Make (name, x, y, 0, tag);
		button.AddComponent<Collider> ();
		button.AddComponent<SpriteRenderer> ();
		return button;
	}

	/// <summary>Sets the fields before the script wakes, as a scene does.</summary>
	protected static T Script<T> (GameObject obj, Action<T> setFields) where T : MonoBehaviour, new ()
	{
		obj.SetActive (false);
		var script = obj.AddComponent<T> ();
		setFields (script);
		obj.SetActive (true);
		return script;
	}

	/// <summary>A camera at the origin, 10 units back, so a screen point is the button's x and y.</summary>
	protected static Camera Cam (string tag = "Untagged") => Make ("Camera", 0, 0, -10, tag).AddComponent<Camera> ();

	protected static void Frames (int count, Action input = null)
	{
		for (int i = 0; i < count; i++) {
			input?.Invoke ();
			Engine.Frame ();
		}
	}

	protected static void Touch (GameObject button, TouchPhase phase, int finger = 0) => Input.AddTouch (new Vector2 (button.transform.position.x, button.transform.position.y), phase, finger);

	protected static void Click (GameObject button) => Frames (1, () => Input.Click (button.transform.position));

	protected static void Press (GameObject button)
	{
		Frames (1, () => Touch (button, TouchPhase.Began));
		Frames (1, () => Touch (button, TouchPhase.Ended));
	}

	protected static void Reenable (GameObject obj)
	{
		obj.SetActive (false);
		obj.SetActive (true);
	}
}
