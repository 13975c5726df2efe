// Stand-in for the Unity engine: Collider, the base of the shapes that Physics tests against. Not the engine.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;

		/// Takes part in physics: enabled, not destroyed, on an active object.
		internal bool live
		{
			get { return enabled && !destroyed && gameObject != null && gameObject.activeInHierarchy; }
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

		internal static Vector3 closestOnSegment(Vector3 p, Vector3 a, Vector3 b)
		{
			Vector3 ab = b - a;
			float len2 = Vector3.Dot(ab, ab);
			if (len2 <= 0) return a;
			float s = Math.Clamp(Vector3.Dot(p - a, ab) / len2, 0f, 1f);
			return a + ab * s;
		}

		internal static float comp(Vector3 v, int i)
		{
			return i == 0 ? v.x : i == 1 ? v.y : v.z;
		}

		internal static Vector3 unitAxis(int i)
		{
			return new Vector3(i == 0 ? 1 : 0, i == 1 ? 1 : 0, i == 2 ? 1 : 0);
		}

		internal static Vector3 min3(Vector3 a, Vector3 b)
		{
			return new Vector3(MathF.Min(a.x, b.x), MathF.Min(a.y, b.y), MathF.Min(a.z, b.z));
		}

		internal static Vector3 max3(Vector3 a, Vector3 b)
		{
			return new Vector3(MathF.Max(a.x, b.x), MathF.Max(a.y, b.y), MathF.Max(a.z, b.z));
		}
	}
}
