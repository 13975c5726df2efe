using UnityEngine;

/// <summary>
/// The sky's cloud, charged by the flow that the plants send to the sky; a tornado pays from it.
/// </summary>
public class Cloud : MonoBehaviour {

	public static float cloudPower = 0;

	void Update(){
		TileController tc = TileController.getInstance(false);
		if (tc == null)
			return;
		cloudPower = Mathf.Min(cloudPower + GameController.CLOUD_GAIN * tc.skyFlow * Time.deltaTime, GameController.MAX_POWER_IN_COULD);
	}
}
