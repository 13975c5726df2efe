/*
 * Default camera component that runs on every update in any mode. It turns the scroll wheel or
 * Page Up/Down into a clamped distance and rotates the camera to the Euler angles held in
 * rotation. It then places the camera that distance behind the target along its forward vector.
 * Algorithm 0 applies both values at once, and algorithm 1 eases them with Time.deltaTime.
 * _current_rotation is read back from the transform each update. The helper methods wrap both
 * angle sets into 0–360, unwrap them for easing and, unless topDown is set, limit one axis chosen
 * by the rotate order.
 */
using UnityEngine;

[System.Serializable]
public class CameraController : CameraObject
{
	#region GUIContents
	/// <summary>
	/// Labels follow the selectedRotateOrder cases in setRotation: 0 turns X, then Y, then Z; the
	/// default, 4, turns Z, then X, then Y.
	/// </summary>
	public readonly static GUIContent[] rotateOrderGUIContent = new GUIContent[] { new GUIContent("XYZ", string.Empty), new GUIContent("XZY", string.Empty), new GUIContent("YXZ", string.Empty), new GUIContent("YZX", string.Empty), new GUIContent("ZXY", string.Empty), new GUIContent("ZYX", string.Empty) };
	public readonly static GUIContent selectedRotateOrderGUIContent = new GUIContent("Rotate order", "Select the order of rotation");
	public readonly static GUIContent aroundWorldGUIContent = new GUIContent("World rotation", "Toggle global (world) or local rotation");
	public readonly static GUIContent distanceToTargetGUIContent = new GUIContent("Dist. to target", "Sets the distance to the target object");
	#endregion

	public const string OBJECT_NAME = "Camera Controller";
	public const string OBJECT_TOOLTIP = "The camera controller is the default functionality for the camera movement. It cannot be disabled";

	#region Serialized fields
	// private fields
	[SerializeField]
	private float _distance = 20.0f;
	[SerializeField]
	public float minDistance = 10.0f;
	[SerializeField]
	public float maxDistance = 30.0f;
	/// <summary>
	/// Distance that algorithm 1 eases toward the clamped _distance.
	/// </summary>
	private float current_distance = 0.00f;
	[SerializeField]
	private Vector3 _rotation = Vector3.zero;
	/// <summary>
	/// Angles the transform currently has; setRotation compares them with _rotation to decide
	/// whether there is anything to apply.
	/// </summary>
	private Vector3 _current_rotation = Vector3.zero;

	[SerializeField]
	public bool useMouseScroll = true;
	[SerializeField]
	public float scrollSpeed = 2.0f;
	[SerializeField]
	public bool invertScroll;

	[SerializeField]
	public int selectedRotateOrder = 4;
	[SerializeField]
	public bool around_world = true;
	
	/// <summary>
	/// 0 places the camera immediately and 1 eases it; any other value only logs an error on each
	/// update.
	/// </summary>
	[SerializeField]
	private int selectedAlgorithm;
	[SerializeField]
	private bool toggleConstraintToTarget;
	/// <summary>
	/// Optional transform whose Euler angles are added to the camera's when
	/// toggleConstraintToTarget is set.
	/// </summary>
	[SerializeField]
	private Transform target;
	
	[SerializeField]
	public bool topDown;
	#endregion

	#region Basic fields:
	/// <summary>
	/// Gets/Sets the distance between the camera and target.
	/// </summary>
	public float distance
	{
		get
		{
			return _distance;
		}
		set
		{
			// No clamping is done here; updatePos clamps the value to minDistance..maxDistance on
			// its next run.
			_distance = value;
		}
	}

	public override void onCreate() //Awake
	{
		objectName = OBJECT_NAME;
		objectTooltip = OBJECT_TOOLTIP;
		// Seeds the eased distance so that algorithm 1 does not start from 0.
		current_distance = _distance;
		foldOut = true;
		foldOutInspector = true;
		guiContent = new GUIContent(objectName, objectTooltip);
	}
	
	public override void onStart()
	{

	}
	#endregion
	
	#region Rotational properties

	/// <summary>
	/// Gets/Sets a rotation in the form of a Vector3
	/// </summary>
	public Vector3 rotation
	{
		get
		{
			return _rotation;
		}
		set
		{
			_rotation = value;
			// With topDown set, the angles are stored as given, including negative values and
			// values past 360.
			if (!topDown)
			{
				clampRotation();
			}
		}
	}
	#endregion
	
	public override void onUpdatePlaymode()
	{
	}

	public override void onUpdateAll() //Update
	{
		//push info to controller
		updatePos();
	}

	public override void onDrawGizmosSelected()
	{
	}

	private void clampRotation()
	{
		// C# % keeps the sign, so -30 stays -30 here; the branches below then turn it into 330.
		_rotation.x %= 360.0f;
		_current_rotation.x %= 360.0f;
		_rotation.y %= 360.0f;
		_current_rotation.y %= 360.0f;
		_rotation.z %= 360.0f;
		_current_rotation.z %= 360.0f;
		
		if (_rotation.x < 0.0f)
		{
			_rotation.x += 360.0f;
			_current_rotation.x += 360.0f;
			// Adding 360 to an Euler angle describes the same orientation, so this rewrites the
			// transform without turning it.
			cs.transform.rotation = Quaternion.Euler(new Vector3(cs.transform.rotation.eulerAngles.x + 360.0f, cs.transform.rotation.eulerAngles.y, cs.transform.rotation.eulerAngles.z));
			
		}
		if (_rotation.y < 0.0f)
		{
			_rotation.y += 360.0f;
			_current_rotation.y += 360.0f;
			cs.transform.rotation = Quaternion.Euler(new Vector3(cs.transform.rotation.eulerAngles.x, cs.transform.rotation.eulerAngles.y + 360.0f, cs.transform.rotation.eulerAngles.z));
			
		}
		if (_rotation.z < 0.0f)
		{
			_rotation.z += 360.0f;
			_current_rotation.z += 360.0f;
			cs.transform.rotation = Quaternion.Euler(new Vector3(cs.transform.rotation.eulerAngles.x, cs.transform.rotation.eulerAngles.y, cs.transform.rotation.eulerAngles.z + 360.0f));
			
		}
	}
	
	private void setRotation(Vector3 rotation)
	{
		// Nothing is applied when the target angles already equal the angles read from the
		// transform.
		if (_rotation == _current_rotation)
		{
			return;
		}
		
		// Rotate adds to the current orientation, which is why updatePos resets the transform to
		// identity first. The order value only decides which axis is turned first.
		Space space = around_world ? Space.World : Space.Self;
		switch(selectedRotateOrder)
		{
			case 0:
				cs.transform.Rotate(Vector3.right, rotation.x, space);
				cs.transform.Rotate(Vector3.up, rotation.y, space);
				cs.transform.Rotate(Vector3.forward, rotation.z, space);
				break;
			case 1:
				cs.transform.Rotate(Vector3.right, rotation.x, space);
				cs.transform.Rotate(Vector3.forward, rotation.z, space);
				cs.transform.Rotate(Vector3.up, rotation.y, space);
				break;
			case 2:
				cs.transform.Rotate(Vector3.up, rotation.y, space);
				cs.transform.Rotate(Vector3.right, rotation.x, space);
				cs.transform.Rotate(Vector3.forward, rotation.z, space);
				break;
			case 3:
				cs.transform.Rotate(Vector3.up, rotation.y, space);
				cs.transform.Rotate(Vector3.forward, rotation.z, space);
				cs.transform.Rotate(Vector3.right, rotation.x, space);
				break;
			case 4:
				cs.transform.Rotate(Vector3.forward, rotation.z, space);
				cs.transform.Rotate(Vector3.right, rotation.x, space);
				cs.transform.Rotate(Vector3.up, rotation.y, space);
				break;
			case 5:
				cs.transform.Rotate(Vector3.forward, rotation.z, space);
				cs.transform.Rotate(Vector3.up, rotation.y, space);
				cs.transform.Rotate(Vector3.right, rotation.x, space);
				break;
			default:
				break;
		}
		if (!topDown)
		{
			clampRotation();
		}
		// Records the target as applied, so the next comparison sees no pending change.
		_current_rotation = _rotation;
	}	
	

	public void updatePos()
	{
		if (useMouseScroll)
		{
			// The axis value is scaled by scrollSpeed, and invertScroll flips its sign. Page
			// Up/Down are read only when the wheel is off, and they move by scrollSpeed on each
			// frame the key is held.
			distance += Input.GetAxis("Mouse ScrollWheel") * scrollSpeed * (invertScroll ? -1 : 1);
		}
		else if (Input.GetKey(KeyCode.PageUp))
		{
			distance += scrollSpeed * (invertScroll ? -1 : 1);
		}
		else if (Input.GetKey(KeyCode.PageDown))
		{
			distance -= scrollSpeed * (invertScroll ? -1 : 1);
		}
		
		// With min 10 and max 30, a distance of 35 becomes 30 and a distance of 4 becomes 10.
		distance = Mathf.Min(Mathf.Max(distance, minDistance), maxDistance);

		// Reading back the transform means manual changes, or the previous frame's easing, count
		// as the current angles.
		_current_rotation = cs.transform.rotation.eulerAngles;
		slerpRotationFix();

		switch (selectedAlgorithm)
		{
			case 0:
				if (_current_rotation != _rotation)
				{
					// The reset lets setRotation build the full rotation from zero instead of
					// adding to the old one.
					cs.transform.rotation = Quaternion.identity;
				}
				setRotation(_rotation);
				// Steps back _distance units from the target, opposite to the camera's forward
				// vector.
				cs.transform.position = cs.targetTransform.position - cs.transform.forward * _distance;
				current_distance = Mathf.Max(Mathf.Min(_distance, maxDistance), minDistance);
				break;
			case 1:
				if (_current_rotation != _rotation)
				{
					cs.transform.rotation = Quaternion.identity;
				}
				setRotation(Math.Vector3Lerp(_current_rotation, _rotation, Time.deltaTime));
				// The distance is eased toward the same clamped value that algorithm 0 uses
				// directly.
				current_distance = Math.Lerp(current_distance, Mathf.Max(Mathf.Min(_distance, maxDistance), minDistance), Time.deltaTime);
				cs.transform.position = cs.targetTransform.position - cs.transform.forward * current_distance;
				break;
				
			default:
				Debug.LogError("Something went wrong in CameraController algorithm selection");
				break;
		}
		if (target != null && toggleConstraintToTarget)
		{
			// Adds the target's angles component by component after the position is set, so the
			// position is not recomputed for this extra turn.
			cs.transform.rotation = Quaternion.Euler(cs.transform.rotation.eulerAngles + target.transform.rotation.eulerAngles);
		}

		if (!topDown)
		{
			cropRotation();
		}
	}		
	
	//repairs rotation problems
	private void slerpRotationFix()
	{
		// When the two angles differ by more than 250 degrees, the current angle is shifted 360
		// toward the target so that easing takes the short way. For example, a current angle of
		// 350 and a target of 10 differ by 340, so the current angle becomes -10 and the gap
		// becomes 20.
		if (_rotation.x < _current_rotation.x)
		{
			if (Mathf.Abs(_current_rotation.x - _rotation.x) > 250.0f)
			{
				_current_rotation.x -= 360.0f;
			}
		}
		else if (_rotation.x > _current_rotation.x)
		{
			if (Mathf.Abs(_current_rotation.x - _rotation.x) > 250.0f)
			{
				_current_rotation.x += 360.0f;
			}
		}
		if (_rotation.y < _current_rotation.y)
		{
			if (Mathf.Abs(_current_rotation.y - _rotation.y) > 250.0f)
			{
				_current_rotation.y -= 360.0f;
			}
		}
		else if (_rotation.y > _current_rotation.y)
		{
			if (Mathf.Abs(_current_rotation.y - _rotation.y) > 250.0f)
			{
				_current_rotation.y += 360.0f;
			}
		}
		if (_rotation.z < _current_rotation.z)
		{
			if (Mathf.Abs(_current_rotation.z - _rotation.z) > 250.0f)
			{
				_current_rotation.z -= 360.0f;
			}
		}
		else if (_rotation.z > _current_rotation.z)
		{
			if (Mathf.Abs(_current_rotation.z - _rotation.z) > 250.0f)
			{
				_current_rotation.z += 360.0f;
			}
		}
	}

	public void cropRotation()
	{
		// The limited axis depends on the rotate order: X for orders 2 and 4, Y for orders 0 and
		// 5, Z for orders 1 and 3.
		if (selectedRotateOrder == 2 || selectedRotateOrder == 4)
		{
			// Values from 200 to 275 snap to 275 and values from 85 to 200 snap to 85, so the
			// angle stays within 85 degrees on either side of 0. For example, 250 becomes 275 and
			// 120 becomes 85.
			if (_rotation.x < 275 && _rotation.x > 200)
			{
				_rotation.x = 275;
				_current_rotation.x = 275;
				if (_rotation.x < 275 && _rotation.x >= 270)
				{
					cs.transform.rotation = Quaternion.Euler(new Vector3(275, cs.transform.rotation.eulerAngles.y, cs.transform.rotation.eulerAngles.z));
				}
			}
			if (_rotation.x > 85 && _rotation.x < 200)
			{
				_rotation.x = 85;
				_current_rotation.x = 85;
				if (_rotation.x > 85 && _rotation.x <= 90)
				{
					cs.transform.rotation = Quaternion.Euler(new Vector3(85, cs.transform.rotation.eulerAngles.y, cs.transform.rotation.eulerAngles.z));
				}
			}
		}
		else if (selectedRotateOrder == 0 || selectedRotateOrder == 5)
		{
			if (_rotation.y < 275 && _rotation.y > 200)
			{
				_rotation.y = 275;
				_current_rotation.y = 275;
				if (_rotation.y < 275 && _rotation.y >= 270)
				{
					cs.transform.rotation = Quaternion.Euler(new Vector3(cs.transform.rotation.eulerAngles.x, 275, cs.transform.rotation.eulerAngles.z));
				}
			}
			if (_rotation.y > 85 && _rotation.y < 200)
			{
				_rotation.y = 85;
				_current_rotation.y = 85;
				if (_rotation.y > 85 && _rotation.y <= 90)
				{
					cs.transform.rotation = Quaternion.Euler(new Vector3(cs.transform.rotation.eulerAngles.x, 85, cs.transform.rotation.eulerAngles.z));
				}
			}
		}
		else if (selectedRotateOrder == 1 || selectedRotateOrder == 3)
		{
			if (_rotation.z < 275 && _rotation.z > 200)
			{
				_rotation.z = 275;
				_current_rotation.z = 275;
				if (_rotation.z < 275 && _rotation.z >= 270)
				{
					cs.transform.rotation = Quaternion.Euler(new Vector3(cs.transform.rotation.eulerAngles.x, cs.transform.rotation.eulerAngles.z, 275));
				}
			}
			if (_rotation.z > 85 && _rotation.z < 200)
			{
				_rotation.z = 85;
				_current_rotation.z = 85;
				if (_rotation.z > 85 && _rotation.z <= 90)
				{
					cs.transform.rotation = Quaternion.Euler(new Vector3(cs.transform.rotation.eulerAngles.x, cs.transform.rotation.eulerAngles.z, 85));
				}
			}
		}
	}

}
