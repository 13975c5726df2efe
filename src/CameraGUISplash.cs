/*
 * Keeps a list of splash textures with per-texture scales. showSplash copies one into three
 * parallel "active" lists: the texture, its end time and a random screen rect. Each GUI pass
 * removes expired entries and draws the rest, fading each one out over its last fadeSplashTime
 * seconds. Times use Time.realtimeSinceStartup, so splashes are not affected by time scale or
 * pausing.
 */
using UnityEngine;
using System.Collections.Generic;  

[System.Serializable]
public class CameraGUISplash : CameraObject {
	public const string OBJECT_NAME = "GUI splash";
	public const string OBJECT_TOOLTIP = "Enables options for use textures to splash onto the screen";

	public static readonly GUIContent showSplashTimeMinGUIContent = new GUIContent("Time (min)", "Minimum amount of time (in seconds) the splash should be visible on the screen");
	public static readonly GUIContent showSplashTimeMaxGUIContent = new GUIContent("Time (max)", "Maximum amount of time (in seconds) the splash should be visible on the screen");
	public static readonly GUIContent fadeSplashTimeGUIContent = new GUIContent("Fade Time", "Amount of time (in seconds) the splash should fade of the screen");
	
	//Inspector properties 1
	[SerializeField]
	public float left;
	[SerializeField]
	public float top;
	[SerializeField]
	public List<Texture2D> splashes = new List<Texture2D>();
	[SerializeField]
	public List<float> splashesScale = new List<float>();
	/// <summary>
	/// Field initializers read the screen size when the object is constructed; when useWholeScreen
	/// is off, width and height are upper bounds for a splash's top-left corner.
	/// </summary>
	[SerializeField]
	public float width = Screen.width;
	[SerializeField]
	public float height = Screen.height;
	[SerializeField]
	public bool useWholeScreen = true;
	
	[SerializeField]
	public float showSplashTimeMin = 3.0f;
	[SerializeField]
	public float showSplashTimeMax = 5.0f;
	[SerializeField]
	public float fadeSplashTime = 2.0f;
	
	//Runtime objects
	[SerializeField]
	private List<Texture2D> activeSplashes = new List<Texture2D>();
	[SerializeField]
	private List<float> activeSplashesEndTime = new List<float>();
	[SerializeField]
    private List<Rect> activeSplashPositions = new List<Rect>();
	
	//Runtime screen objects
	[SerializeField]
	private int screenWidth = Screen.width;
	[SerializeField]
	private int screenHeight = Screen.height;
	
	
	public override void onCreate(){
		objectName = OBJECT_NAME;
		objectTooltip = OBJECT_TOOLTIP;
		guiContent = new GUIContent(objectName, objectTooltip);
	}

	public override void onStart() {
	}
	
	protected override void onEnabled(){
		base.onEnabled();
	}
	
	protected override void onDisabled(){
		base.onDisabled();
	}

	public override void onUpdatePlaymode() {
		screenWidth = Screen.width;
		screenHeight = Screen.height;
    }

    public override void onUpdateAll() {
    }
	
	public override void onDrawGizmosSelected(){
	}
	
	public void addSplash(){
		splashes.Add(null);
		splashesScale.Add(1.0f);
	}
	
	public void removeSplash(int number){
		// Checks both lists, so a bad index cannot remove from one and not the other.
		if(number<0 || number>splashes.Count-1 || number>splashesScale.Count-1){
			Debug.LogError("Out of range: " + number);
			return;
		}
		splashes.RemoveAt(number);
		splashesScale.RemoveAt(number);
	}
	
	public void showSplash(int number){
		if(number<0 || number>splashes.Count-1 || number>splashesScale.Count-1){
			Debug.LogError("Out of range: " + number);
			return;
		}
		// An empty texture slot is skipped silently.
		if(splashes[number] == null){
			return;
		}
		activeSplashes.Add(splashes[number]);
		// Example: now=10, fade 2, random duration 3–5 gives an end time of 15–17; the splash is
		// fully opaque until 2 seconds before that.
		activeSplashesEndTime.Add(Time.realtimeSinceStartup + fadeSplashTime + Random.Range(showSplashTimeMin,showSplashTimeMax));
		if(useWholeScreen){
			// The rect is centered on a random screen point, so it can overlap the screen edges.
			float widthRect = splashes[number].width*splashesScale[number];
			float heightRect = splashes[number].height*splashesScale[number];
			activeSplashPositions.Add(new Rect(Random.Range(0f,screenWidth)-widthRect*0.5f, Random.Range(0f,screenHeight)-heightRect*0.5f, widthRect, heightRect));
		}else{
			// Here the random values are the top-left corner, drawn from [left,width] and
			// [top,height], not a center.
			activeSplashPositions.Add(new Rect(Random.Range(left,width), Random.Range(top,height), 
			                         splashes[number].width*splashesScale[number], splashes[number].height*splashesScale[number]));
		}
	}
	
	/// <summary>
	/// Resets the custom area to the full current screen.
	/// </summary>
	private void matchScreen(){
		left =0;
		top = 0;
		width = Screen.width;
		height = Screen.height;
	}
	
	public void clearActive(){
		activeSplashes.Clear();
		activeSplashesEndTime.Clear();
		activeSplashPositions.Clear();
	}
	
	public override void onGUINoInspector() {
		// Entries are matched by index across the three lists, so any length mismatch clears them
		// all instead of drawing mixed-up entries.
		if(activeSplashes.Count != activeSplashPositions.Count || 
		   activeSplashes.Count != activeSplashesEndTime.Count){
			Debug.Log ("This should not happen! Clearing all active objects");
			clearActive();
		}
		
		for(int i=0;i<activeSplashes.Count;i++){
			// Stepping i back after a removal makes sure the element that shifted into slot i is
			// checked too.
			if(activeSplashesEndTime[i]<Time.realtimeSinceStartup){
				activeSplashes.RemoveAt(i);
				activeSplashesEndTime.RemoveAt(i);
				activeSplashPositions.RemoveAt(i);
				i--;
			}
		}
        Color defaultColor = GUI.color;
		float alpha;
		for(int i=0; i<activeSplashes.Count;i++){
			if(activeSplashes[i]==null){
				continue;
			}
			// Remaining time divided by fade time: 1 second left with a 2-second fade gives alpha
			// 0.5; more than 2 seconds left is clamped to 1.
			alpha = (activeSplashesEndTime[i]-Time.realtimeSinceStartup)/fadeSplashTime;
			alpha = Mathf.Min(alpha,1.0f);
			GUI.color = new Color(1.0f,1.0f,1.0f,alpha);
			GUI.DrawTexture(activeSplashPositions[i], activeSplashes[i]);
		}
		// Restores the color so later GUI drawing is not tinted by the last splash's alpha.
		GUI.color = defaultColor;
    }
}
