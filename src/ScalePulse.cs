using UnityEngine;

public class ScalePulse : MonoBehaviour {
	private float value;
	private Transform thisTransform;
	private float initScale;
	private float initTime = Random.Range(0.0f, 1.0f); // Fixes so they blink randomly

	// Use this for initialization
	void Awake () {
		thisTransform = transform;
		initScale = thisTransform.localScale.x;
	}
	
	// Update is called once per frame
	void Update () {
		// Fractional part of the offset time, which ramps from 0 to 1 every second.
		value = Time.time + initTime - (int)(Time.time + initTime);
		// The result is 1 at the start of each second and drops fast. At 0.25 into a second it is
		// 0.75^16, about 0.01.
		value = Mathf.Pow(1.0f - value, 16.0f);

		// At its peak the pulse scales by 1.7. A fast ping-pong of up to 1.3 is multiplied on top.
		thisTransform.localScale = initScale * Vector3.one * (value * 0.7f + 1) * (Mathf.PingPong(Time.time * 90.0f, 0.3f) + 1);
	}
}
