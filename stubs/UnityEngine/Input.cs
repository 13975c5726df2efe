// Stand-in for the Unity engine: Input, the mouse and keys as the host sets them, read per frame. Not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		// What the host has set so far.
		private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> pendingDown = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> pendingUp = new HashSet<KeyCode>();
		private static float mouseX, mouseY, pendingScroll;

		// What this frame sees.
		private static readonly HashSet<KeyCode> frameDown = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> frameUp = new HashSet<KeyCode>();
		private static float lastMouseX, lastMouseY, frameMoveX, frameMoveY, frameScroll;

		private const float mouseSensitivity = 0.1f;

		// ---- host controls ----

		public static void setMousePosition(float x, float y)
		{
			mouseX = x;
			mouseY = y;
		}

		public static void setKey(KeyCode key, bool down)
		{
			if (down && held.Add(key)) pendingDown.Add(key);
			else if (!down && held.Remove(key)) pendingUp.Add(key);
		}

		public static void setMouseButton(int button, bool down)
		{
			setKey(mouseKey(button), down);
		}

		/// Adds wheel movement; it is read as "Mouse ScrollWheel" in the next frame only.
		public static void setScroll(float amount)
		{
			pendingScroll += amount;
		}

		/// Lets go of everything without sending any Up, and forgets movement and scroll.
		public static void releaseAll()
		{
			held.Clear();
			pendingDown.Clear();
			pendingUp.Clear();
			frameDown.Clear();
			frameUp.Clear();
			pendingScroll = frameScroll = 0;
			frameMoveX = frameMoveY = 0;
			lastMouseX = mouseX;
			lastMouseY = mouseY;
		}

		// Called by the frame loop at the start of each frame.
		internal static void newFrame()
		{
			frameDown.Clear();
			frameUp.Clear();
			frameDown.UnionWith(pendingDown);
			frameUp.UnionWith(pendingUp);
			pendingDown.Clear();
			pendingUp.Clear();
			frameMoveX = mouseX - lastMouseX;
			frameMoveY = mouseY - lastMouseY;
			lastMouseX = mouseX;
			lastMouseY = mouseY;
			frameScroll = pendingScroll;
			pendingScroll = 0;
		}

		// ---- what scripts read ----

		public static Vector3 mousePosition
		{
			get { return new Vector3(mouseX, mouseY, 0); }
		}

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return frameDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return frameUp.Contains(key); }

		public static bool GetKey(string name) { return GetKey(keyNamed(name)); }

		public static bool GetMouseButton(int button) { return GetKey(mouseKey(button)); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(mouseKey(button)); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(mouseKey(button)); }

		public static bool GetButton(string name) { return GetKey(buttonKey(name)); }
		public static bool GetButtonDown(string name) { return GetKeyDown(buttonKey(name)); }
		public static bool GetButtonUp(string name) { return GetKeyUp(buttonKey(name)); }

		public static float GetAxis(string name)
		{
			switch (name)
			{
				case "Mouse X": return frameMoveX * mouseSensitivity;
				case "Mouse Y": return frameMoveY * mouseSensitivity;
				case "Mouse ScrollWheel": return frameScroll;
			}
			// Only the three mouse axes exist here, so Unity's default Horizontal and Vertical
			// axes throw.
			throw new ArgumentException("Input Axis " + name + " is not setup.");
		}

		// ---- names ----

		private static KeyCode mouseKey(int button)
		{
			// Only buttons 0 to 2 are known; Unity also reads higher mouse buttons.
			if (button < 0 || button > 2) throw new ArgumentException("Invalid mouse button " + button);
			return KeyCode.Mouse0 + button;
		}

		private static KeyCode buttonKey(string name)
		{
			// Fire1 is the left mouse button alone, where Unity's default input settings also bind
			// it to left Ctrl.
			if (name == "Fire1") return KeyCode.Mouse0;
			throw new ArgumentException("Input Button " + name + " is not setup.");
		}

		private static readonly Dictionary<string, KeyCode> named = new Dictionary<string, KeyCode>
		{
			{ "up", KeyCode.UpArrow }, { "down", KeyCode.DownArrow }, { "left", KeyCode.LeftArrow }, { "right", KeyCode.RightArrow },
		};

		private static KeyCode keyNamed(string name)
		{
			KeyCode key;
			if (named.TryGetValue(name, out key)) return key;
			// Beyond the arrows, single letters and mouse 0 to 2, no names are known, so "space"
			// or "escape" throw here although Unity accepts them.
			if (name.Length == 1 && name[0] >= 'a' && name[0] <= 'z') return KeyCode.A + (name[0] - 'a');
			if (name.StartsWith("mouse ") && name.Length == 7 && name[6] >= '0' && name[6] <= '2')
				return KeyCode.Mouse0 + (name[6] - '0');
			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}
	}
}
