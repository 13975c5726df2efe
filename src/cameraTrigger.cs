/*
 * Lets the editor choose a collider object and create trigger volumes for the camera.
 * onTargetColliderObjectChange accepts a new object only when it has a collider, otherwise falls
 * back to the old one, and clears both fields if that one lacks a collider too.
 * createTriggerObject builds a new game object with the given collider type, makes the collider a
 * trigger, attaches a TriggerScript bound to this camera script, and names it after the type.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CameraTrigger : CameraObject
{
	#region CameraObject Methods
	public const string OBJECT_NAME = "CameraTrigger";
    public const string OBJECT_TOOLTIP = "Enables options for adding trigger objects to the scene, which can affect the camera";

	// Game objects -- begin
    [SerializeField]public GameObject targetColliderObject;
    [SerializeField]public Collider targetCollider;
	// Game objects - end

    public override void onCreate()
    {
        this.objectName = OBJECT_NAME;
        this.objectTooltip = OBJECT_TOOLTIP;
        this.guiContent = new GUIContent(this.objectName, this.objectTooltip);
    }
    public override void onStart() {}
    #endregion
	
	#region GUI
	public override void onUpdatePlaymode()
	{
	}
	public override void onUpdateAll()
	{
	}
	public override void onDrawGizmosSelected()
	{
	}
	#endregion
	
	#region CameraScript Methods
	protected override void onEnabled()
	{
	}
	
	protected override void onDisabled()
	{
	}
	#endregion
	
	#region Methods
	public void onTargetColliderObjectChange(GameObject oldObject, GameObject newObject){
		if( newObject == null ){
			this.targetColliderObject = null;
			this.targetCollider = null;
			return;
		}
		
		if( newObject.collider == null){
			Debug.LogWarning("Object does not have a collider attached");
			this.targetColliderObject = oldObject;
			// The old object is checked again, since it may have lost its collider in the
			// meantime.
			this.targetCollider = this.targetColliderObject == null ? null : this.targetColliderObject.collider;
			if(this.targetCollider == null){
				this.targetColliderObject = null;
			}
			return;
		} else {
			this.targetColliderObject = newObject;
			this.targetCollider = newObject.collider;
		}
	}

	public void createTriggerObject(Type type){
		GameObject trigger = new GameObject();
		
		trigger.AddComponent(type);		
		// Layer 2 is Unity's built-in Ignore Raycast layer.
		trigger.layer = 2;
		
		// A type that does not add a Collider leaves trigger.collider null, so the half-built
		// object is removed.
		if(trigger.collider == null){
			UnityEngine.Object.DestroyImmediate(trigger);
			Debug.LogError("Something went wrong creating a trigger object. Creation cancelled");
			return;
		} 
		
		TriggerScript triggerScript = trigger.AddComponent<TriggerScript>();
		
		// Binds the camera script before any trigger event can reach TriggerScript, which reads
		// both cs and its controller.
		triggerScript.setCameraScript( cs );
		trigger.collider.isTrigger = true;
		trigger.name = "CameraTrigger_" + type.ToString().Substring(12);		// This removes "UnityEngine." from the name string
	}
	#endregion

}
