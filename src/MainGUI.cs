/*
 * Draws four sky icons in the top-right corner and fills each one from the bottom with an overlay
 * texture, in proportion to Cloud.cloudPower at one GameController.PRICE per icon. Nothing is
 * drawn while paused, after the game is won or lost, or while TutorialScript.showTornado is false.
 */
using UnityEngine;

public class MainGUI : MonoBehaviour {
	public Texture2D sky;
	public Texture2D skyOver;
	
	private Rect skyRect1;
	private Rect skyRect2;
	private Rect skyRect3;
	private Rect skyRect4;
	
	private Rect skyOverRect1;
	private Rect skyOverRect2;
	private Rect skyOverRect3;
	private Rect skyOverRect4;
	private Rect skyOverRectTemp;
	
	
	private int texWidth = 45;
	private int texHeight = 49;
	
	public static helpReferance helpRef;
	public static helpReferance helpRef2;

	public enum helpReferance {
		noPage, 
		page1, 
		page2, 
		page3
	}
	

	private Rect fullScreenRect;
	private GUIStyle style;

	public void Start() {
		// An empty GUIStyle draws each button as just its texture, with no background.
		style = new GUIStyle();
		// Slots run right to left from the screen's right edge with 10 px gaps: slot n starts at
		// Screen.width - n * 55. The positions are computed once here.
		skyRect1 = new Rect(Screen.width - 1 * (texWidth + 10), 10, texWidth, texHeight);
		skyRect2 = new Rect(Screen.width - 2 * (texWidth + 10), 10, texWidth, texHeight);
		skyRect3 = new Rect(Screen.width - 3 * (texWidth + 10), 10, texWidth, texHeight);
		skyRect4 = new Rect(Screen.width - 4 * (texWidth + 10), 10, texWidth, texHeight);
		
		fullScreenRect = new Rect(0f, 0f, 640, 480);
	}

	public void OnGUI() {
		if(Pause.isGamePaused) {
			return;
		}
		if(InputController.youWonThegame || InputController.youLostThegame) {
			return;
		}
		if(sky == null || skyOver == null) {
			Debug.LogWarning("Texture null.. how come?");
			return;
		}
		
		if(!TutorialScript.showTornado) {
			return;
		}
		
		
		GUI.Button(skyRect1, sky, style);
		GUI.Button(skyRect2, sky, style);
		GUI.Button(skyRect3, sky, style);
		GUI.Button(skyRect4, sky, style);
		
		for(int i = 0; i < 4; i++) {
			// Slot i's fill is (cloudPower - PRICE * i) * texHeight / PRICE, capped at texHeight,
			// and the group starts that far above the icon's bottom. With PRICE 100 and cloudPower
			// 150, slot 0 is full and slot 1 gets 24.5 px (24 if the values are integers). Slot 2
			// gets a negative fill, which puts the group below the icon.
			skyOverRectTemp = new Rect(Screen.width - ((i + 1) * (texWidth + 10)), 10 + (texHeight - Mathf.Min( ((Cloud.cloudPower - GameController.PRICE * i) * texHeight) / GameController.PRICE, texHeight)), texWidth, Mathf.Min( (Cloud.cloudPower * texHeight) / GameController.PRICE, texHeight));
			
			if(i == 0) {
				skyOverRect1 = skyOverRectTemp;
				GUI.BeginGroup(skyOverRect1);
			}
			else if(i== 1) {
				skyOverRect2 = skyOverRectTemp;
				GUI.BeginGroup(skyOverRect2);
			}
			else if(i == 2) {
				skyOverRect3 = skyOverRectTemp;
				GUI.BeginGroup(skyOverRect3);
			}
			else if(i == 3) {
				skyOverRect4 = skyOverRectTemp;
				GUI.BeginGroup(skyOverRect4);
			} 
			// Shifting the texture up by the unfilled height aligns it with the base icon, and the
			// group clips all but its filled bottom part. With a negative fill the texture lies
			// wholly outside the group, so nothing shows.
			GUI.DrawTexture(new Rect(0, -(texHeight - Mathf.Min( ((Cloud.cloudPower - GameController.PRICE * i) * texHeight) / GameController.PRICE, texHeight)), texWidth, texHeight), skyOver, ScaleMode.ScaleToFit);
			GUI.EndGroup();
		}
	}
}
