// Stand-in for the Unity engine: Quaternion, a rotation (Euler order Z, then X, then Y). Not the engine.
using System;

namespace UnityEngine
{
	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		// A turn of angle degrees about axis, clockwise when looking along the axis (left-handed).
		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			Vector3 n = axis.normalized;
			if (n.sqrMagnitude == 0f) return identity;
			double half = angle * Math.PI / 360.0;
			float s = (float)Math.Sin(half);
			return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(half));
		}

		// Turns z degrees about Z, then x degrees about X, then y degrees about Y.
		public static Quaternion Euler(float x, float y, float z)
		{
			Quaternion qx = AngleAxis(x, Vector3.right);
			Quaternion qy = AngleAxis(y, Vector3.up);
			Quaternion qz = AngleAxis(z, Vector3.forward);
			return qy * qx * qz;
		}

		public static Quaternion Euler(Vector3 euler)
		{
			return Euler(euler.x, euler.y, euler.z);
		}

		// The angles that Euler turns back into this rotation, each in [0, 360).
		public Vector3 eulerAngles
		{
			get
			{
				// Rows of the rotation matrix that are needed. With R = Ry * Rx * Rz:
				// R12 = -sin x, |(R02, R22)| = cos x, R02/R22 = tan y, R10/R11 = tan z (when cos x > 0).
				double qx = x, qy = y, qz = z, qw = w;
				double n = qx * qx + qy * qy + qz * qz + qw * qw;
				if (n == 0.0) return Vector3.zero;
				double s = 2.0 / n;
				double m00 = 1.0 - s * (qy * qy + qz * qz);
				double m02 = s * (qx * qz + qw * qy);
				double m10 = s * (qx * qy + qw * qz);
				double m11 = 1.0 - s * (qx * qx + qz * qz);
				double m12 = s * (qy * qz - qw * qx);
				double m20 = s * (qx * qz - qw * qy);
				double m22 = 1.0 - s * (qx * qx + qy * qy);

				double cosX = Math.Sqrt(m02 * m02 + m22 * m22);
				double ax = Math.Atan2(-m12, cosX);
				double ay, az;
				if (cosX > 1e-6)
				{
					ay = Math.Atan2(m02, m22);
					az = Math.Atan2(m10, m11);
				}
				else
				{
					// Looking straight up or down: Y and Z turn about the same line; put it all in Y.
					ay = Math.Atan2(-m20, m00);
					az = 0.0;
				}
				return new Vector3(wrap(ax), wrap(ay), wrap(az));
			}
		}

		// Radians to degrees in [0, 360).
		static float wrap(double radians)
		{
			double d = radians * 180.0 / Math.PI;
			d %= 360.0;
			if (d < 0.0) d += 360.0;
			else if (d == 0.0) d = 0.0; // no -0
			float f = (float)d;
			return f >= 360f ? 0f : f;
		}

		// The rotation that turns Vector3.forward onto forward, with its up as close to upwards as it can be.
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			Vector3 f = forward.normalized;
			if (f.sqrMagnitude == 0f) return identity;
			Vector3 r = Vector3.Cross(upwards, f);
			if (r.sqrMagnitude < 1e-12f)
			{
				// forward is along upwards: take the right axis (or forward) without its part along f.
				r = Vector3.right - f * Vector3.Dot(f, Vector3.right);
				if (r.sqrMagnitude < 1e-6f) r = Vector3.forward - f * Vector3.Dot(f, Vector3.forward);
			}
			r = r.normalized;
			Vector3 u = Vector3.Cross(f, r);
			return fromColumns(r, u, f);
		}

		public static Quaternion LookRotation(Vector3 forward)
		{
			return LookRotation(forward, Vector3.up);
		}

		// The rotation whose matrix has the columns r, u, f (the images of right, up and forward).
		static Quaternion fromColumns(Vector3 r, Vector3 u, Vector3 f)
		{
			double m00 = r.x, m10 = r.y, m20 = r.z;
			double m01 = u.x, m11 = u.y, m21 = u.z;
			double m02 = f.x, m12 = f.y, m22 = f.z;
			double trace = m00 + m11 + m22;
			double qx, qy, qz, qw;
			if (trace > 0.0)
			{
				double s = Math.Sqrt(trace + 1.0) * 2.0;
				qw = s / 4.0;
				qx = (m21 - m12) / s;
				qy = (m02 - m20) / s;
				qz = (m10 - m01) / s;
			}
			else if (m00 > m11 && m00 > m22)
			{
				double s = Math.Sqrt(1.0 + m00 - m11 - m22) * 2.0;
				qw = (m21 - m12) / s;
				qx = s / 4.0;
				qy = (m01 + m10) / s;
				qz = (m02 + m20) / s;
			}
			else if (m11 > m22)
			{
				double s = Math.Sqrt(1.0 + m11 - m00 - m22) * 2.0;
				qw = (m02 - m20) / s;
				qx = (m01 + m10) / s;
				qy = s / 4.0;
				qz = (m12 + m21) / s;
			}
			else
			{
				double s = Math.Sqrt(1.0 + m22 - m00 - m11) * 2.0;
				qw = (m10 - m01) / s;
				qx = (m02 + m20) / s;
				qy = (m12 + m21) / s;
				qz = s / 4.0;
			}
			return normalize(qx, qy, qz, qw);
		}

		static Quaternion normalize(double qx, double qy, double qz, double qw)
		{
			double n = Math.Sqrt(qx * qx + qy * qy + qz * qz + qw * qw);
			if (n < 1e-12) return identity;
			return new Quaternion((float)(qx / n), (float)(qy / n), (float)(qz / n), (float)(qw / n));
		}

		public static float Dot(Quaternion a, Quaternion b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		}

		// The angle in degrees of the turn that takes a to b.
		public static float Angle(Quaternion a, Quaternion b)
		{
			// The turn from a to b is conj(a) * b; its angle is 2 atan2(|vector part|, |w|).
			double dw = (double)a.w * b.w + (double)a.x * b.x + (double)a.y * b.y + (double)a.z * b.z;
			double dx = (double)a.w * b.x - (double)b.w * a.x - ((double)a.y * b.z - (double)a.z * b.y);
			double dy = (double)a.w * b.y - (double)b.w * a.y - ((double)a.z * b.x - (double)a.x * b.z);
			double dz = (double)a.w * b.z - (double)b.w * a.z - ((double)a.x * b.y - (double)a.y * b.x);
			double v = Math.Sqrt(dx * dx + dy * dy + dz * dz);
			return (float)(2.0 * Math.Atan2(v, Math.Abs(dw)) * 180.0 / Math.PI);
		}

		// Blends a towards b by t (clamped to [0, 1]) the short way round, and normalizes.
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp(t, 0f, 1f);
			double sign = Dot(a, b) < 0f ? -1.0 : 1.0;
			double u = 1.0 - t;
			return normalize(a.x * u + b.x * sign * t, a.y * u + b.y * sign * t,
				a.z * u + b.z * sign * t, a.w * u + b.w * sign * t);
		}

		public static Quaternion Inverse(Quaternion q)
		{
			float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
			if (n == 0f) return q;
			return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
		}

		// a * b turns by b first, then by a.
		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		// Turns the vector v by q.
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			// v' = v + w t + (q.xyz x t), where t = 2 (q.xyz x v).
			Vector3 qv = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(qv, v) * 2f;
			return v + t * q.w + Vector3.Cross(qv, t);
		}
	}
}
