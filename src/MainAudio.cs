using UnityEngine;

/// <summary>
/// The level's music, and the win and lose clips that replace it, on one AudioSource.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class MainAudio : MonoBehaviour {
	public AudioClip music, win, lose;
	
	private static MainAudio instance;
	
	void Start() {
		// The muted setting outlives the scene that set it.
		audio.mute = GameSettings.musikMuted;
		play(music, true);
	}
	
	public static void mute() {
		MainAudio mainAudio = getInstance();
		if (mainAudio != null) mainAudio.audio.mute = true;
	}
	
	public static void unMute() {
		MainAudio mainAudio = getInstance();
		if (mainAudio != null) mainAudio.audio.mute = false;
	}
	
	public static void winGame() {
		MainAudio mainAudio = getInstance();
		if (mainAudio != null) mainAudio.play(mainAudio.win, false);
	}
	
	public static void loseGame() {
		MainAudio mainAudio = getInstance();
		if (mainAudio != null) mainAudio.play(mainAudio.lose, false);
	}
	
	void play(AudioClip clip, bool loop) {
		audio.clip = clip;
		audio.loop = loop;
		audio.Play();
	}
	
	static MainAudio getInstance() {
		if (instance == null) {
			instance = FindObjectOfType(typeof(MainAudio)) as MainAudio;
		}
		if (instance == null) {
			Debug.LogWarning("No MainAudio object found in your scene");
		}
		return instance;
	}
}
