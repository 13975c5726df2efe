using UnityEngine;

public class RandomRotation : MonoBehaviour 
{
	public bool lockTo60Degree;

	void Awake () 
	{
		Transform myTransform = transform;
		
		if (!lockTo60Degree)
		{
			// Random rotation along y axis
			myTransform.rotation = Quaternion.Euler(0.0f, Random.Range(0.0f, 360.0f), 0.0f);
		}
		else
		{
			// 60 degree interval for y axis
			int rot = Random.Range(1, 6) ;  // inclusive 1 exclusive 6
			// Adds 60 to 300 degrees on top of the current rotation. A turn of 0 is never drawn.
			myTransform.rotation = myTransform.rotation * Quaternion.Euler(0.0f, rot * 60.0f, 0.0f);
		}

		// The rotation is applied once, then the component removes itself.
		Destroy(this);
	}

	void Start () 
	{
	}

	void Update () 
	{
	}
}
