// Stand-in for the Unity engine: Debug (the log; debug lines are not drawn) and Gizmos, whose shapes are recorded, not drawn. Not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Debug
	{
		// Everything logged, as printed, oldest first.
		public static List<string> messages = new List<string>();

		static void log(string text)
		{
			messages.Add(text);
			Console.Out.WriteLine(text);
		}

		public static void Log(object message) { log(message == null ? "Null" : message.ToString()); }

		public static void LogWarning(object message) { log("Warning: " + message); }

		public static void LogWarning(object message, Object context) { LogWarning(message); }

		public static void LogError(object message) { log("Error: " + message); }

		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }

		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Gizmos
	{
		// kind is "line", "sphere", "wireSphere" or "wireCube"; radius is the spheres'.
		public sealed class Shape
		{
			public readonly string kind;
			public readonly float radius;

			internal Shape(string kind, float radius)
			{
				this.kind = kind;
				this.radius = radius;
			}
		}

		public static Color color = Color.white;
		// The shapes drawn in the latest frame that drew any.
		public static List<Shape> shapes = new List<Shape>();
		static int shapesFrame = -1;

		static void add(string kind, float radius)
		{
			if (shapesFrame != Time.frameCount)
			{
				shapes.Clear();
				shapesFrame = Time.frameCount;
			}
			shapes.Add(new Shape(kind, radius));
		}

		public static void DrawLine(Vector3 from, Vector3 to) { add("line", 0f); }

		public static void DrawRay(Vector3 from, Vector3 direction) { add("line", 0f); }

		public static void DrawSphere(Vector3 center, float radius) { add("sphere", radius); }

		public static void DrawWireSphere(Vector3 center, float radius) { add("wireSphere", radius); }

		public static void DrawWireCube(Vector3 center, Vector3 size) { add("wireCube", 0f); }
	}
}
