// Stand-in for the Unity engine's services: the application and scene loading (recorded for the
// host), saved preferences, input fed by the host, the screen and the log.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application
	{
		/// <summary>What the scripts asked of the outside, for the host to read.</summary>
		public static string openedURL;
		public static bool quitRequested;

		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static void LoadLevel (string name) => Engine.pending = name;
		public static void OpenURL (string url) => openedURL = url;
		public static void Quit () => quitRequested = true;
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> saved = new Dictionary<string, object> ();

		static T Get<T> (string key, T defaultValue) => saved.TryGetValue (key, out var value) && value is T found ? found : defaultValue;

		public static int GetInt (string key, int defaultValue = 0) => Get (key, defaultValue);
		public static float GetFloat (string key) => Get (key, 0f);
		public static string GetString (string key) => Get (key, "");
		public static void SetInt (string key, int value) => saved[key] = value;
		public static void SetFloat (string key, float value) => saved[key] = value;
		public static void SetString (string key, string value) => saved[key] = value;
		public static void DeleteAll () => saved.Clear ();
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
		public int fingerId;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { Escape }

	public static class Input
	{
		static readonly List<Touch> touches = new List<Touch> ();
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		static bool mouseUp;

		public static Vector3 mousePosition { get; private set; }
		public static int touchCount => touches.Count;
		public static Touch GetTouch (int index) => touches[index];
		public static bool GetMouseButtonUp (int button) => button == 0 && mouseUp;
		public static bool GetKey (KeyCode key) => keys.Contains (key);

		/// <summary>For the host: input of the next frame.</summary>
		public static void AddTouch (Vector2 position, TouchPhase phase, int fingerId = 0) => touches.Add (new Touch { position = position, phase = phase, fingerId = fingerId });
		public static void Click (Vector3 position)
		{
			mousePosition = position;
			mouseUp = true;
		}
		public static void HoldKey (KeyCode key) => keys.Add (key);

		internal static void Clear ()
		{
			touches.Clear ();
			keys.Clear ();
			mouseUp = false;
		}
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>Loads over a few frames: progress rises each frame until the scene takes the old one's place.</summary>
		public static AsyncOperation LoadSceneAsync (string sceneName) => Engine.loading = new AsyncOperation { scene = sceneName };
	}
}
