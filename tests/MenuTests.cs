/*
 * Plays the menu and video scenes and checks button handling, scene changes, the GameSettings
 * object, what it stores in PlayerPrefs and the web requests it sends. The helpers find
 * ButtonScipt objects by value and project their world positions into the screen points that
 * Play.click needs. The settings tests load a level after the menu to see GameSettings survive,
 * and one test starts a new run on the same PlayerPrefs file so that the saved values are read
 * back.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The start menu, the intro and outro videos, settings that last and usage events.
public class MenuTests
{
	static ButtonScipt[] buttons() { return (ButtonScipt[])Object.FindObjectsOfType(typeof(ButtonScipt)); }

	static Vector3 button(string value)
	{
		// This needs a button with that value and a main camera in the scene.
		return Camera.main.WorldToScreenPoint(buttons().First(b => b.value == value).transform.position);
	}

	// A menu scene with its buttons popped into place.
	static void menu()
	{
		Play.scene("MainMenu");
		Play.seconds(1);
	}

	static void intro(string flag)
	{
		Play.scene("intro");
		Play.seconds(0.1f);
		Play.click(button(flag));
	}

	static GameSettings settings() { return (GameSettings)Object.FindObjectOfType(typeof(GameSettings)); }

	[Fact]
	public void startMenuFlagSavesLanguageAndSkipClears()
	{
		menu();
		// Clicking Danish stores the language at once, while Skip still has zero scale; a second
		// later Skip is the only button, at (0, -1.5, 0).
		Play.click(button("Danish"));
		Assert.Equal("Danish", PlayerPrefs.GetString("language"));
		Assert.Equal(Vector3.zero, buttons().Single(b => b.value == "Skip").transform.localScale);
		Play.seconds(1);
		Assert.True(Vector3.Distance(new Vector3(0, -1.5f, 0), buttons().Single().transform.position) < 0.01f);
		// Skip logs its message and removes every button.
		Play.click(button("Skip"));
		Assert.Contains("Skip intro pressed", Debug.messages);
		Assert.Empty(buttons());
	}

	[Fact]
	public void startMenuUnknownButtonValueWarns()
	{
		menu();
		// Values are matched by case, so "danish" counts as unknown: it warns, both buttons remain
		// and no language is saved.
		buttons().First(b => b.value == "Danish").value = "danish";
		Play.click(button("danish"));
		Assert.Contains("Warning: Unknown button pressed", Debug.messages);
		Assert.Equal(2, buttons().Length);
		Assert.Equal("", PlayerPrefs.GetString("language"));
	}

	[Fact]
	public void startMenuWithoutGameSettingsAddsOne()
	{
		Play.fresh();
		// A StartMenuController alone in a scene warns, creates a GameSettings object and sends
		// exactly one web request.
		new GameObject("StartMenu").AddComponent<StartMenuController>();
		Assert.Contains("Warning: No GameSettings object found in your scene. Im adding one now, but add this manual next time :)", Debug.messages);
		Assert.Equal("GameSettings", settings().name);
		Assert.Single(WWW.requests);
	}

	[Fact]
	public void introFlagPlaysItsSoundtrackAndEscapeLoadsMenu()
	{
		intro("Danish");
		Assert.Equal(new[] { "video" }, MovieTexture.played);
		Assert.Equal(new[] { "danishAudio" }, AudioSource.played);
		Assert.Equal(Language.Danish, settings().selectedLanguage);
		Play.key(KeyCode.Escape);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void introWaitsForAFlagThenLoadsMenuAtTheEnd()
	{
		Play.scene("intro");
		// Until a flag is clicked, neither Escape nor a click elsewhere leaves the intro or starts
		// the video.
		Play.key(KeyCode.Escape);
		Play.click(new Vector3(100, 400, 0));
		Assert.Equal("intro", Application.loadedLevelName);
		Assert.Empty(MovieTexture.played);

		intro("English");
		Assert.Equal(new[] { "englishAudio" }, AudioSource.played);
		// The menu loads between 29.5 s and 30.5 s after the flag click.
		Play.seconds(29.5f);
		Assert.Equal("intro", Application.loadedLevelName);
		Play.seconds(1);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void introFullScreenToggles()
	{
		Play.scene("intro");
		Play.seconds(0.1f);
		bool was = Screen.fullScreen;
		Play.click(button("FullScreen"));
		Assert.Equal(!was, Screen.fullScreen);
		Play.click(button("FullScreen"));
		Assert.Equal(was, Screen.fullScreen);
		Assert.Empty(MovieTexture.played);
		Assert.Equal("intro", Application.loadedLevelName);
	}

	[Fact]
	public void outroPlaysThenLoadsCredits()
	{
		Play.scene("outro");
		// Credits load between 19.9 s and 20.1 s.
		Play.seconds(19.9f);
		Assert.Equal(new[] { "outro" }, MovieTexture.played);
		Assert.Equal(new[] { "outroSound" }, AudioSource.played);
		Assert.Equal("outro", Application.loadedLevelName);
		Play.seconds(0.2f);
		Assert.Equal("credits", Application.loadedLevelName);
	}

	[Fact]
	public void settingsLastAcrossScenesAndASecondRemovesItself()
	{
		menu();
		GameSettings first = settings();
		Play.click(button("English"));
		// level1's own GameSettings removes itself with a warning, and the menu's object stays,
		// keeping the chosen language and the id it saved.
		Application.LoadLevel("level1");
		Play.seconds(0.1f);
		Assert.Same(first, settings());
		Assert.Single(Object.FindObjectsOfType(typeof(GameSettings)));
		Assert.Contains("Warning: Trying to instantiate GameSettings but it is already in the scene! deleting this one", Debug.messages);
		Assert.Equal(Language.English, first.selectedLanguage);
		Assert.Equal(first.id, PlayerPrefs.GetInt("id"));
	}

	[Fact]
	public void settingsFileIsReadBackOnANewRun()
	{
		menu();
		Play.click(button("Danish"));
		int id = settings().id;
		GameSettings.level3unlocked = true;
		Application.LoadLevel("level1");
		Play.seconds(0.1f);
		Assert.Equal(3, PlayerPrefs.GetInt("levelUnlocked"));

		// The path is restored after Play.fresh, which would otherwise give a new temp file, so
		// the second run reads what the first wrote.
		string file = PlayerPrefs.path;
		Play.fresh();
		PlayerPrefs.path = file;
		Engine.loadScene("MainMenu");
		Assert.Equal(Language.Danish, settings().selectedLanguage);
		Assert.Equal(id, settings().id);
		Assert.True(GameSettings.level3unlocked && GameSettings.level2unlocked);
		Assert.False(GameSettings.level4unlocked);
	}

	[Fact]
	public void usageEventsOnAwakeStartLevelLoadAndQuit()
	{
		Play.scene("MainMenu");
		string id = "computerName=" + settings().id;
		Play.seconds(1.1f);
		Application.LoadLevel("level1");
		Play.seconds(0.1f);
		Engine.quit();
		// In order: Awake and Start in the menu, a level load with an empty function, then quit.
		// Each request must also carry the id and callClass.
		string[] events = { "function=Awake&label=MainMenu", "function=Start&label=MainMenu", "function=&label=level1", "function=OnApplicationQuit&label=level1" };
		Assert.Equal(events.Length, WWW.requests.Count);
		for (int n = 0; n < events.Length; n++)
		{
			// The query after '?' is split into name=value fields, which are checked in any order.
			string[] fields = WWW.requests[n].Split('?')[1].Split('&');
			foreach (string f in events[n].Split('&').Append(id).Append("callClass=GameSettings"))
				Assert.Contains(f, fields);
		}
	}
}
