// Stand-in for the Unity engine: the immediate GUI (GUI, GUIStyle, GUIContent, GUILayer, FlareLayer, ScaleMode); draws are recorded, not drawn. Not the engine.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ScaleMode { ScaleToFit }

	public class GUIStyle
	{
		public GUIStyle() { }
	}

	public class GUIContent
	{
		public GUIContent(string text, string tooltip) { }
	}

	public class GUILayer : Behaviour { }

	public class FlareLayer : Behaviour { }

	public static class GUI
	{
		// One thing drawn: its kind ("texture", "button", "box"), the texture's name or the text, and
		// where on the screen (y down from the top, the groups' offsets added), seen through clip.
		public sealed class Draw
		{
			public readonly string kind;
			public readonly string name;
			public readonly Rect rect;
			public readonly Rect clip;
			public readonly Color color;

			internal Draw(string kind, string name, Rect rect, Rect clip, Color color)
			{
				this.kind = kind;
				this.name = name;
				this.rect = rect;
				this.clip = clip;
				this.color = color;
			}

			public override string ToString() { return kind + " " + name + " " + rect; }
		}

		// This frame's draws, in the order made.
		public static List<Draw> draws = new List<Draw>();
		static readonly Stack<Rect> groups = new Stack<Rect>();

		public static int depth;
		public static Color color = Color.white;

		// The frame loop calls this before the OnGUI calls.
		internal static void beginFrame()
		{
			draws.Clear();
			groups.Clear();
		}

		static Rect clip { get { return groups.Count > 0 ? groups.Peek() : new Rect(0, 0, Screen.width, Screen.height); } }

		static Rect onScreen(Rect r)
		{
			Rect c = clip;
			return new Rect(c.x + r.x, c.y + r.y, r.width, r.height);
		}

		static Rect record(string kind, string name, Rect position)
		{
			Rect r = onScreen(position);
			draws.Add(new Draw(kind, name, r, clip, color));
			return r;
		}

		static string nameOf(Texture t) { return t == null ? null : t.name; }

		public static void DrawTexture(Rect position, Texture image) { record("texture", nameOf(image), position); }

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { record("texture", nameOf(image), position); }

		public static void Box(Rect position, Texture image) { record("box", nameOf(image), position); }

		public static bool Button(Rect position, Texture image, GUIStyle style) { return clicked(record("button", nameOf(image), position)); }

		public static bool Button(Rect position, string text) { return clicked(record("button", text, position)); }

		// The left button released over the button's visible part. The mouse's y goes up from the bottom.
		static bool clicked(Rect r)
		{
			Vector2 mouse = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			return Input.GetMouseButtonUp(0) && r.Contains(mouse) && clip.Contains(mouse);
		}

		// Later rects are placed from the group's corner and seen only inside it.
		public static void BeginGroup(Rect position) { groups.Push(onScreen(position)); }

		public static void EndGroup()
		{
			if (groups.Count == 0)
				Debug.LogError("EndGroup without a BeginGroup");
			else
				groups.Pop();
		}
	}
}
