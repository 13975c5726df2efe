/*
 * Only logs a warning on Start. Nothing here reads its texture, rect or height fields.
 */
using UnityEngine;

public class TileEarthGUI : MonoBehaviour {
	
	public Texture innerTexture = null;

	public Rect innerTextureRect = new Rect(0,200,30,20);

	public int guiMaxHeight = 200;

	// Use this for initialization
	void Start () {
		Debug.LogWarning("This script is not used anymore! Remove it from the gameObject", gameObject);
	}
}
