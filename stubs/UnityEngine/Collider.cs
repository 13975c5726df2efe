// Stand-in for the Unity engine: Collider, the base of the shapes that Physics tests against. Not the engine.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;

		/// Takes part in physics: not destroyed, on an active object.
		internal bool live
		{
			get { return !destroyed && gameObject != null && gameObject.activeInHierarchy; }
		}

		/// Distance along the ray (unit direction) where it enters the shape. A ray that starts
		/// inside the shape does not hit it.
		internal virtual bool raycast(Ray ray, out float distance)
		{
			distance = 0;
			return false;
		}

		/// Whether the shape and the sphere touch.
		internal virtual bool overlapsSphere(Vector3 point, float radius)
		{
			return false;
		}

		/// The world-axis-aligned box around the shape.
		internal virtual void worldBounds(out Vector3 min, out Vector3 max)
		{
			min = max = transform.position;
		}

		// ---- geometry shared by the shapes ----

		/// The world vector that a local offset from a local point becomes (rotation and scale).
		internal Vector3 worldOffset(Vector3 localPoint, Vector3 localOffset)
		{
			return transform.TransformPoint(localPoint + localOffset) - transform.TransformPoint(localPoint);
		}

		internal static bool raySphere(Vector3 origin, Vector3 dir, Vector3 centre, float radius, out float distance)
		{
			distance = 0;
			Vector3 m = origin - centre;
			float b = Vector3.Dot(m, dir);
			float c = Vector3.Dot(m, m) - radius * radius;
			if (c < 0) return false;
			float disc = b * b - c;
			if (disc < 0) return false;
			distance = -b - MathF.Sqrt(disc);
			return distance >= 0;
		}

		internal static float comp(Vector3 v, int i)
		{
			return i == 0 ? v.x : i == 1 ? v.y : v.z;
		}
	}
}
