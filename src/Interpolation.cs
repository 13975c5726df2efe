/// <summary>
/// Interpolation curves for the camera package.
/// </summary>
public class Interpolation
{
	/// <summary>
	/// Eases t in 0..1 in and out: 0 and 1 stay put, 0.5 stays 0.5, and the slope is 0 at both ends.
	/// </summary>
	public static float smoothStep(float t)
	{
		return t * t * (3 - 2 * t);
	}
}
