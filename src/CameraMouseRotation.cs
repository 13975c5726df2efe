/*
 * In play mode it turns mouse movement into changes to cc.rotation while the right mouse button is
 * held, and Q or E turns the yaw at a steady rate. The mouse delta comes from the change in cursor
 * position, or from the Mouse X/Y axes when the cursor is locked. Pitch is kept within 30 of the
 * rotation recorded in onStart. onStart must run before the first update so that lastMousePosition
 * and initCameraRotationX are set.
 */
using UnityEngine;

[System.Serializable]
public class CameraMouseRotation : CameraObject {

	public const string OBJECT_NAME = "Mouse Rotation";
	public const string OBJECT_TOOLTIP = "Enables the camera to rotate around the camera target, using the mouse";
	
	/// <summary>
	/// Not serialized; it only holds the previous frame's cursor position for the delta.
	/// </summary>
	private Vector3 lastMousePosition;
	[SerializeField]
	private bool _invertX;
	[SerializeField]
	private bool _invertY;
	
	[SerializeField]
	private bool _lockCurser;
	[SerializeField]
	private Transform _rotateObject;
	[SerializeField]
	private bool _rotateX;
	[SerializeField]
	private bool _rotateY;
	[SerializeField]
	private bool _rotateZ;
	private float initCameraRotationX;
	[SerializeField]
	private float _speed = 10.0f;
	
	public override void onCreate(){
		objectName = OBJECT_NAME;
		objectTooltip = OBJECT_TOOLTIP;
		guiContent = new GUIContent(objectName, objectTooltip);
	}

	public override void onStart() {
		lastMousePosition = Input.mousePosition;
		initCameraRotationX = cc.rotation.x;
	}

	protected override void onEnabled(){
		base.onEnabled();
	}
	
	protected override void onDisabled(){
		base.onDisabled();
	}
	
	public override void onUpdatePlaymode() {
		Vector3 currentMousePos;
		//Get delta position
		if(!_lockCurser){
			// Previous minus current, so moving 20 px right gives x = −20·0.1 = −2; with speed 10
			// the yaw changes by +2 per frame.
			currentMousePos = lastMousePosition - Input.mousePosition;
			currentMousePos = currentMousePos*0.1f;
		}else{
			// The axes are negated to match the sign of the position-difference path above.
			currentMousePos = new Vector3(Input.GetAxis("Mouse X")*-1, Input.GetAxis("Mouse Y")*-1, 0.0f);
		}
		
		if(invertY) currentMousePos.y = -currentMousePos.y;
		//Check input
		if(Input.GetKey("mouse 1")){ //rotate
			// The limit test adds the raw delta to rotation.x, while the applied step is
			// delta·0.1·speed; the two are equal only at speed 10. Past the limit, only yaw is
			// applied.
			if(Mathf.Abs(cc.rotation.x+currentMousePos.y-initCameraRotationX)<30){
				cc.rotation += new Vector3(currentMousePos.y, (-currentMousePos.x)*((invertX)?-1:1), 0)*0.1f*_speed;
			}else{
				cc.rotation += new Vector3(0, (-currentMousePos.x)*((invertX)?-1:1), 0)*0.1f*_speed;
			}
		}else if(Input.GetKey(KeyCode.Q)){ //auto rotate
			// Adds 0.1·speed of yaw per frame (1 at the default speed), so the turn rate depends
			// on frame rate.
			cc.rotation += new Vector3(0, 1*((invertX)?-1:1), 0)*0.1f*_speed;
		}else if(Input.GetKey(KeyCode.E)){ //auto rotate
			cc.rotation += new Vector3(0, -1*((invertX)?-1:1), 0)*0.1f*_speed;
		}
		
		
		//Rotate rotateObject
		if(_rotateObject != null){
			//Use forward to obtain y rotation
			_rotateObject.forward = new Vector3 (cs.camera.transform.forward.x, 0,  cs.camera.transform.forward.z);
		}
		
		// Stored after use so that the next frame's delta covers one frame of movement.
		lastMousePosition = Input.mousePosition;
    }

    public override void onUpdateAll() {
    }
	
	public override void onDrawGizmosSelected(){
	}
	
	public bool lockCurser{
		get{
			return _lockCurser;
		} set{
			_lockCurser = value;
		}
	}
	
	public bool invertX{
		get{
			return _invertX;
		} set{
			_invertX = value;
		}
	}
	
	public bool invertY{
		get{
			return _invertY;
		} set{
			_invertY = value;
		}
	}
	
	public Transform rotateObject{
		get{
			return _rotateObject;
		} set{
			_rotateObject = value;
		}
	}
	
	public float speed{
		get{
			return _speed;
		} set{
			_speed = value;
		}
	}
	
	public bool rotateX{
		get{
			return _rotateX;
		} set{
			_rotateX = value;
		}
	}
	
	public bool rotateY{
		get{
			return _rotateY;
		} set{
			_rotateY = value;
		}
	}
	
	public bool rotateZ{
		get{
			return _rotateZ;
		} set{
			_rotateZ = value;
		}
	}
}
