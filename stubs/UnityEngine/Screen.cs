// Stand-in for the Unity engine: Screen, a fixed 640x480 screen that keeps showCursor and fullScreen. Not the engine.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get { return 640; } }
		public static int height { get { return 480; } }
		public static bool showCursor = true;
		public static bool fullScreen = false;
	}
}
