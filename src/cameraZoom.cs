/*
 * Keeps the camera at distance from the target point, the target's position plus targetOffset,
 * along the current line from target to camera. onUpdateAll moves the camera toward that spot each
 * call, capping the step at maxZoomSpeed only in play mode, so in edit mode it snaps there.
 * distance changes through the mouse wheel in play mode or through time-based zoom coroutines run
 * on the CameraScript; busy marks a running zoom and blocks new zooms and wheel input.
 */
using System;
using System.Collections;
using UnityEngine;


[System.Serializable]
public class CameraZoom : CameraObject
{
	#region CameraObject Methods
	
	public const string OBJECT_NAME = "Camera Zoom";
    public const string OBJECT_TOOLTIP = "";
	
	// Serialized vars -- begin
	public bool useMouseScroll = false;
	public bool invertScroll = false;
	public float distance = 3;
	public float maxZoomSpeed = 1;
	public float mouseScrollSpeed = 1;
	// Serialized vars -- end
    
	// Boolean variables -- begin
	public bool busy = false;
	// Boolean variables -- end
	
	public override void onCreate()
    {
        this.objectName = OBJECT_NAME;
        this.objectTooltip = string.Empty;
        this.guiContent = new GUIContent(this.objectName, this.objectTooltip);
    }
    public override void onStart() 
	{	
		busy = false;
	}
    #endregion
   
	#region CameraScript Methods
	public override void onUpdatePlaymode()
	{
		if(useMouseScroll && !busy)
		{
			calcMouseScroll();
		}
	}
	
	public override void onUpdateAll()
	{
		if(cs.targetTransform == null){
			return;
		}

		Vector3 cameraPosition = cs.transform.position;
		Vector3 targetPosition = cs.targetTransform.transform.position + cs.targetOffset;
		
		Vector3 forward = cameraPosition - targetPosition;
		// Example: camera at (0,0,10), target at the origin and distance 3 give a desired spot of
		// (0,0,3) and a step of (0,0,-7), cut to length 1 with maxZoomSpeed 1, so reaching it
		// takes seven calls.
		Vector3 desiredCameraPosition = targetPosition + forward.normalized * this.distance;
		
		Vector3 dPosition = desiredCameraPosition - cameraPosition;
		if (( dPosition.magnitude > this.maxZoomSpeed) && Application.isPlaying )
		{
			dPosition = dPosition.normalized * this.maxZoomSpeed;		
		}
		
		cs.moveCamera(dPosition);
	}
	
	public override void onDrawGizmosSelected()
	{
	}
	#endregion

	#region Time methods
	public void startTimeBasedZoomAndReturn(float desiredDistance, float travelTime, float stayTime, uint smoothStep = 0){
		if(this.busy){
			Debug.Log("Warning: Trying to use startTimeBasedZoomAndReturn, but the zoom class is busy");
			return;
		}

		cs.StartCoroutine(timeBasedZoomAndReturn(desiredDistance, travelTime, stayTime, smoothStep));
	}

	private IEnumerator timeBasedZoomAndReturn (float desiredDistance, float travelTime, float stayTime, uint smoothStep = 0)
	{
		// Read before the first zoom starts so the return trip goes back to this value.
		float startDistance = distance;
		this.startTimeBasedZoom(desiredDistance, travelTime, smoothStep);
		
		yield return new WaitForSeconds(travelTime);
		yield return new WaitForSeconds(stayTime);
		
		// Wait for the return zoom to become idle
		while(busy){
			Debug.Log("waiting to become idle");
			yield return new WaitForEndOfFrame();
		}
		
		this.startTimeBasedZoom(startDistance, travelTime, smoothStep);
	}
	
	public void startTimeBasedZoom(float desiredDistance, float travelTime, uint smoothStep = 0){
		if(this.busy){
			Debug.Log("Warning: Trying to use startTimeBasedZoom, but the zoom class is busy");
			return;
		}

		cs.StartCoroutine(timeBasedZoom(desiredDistance, travelTime, smoothStep));
	}
	
	private IEnumerator timeBasedZoom (float desiredDistance, float time, uint smoothStep = 0)
	{
		// StartCoroutine runs this body up to its first yield at once, so busy is already true
		// when the start method returns.
		this.busy = true;
		
		float startDistance = this.distance;
		float currentTime = 0;
		// Example: start 3 and desired 5 give a travel of 2, so at half the time amount is 0.5 and
		// distance is 4.
		float distanceToTravel = -startDistance + desiredDistance;
		float amount = 0;
		
		while(currentTime < time){
			currentTime += Time.deltaTime;

			amount = Mathf.Min(currentTime/time, 1);

			for(int i = 0; i < smoothStep; i++){
				amount = Interpolation.smoothStep(amount);
			}
			
			distance = startDistance + distanceToTravel * amount;
			 
			yield return new WaitForEndOfFrame();
		}
		// Lands exactly on the target; with time 0 or less the loop is skipped and this jumps
		// straight there.
		distance = desiredDistance;
		this.busy = false;
	}
	#endregion
	
	#region Helper methods
	private void calcMouseScroll(){
		float distanceScroll = Input.GetAxis ("Mouse ScrollWheel");
		
		// Without invert, scrolling forward gives a positive axis and lowers distance; an axis of
		// 0.1 with speed 1 takes distance from 3 to 2.9.
		if(distanceScroll != 0){
			if(invertScroll){
				distance += distanceScroll * mouseScrollSpeed;
			} else {
				distance -= distanceScroll * mouseScrollSpeed;
			}
			// Keeps distance above zero with a floor of 0.001; there is no upper bound.
			distance = Mathf.Max(distance, 0.001f);
		}
	}
	#endregion
}
