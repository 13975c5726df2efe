// Stand-in for the Unity engine: Component and Behaviour, and the finding of messages by name. Not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void BroadcastMessage(string methodName) { gameObject.BroadcastMessage(methodName); }

		public Animation animation { get { return gameObject.animation; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public Camera camera { get { return gameObject.camera; } }

		// The frame loop calls this once a frame on each live component, after Update and the
		// coroutines, before LateUpdate.
		internal virtual void engineUpdate() { }
	}

	public class Behaviour : Component
	{
	}

	// Messages are found by name whatever their access, on the type or its bases.
	internal static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

		internal static MethodInfo find(Type type, string name)
		{
			if (cache.TryGetValue((type, name), out MethodInfo m))
				return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			return cache[(type, name)] = m;
		}

		internal static bool send(Component c, string name, object value = null)
		{
			MethodInfo m = find(c.GetType(), name);
			if (m == null)
				return false;
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 1 && value == null && ps[0].ParameterType.IsValueType)
				value = Activator.CreateInstance(ps[0].ParameterType);
			object result;
			try
			{
				result = m.Invoke(c, ps.Length == 1 ? new[] { value } : null);
			}
			catch (TargetInvocationException e)
			{
				// As in the engine, a script's exception is logged and the frame goes on.
				logException(e.InnerException);
				return true;
			}
			if (result is IEnumerator routine && c is MonoBehaviour mb)
				mb.StartCoroutine(routine);
			return true;
		}

		internal static void logException(Exception e)
		{
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		internal static Type findType(string name)
		{
			return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetTypes().FirstOrDefault(t => t.Name == name))
				.FirstOrDefault(t => t != null);
		}
	}
}
