/*
 * Shakes the camera by nudging the controller's rotation each frame and later removing the total
 * nudge. shake works only while the component is enabled; it picks a duration between shakeTimeMin
 * and shakeTimeMax and runs applyShake as a coroutine on the CameraScript. Inside applyShake the
 * random direction is redrawn whenever elapsed milliseconds pass a new multiple of shakeInterval,
 * then the summed offset is undone over returnTime.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class CameraShake : CameraObject
{
	#region CameraObject Methods
	public const string OBJECT_NAME = "Shake";
    public const string OBJECT_TOOLTIP = "Enables and adds options for the camera to shake";

    [SerializeField]public float hostShakeAmount = 2f;
	[SerializeField]private float targetShakeAmount = 0.3f;
	[SerializeField]public float shakeTimeMin = 1;
	[SerializeField]public float shakeTimeMax = 2;
	[SerializeField]public int shakeInterval = 10;
	[SerializeField]public float returnTime = 1;

	public override void onCreate()
    {
        this.objectName = OBJECT_NAME;
        this.objectTooltip = OBJECT_TOOLTIP;
        this.guiContent = new GUIContent(this.objectName, this.objectTooltip);
    }
    public override void onStart() {}
    #endregion

	#region CameraScript Methods
	protected override void onEnabled()
	{
		base.onEnabled();
	}
	
	protected override void onDisabled()
	{
		base.onDisabled();
	}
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

	#region Shake methods 
	private IEnumerator applyShake(float shakeTime, int shakeInterval, float hostShake = 0, float targetShake = 0)
	{
		float time = 0;
		Vector3 hostShakeDirection = UnityEngine.Random.insideUnitSphere * hostShake;
		int currentInterval = 0;
		
		Vector3 hostChange = new Vector3();
		while(time < shakeTime)
		{
			// The offset is applied every frame, not once per interval, so the rotation drifts by
			// hostShakeDirection each frame while hostChange sums that drift for the undo.
			cc.rotation = cc.rotation + hostShakeDirection ;
			hostChange = hostChange + hostShakeDirection ;
			
			yield return new WaitForEndOfFrame();
			
			time += Time.deltaTime;
			// Example: shakeInterval 10 means a new direction every 10 ms; at 60 frames per
			// second, about 16.7 ms a frame, that is a new direction every frame.
			int newInterval = (int) (time*1000/shakeInterval);
			if(currentInterval < newInterval){
				currentInterval = newInterval;
				hostShakeDirection = UnityEngine.Random.insideUnitSphere * hostShake;
			}
		}
		
		// When returnTime is shorter than a frame the whole offset is removed at once; otherwise
		// hostChange divided by returnTime is removed per second until returnTime has passed.
		if(returnTime < Time.deltaTime)
		{
			cc.rotation = cc.rotation - hostChange;
		}
		else 
		{
			float timeUsed = 0;
			while(true)
			{
				// Each step uses the current frame's deltaTime, so the total removed comes close
				// to hostChange but need not equal it exactly.
				cc.rotation = cc.rotation - hostChange * Time.deltaTime / returnTime;
				
				yield return new WaitForEndOfFrame();
				
				timeUsed += Time.deltaTime;
				if(timeUsed > returnTime)
					break;
			}
			
		}
	}
	
	public void shake(){
		if(!this.enabled){
			Debug.LogWarning("Could not start shake. Shake is not enabled on camerascript!");
			return;
		}
		float time = UnityEngine.Random.Range(shakeTimeMin, shakeTimeMax);
		cs.StartCoroutine( applyShake (time, shakeInterval, hostShakeAmount, targetShakeAmount) );
		
	}
	#endregion

}
