// Stand-in for the Unity engine: SphereCollider, a ball around a centre, scaled by its transform's largest scale. Not the engine.
using System;

namespace UnityEngine
{
	public class SphereCollider : Collider
	{
		public Vector3 center = new Vector3(0, 0, 0);
		public float radius = 0.5f;

		private void ball(out Vector3 c, out float r)
		{
			c = transform.TransformPoint(center);
			float scale = MathF.Max(worldOffset(center, new Vector3(1, 0, 0)).magnitude,
				MathF.Max(worldOffset(center, new Vector3(0, 1, 0)).magnitude,
					worldOffset(center, new Vector3(0, 0, 1)).magnitude));
			r = MathF.Abs(radius) * scale;
		}

		internal override bool raycast(Ray ray, out float distance)
		{
			Vector3 c;
			float r;
			ball(out c, out r);
			return raySphere(ray.origin, ray.direction, c, r, out distance);
		}

		internal override bool overlapsSphere(Vector3 point, float radius)
		{
			Vector3 c;
			float r;
			ball(out c, out r);
			return (point - c).magnitude <= r + radius;
		}

		internal override void worldBounds(out Vector3 min, out Vector3 max)
		{
			Vector3 c;
			float r;
			ball(out c, out r);
			min = c - new Vector3(r, r, r);
			max = c + new Vector3(r, r, r);
		}
	}
}
