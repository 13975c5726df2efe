// Stand-in for the Unity engine: Object, the base of every engine object, with creation, copying and destruction. Not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }
		public HideFlags hideFlags;
		internal bool destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		/// <summary>
		/// Gives the bare name, where Unity adds the type in parentheses.
		/// </summary>
		public override string ToString() { return name; }

		public static Object Instantiate(Object original) { return copyObject(original, null); }

		// Placed at the position and rotation before it awakes, as in the engine.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return copyObject(original, t => { t.position = position; t.rotation = rotation; });
		}

		static Object copyObject(Object original, Action<Transform> place)
		{
			if (original is Component c)
				return ((GameObject)copyObject(c.gameObject, place)).GetComponent(c.GetType());
			// Anything other than a GameObject or Component comes back as the same object, where
			// Unity returns a new copy of an asset such as a material.
			if (!(original is GameObject go))
				return original;
			var map = new Dictionary<Object, Object>();
			GameObject copy = copyTree(go, null, map);
			copy.name = go.name + "(Clone)";
			place?.Invoke(copy.transform);
			foreach (var pair in map)
				if (pair.Value is Component comp && !(comp is Transform))
					copyFields((Component)pair.Key, comp, map);
			foreach (var pair in map.ToList())
				if (pair.Value is Component comp && !(comp is Transform))
					comp.gameObject.started(comp);
			return copy;
		}

		static GameObject copyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name, false);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.isStatic = source.isStatic;
			copy.activeSelf = source.activeSelf;
			copy.hideFlags = source.hideFlags;
			if (parent != null)
				copy.transform.setParent(parent);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
				if (!(c is Transform))
				{
					var comp = (Component)Activator.CreateInstance(c.GetType(), true);
					comp.gameObject = copy;
					copy.components.Add(comp);
					map[c] = comp;
				}
			foreach (Transform child in source.transform.children)
				copyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		// Serialized fields (public or [SerializeField]) are copied; references into the copied tree
		// point at their copies, other objects (assets, prefabs) stay shared.
		static void copyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly)
						f.SetValue(to, remap(f.GetValue(from), map));
		}

		static object remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o)
				return map.TryGetValue(o, out Object copy) ? copy : o;
			if (value is Array a)
			{
				Array b = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
					b.SetValue(remap(a.GetValue(i), map), i);
				return b;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				var b = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
					b.Add(remap(item, map));
				return b;
			}
			// Other references, such as instances of serializable classes, stay shared between
			// original and copy, where Unity gives the copy its own.
			return value;
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (obj != null)
				Engine.destroyLater(obj, Time.time + t);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (obj is GameObject go)
				go.destroyTree();
			else if (obj is Component c)
				c.gameObject.removeComponent(c);
			else if ((object)obj != null)
				obj.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			// Marks the root of any object passed; Unity acts only on root objects and warns for
			// others.
			if (go != null)
				go.transform.root.gameObject.keptOnLoad = true;
		}

		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

		public static Object[] FindObjectsOfType(Type type)
		{
			// Only components are searched, so asking for GameObject finds nothing here, while
			// Unity returns the active GameObjects.
			var found = GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components)
				.Where(c => type.IsInstanceOfType(c) && !c.destroyed).Cast<object>().ToList();
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++)
				result.SetValue(found[i], i);
			return (Object[])result;
		}
	}
}
