// Stand-in for the Unity engine: Physics, raycasts and overlaps against scene colliders, and the mouse and trigger messages. Not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		private const int ignoreRaycastLayer = 2;

		/// Every collider that takes part now: on an active object in the scene.
		private static List<Collider> liveColliders()
		{
			List<Collider> found = new List<Collider>();
			foreach (GameObject go in GameObject.scene)
			{
				if (go == null || !go.activeInHierarchy) continue;
				foreach (Component c in go.components)
				{
					Collider col = c as Collider;
					if (col != null && col.live) found.Add(col);
				}
			}
			return found;
		}

		// ---- queries ----

		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			return Raycast(ray, out hitInfo, float.PositiveInfinity);
		}

		/// The nearest collider the ray enters within distance. Triggers are hit too.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			RaycastHit[] hits = RaycastAll(ray, distance);
			if (hits.Length == 0) return false;
			hitInfo = hits[0];
			return true;
		}

		/// Every collider the ray enters within distance, nearest first.
		public static RaycastHit[] RaycastAll(Ray ray, float distance = float.PositiveInfinity)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			if (ray.direction.magnitude == 0) return hits.ToArray();
			foreach (Collider col in liveColliders())
			{
				if (col.gameObject.layer == ignoreRaycastLayer) continue;
				float d;
				if (!col.raycast(ray, out d) || d > distance) continue;
				RaycastHit hit = new RaycastHit();
				hit.collider = col;
				hit.distance = d;
				hit.point = ray.GetPoint(d);
				hits.Add(hit);
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}

		/// Every collider that touches the sphere.
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider col in liveColliders())
				if (col.overlapsSphere(position, radius)) found.Add(col);
			return found.ToArray();
		}

		// ---- mouse messages ----

		private static Collider mouseOver;
		private static Collider mousePressed;

		private static void send(Collider target, string message, object arg)
		{
			if (target == null || !target.live) return;
			target.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}

		/// Called by the frame loop after LateUpdate: OnMouseOver, OnMouseExit, OnMouseDown, OnMouseUp
		/// for the nearest collider under the mouse, seen from Camera.main.
		internal static void sendMouseMessages()
		{
			Collider under = null;
			Camera cam = Camera.main;
			if (cam != null)
			{
				RaycastHit hit;
				if (Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit)) under = hit.collider;
			}
			if (mouseOver != null && !ReferenceEquals(mouseOver, under)) send(mouseOver, "OnMouseExit", null);
			mouseOver = under;
			if (under != null) send(under, "OnMouseOver", null);
			if (under != null && Input.GetMouseButtonDown(0))
			{
				mousePressed = under;
				send(under, "OnMouseDown", null);
			}
			if (Input.GetMouseButtonUp(0))
			{
				Collider pressed = mousePressed;
				mousePressed = null;
				send(pressed, "OnMouseUp", null);
			}
		}

		// ---- trigger messages ----

		private static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		/// Called by the frame loop after the mouse messages: OnTriggerEnter and OnTriggerExit to both
		/// objects of a pair (at least one a trigger) whose bounds start or stop overlapping.
		internal static void sendTriggerMessages()
		{
			List<Collider> cols = liveColliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < cols.Count; i++)
			{
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider a = cols[i], b = cols[j];
					if (!a.isTrigger && !b.isTrigger) continue;
					if (ReferenceEquals(a.gameObject, b.gameObject)) continue;
					if (!boundsOverlap(a, b)) continue;
					now.Add(touching.Contains((b, a)) ? (b, a) : (a, b));
				}
			}
			List<(Collider, Collider)> gone = new List<(Collider, Collider)>();
			foreach (var pair in touching)
				if (!now.Contains(pair)) gone.Add(pair);
			List<(Collider, Collider)> started = new List<(Collider, Collider)>();
			foreach (var pair in now)
				if (!touching.Contains(pair)) started.Add(pair);
			touching.Clear();
			touching.UnionWith(now);

			foreach (var (a, b) in gone)
			{
				send(a, "OnTriggerExit", b);
				send(b, "OnTriggerExit", a);
			}
			foreach (var (a, b) in started)
			{
				send(a, "OnTriggerEnter", b);
				send(b, "OnTriggerEnter", a);
			}
		}

		private static bool boundsOverlap(Collider a, Collider b)
		{
			Vector3 amin, amax, bmin, bmax;
			a.worldBounds(out amin, out amax);
			b.worldBounds(out bmin, out bmax);
			return amin.x <= bmax.x && bmin.x <= amax.x
				&& amin.y <= bmax.y && bmin.y <= amax.y
				&& amin.z <= bmax.z && bmin.z <= amax.z;
		}
	}
}
