/*
 * Each update it keeps the camera at its current distance from the target point (target transform
 * plus offset) but moves it onto the lookDirection axis from that point. It also slides the
 * camera's current target toward that point. In play mode each step is capped at maxMoveSpeed;
 * outside play mode both jump straight to their goals.
 */
using UnityEngine;

[System.Serializable]
public class CameraController_OLD : CameraObject {
	public const string OBJECT_NAME = "Camera Controller";
	public const string OBJECT_TOOLTIP = "Not implemented yet";
	
	/// <summary>
	/// Only its direction matters, since it is normalized before use.
	/// </summary>
	public Vector3 lookDirection = new Vector3(0.0f, 0.7f, -1.0f);
	public float maxMoveSpeed = 1.0f;
	
	public override void onCreate(){
		objectName = OBJECT_NAME;
		objectTooltip = OBJECT_TOOLTIP;
	}
	
    public override void onStart() {
    }

    public override void onUpdatePlaymode() {
    }

    public override void onUpdateAll() {
		if(cs.targetTransform!=null){
			Vector3 camPos = cs.transform.position;
			Vector3 targetPos = cs.targetTransform.position+cs.targetOffset;
			Vector3 slope = camPos-targetPos;
			float distance = slope.magnitude;
			
			// Example: camera 5 units from the target and lookDirection (0,0,−1) gives a goal 5
			// units behind the target on z.
			Vector3 desiredPos = lookDirection.normalized*distance+targetPos;
			Vector3 moveVec = desiredPos-camPos;
			// The cap applies per call, so the speed depends on how often the update hook runs.
			if(moveVec.magnitude>maxMoveSpeed && Application.isPlaying){ moveVec = moveVec.normalized*maxMoveSpeed;}
			cs.moveCamera(moveVec);
			
			Vector3 deltaTarget = cs.targetTransform.position+cs.targetOffset-cs.currentTarget;
			if(deltaTarget.magnitude>maxMoveSpeed && Application.isPlaying){ deltaTarget = deltaTarget.normalized*maxMoveSpeed;}
			cs.moveTarget(deltaTarget);
		}
    }
	
	public override void onDrawGizmosSelected(){
		if(cs.targetTransform!=null){
			Gizmos.DrawLine(cs.transform.position, cs.targetTransform.position+cs.targetOffset);
			Gizmos.DrawWireCube(cs.targetTransform.position+cs.targetOffset, Vector3.one);
		}
	}
}
