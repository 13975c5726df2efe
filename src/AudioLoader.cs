using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays one-shot 2D sounds on an object that survives scene loads, so a button's click is still
/// heard when the button loads another scene.
/// </summary>
public class AudioLoader : MonoBehaviour {
	private static AudioLoader instance;
	
	private List<AudioSource> sources = new List<AudioSource>();
	
	public static void playSound(AudioClip clip) {
		if (instance == null) {
			instance = createInstance();
		}
		instance.play(clip);
	}
	
	private static AudioLoader createInstance() {
		GameObject holder = new GameObject();
		holder.name = "AudioLoader";
		AudioLoader audioLoader = holder.AddComponent<AudioLoader>();
		DontDestroyOnLoad(holder);
		return audioLoader;
	}
	
	/// <summary>
	/// Uses an idle source, or adds one when every source is still playing, so sounds can overlap.
	/// </summary>
	void play(AudioClip clip) {
		AudioSource source = sources.Find(delegate (AudioSource s) { return !s.isPlaying; });
		if (source == null) {
			source = gameObject.AddComponent<AudioSource>();
			source.playOnAwake = false;
			source.loop = false;
			source.panLevel = 0f;
			sources.Add(source);
		}
		source.clip = clip;
		source.Play();
	}
}
