// Stand-in for the Unity engine: sound (AudioClip, AudioSource, AudioListener); nothing is heard, what starts is recorded. Not the engine.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;

		public AudioClip() { }
	}

	public class AudioSource : Behaviour
	{
		// The names of the clips that started playing, oldest first, for the host and the tests.
		public static List<string> played = new List<string>();

		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool mute;
		public float panLevel = 1f;
		public bool playOnAwake = true;
		bool playing;
		float startedAt;

		// Plays until the clip's length has passed in game time, or for ever when it loops.
		public bool isPlaying
		{
			get { return playing && clip != null && (loop || Time.time - startedAt < clip.length); }
		}

		public void Play()
		{
			if (clip == null)
				return;
			playing = true;
			startedAt = Time.time;
			played.Add(clip.name);
		}

		public void Stop() { playing = false; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
	}
}
