// Stand-in for the Unity engine: RaycastHit, what a raycast found. Not the engine.
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Collider collider { get; set; }
		public Vector3 point { get; set; }
		public float distance { get; set; }
	}
}
