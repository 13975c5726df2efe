/*
 * Moves the camera's target transform when the mouse nears the screen edges, in play mode only.
 * Each frame one of two CameraMove helpers returns a vector from the camera, the plane normal, the
 * edge percent and the offscreen flag; it is normalized and scaled by speed and frame time.
 * _dynamic takes precedence over _static, and setDynamic and setStatic clear the opposite flag
 * when turning one on.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CameraPan : CameraObject
{
    public const string OBJECT_NAME = "Pan";
    public const string OBJECT_TOOLTIP = "Mouse pan options for the camera";
    public static readonly GUIContent[] movementOptionsGUIContent = new GUIContent[]
									   	{
											new GUIContent("Static", "Set a static (square) movement method which only uses 4 edges for movement"),
											new GUIContent("Dynamic", "Set a dynamic way of moving, having 360 degrees fredom of movement")
									   	};
    public static readonly GUIContent movementOptionLabelGUIContent = new GUIContent("Movement method", "Choose movement method");
    public static readonly GUIContent percentLabelGUIContent = new GUIContent("Percent", "Percent of the screen near the edges the mouse should affect movement");
    public static readonly GUIContent speedLabelGUIContent = new GUIContent("Speed", "Pan speed of the camera");
    public static readonly GUIContent offscreenLabelGUIContent = new GUIContent("Offscreen", "If enabled, the mouse will affect the camera movement even if the mouse is offscreen");





    // Serialized vars -- begin
    [SerializeField]private int _percent = 10;
    [SerializeField]private float _speed = 10f;
    [SerializeField]private bool _offscreen = false;
    [SerializeField]public bool _static = true;
    [SerializeField]public bool _dynamic = false;
    /// <summary>
    /// Passed to CameraMove on every move; defaults to world up.
    /// </summary>
    [SerializeField]public Vector3 normal = Vector3.up;
    public int movementOption = 0;
    // Serialized vars -- end






    #region CameraObject Methods

    public override void onCreate()
    {
        this.objectName = OBJECT_NAME;
        this.objectTooltip = OBJECT_TOOLTIP;
        this.guiContent = new GUIContent(this.objectName, this.objectTooltip);
    }

    protected override void onEnabled() 
	{
        base.onEnabled();
	}

    protected override void onDisabled() 
	{
        base.onDisabled();
	}

    public override void onStart()
    {
        // do nothing
    }

    public override void onUpdatePlaymode() 
	{
		if(_dynamic){
	        // Normalizing makes _speed the distance per second whatever length CameraMove returns;
	        // with speed 10 at 60 frames per second the target moves about 0.167 units a frame,
	        // and a zero vector stays zero.
	        cs.targetTransform.position += CameraMove.moveCameraDynamic(cs.camera, normal, _percent, _offscreen).normalized * Time.deltaTime * _speed;
		} else if(_static){
	        cs.targetTransform.position += CameraMove.moveCameraStatic(cs.camera, normal, _percent, _offscreen).normalized * Time.deltaTime * _speed;
		}
	}

    public override void onUpdateAll()
    {
        // do nothing
    }

    public override void onDrawGizmosSelected()
    {
    }

    #endregion

	#region Public Methods
	/// <summary>
	/// Only clears _static when set is true; _dynamic itself is not written here, and the argument
	/// is returned unchanged for direct assignment.
	/// </summary>
	public bool setDynamic(bool set){
		if(set){
			_static = false;
		}
		return set;
	}

	/// <summary>
	/// Mirror of setDynamic: clears _dynamic when set is true and returns the argument.
	/// </summary>
	public bool setStatic(bool set){
		if(set){
			_dynamic = false;
		}
		return set;
	}

	#endregion

	#region GetSet Methods

	public int percent
    {
        get { return _percent; }
        set { _percent = value; }
    }

    public float speed
    {
        get { return _speed; }
        set { _speed = value; }
    }

    public bool offscreen
    {
        get { return _offscreen; }
        set { _offscreen = value; }
    }

    #endregion
}
