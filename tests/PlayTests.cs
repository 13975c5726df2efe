/*
 * Plays the host's level scenes through mouse, keys and time and checks tiles, cloud power, the
 * tornado, the win and lose screens, the pause menu and the settings flags. GUI positions are
 * given from the top of the screen and converted with gui(), and what the game drew is read back
 * from GUI.draws by texture name. win() drains every machine and waits for the outcome, while
 * chargedMachine() waits until level1 has a plant-flanked machine to aim a tornado at.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Move a plant, cloud and tornado, win and lose, pause and help, played on the host's scenes.
public class PlayTests
{
	// A point given as the GUI gives it (y down from the top) on the screen (y up).
	static Vector3 gui(float x, float y) { return new Vector3(x, Screen.height - y, 0); }

	static bool drawn(string name) { return GUI.draws.Exists(d => d.name == name); }

	static TileScript[] all(TileType type) { return TileController.getInstance(false).tiles.Where(t => t.currentType == type).ToArray(); }

	static T find<T>() where T : Object { return Object.FindObjectOfType(typeof(T)) as T; }

	/// <summary>
	/// Leaves the button down so a test can move the mouse while holding; release() ends the hold.
	/// </summary>
	static void press(Vector3 at) { Play.mouse(at); Input.setMouseButton(0, true); Play.seconds(0.1f); }

	static void clickGui(float x, float y) { Play.click(gui(x, y)); Play.seconds(0.02f); }

	static void release() { Input.setMouseButton(0, false); Play.seconds(0.1f); }

	// Every machine is drained as by the flow; their deaths decide the game.
	static void win(string level)
	{
		Play.scene(level);
		Play.seconds(0.5f);
		foreach (TileScript m in all(TileType.Machine))
			m.currentBehaviour.receiveAttack(null, 200);
		Play.seconds(5);
	}

	// Level1 after 6 s: the plants hold the neutral tiles around machine (1,2) and the cloud is past 25.
	static TileScript chargedMachine()
	{
		Play.scene("level1");
		Play.seconds(6);
		return Play.tile(1, 2);
	}

	static FlowObject flow(TileScript plant) { return ((PlantBehaviour)plant.currentBehaviour).flowObject; }

	[Fact]
	public void movePlant()
	{
		Play.scene("level1");
		Play.seconds(1.5f);
		TileScript plant = Play.tile(1, 0);
		Vector3 at = Play.onScreen(plant);
		// Holding the plant draws both move cursors and starts one of the grab animations.
		press(at);
		Animation anim = plant.model.animation;
		Assert.True(drawn("moveCursor1") && drawn("moveCursor2"));
		Assert.Contains(new[] { "passiveToGrabbed", "defensiveToGrabbed", "grabbedDown" }, anim.IsPlaying);
		Play.mouse(at - new Vector3(0, 100, 0));
		Play.seconds(0.02f);
		// One frame after the mouse moves 100 pixels down, the height is 10 - 10 * 8 * 0.02 = 8.4.
		Assert.Equal(10 - 10 * 8 * 0.02f, plant.tileHeightReal, 3);
		Assert.True(anim.IsPlaying("grabbedDown"));
		Play.mouse(at - new Vector3(0, 200, 0));
		Play.seconds(0.1f);
		// Two hundred pixels down, the height stops at 8; moving the mouse up to 600 pixels above
		// the start stops it at 12.
		Assert.Equal(8, plant.tileHeightReal);
		for (int n = 1; n <= 3; n++)
		{
			Play.mouse(at + new Vector3(0, 200 * n, 0));
			Play.seconds(0.02f);
		}
		Assert.Equal(12, plant.tileHeightReal);
		Assert.True(anim.IsPlaying("grabbedUp") || anim.IsPlaying("movingUp"));
		Assert.Contains("plantHeld", AudioSource.played);
		release();
		Assert.False(drawn("moveCursor1"));
		Assert.True(anim.IsPlaying("grabbedToPassive"));
	}

	[Fact]
	public void cloudAndTornado()
	{
		TileScript machine = chargedMachine();
		TileScript plant = machine.neighbors.First(t => t.currentType == TileType.Plant);
		Play.mouse(Play.onScreen(machine));
		Play.seconds(0.1f);
		Assert.True(drawn("tornadoCursor"));
		Assert.True(machine.transform.GetComponentInChildren<MachineMouseOver>().transform.FindChild("Overlay").renderer.enabled);
		// Without the Cloud object, the sky flow no longer charges cloudPower, so only the
		// tornado's price changes it.
		Object.Destroy(find<Cloud>());
		Play.seconds(0.02f);
		float power = Cloud.cloudPower;
		Play.click(Play.onScreen(machine));
		Play.seconds(0.5f);
		TornadoScript tornado = find<TornadoScript>();
		Assert.NotNull(tornado);
		Assert.Contains("tornado", AudioSource.played);
		Assert.Equal(power - GameController.PRICE, Cloud.cloudPower, 3);
		// While the tornado runs, the plant beside the machine sends its flow to the machine;
		// three seconds later this override is cleared.
		Assert.Same(machine, flow(plant).overrideTile);
		Play.seconds(3);
		Assert.Null(flow(plant).overrideTile);
		Play.seconds(2.1f);
		// Unity's overloaded == treats a destroyed object as null, while Assert.Null checks the
		// plain reference.
		Assert.True(tornado == null);
	}

	[Fact]
	public void theGaugeShowsTwentyFivePowerAPart()
	{
		Play.scene("level1");
		Object.Destroy(find<Cloud>());
		Play.seconds(0.02f);
		Cloud.cloudPower = 60;
		Play.seconds(0.02f);
		// The height of each part's picture that its group lets through, rightmost part first.
		var shown = GUI.draws.Where(d => d.name == "skyOver")
			.Select(d => System.Math.Round(Mathf.Max(0, Mathf.Min(d.rect.y + d.rect.height, d.clip.y + d.clip.height) - Mathf.Max(d.rect.y, d.clip.y)), 1));
		// 60 power splits as 25 + 25 + 10 + 0: a full part shows 49, and 10 of 25 shows 0.4 * 49 =
		// 19.6.
		Assert.Equal(new[] { 49, 49, 19.6, 0 }, shown);
	}

	[Fact]
	public void tornadoCursorIsInactiveBelowThePriceAndMakesNoTornado()
	{
		TileScript machine = chargedMachine();
		Object.Destroy(find<Cloud>());
		Play.seconds(0.02f);
		// Half a point below the price, the cursor is inactive, and a click makes no tornado and
		// takes no power.
		Cloud.cloudPower = GameController.PRICE - 0.5f;
		Play.mouse(Play.onScreen(machine));
		Play.seconds(0.1f);
		Assert.True(drawn("tornadoCursorInactive"));
		Assert.False(drawn("tornadoCursor"));
		Play.click(Play.onScreen(machine));
		Play.seconds(0.5f);
		Assert.Null(find<TornadoScript>());
		Assert.Equal(GameController.PRICE - 0.5f, Cloud.cloudPower);
	}

	[Fact]
	public void aMachineWithNoPlantBesideItGetsNoTornadoCursor()
	{
		Play.scene("level1");
		// At 0.5 s, machine (2,1) has no plant beside it, so no cursor shows even with 100 power.
		Play.seconds(0.5f);
		Cloud.cloudPower = 100;
		TileScript machine = Play.tile(2, 1);
		Play.mouse(Play.onScreen(machine));
		Play.seconds(0.1f);
		Assert.False(drawn("tornadoCursor") || drawn("tornadoCursorInactive"));
		Play.click(Play.onScreen(machine));
		Assert.Null(find<TornadoScript>());
	}

	[Fact]
	public void aNewTornadoWaitsTwoSeconds()
	{
		TileScript machine = chargedMachine();
		Cloud.cloudPower = 100;
		Play.click(Play.onScreen(machine));
		Play.seconds(0.1f);
		// Right after a tornado the cursor is inactive, and a second click makes no second tornado
		// until WAIT_TORNADO_TIME has passed.
		Assert.True(drawn("tornadoCursorInactive"));
		Play.click(Play.onScreen(machine));
		Assert.Single(Object.FindObjectsOfType(typeof(TornadoScript)));
		Play.seconds(GameController.WAIT_TORNADO_TIME);
		Assert.True(drawn("tornadoCursor"));
	}

	[Fact]
	public void winAndLose()
	{
		win("level1");
		Assert.True(InputController.youWonThegame);
		Assert.Contains("win", AudioSource.played);
		// Once the game is won, the bg and sky are not drawn, and the click at (600, 40) brings up
		// the win screen.
		Assert.False(drawn("bg") || drawn("sky"));
		Play.click(new Vector3(600, 40, 0));
		Assert.True(drawn("win_text_eng") && drawn("retry_default"));
		Assert.True(GameSettings.level2unlocked);
		// The static level2 flag is set at once, but the stored levelUnlocked stays 1 until
		// forward is clicked.
		Assert.Equal(1, PlayerPrefs.GetInt("levelUnlocked", 1));
		Play.click(gui(489, 336));
		Assert.Equal("level2", Application.loadedLevelName);
		Assert.Equal(2, PlayerPrefs.GetInt("levelUnlocked", 1));
		Assert.False(InputController.youWonThegame);
	}

	[Fact]
	public void losingShowsTheLoseScreenAfterEightSecondsAndRetryReloads()
	{
		Play.scene("level2");
		Play.seconds(0.5f);
		TileScript machine = Play.tile(2, 1);
		foreach (TileScript p in all(TileType.Plant))
			p.currentBehaviour.receiveAttack(machine, 200);
		Play.seconds(4);
		Assert.True(InputController.youLostThegame);
		Assert.Contains("lose", AudioSource.played);
		// The lost flag is set within 4 s, but the lose screen only appears after
		// TIME_TO_WATCH_THE_FLOW_WHEN_YOU_WIN more.
		Assert.False(drawn("lose_text_eng"));
		Play.seconds(GameController.TIME_TO_WATCH_THE_FLOW_WHEN_YOU_WIN);
		Assert.True(drawn("lose_text_eng") && drawn("retry_big_default"));
		Play.click(gui(489, 336));
		Assert.Equal("level2", Application.loadedLevelName);
		// Retry reloads level2 from its start, so (0,0) is a plant again.
		Assert.Equal(TileType.Plant, Play.tile(0, 0).currentType);
		Assert.False(InputController.youLostThegame);
	}

	[Fact]
	public void winScreenRetryReloadsAndMenuLoadsTheMenu()
	{
		win("level3");
		Play.click(new Vector3(600, 40, 0));
		// On the win screen, retry is at (423, 337) and the menu is at (254, 338).
		Play.click(gui(423, 337));
		Assert.Equal("level3", Application.loadedLevelName);
		Assert.Equal(TileType.Machine, Play.tile(2, 1).currentType);
		win("level3");
		Play.click(new Vector3(600, 40, 0));
		Play.click(gui(254, 338));
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void winningLevel4GoesToTheOutro()
	{
		win("level4");
		Play.click(new Vector3(600, 40, 0));
		// Forward on level4 draws no win text, loads the outro on the next frame and unlocks the
		// random level.
		Assert.False(drawn("win_text_eng"));
		Play.seconds(0.02f);
		Assert.Equal("outro", Application.loadedLevelName);
		Assert.True(GameSettings.levelRandomUnlocked);
	}

	[Fact]
	public void forwardOnRandomMakesANewRandomBoard()
	{
		win("random");
		Play.click(new Vector3(600, 40, 0));
		// The random level has no retry button, and forward rebuilds it with between 1 and 12
		// machines.
		Assert.False(drawn("retry_default"));
		Play.click(gui(489, 336));
		Assert.Equal("random", Application.loadedLevelName);
		Assert.InRange(all(TileType.Machine).Length, 1, 12);
	}

	[Fact]
	public void pauseAndHelp()
	{
		Play.scene("level1");
		Play.seconds(0.5f);
		Play.key(KeyCode.P);
		Assert.True(Pause.isGamePaused);
		Assert.Equal(0, Time.timeScale);
		Assert.True(drawn("resume_button") && drawn("menu_button"));
		Assert.False(drawn("sky"));
		// From the pause menu, GUI y 196 opens help, and clicks at 256 step through three pages to
		// the music toggle, which mutes and unmutes. GUI y 316 toggles the effects, muting them by
		// setting AudioListener.volume to 0, and 136 resumes.
		clickGui(319, 196);
		Assert.True(drawn("help_page1"));
		clickGui(319, 256);
		Assert.True(drawn("help_page2"));
		clickGui(319, 256);
		Assert.True(drawn("help_page3"));
		clickGui(319, 256);
		Assert.True(drawn("music_on") && !GameSettings.musikMuted);
		clickGui(319, 256);
		Assert.True(GameSettings.musikMuted && find<MainAudio>().audio.mute && drawn("music_off"));
		clickGui(319, 256);
		Assert.False(find<MainAudio>().audio.mute);
		float volume = AudioListener.volume;
		clickGui(319, 316);
		Assert.True(GameSettings.effectsMuted && AudioListener.volume == 0 && drawn("effects_off"));
		// The next level's own GameSettings leaves the muted effects as they are.
		Application.LoadLevel("level2");
		Play.seconds(0.1f);
		Assert.True(GameSettings.effectsMuted && drawn("effects_off"));
		clickGui(319, 316);
		Assert.Equal(volume, AudioListener.volume);
		clickGui(319, 136);
		Assert.False(Pause.isGamePaused);
		Assert.Equal(1, Time.timeScale);
		Assert.True(drawn("sky"));
	}

	[Fact]
	public void aPausedGameTakesNoTileInputAndStopsTime()
	{
		Play.scene("level1");
		Play.seconds(0.5f);
		// Escape pauses the game, so dragging the plant changes nothing and cloud power stays put;
		// the release happens away from the tiles, and Space resumes play.
		Play.key(KeyCode.Escape);
		float power = Cloud.cloudPower;
		TileScript plant = Play.tile(1, 0);
		press(Play.onScreen(plant));
		Play.mouse(Play.onScreen(plant) - new Vector3(0, 100, 0));
		Play.seconds(0.1f);
		Assert.False(drawn("moveCursor1"));
		Assert.Equal(10, plant.tileHeightReal);
		Assert.Equal(power, Cloud.cloudPower);
		Play.mouse(new Vector3(600, 40, 0));
		release();
		Play.key(KeyCode.Space);
		Assert.False(Pause.isGamePaused);
		Play.seconds(0.1f);
		Assert.True(Cloud.cloudPower > power);
	}

	[Fact]
	public void pauseMenuButtonLoadsTheMenuWithTimeRunning()
	{
		Play.scene("level1");
		Play.key(KeyCode.Return);
		// The menu button at GUI y 376 loads the menu unpaused with time running.
		clickGui(319, 376);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.False(Pause.isGamePaused);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void mutedMusicStaysMutedInTheNextLevel()
	{
		Play.scene("level1");
		GameSettings.musikMuted = true;
		Application.LoadLevel("level2");
		Play.seconds(0.1f);
		// Play.fresh does not clear musikMuted, so the flag is read and reset before the assert to
		// keep it from leaking into later tests.
		bool muted = find<MainAudio>().audio.mute;
		GameSettings.musikMuted = false;
		Assert.True(muted);
	}
}
