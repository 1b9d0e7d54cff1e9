// Stand-in for the Unity engine's object model and frame loop: scene objects, components, the
// scripts' life cycle, coroutines, time and scene loading. The host (the example or a test) builds
// a scene in code and runs it one frame at a time with Engine.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class GameObject
	{
		public string name;
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();
		internal bool destroyed;
		bool active = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value)
		{
			if (active == value)
				return;
			active = value;
			if (activeInHierarchy)
				foreach (var script in components.OfType<MonoBehaviour> ().ToList ())
					script.Enable ();
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		/// <summary>For the host: on an active object the script wakes at once, else when the object is activated.</summary>
		public T AddComponent<T> () where T : Component, new ()
		{
			var component = new T { gameObject = this };
			components.Add (component);
			if (component is MonoBehaviour script && activeInHierarchy)
				script.Enable ();
			return component;
		}

		public static GameObject Find (string name) => Engine.Active ().FirstOrDefault (o => o.name == name);
		/// <summary>
		/// A tag that no object carries gives null; in this stub that holds even for a tag that is
		/// not defined, where Unity throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) => Engine.Active ().FirstOrDefault (o => o.tag == tag);
		public static GameObject[] FindGameObjectsWithTag (string tag) => Engine.Active ().Where (o => o.tag == tag).ToArray ();
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string name => gameObject.name;
		public string tag => gameObject.tag;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		bool awake;
		internal bool started;

		/// <summary>Calls the script's method of that name, if it has one, as the engine sends a message.</summary>
		internal void Send (string message, params object[] args)
		{
			var method = GetType ().GetMethod (message, Members);
			if (method == null)
				return;
			try {
				method.Invoke (this, method.GetParameters ().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
			}
		}

		internal void Enable ()
		{
			if (!awake) {
				awake = true;
				Send ("Awake");
			}
			if (enabled)
				Send ("OnEnable");
		}

		public void StartCoroutine (IEnumerator routine) => Engine.Start (this, routine);
		public void StartCoroutine (string methodName) => Engine.Start (this, (IEnumerator)GetType ().GetMethod (methodName, Members).Invoke (this, null), methodName);
		public void StopCoroutine (string methodName) => Engine.Stop (this, methodName);
		public static void Destroy (GameObject obj) => Engine.Destroy (obj);
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		readonly List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		/// <summary>Set by the host; children keep their own world positions.</summary>
		public Transform parent {
			get => parentTransform;
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 TransformDirection (Vector3 direction) => rotation * direction;
		public void Translate (float x, float y, float z) => position += rotation * new Vector3 (x, y, z);
		public Transform GetChild (int index) => children[index];
		public int childCount => children.Count;
		internal IEnumerable<Transform> Children => children.ToList ();
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float time => (float)Engine.time;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class WaitForSecondsRealtime
	{
		internal readonly float seconds;
		public WaitForSecondsRealtime (float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame
	{
	}

	public class AsyncOperation
	{
		public float progress;
		public bool isDone;
		public bool allowSceneActivation = true;
		internal string scene;
	}

	/// <summary>The engine's part, played for the host: the scene's objects and one call a frame.</summary>
	public static class Engine
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public string name;
			public int frame;
			public double time, realtime;
		}

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		static readonly List<Routine> routines = new List<Routine> ();
		internal static double time, realtime;
		internal static string pending;
		internal static AsyncOperation loading;
		static int frame;

		/// <summary>The scene that took the place of the last one; the host builds it.</summary>
		public static string loadedScene;

		internal static IEnumerable<GameObject> Active () => objects.Where (o => o.activeInHierarchy).ToList ();

		static bool Runs (MonoBehaviour script) => script.enabled && script.gameObject.activeInHierarchy;

		/// <summary>Runs one frame of 0.02 s: Start, FixedUpdate, contacts, Update, coroutines, then a scene asked for.</summary>
		public static void Frame ()
		{
			frame++;
			// Every frame is a fixed 0.02 s and FixedUpdate runs exactly once per frame, where
			// Unity's frame time varies and FixedUpdate may run zero or several times.
			Time.deltaTime = 0.02f * Time.timeScale;
			time += Time.deltaTime;
			realtime += 0.02;
			var scripts = Active ().SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
			foreach (var script in scripts)
				if (!script.started && Runs (script)) {
					script.started = true;
					script.Send ("Start");
				}
			foreach (var script in scripts)
				if (Runs (script))
					script.Send ("FixedUpdate");
			Physics.Contacts ();
			foreach (var script in scripts)
				if (Runs (script))
					script.Send ("Update");
			foreach (var routine in routines.ToList ())
				if (routines.Contains (routine) && routine.owner.gameObject.activeInHierarchy && Ready (routine))
					Step (routine);
			// allowSceneActivation is never read: the scene takes over once progress reaches 1,
			// four frames after the request, where Unity holds progress at 0.9 while that flag is
			// false.
			if (loading != null && (loading.progress += 0.25f) >= 1) {
				loading.isDone = true;
				pending = loading.scene;
			}
			Input.Clear ();
			if (pending != null) {
				var scene = pending;
				Drop ();
				loadedScene = scene;
			}
		}

		/// <summary>For the host and tests: an empty scene, with nothing asked of the outside yet.</summary>
		public static void Clear ()
		{
			Drop ();
			loadedScene = null;
			Input.Clear ();
			Application.openedURL = null;
			Application.quitRequested = false;
		}

		static void Drop ()
		{
			foreach (var obj in objects)
				obj.destroyed = true;
			objects.Clear ();
			routines.Clear ();
			Physics.Clear ();
			pending = null;
			loading = null;
		}

		internal static void Destroy (GameObject obj)
		{
			// Takes effect at once, where Unity delays destruction until after the current frame's
			// update.
			obj.destroyed = true;
			objects.Remove (obj);
			foreach (var child in obj.transform.Children)
				Destroy (child.gameObject);
			obj.transform.parent = null;
			routines.RemoveAll (r => r.owner.gameObject == obj);
		}

		internal static void Start (MonoBehaviour owner, IEnumerator body, string name = null)
		{
			var routine = new Routine { owner = owner, body = body, name = name };
			routines.Add (routine);
			Step (routine);
		}

		internal static void Stop (MonoBehaviour owner, string name) => routines.RemoveAll (r => r.owner == owner && r.name == name);

		static void Step (Routine routine)
		{
			if (!routine.body.MoveNext ()) {
				routines.Remove (routine);
				return;
			}
			routine.frame = frame;
			routine.time = time;
			routine.realtime = realtime;
		}

		static bool Ready (Routine routine)
		{
			const double early = 1e-4;
			switch (routine.body.Current) {
			case WaitForSeconds wait:
				return time >= routine.time + wait.seconds - early;
			case WaitForSecondsRealtime wait:
				return realtime >= routine.realtime + wait.seconds - early;
			case WaitForEndOfFrame _:
				return true;
			default:
				return frame > routine.frame;
			}
		}
	}
}
