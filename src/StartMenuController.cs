using UnityEngine;
using System.Collections.Generic;

/**
 * Simple controller for the start menu state
 * 
 * Handles language selection and skipping
 * of the intro
 * 
 */
public class StartMenuController : MonoBehaviour {
	public GameObject skipButton; 
	public GameObject danishFlag;
	public GameObject englishFlag;
	
	GameSettings gameSettings;
	
	/// <summary>
	/// Everything created by addButton goes in this list, so cleanAll can remove the current
	/// screen's buttons.
	/// </summary>
	List<GameObject> loadedObjects = new List<GameObject>();
	
	// Use this for initialization
	/**
	 * Cache reference to settings
	 **/
	void Awake () {
		gameSettings = GameSettings.getInstance();
	}
	
	void Start () {
		showLanguageSelection();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/**
     *  Adds a prefab to the scene.
     *  
     *  prefab is the prefab containing the button
     *  value is the value of the button, needed to identify it for later use
     *  pos is the position to place it
     *  
     *  returns the added GameObject.
     */
	GameObject addButton(GameObject prefab, string value, Vector3 pos) {
		return addButton(prefab, value, pos, Vector3.zero);
	}

	GameObject addButton(GameObject prefab, string value) {
		return addButton(prefab, value, Vector3.zero, Vector3.zero);
	}
	
	GameObject addButton(GameObject prefab, string value, Vector3 pos, Vector3 scale) {
		// The prefab must carry a ButtonScipt component.
		GameObject button = (GameObject) GameObject.Instantiate(prefab);
		button.transform.position = pos;
		button.transform.localScale = scale;
		
		ButtonScipt buttonscript = button.GetComponent<ButtonScipt>(); // cache

		// Configure button
		buttonscript.sendMessageObject = gameObject;
		// This string is passed back to OnButtonPress. It must exactly match one of the case
		// labels there.
		buttonscript.value = value;
		
		// Tracked so that the next screen change destroys this button.
		loadedObjects.Add(button);
		return button;
	}
	
	/** 
	 * Loads the language selecting buttons
	 **/
	void showLanguageSelection() {
		// Clears the previous screen before adding new buttons.
		cleanAll();
		
		addButton(danishFlag, "Danish");
		addButton(englishFlag, "English");
	}

	void showTrailer() {
		cleanAll();
		
		addButton(skipButton, "Skip");
	}
	
	void loadMainMenu() {
		cleanAll();
	}
	
	// Helper function
	void cleanAll() {
		// Destroy takes effect at the end of the frame, but the list is emptied at once, so
		// buttons added after this call are kept.
		foreach(GameObject go in loadedObjects) Destroy(go);
		loadedObjects.Clear();
	}
	
	/** 
	 * This function is called from the buttons on press event
	 * It identifies the button and acts accordignly
	 * 
	 * @param value Button value
	 **/
	void OnButtonPress(string value) {
		// Matching is exact and case-sensitive. Any other string only logs a warning.
		switch(value) {
			case "Danish":
				// Once a language is picked, the screen switches to the trailer with only a Skip
				// button.
				gameSettings.selectedLanguage = Language.Danish;
				showTrailer();
				break;
			case "English":
				gameSettings.selectedLanguage = Language.English;
				showTrailer();
				break;
			case "Skip":
				Debug.Log("Skip intro pressed");
				// Skipping only removes the current buttons.
				loadMainMenu();
				break;
			default:
				Debug.LogWarning("Unknown button pressed");
				break;
		}
	}
}
