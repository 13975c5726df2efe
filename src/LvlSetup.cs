/*
 * Gives the scene index to load next: from index 1 it returns 2, and after the last scene it wraps
 * to 1.
 */
using UnityEngine;

public class LvlSetup : MonoBehaviour
{
	
	public enum SceneList
	{
		Tutorial = 0,
		Credits = 1,
		MainMenu = 2
	}
	
	public static int onContinueToLevel ()
	{
		int level = Application.loadedLevel;
		if (level == 1) // credits
			return 2; // main menu
		else
		{
			level++;
			return (level == Application.levelCount) ? 1 : level;
		}
	}
	
}
