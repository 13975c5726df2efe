/*
 * Moves this object over the ground from arrow or WASD keys and from middle-mouse dragging, then
 * clamps its world x and z to the area in movementLimit. In Update, keys move first, then the
 * drag, then the clamp, so the clamp always wins. lastMouse is saved last so the next frame's drag
 * uses only the mouse motion since this one.
 */
using UnityEngine;

public class KeyboardController : MonoBehaviour {
	private Transform thisTransform;
	
	/// <summary>
	/// x and y are the centre of the allowed area in world x and z, and width and height are its
	/// full sizes; with x 0 and width 100 the object stays between -50 and 50.
	/// </summary>
	public Rect movementLimit;
	public int movementSpeed = 10;
	public float mouseDamping = 10000;

	private Vector3 lastMouse = Vector3.zero;

    private void Awake() {
		thisTransform = transform;
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKey("up") || Input.GetKey("w")) {
			thisTransform.Translate(Vector3.forward * Time.deltaTime * movementSpeed);
		}
		if(Input.GetKey("left") || Input.GetKey("a")) {
			thisTransform.Translate(Vector3.left * Time.deltaTime * movementSpeed);
		}
		if(Input.GetKey("down") || Input.GetKey("s")) {
			thisTransform.Translate(-Vector3.forward * Time.deltaTime * movementSpeed);
		}
		if(Input.GetKey("right") || Input.GetKey("d")) {
			thisTransform.Translate(Vector3.right * Time.deltaTime * movementSpeed);
		}
		if(Input.GetMouseButton(2)) {
            // Mouse motion since the last frame, scaled and negated so the object moves against
            // the drag; speed 10, damping 10000 and 100 pixels give -0.1. It uses timeScale, not
            // deltaTime, so a paused game stops dragging.
            Vector3 delta = (Input.mousePosition - lastMouse) * movementSpeed / mouseDamping * -1 * Time.timeScale;

			// Screen y becomes forward motion, so the drag stays on the ground plane.
			thisTransform.Translate(delta.x, 0, delta.y);
		}

		if(thisTransform.position.x > movementLimit.x + movementLimit.width *0.5f) {
			thisTransform.position = new Vector3(movementLimit.x + movementLimit.width * 0.5f, 
				thisTransform.position.y, thisTransform.position.z);
		}
		if(thisTransform.position.x < movementLimit.x - movementLimit.width *0.5f) {
			thisTransform.position = new Vector3(movementLimit.x - movementLimit.width * 0.5f, 
				thisTransform.position.y, thisTransform.position.z);
		}
		if(thisTransform.position.z > movementLimit.y + movementLimit.height *0.5f) {
			thisTransform.position = new Vector3(thisTransform.position.x, 
				thisTransform.position.y, movementLimit.y + movementLimit.height * 0.5f);
		}
		if(thisTransform.position.z < movementLimit.y - movementLimit.height *0.5f) {
			thisTransform.position = new Vector3(thisTransform.position.x, 
				thisTransform.position.y, movementLimit.y - movementLimit.height * 0.5f);
		}

		lastMouse = Input.mousePosition;
	}

	private void OnDrawGizmos() {
		drawBoxGizmo(movementLimit);
	}

	private void drawBoxGizmo(Rect rect) {
		float width = rect.width;
		float height = 10;
		float depth = rect.height;

		Vector3 xDir = Vector3.right * width;
		Vector3 yDir = Vector3.up * height;
		Vector3 zDir = Vector3.forward * depth;


		// Top corner at the larger x and z; the rays trace the same centred area as the clamp,
		// from height 15 down to 5.
		Vector3 pos = new Vector3(rect.x + width / 2, 20 - height / 2f, rect.y + depth / 2);

		Vector3 destX = pos - xDir - yDir;
		Vector3 destZ = pos - zDir - yDir;

		Vector3 destXZ = destZ + yDir - xDir;


		Gizmos.color = Color.blue;
		Gizmos.DrawRay(pos, -xDir);
		Gizmos.DrawRay(pos, -yDir);
		Gizmos.DrawRay(pos, -zDir);

		Gizmos.DrawRay(destX, xDir);
		Gizmos.DrawRay(destX, yDir);
		Gizmos.DrawRay(destX, -zDir);

		Gizmos.DrawRay(destZ, -xDir);
		Gizmos.DrawRay(destZ, yDir);
		Gizmos.DrawRay(destZ, zDir);

		Gizmos.DrawRay(destXZ, xDir);
		Gizmos.DrawRay(destXZ, -yDir);
		Gizmos.DrawRay(destXZ, zDir);
	}
}
