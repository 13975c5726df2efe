// Stand-in for the Unity engine: Mathf, float maths helpers. Not the engine.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public static float Abs(float f) { return Math.Abs(f); }

		public static float Min(float a, float b) { return a < b ? a : b; }

		public static float Max(float a, float b) { return a > b ? a : b; }

		public static float Clamp(float value, float min, float max)
		{
			if (value < min) return min;
			if (value > max) return max;
			return value;
		}

		public static float Floor(float f) { return (float)Math.Floor(f); }

		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }

		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }

		// 1 for zero and above, -1 below.
		public static float Sign(float f) { return f >= 0f ? 1f : -1f; }

		// Goes from 0 up to length and back down as t grows, over and over.
		public static float PingPong(float t, float length)
		{
			if (length <= 0f) return 0f;
			float period = length * 2f;
			float m = t - (float)Math.Floor(t / period) * period;
			return length - Math.Abs(m - length);
		}
	}
}
