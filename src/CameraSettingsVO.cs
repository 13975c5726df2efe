/*
 * Holds one camera's distance, rotation and field of view as an asset, filled by reading a
 * CameraScript's controller and camera. createFromCS builds a fresh instance bound to a script and
 * captures the script's current values at once, while setToCs refreshes an existing instance the
 * same way.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CameraSettingsVO : ScriptableObject 
{
	public bool foldOut;
	public bool isActive;
    public int smoothStep;
    public CameraScript cs;
    public float distance;
    public Vector3 rotation;
    public float fieldOfView;
	[SerializeField]
	public CameraSettingsVO snapshot;
	public bool revertOnExit = true;
	public float interpolateInTime = 3;

	/// <summary>
	/// Copies the live camera values into this object, never the other way round; with no script
	/// bound it only warns and leaves every field as it was.
	/// </summary>
	public void setToCs(){
        if(cs == null){
            Debug.LogWarning("Camera Script not set yet");
            return;
        }
        CameraController cc = cs.getCameraController();
		this.distance = cc.distance;
        this.rotation = cc.rotation;
		this.fieldOfView = cs.camera.fieldOfView;
    }
    
	public static CameraSettingsVO createFromCS(CameraScript cs){
		CameraSettingsVO settings = CreateInstance<CameraSettingsVO>();
		settings.cs = cs;
		settings.setToCs();
		
		return settings;
	}
	
    private void makeBackup(){
		this.snapshot = CreateInstance<CameraSettingsVO>();
		this.snapshot.cs = this.cs;
		this.snapshot.setToCs();
	}
}
