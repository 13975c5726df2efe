/*
 * Runs in the editor as well as in play. On Start and on every Update it turns the parent to face
 * horizontally away from the tile root and moves this object onto the root's position. If the root
 * or the parent is missing, it does nothing.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SetRoot : MonoBehaviour {
	private Transform thisTransform;
	[SerializeField]
	private TileController tileController;
	[SerializeField]
	private Transform rootTransform;
	[SerializeField]
	private Transform myParent;

	void Awake () {
		thisTransform = transform;
		tileController = TileController.getInstance(false);
		rootTransform = tileController.getRootTransform();
		myParent = thisTransform.parent;
	}

	// Use this for initialization
	void Start () {
		if(rootTransform == null) {
			return;
		}

		if(myParent == null) {
			return;
		}

		Vector3 centerPosition = myParent.position - rootTransform.position;

		// Zeroing Y limits the turn to yaw. For example, with the parent at (3,5,4) and the root
		// at the origin, the direction is (3,0,4) and the parent looks at (6,5,8).
		centerPosition.y = 0;

		myParent.LookAt(myParent.position + centerPosition);

		thisTransform.position = rootTransform.position;
	}
	
	// Update is called once per frame
	void Update () {


		if(rootTransform == null) {
			return;
		}

		if(myParent == null) {
			return;
		}

		Vector3 centerPosition = myParent.position - rootTransform.position;

		centerPosition.y = 0;

		myParent.LookAt(myParent.position + centerPosition);

		 thisTransform.position = rootTransform.position;
	}
}
