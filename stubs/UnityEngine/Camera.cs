// Stand-in for the Unity engine: Camera, a perspective view from its transform onto the 640x480 screen. Not the engine.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float depth = 0;
		public float nearClipPlane = 0.3f;

		/// The camera on an active scene object tagged "MainCamera", or null.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.scene)
				{
					if (go == null || !go.activeInHierarchy || go.tag != "MainCamera") continue;
					foreach (Component c in go.components)
					{
						Camera cam = c as Camera;
						if (cam != null && !cam.destroyed) return cam;
					}
				}
				return null;
			}
		}

		public static Camera mainCamera { get { return main; } }

		private static float aspect { get { return (float)Screen.width / Screen.height; } }

		// Half the height of the view at one unit in front of the camera.
		private float halfHeightAtOne { get { return MathF.Tan(fieldOfView * 0.5f * MathF.PI / 180f); } }

		/// A screen point (pixels, origin bottom-left) with z = distance in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float nx = p.x / Screen.width * 2 - 1;
			float ny = p.y / Screen.height * 2 - 1;
			float h = halfHeightAtOne * p.z;
			Transform t = transform;
			return t.position + t.forward * p.z + t.right * (nx * h * aspect) + t.up * (ny * h);
		}

		/// Where a world point shows: pixels from the bottom-left, z = its distance in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Transform t = transform;
			Vector3 d = world - t.position;
			float z = Vector3.Dot(d, t.forward);
			float h = halfHeightAtOne * z;
			float nx = Vector3.Dot(d, t.right) / (h * aspect);
			float ny = Vector3.Dot(d, t.up) / h;
			return new Vector3((nx + 1) * 0.5f * Screen.width, (ny + 1) * 0.5f * Screen.height, z);
		}

		/// A ray from the near plane through a screen point, away from the camera.
		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 onNear = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
			return new Ray(onNear, onNear - transform.position);
		}

		/// As ScreenPointToRay, with the point given as fractions of the screen (0..1, bottom-left).
		public Ray ViewportPointToRay(Vector3 v)
		{
			return ScreenPointToRay(new Vector3(v.x * Screen.width, v.y * Screen.height, 0));
		}
	}
}
