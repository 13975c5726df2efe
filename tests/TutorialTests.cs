/*
 * Tests play the tutorial scene through mouse, key and GUI events fed to the Play, Input and GUI
 * helpers. Progress is checked by which picture was drawn, whether the game is paused and which
 * tile types are set. toStep4 carries the tutorial through its first three steps, and both step
 * tests start from it. The arrows are clicked at fixed screen points, and each picture is named by
 * a language prefix and its step number.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The tutorial, its steps t1 to t13 and the picture viewer's back and forward arrows.
public class TutorialTests
{
	/// <summary>
	/// Screen points of the forward and back arrows in the tutorial picture viewer.
	/// </summary>
	static readonly Vector3 forward = new Vector3(596, 20, 0), back = new Vector3(549, 20, 0);

	/// <summary>
	/// True when any GUI draw call has used that picture name.
	/// </summary>
	static bool shows(string picture) { return GUI.draws.Any(d => d.name == picture); }

	static void hold(float s, params KeyCode[] keys)
	{
		foreach (KeyCode k in keys)
			Input.setKey(k, true);
		// Holds the keys for s seconds, then waits another half second after releasing them so the
		// step can react before the next check.
		Play.seconds(s);
		foreach (KeyCode k in keys)
			Input.setKey(k, false);
		Play.seconds(0.5f);
	}

	// Grabs the plant and pulls the mouse up (dy > 0, raising it) or down.
	static void drag(int i, int j, float dy)
	{
		Vector3 p = Play.onScreen(Play.tile(i, j));
		Play.mouse(p);
		Input.setMouseButton(0, true);
		Play.seconds(0.04f);
		Play.mouse(p + new Vector3(0, dy, 0));
		Play.seconds(0.04f);
		Input.setMouseButton(0, false);
		Play.seconds(0.04f);
	}

	static void clickMachine()
	{
		// The mouse hovers over the point 4 pixels above the machine tile for a tenth of a second
		// before the click, so the hover is already set when the click arrives.
		Play.mouse(Play.onScreen(Play.tile(0, 3)) + new Vector3(0, 4, 0));
		Play.seconds(0.1f);
		Play.click(Play.onScreen(Play.tile(0, 3)) + new Vector3(0, 4, 0));
	}

	// The t1 picture, its forward button, the turn (t2) and the move (t3) of the camera.
	static void toStep4()
	{
		Play.scene("tutorial");
		Play.seconds(1);
		Assert.True(shows("eng1") && Pause.isGamePaused);
		Play.click(forward);
		Play.seconds(1);
		Assert.True(shows("eng2") && !Pause.isGamePaused);
		hold(3, KeyCode.Q);
		Assert.True(shows("eng3"));
		hold(1, KeyCode.W, KeyCode.D);
		Assert.True(shows("eng4"));
	}

	[Fact]
	public void tutorialRunsItsStepsInOrderOnThePlayersActions()
	{
		toStep4();
		Assert.Equal(TileType.Plant, Play.tile(0, 0).currentType);
		Play.click(forward);
		Play.seconds(1);
		drag(0, 0, 260);
		Assert.True(shows("eng6"));
		Play.seconds(8);
		drag(0, 1, 260);
		Play.seconds(8);
		// After both plants are raised and the wait is over, step 7 shows its picture and pauses
		// the game again, with a plant on tile (0,2) and a machine on tile (0,3).
		Assert.True(shows("eng7") && Pause.isGamePaused);
		Assert.Equal(TileType.Plant, Play.tile(0, 2).currentType);
		Assert.Equal(TileType.Machine, Play.tile(0, 3).currentType);
		Play.click(forward);
		Play.seconds(1);
		drag(0, 2, -250);
		Assert.True(shows("eng9"));
		Play.seconds(3);
		clickMachine();
		Play.seconds(0.5f);
		Assert.True(shows("eng10"));
		Play.seconds(3);
		Assert.True(shows("eng11"));
		clickMachine();
		Play.seconds(20);
		// After the second click and twenty seconds, the machine tile has turned into a plant and
		// step 12 is shown.
		Assert.Equal(TileType.Plant, Play.tile(0, 3).currentType);
		Assert.True(shows("eng12"));
		Play.mouse(forward);
		Play.seconds(0.1f);
		Play.click(forward);
		Assert.True(shows("eng13"));
		Play.click(forward);
		// The forward arrow on the last picture leaves the tutorial for the credits. The
		// "completed" sound has played seven times by then.
		Assert.Equal("credits", Application.loadedLevelName);
		Assert.Equal(7, AudioSource.played.Count(s => s == "completed"));
	}

	[Fact]
	public void backAndForwardArrowsBrowseTheEarlierPictures()
	{
		toStep4();
		Play.click(back);
		Play.seconds(0.1f);
		Assert.True(shows("eng3"));
		Play.click(back);
		Play.seconds(0.1f);
		// On the second picture the back arrow is drawn hovered and the forward arrow in its
		// default state.
		Assert.True(shows("eng2") && shows("back_tut_hover") && shows("forward_tut_default"));
		// OnGUI runs for several events in a frame; one release steps one picture.
		releaseWithThreeGUICalls(forward);
		Assert.True(shows("eng3"));
		releaseWithThreeGUICalls(back);
		Assert.True(shows("eng2"));
		Play.click(back);
		Play.click(back);
		Play.seconds(0.1f);
		Assert.True(shows("eng1") && !shows("back_tut_hover"));
		for (int n = 0; n < 3; n++)
			Play.click(forward);
		Play.seconds(0.1f);
		// Three forward clicks from the first picture stop at the current step's picture, eng4,
		// and go no further. The game is paused again.
		Assert.True(shows("eng4") && !shows("eng5") && !shows("back_tut_hover") && Pause.isGamePaused);
	}

	static void releaseWithThreeGUICalls(Vector3 at)
	{
		// The click counts as one OnGUI call and the two direct calls make three for the same
		// release, but the picture must change by only one.
		Play.click(at);
		TutorialScript tutorial = (TutorialScript)Object.FindObjectOfType(typeof(TutorialScript));
		tutorial.OnGUI();
		tutorial.OnGUI();
		Play.seconds(0.02f);
	}

	[Fact]
	public void danishPlayerSeesTheDanishPictures()
	{
		Play.scene("tutorial");
		// The language is set after the scene loads but before its first second has passed, and
		// that is enough for the Danish pictures to be drawn.
		GameSettings.getInstance().selectedLanguage = Language.Danish;
		Play.seconds(1);
		Assert.True(shows("dan1") && !shows("eng1"));
	}
}
