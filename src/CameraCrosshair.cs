/*
 * Each update it casts a ray from the attached camera through the screen point position, up to
 * distance units, and remembers the object it hits. When drawing GUI it shows a crosshair texture
 * centered at that point. Slot 0 is the default texture, and the first later slot whose tag
 * (testMode 0) or layer (other modes) matches the hit object overrides it. crosshairs,
 * assignedLabel and assignedLayers are parallel lists kept the same length by onCreate,
 * addNewTarget and removeCrossHair.
 */
using UnityEngine;
using System.Collections.Generic;  

[System.Serializable]
public class CameraCrosshair : CameraObject {
	public const string OBJECT_NAME = "Crosshair";
	public const string OBJECT_TOOLTIP = "Set crosshairs when aiming at targets";
	public const string CROSSHAIR_NAME = "Crosshair";
	
	/// <summary>
	/// Menu order matches testMode: 0 compares tags, any other value compares layers.
	/// </summary>
	public static readonly GUIContent[] TEST_MODES_GUICONTENT = new GUIContent[]{
		new GUIContent("Tag", "Uses object tags to distinguish between targets"),
		new GUIContent("Layer", "Uses layerss to distinguish between targets"),
	};
	
	public static readonly GUIContent selectionModeGUIContent = new GUIContent("Selection mode", "Toggle between tags or layers to destinguish between targets");
	
	
	//Inspector properties
	[SerializeField]
	private bool useCrosshair = true;
	[SerializeField]
	private Camera attachedCamera;
	[SerializeField]
	private RaycastHit lastHitInfo;
	[SerializeField]
	private GameObject lastObjectHit;
	[SerializeField]
	private bool _didRayHit=false;

	[SerializeField]
	public Vector2 size = new Vector2(10.0f, 10.0f);
	[SerializeField]
	public Vector2 position = new Vector2(0.5f, 0.5f);
	[SerializeField]
	public float distance = 50.0f;
	
	[SerializeField]
	public bool showDebug = false;
	
	[SerializeField]
	public int testMode = 0;
	[SerializeField]
	public List<Texture> crosshairs = new List<Texture>();
	[SerializeField]
	public List<string> assignedLabel = new List<string>();
	[SerializeField]
	public List<int> assignedLayers = new List<int>();
	
	public override void onCreate(){
		objectName = CROSSHAIR_NAME;
		objectTooltip = OBJECT_TOOLTIP;
		guiContent = new GUIContent(objectName, objectTooltip);
		
		//Set General objects
		attachedCamera = cs.getCamera();
		
		// Creates slot 0, the default crosshair, which removeCrossHair never removes.
		crosshairs.Add(null);
		assignedLabel.Add("NotSetYet");
		assignedLayers.Add(0);
	}
	
	protected override void onEnabled(){
		base.onEnabled();
	}
	
	protected override void onDisabled(){
		base.onDisabled();
	}
	
	public override void onStart() {
    }

    public override void onUpdatePlaymode() {
	
    }
	
	public bool didRayHit(){
		return _didRayHit;
	}
	
	public override void onUpdateAll() {
		lastHitInfo = shootRay();
		// RaycastHit is a struct, and its collider is null when the ray hit nothing.
		if(lastHitInfo.collider!=null){
			lastObjectHit = lastHitInfo.collider.gameObject;
		}else{
			lastObjectHit = null;
		}
    }
	
	public override void onDrawGizmosSelected(){
	}
	
	public override void onGUINoInspector(){
		// With no default texture in slot 0, nothing is drawn, even when a later slot would match.
		if(!useCrosshair || crosshairs[0]==null){
			return;
		}
		// position is a fraction of the screen and size is in pixels; at 1920x1080 with (0.5,0.5)
		// and 10x10 the rect is (955,535,10,10).
		Rect crosshairRect = new Rect(Screen.width*position.x-size.x/2,Screen.height*position.y-size.y/2, 
			size.x, size.y);
		
		if(lastObjectHit==null){
			//Render default texture
			GUI.DrawTexture(crosshairRect, crosshairs[0]);
		}else{
			// Starts at 1 so the default slot is never matched by tag or layer.
			for(int i=1;i<crosshairs.Count;i++){
				if(testMode == 0){
					if(assignedLabel[i].Equals(lastObjectHit.tag)){
						GUI.DrawTexture(crosshairRect, crosshairs[i]);
						return;
					}
				}else{
					if(assignedLayers[i].Equals(lastObjectHit.layer)){
						GUI.DrawTexture(crosshairRect, crosshairs[i]);
						return;
					}
				}
			}
			GUI.DrawTexture(crosshairRect, crosshairs[0]);
		}
	}
	
	/// <summary>
	/// Indices below 1 or past the end are ignored; removing from all three lists keeps them
	/// aligned.
	/// </summary>
	public void removeCrossHair(int number){
		if(number<0){
			return;
		}
		if(number==0){
			return;
		}
		if(number>crosshairs.Count-1){
			return;
		}
		
		Debug.Log ("Removing texture number: " + number);
		assignedLabel.RemoveAt(number);
		assignedLayers.RemoveAt(number);
		crosshairs.RemoveAt(number);
	}
	
	public void addNewTarget(){
		assignedLabel.Add ("NotSetYet");
		assignedLayers.Add (0);
		crosshairs.Add (null);
	}

	public RaycastHit getHitInfo(){
		return lastHitInfo;
	}   

	private RaycastHit shootRay () {
		// Viewport y grows upward while GUI y grows downward, so 1−y aims the ray at the same
		// point the crosshair is drawn.
		Ray ray = attachedCamera.ViewportPointToRay(new Vector3(position.x,1-position.y));
	    RaycastHit hit;
		_didRayHit = Physics.Raycast (ray, out hit, distance);
		
		if(showDebug){
			//Draw ray
			if(_didRayHit){
				Debug.DrawLine(ray.origin, hit.point, Color.green);
				// The red segment continues past the hit point to the full ray length.
				Debug.DrawLine(hit.point, ray.origin+ray.direction.normalized*distance, Color.red);
			}else{
				Debug.DrawRay(ray.origin, ray.direction.normalized*distance, Color.red);
			}	
		}
		
	    return hit;
	}
}
