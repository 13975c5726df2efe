/*
 * Drives camera changes from a trigger volume in the scene. On entry it snapshots the camera's
 * current state and starts one coroutine per entry in settingsList, each blending from that
 * snapshot toward the entry's stored values; on exit it blends back toward lastTarget. lastTarget
 * is taken at the first entry of a visit and cleared only when an exit blend runs to its end.
 * updateCameraList keeps settingsList matched to the CameraScript objects in the scene, and the
 * gizmo methods outline the attached collider in the editor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class TriggerScript : MonoBehaviour
{
    // collider types -- begin
    public const string BOX_COLLIDER = "UnityEngine.BoxCollider";
	public const string SPHERE_COLLIDER = "UnityEngine.SphereCollider";
	public const string CAPSULE_COLLIDER = "UnityEngine.CapsuleCollider";
    // collider types -- end

    // Variables
    [SerializeField]private CameraController cc = null;
	[SerializeField]public CameraScript cs = null;

	/// <summary>
	/// One entry per CameraScript in the scene, built by updateCameraList; each holds the target
	/// values for its camera plus its own blend time and smoothstep count.
	/// </summary>
	[SerializeField]public List<CameraSettingsVO> settingsList = new List<CameraSettingsVO>();
	/// <summary>
	/// Camera state captured at the first entry of a visit; OnTriggerExit blends back to it, and
	/// only a completed exit blend clears it.
	/// </summary>
	[SerializeField]private CameraSettingsVO lastTarget = null;
	[SerializeField]public bool triggerShake = false;
	public bool drawGizmos = true;

	public static readonly GUIContent eventTimeGUIContent = new GUIContent ("Event Time", "Number of seconds the events should take once triggered");
	public static readonly GUIContent smoothStepGUIContent = new GUIContent ("Smoothsteps", "Scalar interpolation function. Higher number increases smoothieness");
	public static readonly GUIContent revertGUIContent = new GUIContent ("Revert on exit", "Revert back to original settings on trigger exit");

    #region Methods

    /// <summary>
    /// Needs to run before any trigger event, because interpolate writes through both cc and cs.
    /// </summary>
    public void setCameraScript(CameraScript cs){
		this.cs = cs;
        this.cc = cs.getCameraController();
    }

    public void OnTriggerEnter(Collider col)
	{
        // Stopping the running blends first means the new snapshot starts from wherever an
        // interrupted blend left the camera.
        StopAllCoroutines();

		// Create snapshot of current status
		CameraSettingsVO cameraSettings = CameraSettingsVO.createFromCS(cs);
		
        foreach(CameraSettingsVO settings in settingsList){
			// Kept only when no snapshot exists yet, so re-entering during an exit blend, which
			// StopAllCoroutines cut short before it could clear lastTarget, still returns later to
			// the state from the first entry.
			if(lastTarget == null){
				lastTarget = cameraSettings;		
			}
			StartCoroutine( startInterpolate(cameraSettings, settings, settings.interpolateInTime, settings.smoothStep));

			if(triggerShake){
				// Uses the shake on each entry's own script, not on the trigger's cs.
				settings.cs.shake();
				
			}
        }
		
    }

    public void OnTriggerExit(Collider col)
	{
        StopAllCoroutines();

		// Create snapshot of current status
		CameraSettingsVO cameraSettings = CameraSettingsVO.createFromCS(cs);
        // Starts settingsList.Count identical blends toward lastTarget, which has to have been set
        // by an earlier entry. lastTarget comes from createFromCS, so its blend time is the field
        // default of 3 seconds and its smoothStep is 0.
        for(int i = 0; i < settingsList.Count; i++){
            StartCoroutine( startInterpolate(cameraSettings, lastTarget, lastTarget.interpolateInTime, lastTarget.smoothStep, true) );
        }
    }


    /// <summary>
    /// amount runs from 1 down to 0 and interpolate weights from by amount, so the camera moves
    /// from from toward to over interpolateTime seconds. The rotation fix below shifts to.rotation
    /// on the passed object itself, so a stored entry keeps the shifted angles for later calls.
    /// </summary>
    IEnumerator startInterpolate(CameraSettingsVO from, CameraSettingsVO to, float interpolateTime, int smoothStep, bool isOut = false)
    {
        float currentTime = 0;

        // interpolate rotation so no lerp jumps from 270 to 345 degrees. Also remember that there are 3 axis..
        float diffX = from.rotation.x - to.rotation.x;
        float diffY = from.rotation.y - to.rotation.y;
        float diffZ = from.rotation.z - to.rotation.z;
        // Example: from.x 10 and to.x 350 give diffX -340, so to.x becomes -10 and the blend
        // passes through 0 instead of sweeping across 340 degrees.
        if (diffX > 180)
        {
            to.rotation += Vector3.right * 360;
        }
        else if (diffX < -180)
        {
            to.rotation -= Vector3.right * 360;
        }
        if (diffY > 180)
        {
            to.rotation += Vector3.up * 360;
        }
        else if (diffY < -180)
        {
            to.rotation -= Vector3.up * 360;
        }
        if (diffZ > 180)
        {
            to.rotation += Vector3.forward * 360;
        }
        else if (diffZ < -180)
        {
            to.rotation -= Vector3.forward * 360;
        }

        // Waits for the end of each frame before moving, so the first change shows one frame after
        // the trigger; with interpolateTime of 0 or less the loop is skipped and setToVO jumps
        // straight to the target.
        while (interpolateTime > currentTime)
        {
            yield return new WaitForEndOfFrame();

            // update current time
            currentTime += Time.deltaTime;

            // interpolate
            float amount = Mathf.Min(1 - (currentTime / interpolateTime), 1);

            // smoothstepping
            for(int i = 0; i < smoothStep; i++){
                amount = Interpolation.smoothStep(amount);
            }

            interpolate(from, to, amount);
        }

        // to make sure the cameras transformation is reset properly
        setToVO(to);

		if(isOut ){
			// Only the exit blend clears the snapshot, so the next entry captures a fresh one.
			lastTarget = null;
		}
    }

    /// <summary>
    /// amount is the share of from: 1 gives from, 0 gives to. Example: distance 10 to 4 at amount
    /// 0.25 gives 2.5 + 3 = 5.5.
    /// </summary>
    void interpolate(CameraSettingsVO from, CameraSettingsVO to, float amount)
    {
        amount = Math.minMaxf(amount, 0, 1);
        cc.distance = from.distance * amount + to.distance * (1 - amount);
        cc.rotation = from.rotation * amount + to.rotation * (1 - amount);
        cs.camera.fieldOfView = from.fieldOfView * amount + to.fieldOfView * (1 - amount);
    }

    void setToVO(CameraSettingsVO to)
    {
        // With amount 0 only the to values are used.
        interpolate(to, to, 0);
    }

	/// <summary>
	/// Adds an entry for each scene CameraScript that lacks one, then drops entries whose script
	/// has been destroyed, relying on Unity's == treating destroyed objects as null.
	/// </summary>
	public void updateCameraList(){
		CameraScript[] cameraScripts = FindObjectsOfType(typeof(CameraScript)) as CameraScript[];
		
		foreach(CameraScript cs in cameraScripts){
			CameraSettingsVO settingsVO = settingsList.Find(
				delegate (CameraSettingsVO o) {
            		return o.cs == cs;
        		}
    		);
			
			if(settingsVO == null){
				settingsVO = this.addNewObjectToList(cs);
			}
		}
		
		// remove cs if it has been deleted in editor
		for( int j = 0; j < settingsList.Count; j++){
			if( settingsList[j].cs == null){
				settingsList.RemoveAt(j);
				// Steps back one so the element that shifted into slot j is checked too.
				j--;
			}
		}
	}
	
	private CameraSettingsVO addNewObjectToList(CameraScript cs){
		// A new entry starts with the camera's current values, so its target equals the present
		// state until edited.
		CameraSettingsVO cameraSettingsVO = ScriptableObject.CreateInstance<CameraSettingsVO>();
		cameraSettingsVO.cs = cs;
		cameraSettingsVO.setToCs();
		
		settingsList.Add(cameraSettingsVO);
		
		return cameraSettingsVO;
	}
	
	public void Start(){
	}
	
	public void Update(){
	}
	
	public void OnDrawGizmos(){
		if ( ! drawGizmos ){
			return;
		}

		// Chooses the drawing by full runtime type name; any other collider type draws nothing,
		// and the capsule case draws nothing either.
		switch(this.collider.GetType().ToString()){
		case BOX_COLLIDER:
			this.drawBoxGizmo();
			break;
		case SPHERE_COLLIDER:
			this.drawSphereGizmo();
			break;
		case CAPSULE_COLLIDER:
			this.drawCapsuleGizmo();
			break;
		default:
			break;			
		}
	}
	
	private void drawBoxGizmo(){
		BoxCollider collider = this.collider as BoxCollider;
		
		float lsX = this.transform.localScale.x;
		float lsY = this.transform.localScale.y;
		float lsZ = this.transform.localScale.z;
		float x = collider.size.x;
        float y = collider.size.y;
        float z = collider.size.z;
		
		Vector3 ax = x * transform.right * lsX;
        Vector3 az = z * transform.forward * lsZ;
        Vector3 ay = y * transform.up * lsY;
        
        // p1 is the corner at half size along positive right, forward and up; p2, p3 and p4 are
        // the three corners not sharing an edge with it or each other, so three rays from each of
        // the four corners cover all twelve edges once.
        Vector3 p1 = collider.center + this.transform.position
                        + transform.right * x * 0.5f * lsX
                        + transform.forward * z * 0.5f * lsZ
                        + transform.up * y * 0.5f * lsY;
        
        Vector3 p2 = p1 - ax - ay;
        Vector3 p3 = p1 - az - ay;
        Vector3 p4 = p3 + ay - ax;

        Gizmos.color = Color.blue;
        Gizmos.DrawRay(p1, -ax);
        Gizmos.DrawRay(p1, -ay);
        Gizmos.DrawRay(p1, -az);
        Gizmos.DrawRay(p2, ax);
        Gizmos.DrawRay(p2, ay);
        Gizmos.DrawRay(p2, -az);
        Gizmos.DrawRay(p3, -ax);
        Gizmos.DrawRay(p3, ay);
        Gizmos.DrawRay(p3, az);
        Gizmos.DrawRay(p4, ax);
        Gizmos.DrawRay(p4, -ay);
        Gizmos.DrawRay(p4, az);
		
	}
	
	private void drawSphereGizmo(){
		Gizmos.color = Color.blue;
		SphereCollider collider = this.collider as SphereCollider;
		Gizmos.DrawWireSphere(this.transform.position + collider.center, collider.radius);
	}
	
	
	private void drawCapsuleGizmo(){
		
	}
	
	// used to respond to inspector changes -- begin
	public void onEnable() {
		this.updateCameraList();
	}
	
	public void onDeactivate(CameraSettingsVO cameraSettingsVO){
		cameraSettingsVO.isActive = false;
	}
	
	public void onActivate(CameraSettingsVO cameraSettingsVO){
		cameraSettingsVO.isActive = true;
	}
	// used to respond to inspector changes -- end               
	
	private void OnDisable()
	{
		// See this site for object destruction in editor
		// http://wiki.unity3d.com/index.php?title=Destroy
		if(!this.gameObject.active && !Application.isPlaying)
		{
			// Destroy objects if the trigger object gets toggled off in the editor
			try {
				if(lastTarget != null){
					DestroyImmediate(lastTarget.snapshot);
				}
			}
			catch(Exception){
			}
			// The snapshot inside lastTarget is destroyed first, then lastTarget itself.
			DestroyImmediate(lastTarget);
            
			// Make sure foreach isn't playing with a NULL object
			if (settingsList == null)
				return;

			foreach(CameraSettingsVO cameraSettingsVO in settingsList)
			{
                DestroyImmediate(cameraSettingsVO.snapshot);
                DestroyImmediate(cameraSettingsVO);
            }
			
			// With the list null, the check above makes a later disable return before the loop.
			this.settingsList = null;
		}
	}

    #endregion
}
