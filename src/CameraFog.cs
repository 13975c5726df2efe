/*
 * Ties the component's enabled state to the scene's RenderSettings.fog: the state is read when the
 * component is created, and enabling or disabling it writes the flag back. changeFogMode maps a
 * menu index to a Unity FogMode. The static GUIContent fields supply inspector labels, and the
 * update and gizmo hooks do nothing.
 */
using UnityEngine;

[System.Serializable]
public class CameraFog : CameraObject {
	public const string OBJECT_NAME = "Fog";
	public const string OBJECT_TOOLTIP = "";
	
	public static readonly GUIContent fogModeGUIContent = new GUIContent("Fog mode", string.Empty);
	/// <summary>
	/// Entry order matches the cases in changeFogMode: 0 Linear, 1 Exponential, 2
	/// ExponentialSquared.
	/// </summary>
	public static readonly GUIContent[] fogModeGUIContentMenu = new GUIContent[]{
		new GUIContent("Linear", string.Empty),
		new GUIContent("Exponential", string.Empty),
		new GUIContent("ExponentialSquared", string.Empty),
	};
	public static readonly GUIContent fogColorGUIContent = new GUIContent("Fog Color", "The color of the fog");
	public static readonly GUIContent fogDensityGUIContent = new GUIContent("Fog density", "Fog Density for exponentially fog");
	public static readonly GUIContent fogStartDistanceModeGUIContent = new GUIContent("Linear fog start", "Fog Start Distance for linear fog");
	public static readonly GUIContent fogEndDistanceGUIContent = new GUIContent("Linear fog end", "Fog end Distance for linear fog");
	
	/// <summary>
	/// changeFogMode compares against this but does not assign it; the caller is expected to store
	/// the returned index here.
	/// </summary>
	public int selectedOption;
	
	public override void onCreate(){
		objectName = OBJECT_NAME;
		objectTooltip = string.Empty;
		guiContent = new GUIContent(objectName, objectTooltip);
		
		//Get scene settings
		enabled = RenderSettings.fog;
	}
	
	protected override void onEnabled(){
		base.onEnabled();
		RenderSettings.fog = true;
	}
	
	protected override void onDisabled(){
		base.onDisabled();
		RenderSettings.fog = false;
	}
	
	public override void onStart() {
	}

    public override void onUpdatePlaymode() {
	
    }

    public override void onUpdateAll() {
    }
	
	public override void onDrawGizmosSelected(){
	}
	
	public int changeFogMode(int setting){
		// Choosing the current option again leaves RenderSettings untouched.
		if(setting == selectedOption){return selectedOption;}
		switch(setting){
		case 0:
			RenderSettings.fogMode = FogMode.Linear;
			break;
		case 1:
			RenderSettings.fogMode = FogMode.Exponential;
			break;
		case 2:
			RenderSettings.fogMode = FogMode.ExponentialSquared;
			break;
		// An out-of-range index sets Linear, but the method still returns that index.
		default:
			Debug.LogError("Something went wrong in changing Camera Fog settings. Camera Fog will be set to linear.");
			RenderSettings.fogMode = FogMode.Linear;
			break;
		}
		return setting;
	}
}
