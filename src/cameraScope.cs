/*
 * Provides a second camera that serves as a zoom scope over the main one. onEnabled creates or
 * reuses a scope object with a Camera, sets its field of view and puts its depth one below or
 * above the main camera, and depth alone decides whether the scope renders on top. The key toggles
 * that depth; while active, each play-mode update copies the main camera's rotation if asked and
 * places the scope camera with an offset in local or world space. onGUINoInspector draws an
 * optional overlay texture while active, and onDisabled destroys the scope object.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CameraScope : CameraObject
{
    public const string OBJECT_NAME = "Zoom Scope";
    public const string OBJECT_TOOLTIP = "Adds a zoom scope to the camera, which can be toggled on and off";

    // Game objects -- begin
    [SerializeField] public GameObject scopeCameraObject;
    [SerializeField] private Transform csoTransform;
    [SerializeField] public Camera scopeCamera;
    [SerializeField] public Texture guiLayer;
    // Game objects -- end

    // Boolean variables -- begin
    [SerializeField] private bool isActive = false;
    // Boolean variables -- end

    // Serialized vars -- begin
    [SerializeField] public float left = 0;
    [SerializeField] public float top = 0;
    [SerializeField] public int offsetMode = 0;
    [SerializeField] public KeyCode key = KeyCode.Mouse1;
    /// <summary>
    /// Width and height default to the screen size when the object is constructed; the stored
    /// values are used after that, so a later screen resize does not change them.
    /// </summary>
    [SerializeField] public float width = Screen.width;
    [SerializeField] public float height = Screen.height;
    [SerializeField] public Vector3 offset = Vector3.zero;
    [SerializeField] public float fieldOfView = 20;
    [SerializeField] public bool copyRotation = true;
    // Serialized vars -- end

    #region CameraObject Methods

    public override void onCreate()
    {
        this.objectName = OBJECT_NAME;
        this.objectTooltip = OBJECT_TOOLTIP;
        this.guiContent = new GUIContent(this.objectName, this.objectTooltip);
    }
    public static readonly GUIContent[] offsetModeGUIContent = new GUIContent[]
									    {
											new GUIContent("Local", string.Empty),
											new GUIContent("Global", string.Empty)
										};
    public static readonly GUIContent offsetModeGUIContentLayout =
        new GUIContent("Offset mode", string.Empty);

    protected override void onEnabled()
    {
        if (cs == null)
        {
            Debug.Log("cs is null");
            return;
        }

        if (scopeCameraObject == null)
        {
            scopeCameraObject = new GameObject();
        }


        // Set the camera game object name
        scopeCameraObject.name = cs.gameObject.name + CameraScope.OBJECT_NAME;

        try
        {
            // A missing or destroyed scopeCamera makes this access throw, and the catch adds the
            // camera instead, so both paths end with a Camera on scopeCameraObject.
            if (!scopeCamera.camera)
            {
                scopeCamera = scopeCameraObject.AddComponent<Camera>();
            }
        }
        catch (Exception)
        {
            scopeCamera = scopeCameraObject.AddComponent<Camera>();
        }

        // Set values
        scopeCamera.fieldOfView = fieldOfView;
        // One below the main camera keeps the scope hidden until toggled; one above if it was active.
        scopeCamera.depth = cs.camera.depth + (isActive ? 1 : -1);

        // Cached for onUpdatePlaymode, which therefore needs onEnabled to have run first.
        csoTransform = scopeCameraObject.transform;
    }

    protected override void onDisabled()
    {
        UnityEngine.Object.DestroyImmediate(scopeCameraObject);
    }

    public override void onStart()
    {
        // do nothing
    }

    public override void onUpdatePlaymode()
    {

        // toggle key
        if (Input.GetKeyDown(key))
        {
            toggleCamera();
        }

        // It is not necessary to execute the rest, so return
        if (!isActive)
        {
            return;
        }
        // copy rotation of main cam to scope cam
        if (copyRotation)
        {
            // Only rotation is copied; the scope keeps its own field of view.
            csoTransform.rotation = cs.transform.rotation;
        }

        // Update depending on offsetMode
        switch (offsetMode)
        {
            case 0: // local
                // Local mode resets to the main camera's position, then Translate in Space.Self
                // moves along the scope camera's own axes, which match the main camera's only when
                // copyRotation is on; an offset of (0,0,1) then moves one unit forward.
                csoTransform.position = cs.transform.position;
                csoTransform.Translate(offset, Space.Self);
                break;
            case 1: // global
                csoTransform.position = cs.transform.position + offset;
                break;
            // An invalid mode logs, falls back to local, and leaves the position unchanged this
            // frame.
            default:
                {
                    Debug.LogError("Something went wrong in cameraScope. Offset will be set to default.");
                    offsetMode = 0;
                    break;
                }
        }

    }

    public void toggleCamera()
    {
        // The state is read from the depths rather than isActive, so the depth order decides and
        // isActive follows it.
        if (scopeCamera.depth > cs.camera.depth)
        {
            isActive = false;
            scopeCamera.depth = cs.camera.depth - 1;
        }
        else
        {
            isActive = true;
            scopeCamera.depth = cs.camera.depth + 1;
        }

    }

    public override void onUpdateAll()
    {
        // do nothing
    }

    public override void onDrawGizmosSelected()
    {
    }

    public override void onGUINoInspector()
    {
        if (guiLayer == null || !isActive)
        {
            return;
        }
        // Drawn in GUI screen coordinates, with left and top as the rectangle's upper-left corner.
        GUI.DrawTexture(new Rect(left, top, width, height), guiLayer);
    }
    #endregion

}
