/*
 * Keeps this object's X and Z but copies Y from the TileController's height transform. It does
 * this in Awake, Start and every Update, in the editor as well as in play.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SetRootHeight : MonoBehaviour {

	private Transform thisTransform;
	[SerializeField]
	private TileController tileController;
	[SerializeField]
	private Transform heightTransform;
	[SerializeField]
	private Transform myParent;

	void Awake () {
		thisTransform = transform;
		tileController = TileController.getInstance(false);
		heightTransform = tileController.getHeightTransform();
		myParent = thisTransform.parent;
		// Unlike Start and Update, this first placement does not need a parent, only the height
		// transform.
		if(heightTransform != null)
			thisTransform.position = new Vector3(thisTransform.position.x, heightTransform.position.y, thisTransform.position.z);
	}

	void Start () {
		if(heightTransform == null) {
			return;
		}

		if(myParent == null) {
			return;
		}

		thisTransform.position = new Vector3(thisTransform.position.x, heightTransform.position.y, thisTransform.position.z);
	}

	void Update () {
		if(heightTransform == null) {
			return;
		}

		if(myParent == null) {
			return;
		}

		thisTransform.position = new Vector3(thisTransform.position.x, heightTransform.position.y, thisTransform.position.z);
	}
}
