using UnityEngine;

/// <summary>
/// Marks a GameObject as a camera target, as CameraCreation makes them. It holds no state: the
/// camera follows the target's transform.
/// </summary>
public class CameraTargetScript : MonoBehaviour
{
}
