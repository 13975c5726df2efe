// Stand-in for the Unity engine: KeyCode, the keys and mouse buttons Input knows. Not the engine.
namespace UnityEngine
{
	public enum KeyCode
	{
		None,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, LeftArrow, RightArrow,
		Space, Return, Escape, Pause, PageUp, PageDown,
		Mouse0, Mouse1, Mouse2,
	}
}
