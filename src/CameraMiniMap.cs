/*
 * Draws the map texture in a fixed 200x200-pixel box 10 pixels from the top-left corner on every
 * onGUI call; its other hooks do nothing.
 */
using UnityEngine;

[System.Serializable]
public class CameraMiniMap : CameraObject {
	public const string OBJECT_NAME = "Mini Map";
	public const string OBJECT_TOOLTIP = "Not implemented yet";
	
	[SerializeField]
	private Texture2D map;
	

	public override void onCreate(){
		objectName = OBJECT_NAME;
		objectTooltip = OBJECT_TOOLTIP;
		guiContent = new GUIContent(objectName, objectTooltip);
	}

	public override void onStart() {
	}

	public override void onUpdatePlaymode() {
	}

	public override void onUpdateAll() {
	}
	
	public override void onDrawGizmosSelected(){
	}
	
	public override void onGUI(){
		GUI.Box(new Rect(10,10,200,200), map);
	}
}
