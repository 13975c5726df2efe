// Stand-in for the Unity engine: Ray, an origin and a unit direction. Not the engine.
namespace UnityEngine
{
	public struct Ray
	{
		private Vector3 dir;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.dir = direction.normalized;
		}

		public Vector3 origin { get; set; }

		public Vector3 direction
		{
			get { return dir; }
			set { dir = value.normalized; }
		}

		public Vector3 GetPoint(float distance)
		{
			return origin + dir * distance;
		}
	}
}
