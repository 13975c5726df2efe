//
// Drop this somewhere in your scene and attach a Transform object to Target.
//
// If your target is a transform that doesn't change its position after being instantiated
// (AKA you never set its .position) you can set 'initOnly' to true so the target's position
// will only be taken once when the game is initialized -- this will save some cpu so you
// should consider doing it.
//

using UnityEngine;


/// <summary>
/// Also runs while editing, so the object tracks its target in the scene.
/// </summary>
[ExecuteInEditMode]
public class Follower : MonoBehaviour
{
	private Transform	thisTransform;

	public Transform	target;
	public bool			initOnly;


	public Follower()
	{

	}

	private void Awake()
	{
		thisTransform = transform;
	}

	private void Start()
	{
		thisTransform.position = target.transform.position;
	}

	private void Update()
	{
		// With initOnly set, only Start copies the position, so later target moves are ignored.
		if (initOnly) {
			return;
		}
		thisTransform.position = target.transform.position;
	}
}
