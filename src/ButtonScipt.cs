using UnityEngine;

/// <summary>
/// A clickable 3D button: a click on its collider sends OnButtonPress(value) to sendMessageObject.
/// It keeps the position and scale it was created with and eases back to them, so a button that is
/// moved to the origin at scale zero pops into place.
/// </summary>
public class ButtonScipt : MonoBehaviour {
	public GameObject sendMessageObject;
	public string value;
	
	// Share of the remaining way covered per second.
	private const float POP_SPEED = 10f;
	
	private Vector3 targetPosition;
	private Vector3 targetScale;
	
	void Awake() {
		targetPosition = transform.position;
		targetScale = transform.localScale;
	}
	
	void Update() {
		float t = Mathf.Min(Time.deltaTime * POP_SPEED, 1f);
		transform.position = Vector3.Lerp(transform.position, targetPosition, t);
		transform.localScale = Vector3.Lerp(transform.localScale, targetScale, t);
	}
	
	// On release, so the press that started a video is not read as a skip while it is held.
	void OnMouseUp() {
		sendMessageObject.SendMessage("OnButtonPress", value);
	}
}
