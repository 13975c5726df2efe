// Stand-in for the Unity engine: BoxCollider, a box of a size around a centre in its transform's space. Not the engine.
using System;

namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public Vector3 center = new Vector3(0, 0, 0);
		public Vector3 size = new Vector3(1, 1, 1);

		// World centre and the three world half-edge vectors.
		private void frame(out Vector3 c, out Vector3 ax, out Vector3 ay, out Vector3 az)
		{
			c = transform.TransformPoint(center);
			ax = worldOffset(center, new Vector3(size.x * 0.5f, 0, 0));
			ay = worldOffset(center, new Vector3(0, size.y * 0.5f, 0));
			az = worldOffset(center, new Vector3(0, 0, size.z * 0.5f));
		}

		internal override bool raycast(Ray ray, out float distance)
		{
			// In the transform's local space the box is axis-aligned; the line keeps its parameter.
			distance = 0;
			Vector3 o = transform.InverseTransformPoint(ray.origin);
			Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
			float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float half = MathF.Abs(comp(size, i)) * 0.5f;
				float lo = comp(center, i) - half, hi = comp(center, i) + half;
				if (comp(d, i) == 0)
				{
					if (comp(o, i) < lo || comp(o, i) > hi) return false;
					continue;
				}
				float t1 = (lo - comp(o, i)) / comp(d, i), t2 = (hi - comp(o, i)) / comp(d, i);
				enter = MathF.Max(enter, MathF.Min(t1, t2));
				exit = MathF.Min(exit, MathF.Max(t1, t2));
			}
			if (!(enter <= exit) || enter < 0) return false;
			distance = enter;
			return true;
		}

		internal override bool overlapsSphere(Vector3 point, float radius)
		{
			Vector3 c, ax, ay, az;
			frame(out c, out ax, out ay, out az);
			Vector3 closest = c + along(point - c, ax) + along(point - c, ay) + along(point - c, az);
			return (point - closest).magnitude <= radius;
		}

		// The part of v along a half-edge, kept within the box.
		private static Vector3 along(Vector3 v, Vector3 halfEdge)
		{
			float len = halfEdge.magnitude;
			if (len <= 0) return new Vector3(0, 0, 0);
			Vector3 u = halfEdge / len;
			return u * Math.Clamp(Vector3.Dot(v, u), -len, len);
		}

		internal override void worldBounds(out Vector3 min, out Vector3 max)
		{
			Vector3 c, ax, ay, az;
			frame(out c, out ax, out ay, out az);
			Vector3 e = new Vector3(
				MathF.Abs(ax.x) + MathF.Abs(ay.x) + MathF.Abs(az.x),
				MathF.Abs(ax.y) + MathF.Abs(ay.y) + MathF.Abs(az.y),
				MathF.Abs(ax.z) + MathF.Abs(ay.z) + MathF.Abs(az.z));
			min = c - e;
			max = c + e;
		}
	}
}
