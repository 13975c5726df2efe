using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The camera rig. It holds the CameraController and one of every other camera module; each module
/// is off until its enabled is set, as the inspector did. Every callback runs the controller first,
/// then each enabled module.
/// </summary>
[ExecuteInEditMode]
public class CameraScript : MonoBehaviour
{
	public Transform targetTransform;
	public Vector3 targetOffset = Vector3.zero;
	/// <summary>
	/// The point the camera looks at through moveTarget.
	/// </summary>
	public Vector3 currentTarget = Vector3.zero;
	/// <summary>
	/// The last preset chosen; 5 means the modules were set by hand.
	/// </summary>
	public int preset = 0;

	public CameraController cameraController;
	public CameraMouseRotation cameraMouseRotation;
	public CameraPan cameraPan;
	public CameraZoom cameraZoom;
	public CameraShake cameraShake;
	public CameraRecoil cameraRecoil;
	public CameraScope cameraScope;
	public CameraFog cameraFog;
	public CameraCrosshair cameraCrosshair;
	public CameraGUISplash cameraGUISplash;
	public CameraMiniMap cameraMiniMap;
	public CameraTrigger cameraTrigger;
	public CameraAvoidObstacles cameraAvoidObstacles;
	public CameraAvoidObsticlesAdvanced cameraAvoidObsticlesAdvanced;
	public CameraController_OLD cameraControllerOld;

	private List<CameraObject> modules = new List<CameraObject>();

	/// <summary>
	/// Makes the controller and the modules. Each module gets cs and cc before its onCreate, which
	/// may already use them.
	/// </summary>
	public void onCreate()
	{
		modules.Clear();
		cameraController = ScriptableObject.CreateInstance<CameraController>();
		setUp(cameraController);
		cameraMouseRotation = addModule<CameraMouseRotation>();
		cameraPan = addModule<CameraPan>();
		cameraZoom = addModule<CameraZoom>();
		cameraShake = addModule<CameraShake>();
		cameraRecoil = addModule<CameraRecoil>();
		cameraScope = addModule<CameraScope>();
		cameraFog = addModule<CameraFog>();
		cameraCrosshair = addModule<CameraCrosshair>();
		cameraGUISplash = addModule<CameraGUISplash>();
		cameraMiniMap = addModule<CameraMiniMap>();
		cameraTrigger = addModule<CameraTrigger>();
		cameraAvoidObstacles = addModule<CameraAvoidObstacles>();
		cameraAvoidObsticlesAdvanced = addModule<CameraAvoidObsticlesAdvanced>();
		cameraControllerOld = addModule<CameraController_OLD>();
	}

	private T addModule<T>() where T : CameraObject
	{
		T module = ScriptableObject.CreateInstance<T>();
		setUp(module);
		modules.Add(module);
		return module;
	}

	private void setUp(CameraObject module)
	{
		module.cs = this;
		module.cc = cameraController;
		module.onCreate();
	}

	public CameraController getCameraController()
	{
		return cameraController;
	}

	public Camera getCamera()
	{
		return camera;
	}

	public void moveCamera(Vector3 delta)
	{
		transform.position += delta;
	}

	public void moveTarget(Vector3 delta)
	{
		currentTarget += delta;
		transform.LookAt(currentTarget);
	}

	public void setPreset(int preset)
	{
		this.preset = preset;
	}

	public void shake()
	{
		cameraShake.shake();
	}

	#region Unity callbacks
	void Start()
	{
		if (targetTransform != null)
		{
			currentTarget = targetTransform.position + targetOffset;
		}
		cameraController.onStart();
		foreach (CameraObject module in enabledModules())
		{
			module.onStart();
		}
	}

	void Update()
	{
		update(cameraController);
		foreach (CameraObject module in enabledModules())
		{
			update(module);
		}
	}

	void LateUpdate()
	{
		lateUpdate(cameraController);
		foreach (CameraObject module in enabledModules())
		{
			lateUpdate(module);
		}
	}

	void OnGUI()
	{
		cameraController.onGUI();
		cameraController.onGUINoInspector();
		foreach (CameraObject module in enabledModules())
		{
			module.onGUI();
			module.onGUINoInspector();
		}
	}

	void OnDrawGizmosSelected()
	{
		cameraController.onDrawGizmosSelected();
		foreach (CameraObject module in enabledModules())
		{
			module.onDrawGizmosSelected();
		}
	}
	#endregion

	private void update(CameraObject module)
	{
		if (Application.isPlaying)
		{
			module.onUpdatePlaymode();
		}
		module.onUpdateAll();
	}

	private void lateUpdate(CameraObject module)
	{
		if (Application.isPlaying)
		{
			module.onLateUpdatePlaymode();
		}
		module.onLateUpdateAll();
	}

	/// <summary>
	/// A copy, so a module may turn modules on or off from its callback.
	/// </summary>
	private List<CameraObject> enabledModules()
	{
		return modules.FindAll(delegate (CameraObject module) { return module.enabled; });
	}
}
