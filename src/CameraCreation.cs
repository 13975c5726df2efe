using System;
using UnityEngine;

/// <summary>
/// Creates cameras and targets and appends them to other gameobjects.. 
/// </summary>
/// <remarks>
/// Playmode supported
/// </remarks>
public class CameraCreation : MonoBehaviour
{
	/// <summary>
	/// Creates a new camera with the given name.
	/// If the name isnt set, or is empty, then a default name for camera will be selected.
	/// </summary>
	/// <param name="name">Gameobject name.</param>
	/// <returns>New camera gameobject</returns>
	public static GameObject createNewCamera(string name = "")
	{
		//Setting default name
		if (name.Equals(string.Empty))
		{
			// defaultName is random, so two unnamed cameras may get different names or the same
			// one.
			name = defaultName;
		}
		// Creating camera, gui, flare layers for the gameobject.
		GameObject go = new GameObject();
		go.name = name;
		go.AddComponent<Camera>();
		go.AddComponent<GUILayer>();
		// FlareLayer is added by its type name as a string.
		go.AddComponent("FlareLayer");
		// Create CameraScript which contains our CameraController
		CameraScript _camera_script = go.AddComponent<CameraScript>() as CameraScript;
		// The controller setup must run before the target is assigned and before
		// getCameraController is used.
		_camera_script.onCreate();
		// Create a new target
		GameObject target = createNewTarget(name + "Target");
		// The target is placed 10 units along world forward, not along the camera's forward.
		target.transform.position = go.transform.position+Vector3.forward*10; //Offsettype shit
		_camera_script.targetTransform = target.transform;
		return go;
	}

	/// <summary>
	/// Creates a new target with the name specified. 
	/// By default it doesnt initialize any values to it.
	/// </summary>
	/// <param name="name"></param>
	/// <returns>New target gameobject</returns>
	public static GameObject createNewTarget(string name = "")
	{
		// A new GameObject starts at the origin, so callers set the position themselves.
		GameObject go = new GameObject();
		go.AddComponent<CameraTargetScript>();
		go.name = name;
		return go;
	}



	/// <summary>
	/// Gets a randomized, funny name for new cameras.
	/// </summary>
	public static string defaultName
	{
		get
		{
			// Picks one of six prefixes uniformly, so repeats are possible. The setter discards
			// any value given.
			string[] s = new String[] { "Awsome", "Superior", "Godlike", "Fantastic", "Golden","Royal" };
			int rnd = UnityEngine.Random.Range(0, s.Length);
			return s[rnd] + "Camera";
		}
		set
		{
			
		}
	}

	/// <summary>
	/// Append a camera to a gameobject, with defaults.
	/// Only to be used in Editor-Mode
	/// </summary>
	/// <param name="camera"></param>
	/// <returns></returns>
	public static GameObject appendToCamera(GameObject camera)
	{
		// Create CameraScript which contains our CameraController
		CameraScript _camera_script = camera.AddComponent<CameraScript>() as CameraScript;
		_camera_script.onCreate();
		// Create a new target
		GameObject target = createNewTarget(camera.name + "Target");
		// The target is placed at the controller's current distance along world forward.
		target.transform.position = camera.transform.position + Vector3.forward * (_camera_script.getCameraController().distance);
		_camera_script.targetTransform = target.transform;
		return camera;
	}
}
