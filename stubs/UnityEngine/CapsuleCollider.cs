// Stand-in for the Unity engine: CapsuleCollider, a rounded cylinder along a local axis (Y by default). Not the engine.
using System;

namespace UnityEngine
{
	public class CapsuleCollider : Collider
	{
		public Vector3 center = new Vector3(0, 0, 0);
		public float radius = 0.5f;
		public float height = 2;
		public int direction = 1; // 0 = X, 1 = Y, 2 = Z

		// The segment between the two end-ball centres, and the radius, in world space.
		private void shape(out Vector3 a, out Vector3 b, out float r)
		{
			Vector3 c = transform.TransformPoint(center);
			float[] scale = new float[3];
			for (int i = 0; i < 3; i++)
			{
				scale[i] = worldOffset(center, unitAxis(i)).magnitude;
			}
			Vector3 axis = worldOffset(center, unitAxis(direction));
			float radial = MathF.Max(scale[(direction + 1) % 3], scale[(direction + 2) % 3]);
			r = MathF.Abs(radius) * radial;
			float half = MathF.Max(MathF.Abs(height) * scale[direction] * 0.5f - r, 0);
			Vector3 u = scale[direction] > 0 ? axis / scale[direction] : new Vector3(0, 0, 0);
			a = c - u * half;
			b = c + u * half;
		}

		internal override bool raycast(Ray ray, out float distance)
		{
			Vector3 a, b;
			float r;
			shape(out a, out b, out r);
			distance = 0;
			Vector3 o = ray.origin, d = ray.direction;
			if ((o - closestOnSegment(o, a, b)).magnitude < r) return false;

			// The capsule is two balls and the cylinder between them: the nearest entry of the three.
			bool hit = false;
			float best = float.PositiveInfinity, t;
			if (raySphere(o, d, a, r, out t)) { hit = true; best = MathF.Min(best, t); }
			if (raySphere(o, d, b, r, out t)) { hit = true; best = MathF.Min(best, t); }
			Vector3 ab = b - a;
			float len = ab.magnitude;
			if (len > 0)
			{
				Vector3 u = ab / len, m = o - a;
				Vector3 dp = d - u * Vector3.Dot(d, u), mp = m - u * Vector3.Dot(m, u);
				float qa = Vector3.Dot(dp, dp), qb = Vector3.Dot(mp, dp), qc = Vector3.Dot(mp, mp) - r * r;
				float disc = qb * qb - qa * qc;
				if (qa > 0 && disc >= 0)
				{
					t = (-qb - MathF.Sqrt(disc)) / qa;
					float s = Vector3.Dot(m + d * t, u);
					if (t >= 0 && s >= 0 && s <= len) { hit = true; best = MathF.Min(best, t); }
				}
			}
			if (hit) distance = best;
			return hit;
		}

		internal override bool overlapsSphere(Vector3 point, float radius)
		{
			Vector3 a, b;
			float r;
			shape(out a, out b, out r);
			return (point - closestOnSegment(point, a, b)).magnitude <= r + radius;
		}

		internal override void worldBounds(out Vector3 min, out Vector3 max)
		{
			Vector3 a, b;
			float r;
			shape(out a, out b, out r);
			Vector3 e = new Vector3(r, r, r);
			min = min3(a, b) - e;
			max = max3(a, b) + e;
		}
	}
}
