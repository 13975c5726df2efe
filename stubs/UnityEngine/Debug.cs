// Stand-in for the Unity engine: Debug (the log, debug lines) and Gizmos; lines are recorded, not drawn. Not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Debug
	{
		// A line from start to end in the world.
		public sealed class Line
		{
			public readonly Vector3 start;
			public readonly Vector3 end;
			public readonly Color color;

			internal Line(Vector3 start, Vector3 end, Color color)
			{
				this.start = start;
				this.end = end;
				this.color = color;
			}
		}

		// Everything logged, as printed, oldest first.
		public static List<string> messages = new List<string>();
		// The lines drawn in the latest frame that drew any.
		public static List<Line> lines = new List<Line>();
		static int linesFrame = -1;

		static void log(string text)
		{
			messages.Add(text);
			Console.Out.WriteLine(text);
		}

		public static void Log(object message) { log(message == null ? "Null" : message.ToString()); }

		public static void LogWarning(object message) { log("Warning: " + message); }

		public static void LogWarning(object message, Object context) { LogWarning(message); }

		public static void LogError(object message) { log("Error: " + message); }

		public static void DrawLine(Vector3 start, Vector3 end, Color color)
		{
			if (linesFrame != Time.frameCount)
			{
				lines.Clear();
				linesFrame = Time.frameCount;
			}
			lines.Add(new Line(start, end, color));
		}

		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { DrawLine(start, start + dir, color); }
	}

	public static class Gizmos
	{
		// kind is "line" (from a to b), "sphere" or "wireSphere" (centre a, radius) or "wireCube" (centre a, size b).
		public sealed class Shape
		{
			public readonly string kind;
			public readonly Vector3 a;
			public readonly Vector3 b;
			public readonly float radius;
			public readonly Color color;

			internal Shape(string kind, Vector3 a, Vector3 b, float radius, Color color)
			{
				this.kind = kind;
				this.a = a;
				this.b = b;
				this.radius = radius;
				this.color = color;
			}
		}

		public static Color color = Color.white;
		// The shapes drawn in the latest frame that drew any.
		public static List<Shape> shapes = new List<Shape>();
		static int shapesFrame = -1;

		static void add(string kind, Vector3 a, Vector3 b, float radius)
		{
			if (shapesFrame != Time.frameCount)
			{
				shapes.Clear();
				shapesFrame = Time.frameCount;
			}
			shapes.Add(new Shape(kind, a, b, radius, color));
		}

		public static void DrawLine(Vector3 from, Vector3 to) { add("line", from, to, 0f); }

		public static void DrawRay(Vector3 from, Vector3 direction) { add("line", from, from + direction, 0f); }

		public static void DrawSphere(Vector3 center, float radius) { add("sphere", center, center, radius); }

		public static void DrawWireSphere(Vector3 center, float radius) { add("wireSphere", center, center, radius); }

		public static void DrawWireCube(Vector3 center, Vector3 size) { add("wireCube", center, size, 0f); }
	}
}
