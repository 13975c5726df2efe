using UnityEngine;

public class interpolationMath : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// 12 samples, n = 0 to 11, give t = n/11 from 0 to 1.
		float stepLength = 1f/11f;
		for(int n = 0; n < 12; n++){

			// Smoothstep t²(3-2t). The next line applies smoothstep again, and 0 and 1 map to
			// themselves.
			float inter = n*stepLength*n*stepLength*(3f-2f*(n*stepLength));
			float inter2 = inter*inter*(3f-2f*inter);
			Debug.Log(inter2);

		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
