// Stand-in for the Unity engine: the script attributes (SerializeField, ExecuteInEditMode, RequireComponent) and HideFlags. Not the engine.
using System;

namespace UnityEngine
{
	// A non-public field marked so is copied by Instantiate like a public one.
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	// Has no effect here: there is no editor.
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	// AddComponent adds the named component first when the GameObject lacks it.
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type Type { get; private set; }

		public RequireComponent(Type requiredComponent) { Type = requiredComponent; }
	}

	public enum HideFlags { None, NotEditable }
}
