/*
 * Applies a kick to the camera's Euler angles that fades over frames. addRecoil adds a pitch of
 * upForce and a random yaw within plus or minus displacement to totalRecoil; each play-mode update
 * adds totalRecoil to the rotation and lerps it toward zero at a rate set by returnFactor, and the
 * added angles stay in the rotation.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CameraRecoil : CameraObject
{
    public const string OBJECT_NAME = "Recoil";
    public const string OBJECT_TOOLTIP = "Add recoil to camera";

    // Serialized vars -- begin
	[SerializeField]public float upForce = 1.0f;
	[SerializeField]public float displacement = 0.3f;
	[SerializeField]public float returnFactor = 1.0f;
    // Serialized vars -- end

    // Temp vars -- begin
    private Vector3 totalRecoil = Vector3.zero;
    // Temp vars -- end

    #region CameraObject Methods

    public override void onCreate()
    {
        this.objectName = OBJECT_NAME;
        this.objectTooltip = OBJECT_TOOLTIP;
        this.guiContent = new GUIContent(this.objectName, this.objectTooltip);
    }

    protected override void onEnabled() 
	{
        base.onEnabled();
	}

    protected override void onDisabled() 
	{
        base.onDisabled();
	}

    public override void onStart()
    {
        // do nothing
    }

    public override void onUpdatePlaymode() 
	{
		// Vector3 equality is approximate, so the decaying lerp eventually counts as zero and the
		// update stops.
		if(totalRecoil == Vector3.zero){
			return;
		}
		cs.transform.eulerAngles += totalRecoil;
		// Each frame keeps a share of 1 minus deltaTime times returnFactor; at 60 frames per
		// second with returnFactor 1 that is about 98.3 percent.
		totalRecoil = Vector3.Lerp (totalRecoil, Vector3.zero, Time.deltaTime * returnFactor);
	}

    public override void onUpdateAll()
    {
        // do nothing
    }

    public override void onDrawGizmosSelected()
    {
    }

    #endregion

	#region Methods

	public void addRecoil(){
		// Negative x pitches the camera up, and repeated calls before the decay add up.
		totalRecoil -= Vector3.right * upForce + Vector3.up * UnityEngine.Random.Range (-displacement, displacement);
	}
	#endregion
}
