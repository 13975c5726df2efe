// Stand-in for the Unity engine: textures (Texture, Texture2D, MovieTexture) as placeholders with a name and a size. Not the engine.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		public Texture2D() { }
	}

	// A movie shows nothing; it plays until its duration has passed in game time.
	public class MovieTexture : Texture
	{
		// The names of the movies that started playing, oldest first, for the host and the tests.
		public static List<string> played = new List<string>();

		public float duration;
		public AudioClip audioClip;
		bool playing;
		float startedAt;

		public MovieTexture() { }

		public bool isPlaying { get { return playing && Time.time - startedAt < duration; } }

		// Play on a movie that is playing lets it go on.
		public void Play()
		{
			if (isPlaying)
				return;
			playing = true;
			startedAt = Time.time;
			played.Add(name);
		}

		public void Stop() { playing = false; }
	}
}
