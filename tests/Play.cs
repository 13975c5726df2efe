using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game for a test as the host does: the host's scenes, frames of 0.02 s and the mouse.
/// Each test starts on a reset engine with its own PlayerPrefs file.
/// </summary>
public static class Play
{
	static bool registered;

	public static void fresh()
	{
		if (!registered)
			Scenes.register();
		registered = true;
		Engine.reset();
		PlayerPrefs.path = Path.GetTempFileName();
		Debug.messages.Clear();
		AudioSource.played.Clear();
		MovieTexture.played.Clear();
		WWW.requests.Clear();
		// What the game keeps in statics between scenes.
		Pause.unPauseGame();
		MainGUI.helpRef = MainGUI.helpReferance.noPage;
		TutorialScript.showTornado = true;
		InputController.canCreateTornado = true;
		TileController.isEditMode = false;
		GameSettings._level2unlocked = GameSettings._level3unlocked = GameSettings._level4unlocked = GameSettings._levelRandomUnlocked = false;
	}

	public static void scene(string name)
	{
		fresh();
		Engine.loadScene(name);
	}

	public static void seconds(float s)
	{
		for (float t = 0; t < s - 1e-4f; t += Program.FRAME)
			Engine.runFrame(Program.FRAME);
	}

	public static void mouse(Vector3 screenPoint) { Input.setMousePosition(screenPoint.x, screenPoint.y); }

	public static void click(Vector3 screenPoint)
	{
		mouse(screenPoint);
		Input.setMouseButton(0, true);
		seconds(0.02f);
		Input.setMouseButton(0, false);
		seconds(0.02f);
	}

	public static void key(KeyCode key)
	{
		Input.setKey(key, true);
		seconds(0.02f);
		Input.setKey(key, false);
		seconds(0.02f);
	}

	public static TileScript tile(int i, int j)
	{
		return TileController.getInstance(false).tiles.Find(t => t.tileGridPosition[0] == i && t.tileGridPosition[1] == j);
	}

	public static Vector3 onScreen(TileScript t) { return Camera.main.WorldToScreenPoint(t.transform.position); }
}
