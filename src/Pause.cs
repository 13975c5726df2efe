using UnityEngine;

/// <summary>
/// Pauses the game by stopping time. The pause key's pause shows the pause screen drawn by the
/// scene's Pause object; the tutorial's pause shows none. An open help page is drawn instead of it.
/// </summary>
public class Pause : MonoBehaviour {
	public static bool isGamePaused = false;
	private static bool showPauseScreen = false;
	
	public Texture2D bg;
	public Texture2D resume_button, help_button, menu_button;
	public Texture2D music_on, music_off, effects_on, effects_off;
	public Texture2D help_page1, help_page2, help_page3;
	
	private Rect fullScreenRect = new Rect(0, 0, 640, 480);
	private Rect resumeRect = new Rect(244, 110, 151, 52);
	private Rect helpRect = new Rect(244, 170, 151, 52);
	private Rect musicRect = new Rect(244, 230, 151, 52);
	private Rect effectsRect = new Rect(244, 290, 151, 52);
	private Rect menuRect = new Rect(244, 350, 151, 52);
	private GUIStyle style;
	
	/// <summary>
	/// True after a frame that drew a help page. InputController closes the last page in Update,
	/// before OnGUI, so that click must not also press the button under it on the pause screen.
	/// </summary>
	private bool helpWasShown = false;
	
	public static void pauseGame(bool fromTutorial) {
		isGamePaused = true;
		showPauseScreen = !fromTutorial;
		Time.timeScale = 0;
	}
	
	public static void unPauseGame() {
		isGamePaused = false;
		showPauseScreen = false;
		Time.timeScale = 1;
	}
	
	void Start() {
		style = new GUIStyle();
	}
	
	void OnGUI() {
		if (MainGUI.helpRef != MainGUI.helpReferance.noPage) {
			GUI.DrawTexture(fullScreenRect, helpPage(MainGUI.helpRef));
			helpWasShown = true;
			return;
		}
		if (!isGamePaused || !showPauseScreen) return;
		
		GUI.DrawTexture(fullScreenRect, bg);
		bool resumePressed = GUI.Button(resumeRect, resume_button, style);
		bool helpPressed = GUI.Button(helpRect, help_button, style);
		bool musicPressed = GUI.Button(musicRect, GameSettings.musikMuted ? music_off : music_on, style);
		bool effectsPressed = GUI.Button(effectsRect, GameSettings.effectsMuted ? effects_off : effects_on, style);
		bool menuPressed = GUI.Button(menuRect, menu_button, style);
		
		if (helpWasShown) {
			helpWasShown = false;
			return;
		}
		
		if (resumePressed) {
			unPauseGame();
		} else if (helpPressed) {
			MainGUI.helpRef = MainGUI.helpReferance.page1;
		} else if (musicPressed) {
			GameSettings.musikMuted = !GameSettings.musikMuted;
		} else if (effectsPressed) {
			GameSettings.effectsMuted = !GameSettings.effectsMuted;
		} else if (menuPressed) {
			// The menu scene must not start with time stopped.
			unPauseGame();
			Menu.goToScreen("menu");
		}
	}
	
	Texture2D helpPage(MainGUI.helpReferance page) {
		if (page == MainGUI.helpReferance.page1) return help_page1;
		if (page == MainGUI.helpReferance.page2) return help_page2;
		return help_page3;
	}
}
