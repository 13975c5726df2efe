/*
 * Camera add-on that tries to keep the segment between the target and the camera clear on each
 * play-mode update. The two flags select the behaviour. One casts a ray from the target toward the
 * camera and pulls the camera in to the first hit. The other turns off the renderer of every hit
 * on that segment and keeps the hits in oldHits so they can be shown again on the next pass. When
 * passed true, each setter clears the other flag and returns its argument for the caller to store.
 */
using UnityEngine;

public class CameraAvoidObstacles : CameraObject
{
	#region GUIContent
	/// <summary>
	/// Entries are in the same order as the SELECTION_ constants, so an index into this array
	/// equals one of those values.
	/// </summary>
	public readonly static GUIContent[] options = new GUIContent[] { new GUIContent("None", "Nothing will happen"),
	new GUIContent("Move camera to nearest point", "Moves the camera to the nearest non-occluded point"),
	new GUIContent("Toggle object visibility", "Disables rendering of all objects that occlude between the camera and character") };
	#endregion

	public const string OBJECT_NAME = "Avoid Obstacles";
	public const string OBJECT_TOOLTIP = "Adds object avoidance to the camera. When enabled, the camera automatically avoids objects between the player and the camera.";
	public const int SELECTION_NONE = 0,
		SELECTION_RAYCAST_NEAREST = 1,
		SELECTION_TOGGLE_VISIBILITY = 2;

	#region Serialized fields
	[SerializeField]
	private int _selectedOption;
	[SerializeField]
	public bool useMoveCameraToNearestPoint, useToggleVisible;
	/// <summary>
	/// Hits whose renderers were turned off on the last toggleVisible pass; they are re-enabled at
	/// the start of the next pass.
	/// </summary>
	[SerializeField]
	public RaycastHit[] oldHits = new RaycastHit[0];
	#endregion
	// Use this for initialization

	public override void onCreate()
	{
		objectName = OBJECT_NAME;
		objectTooltip = OBJECT_TOOLTIP;
		guiContent = new GUIContent(objectName, objectTooltip);
	}

	#region Activation

	protected override void onEnabled()
	{
		base.onEnabled();
	}

	protected override void onDisabled()
	{
		base.onDisabled();
	}
	#endregion
	public override void onStart()
	{
	}

	public override void onLateUpdatePlaymode()
	{
	}

	/// <summary>
	/// Both steps can run in one frame; moving first shortens the ray that the toggle pass then
	/// casts.
	/// </summary>
	public override void onUpdatePlaymode()
	{
		if (useMoveCameraToNearestPoint)
		{
			moveToNearestPoint();
		}
		if (useToggleVisible)
		{
			toggleVisible();
		}
	}

	private void toggleVisible()
	{
		Vector3 direction = cs.transform.position - cs.targetTransform.position;
		Ray ray = new Ray(cs.targetTransform.position, direction);
		RaycastHit[] hits = Physics.RaycastAll(ray, direction.magnitude);
		// The previous hits are re-enabled before the new ones are hidden, so an object that still
		// blocks the view ends up disabled and one that no longer blocks is shown again.
		foreach (RaycastHit hit in oldHits)
		{
			hit.collider.gameObject.renderer.enabled = true;
		}
		foreach (RaycastHit hit in hits)
		{
			hit.collider.gameObject.renderer.enabled = false;
		}
		oldHits = hits;
	}

	private void moveToNearestPoint()
	{
		RaycastHit hit;
		Vector3 direction = cs.transform.position - cs.targetTransform.position;
		Ray ray = new Ray(cs.targetTransform.position, direction);
		if (Physics.Raycast(ray, out hit, direction.magnitude))
		{
			// Places the camera hit.distance back from the target along the camera's own forward
			// vector; this lands on the hit point only when forward points at the target.
			cs.transform.position = cs.targetTransform.position - cs.transform.forward * hit.distance;
		}
	}
	public override void onUpdateAll()
	{
	}

	public override void onDrawGizmosSelected()
	{
	}

	/// <summary>
	/// Turning this option on clears useToggleVisible and shows what it hid. The argument is
	/// returned unchanged.
	/// </summary>
	public bool setCameraToNearestPoint(bool set)
	{
		if (set)
		{
			useToggleVisible = false;
			foreach (RaycastHit hit in oldHits)
			{
				hit.collider.gameObject.renderer.enabled = true;
			}
			// Emptied because those renderers have just been shown again.
			oldHits = new RaycastHit[0];
		}
		return set;
	}

	public bool setToggleVisible(bool set)
	{
		if (set)
		{
			useMoveCameraToNearestPoint = false;
		}
		return set;
	}

	public int selectedOption
	{
		get
		{
			return _selectedOption;
		}
		set
		{
			_selectedOption = value;
		}
	}
}
