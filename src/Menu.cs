using UnityEngine;

public class Menu {
	
	/// <summary>
	/// "menu" loads the main menu and "retry" reloads the level being played.
	/// </summary>
	public static void goToScreen(string screen) {
		switch (screen) {
			case "menu":
				Application.LoadLevel("MainMenu");
				break;
			case "retry":
				Application.LoadLevel(Application.loadedLevel);
				break;
			default:
				Debug.LogWarning("Unknown screen: " + screen);
				break;
		}
	}
}
