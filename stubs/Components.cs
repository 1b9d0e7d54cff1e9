// Stand-in for the Unity engine's sound, animation, rendering and UI components: they hold the
// state that the scripts set, for the host to read; nothing is played or drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip
	{
	}

	public class AudioSource : Behaviour
	{
		public float pitch = 1;
		public AudioClip oneShot;
		public bool isPlaying { get; private set; }

		public void PlayOneShot (AudioClip clip, float volumeScale = 1)
		{
			oneShot = clip;
			isPlaying = true;
		}

		public void Stop () => isPlaying = false;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();

		/// <summary>The clip last played, "" for the default one; null while none has played.</summary>
		public string playing;
		public bool isPlaying => playing != null;

		public void Play () => playing = "";
		public void Play (string animation) => playing = animation;

		public AnimationState this[string name] {
			get {
				if (!states.ContainsKey (name))
					states[name] = new AnimationState ();
				return states[name];
			}
		}
	}

	public class AnimationState
	{
		public float speed = 1;
	}

	public class SpriteRenderer : Component
	{
		public Color color = new Color (1, 1, 1, 1);
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Light : Behaviour
	{
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Slider : Component
	{
		public float value;
	}
}

namespace UnityEngine.Advertisements
{
	/// <summary>Imported by the scripts, which call nothing in it.</summary>
	public static class Advertisement
	{
	}
}

namespace UnityEngine.Sprites
{
	/// <summary>Imported by the scripts, which call nothing in it.</summary>
	public static class DataUtility
	{
	}
}
