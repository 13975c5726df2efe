using UnityEngine;

/// <summary>
/// Base for camera modules. onCreate, onStart, onUpdatePlaymode, onUpdateAll and
/// onDrawGizmosSelected throw unless overridden, so each subclass must override all five. The other
/// callbacks default to doing nothing.
/// </summary>
[System.Serializable]
public class CameraObject : ScriptableObject
{
	// private fields
	[SerializeField]
	private bool _enabled = false;
	//the default name and tooltip for this camera component
	[SerializeField]
	public string objectName = "NotSetYet";
	[SerializeField]
	public string objectTooltip = "TooltipNotSetYet";

	#region Serialized fields
	[SerializeField]
	public bool foldOut = false, foldOutInspector = false;
	[SerializeField]
	public CameraScript cs;
	[SerializeField]
	public CameraController cc;
	[SerializeField]
	public GUIContent guiContent;
	#endregion

	/// <summary>
	/// Enables / Disables Camera Objects.. Works in playmode.
	/// </summary>
	public bool enabled
	{
		get
		{
			return _enabled;
		}
		set
		{
			// Assigning the current value is ignored, so onEnabled and onDisabled fire only on a
			// real change.
			if (_enabled == value)
			{
				return;
			}
			// cs must be assigned before the value is toggled. setPreset runs before the new state
			// is stored and before either callback.
			cs.setPreset(5);
			_enabled = value;
			if (_enabled)
			{
				onEnabled();
			}
			else
			{
				onDisabled();
			}
		}
	}

	#region callbacks
	///Called when the camera object is created
	public virtual void onCreate()
	{
		throw new System.NotImplementedException("Override this function");
	}
	///Called immediatly before the first update frame
	public virtual void onStart()
	{
		throw new System.NotImplementedException("Override this function");
	}

	///Called when the camera object is updated and the application is in playmode or editor & playmode mode.
	public virtual void onUpdatePlaymode()
	{
		throw new System.NotImplementedException("Override this function");
	}

	///Called when the camera object is updated and the application is in any mode.
	public virtual void onUpdateAll()
	{
		throw new System.NotImplementedException("Override this function");
	}
	///Called when the camera object is updated(late update) and the application is in playmode.
	public virtual void onLateUpdatePlaymode()
	{
	}

	///Called when the camera object is updated(late update) and the application is in any mode.
	public virtual void onLateUpdateAll()
	{
	}

	///Called when the camera is selected
	public virtual void onDrawGizmosSelected()
	{
		throw new System.NotImplementedException("Override this function");
	}

	/// Camera object onGUI function
	public virtual void onGUI()
	{
	}

	/// Camera object onGUI while in editor mode function
	public virtual void onGUINoInspector()
	{
	}

	public virtual void onSceneGUI()
	{
	}
	///Called from enabled from true. (Only on change)
	protected virtual void onEnabled()
	{
	}
	///Called from enabled from false. (Only on change)
	protected virtual void onDisabled()
	{
	}
	#endregion
}
