// Stand-in for the Unity engine: GameObject, its components, activity and messages. Not the engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		// Every live object of the scene; prefabs loaded by Resources are templates and stay out of it.
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		List<Component> asleep = new List<Component>();
		internal bool isTemplate, keptOnLoad, activeSelf = true;
		public string tag = "Untagged";
		public int layer;
		public bool isStatic;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool template)
		{
			this.name = name;
			isTemplate = template;
			var t = new Transform();
			t.gameObject = this;
			components.Add(t);
			if (!template)
				scene.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public bool active
		{
			get { return activeSelf; }
			set
			{
				if (activeSelf == value)
					return;
				activeSelf = value;
				if (isTemplate)
					return;
				// Activation sends no OnEnable here, unlike Unity; only components whose Awake was
				// held back while inactive are awakened now and queued for Start.
				if (!value)
					foreach (Component c in GetComponentsInChildren<Component>(true))
						Messages.send(c, "OnDisable");
				else
					foreach (Transform t in GetComponentsInChildren<Transform>())
						foreach (Component c in t.gameObject.asleep.ToList())
						{
							t.gameObject.asleep.Remove(c);
							t.gameObject.started(c);
						}
			}
		}

		public static GameObject Find(string name)
		{
			// Compares the whole name only; Unity also reads a name containing '/' as a path down
			// the hierarchy.
			return scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy && !g.destroyed);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className) { return AddComponent(Messages.findType(className)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (r.Type != null && GetComponent(r.Type) == null)
					AddComponent(r.Type);
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (!isTemplate)
				started(c);
			return c;
		}

		// Awake at once, or when an inactive object becomes active; Start before its first Update.
		internal void started(Component c)
		{
			if (!(c is MonoBehaviour mb))
				return;
			if (!activeInHierarchy)
			{
				asleep.Add(c);
				return;
			}
			// Awake is not followed by OnEnable in this stub, unlike Unity, which calls OnEnable
			// on an enabled behaviour right after Awake.
			Messages.send(c, "Awake");
			Engine.pendingStarts.Add(mb);
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }

		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var found = new List<T>();
			collect(found, includeInactive);
			return found.ToArray();
		}

		void collect<T>(List<T> found, bool includeInactive)
		{
			if (!includeInactive && !activeSelf)
				return;
			found.AddRange(components.Where(c => !c.destroyed).OfType<T>());
			foreach (Transform child in transform.children.ToList())
				child.gameObject.collect(found, includeInactive);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in components.ToList())
				received |= !c.destroyed && Messages.send(c, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null); }

		public void BroadcastMessage(string methodName, object value)
		{
			foreach (Component c in GetComponentsInChildren<Component>())
				Messages.send(c, methodName, value);
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		internal void removeComponent(Component c)
		{
			if (c.destroyed)
				return;
			Messages.send(c, "OnDisable");
			Messages.send(c, "OnDestroy");
			c.destroyed = true;
			components.Remove(c);
		}

		internal void destroyTree()
		{
			if (destroyed)
				return;
			foreach (Transform child in transform.children.ToList())
				child.gameObject.destroyTree();
			foreach (Component c in components.ToList())
				if (!(c is Transform))
					removeComponent(c);
			destroyed = true;
			transform.destroyed = true;
			transform.setParent(null);
			scene.Remove(this);
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
