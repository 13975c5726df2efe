using UnityEngine;

/// <summary>
/// Small maths helpers for the camera package.
/// </summary>
public class Math
{
	public static float minMaxf(float value, float min, float max)
	{
		return Mathf.Min(Mathf.Max(value, min), max);
	}

	/// <summary>
	/// Linear interpolation; t is not clamped.
	/// </summary>
	public static float Lerp(float a, float b, float t)
	{
		return a + (b - a) * t;
	}

	public static Vector3 Vector3Lerp(Vector3 a, Vector3 b, float t)
	{
		return new Vector3(Lerp(a.x, b.x, t), Lerp(a.y, b.y, t), Lerp(a.z, b.z, t));
	}

	public static Vector3 crossProduct(Vector3 a, Vector3 b)
	{
		return Vector3.Cross(a, b);
	}
}
