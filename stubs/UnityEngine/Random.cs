// Stand-in for the Unity engine: Random, one source of random numbers for the whole process. Not the engine.
using System;

namespace UnityEngine
{
	public static class Random
	{
		static System.Random source = new System.Random();

		// From min up to but not including max; min when the range is empty.
		public static int Range(int min, int max)
		{
			if (max <= min) return min;
			return source.Next(min, max);
		}

		// From min to max, both included.
		public static float Range(float min, float max)
		{
			return min + (max - min) * value01();
		}

		// A point on the sphere of radius 1, evenly spread.
		public static Vector3 onUnitSphere
		{
			get
			{
				double z = source.NextDouble() * 2.0 - 1.0;
				double phi = source.NextDouble() * 2.0 * Math.PI;
				double r = Math.Sqrt(1.0 - z * z);
				return new Vector3((float)(r * Math.Cos(phi)), (float)(r * Math.Sin(phi)), (float)z);
			}
		}

		// A point in the ball of radius 1, evenly spread.
		public static Vector3 insideUnitSphere
		{
			get { return onUnitSphere * (float)Math.Cbrt(value01()); }
		}

		// A number in [0, 1] with 1 included.
		static float value01()
		{
			return (float)(source.Next(0, int.MaxValue) / (double)(int.MaxValue - 1));
		}
	}
}
