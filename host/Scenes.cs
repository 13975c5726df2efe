using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The build's scenes, as the host makes them: each holds only what its scripts need, with blank
/// placeholder textures and clips. Registered in the build's order.
/// </summary>
public static class Scenes
{
	// A tile of a scene's board: grid position, type and height.
	public struct Tile
	{
		public int i, j;
		public TileType type;
		public float height;
		public Tile(int i, int j, TileType type, float height) { this.i = i; this.j = j; this.type = type; this.height = height; }
	}

	static readonly Tile[] levelBoard = {
		new Tile(0, 0, TileType.Plant, 12), new Tile(0, 1, TileType.Plant, 11), new Tile(1, 0, TileType.Plant, 10),
		new Tile(1, 1, TileType.Neutral, 9), new Tile(0, 2, TileType.Neutral, 8), new Tile(2, 0, TileType.Neutral, 8.5f),
		new Tile(2, 1, TileType.Machine, 10), new Tile(1, 2, TileType.Machine, 9), new Tile(2, 2, TileType.Neutral, 11),
	};

	static readonly Tile[] tutorialBoard = {
		new Tile(0, 0, TileType.Neutral, 8), new Tile(0, 1, TileType.Neutral, 9), new Tile(0, 2, TileType.Neutral, 10),
		new Tile(0, 3, TileType.Neutral, 11), new Tile(1, 0, TileType.Neutral, 8), new Tile(1, 1, TileType.Neutral, 8),
	};

	public static void register()
	{
		// Its step t2 counts a camera turn only from a rotation.y other than 0: the camera starts turned.
		Engine.registerScene("tutorial", () => { level(tutorialBoard); Camera.main.GetComponent<CameraScript>().getCameraController().rotation = new Vector3(50, 20, 0); component<TutorialScript>("Tutorial", t => fill(t, "eng", "dan")); });
		Engine.registerScene("credits", () => settings());
		Engine.registerScene("MainMenu", mainMenu);
		foreach (string name in new[] { "level1", "level2", "level3", "level4" })
			Engine.registerScene(name, () => level(levelBoard));
		Engine.registerScene("random", random);
		Engine.registerScene("sandbox", () => level(levelBoard));
		Engine.registerScene("intro", intro);
		Engine.registerScene("outro", outro);
	}

	public static Texture2D texture(string name) { return new Texture2D { name = name, width = 64, height = 64 }; }
	public static AudioClip clip(string name, float length) { return new AudioClip { name = name, length = length }; }

	// Every Texture2D, Texture and AudioClip field of c gets a placeholder named after the field;
	// the arrays named get 13 pictures each.
	static void fill(Component c, params string[] arrays)
	{
		foreach (var f in c.GetType().GetFields())
			if (f.FieldType == typeof(Texture2D) || f.FieldType == typeof(Texture))
				f.SetValue(c, texture(f.Name));
			else if (f.FieldType == typeof(AudioClip))
				f.SetValue(c, clip(f.Name, 2f));
			else if (arrays.Contains(f.Name))
				f.SetValue(c, Enumerable.Range(1, 13).Select(n => texture(f.Name + n)).ToArray());
	}

	// As a scene loads: the fields are set before the object awakes.
	static T component<T>(string name, Action<T> setUp = null) where T : Component
	{
		var go = new GameObject(name) { active = false };
		T c = go.AddComponent<T>();
		setUp?.Invoke(c);
		go.active = true;
		return c;
	}

	static void settings() { component<GameSettings>("GameSettings"); }

	public static void board(Tile[] tiles)
	{
		foreach (Tile t in tiles)
			TileScript.createTile(new[] { t.i, t.j }, t.type).tileHeight = t.height;
		// In the next LateUpdate: the tiles' bufferedHeight, which the flow reads, follows tileHeight in their Update.
		TileController.updateFlow();
	}

	// A level: its board, the camera rig on CameraTargetControl, and the game's scene objects.
	public static void level(Tile[] tiles)
	{
		settings();
		board(tiles);
		GameObject target = component<KeyboardController>("CameraTargetControl", k => { k.movementLimit = new Rect(2, 2, 20, 20); k.mouseDamping = 100; }).gameObject;
		target.transform.position = new Vector3(2, 10, 2);
		var cam = new GameObject("Main Camera") { tag = "MainCamera" };
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioListener>();
		CameraScript cs = cam.AddComponent<CameraScript>();
		cs.onCreate();
		cs.targetTransform = target.transform;
		cs.getCameraController().rotation = new Vector3(50, 0, 0);
		cs.cameraMouseRotation.enabled = true;
		component<InputController>("InputController", c => fill(c));
		component<MainGUI>("MainGUI", c => fill(c));
		component<Cloud>("Cloud");
		component<Pause>("Pause", c => fill(c));
		component<MainAudio>("MainAudio", c => fill(c));
	}

	static void random()
	{
		var balls = new Tile[100];
		for (int n = 0; n < balls.Length; n++)
			balls[n] = new Tile(n / 10, n % 10, TileType.Neutral, TileScript.DEFAULT_BALL_HEIGHT);
		level(balls);
		// createTile(pos, Ball) unlinks a new ball from the balls beside it and drops them from the
		// controller (TileScript.createType), so the grid is laid linked, then turned into balls.
		foreach (TileScript t in TileController.getInstance().tiles)
			t.changeType(TileType.Ball);
		component<RandomLevelCreator>("RandomLevelCreator");
	}

	static void mainMenu()
	{
		settings();
		component<StartMenuController>("StartMenu", c =>
		{
			c.danishFlag = (GameObject)Resources.Load("DanishFlag");
			c.englishFlag = (GameObject)Resources.Load("EnglishFlag");
			c.skipButton = (GameObject)Resources.Load("SkipButton");
		});
		camera();
	}

	static void camera()
	{
		var cam = new GameObject("Main Camera") { tag = "MainCamera" };
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioListener>();
		cam.transform.position = new Vector3(0, 0, -10);
	}

	static void intro()
	{
		settings();
		camera();
		PlayVideo video = component<PlayVideo>("Video", v =>
		{
			fill(v);
			v.video = new MovieTexture { name = "video", duration = 30, width = 620, height = 460 };
		});
		foreach (var (name, x) in new[] { ("DanishFlag", -2f), ("EnglishFlag", 2f), ("FullScreenButton", 0f) })
		{
			var button = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(name), new Vector3(x, -2, 0), Quaternion.identity);
			button.GetComponent<ButtonScipt>().sendMessageObject = video.gameObject;
			button.GetComponent<ButtonScipt>().value = name.Replace("Flag", "").Replace("Button", "");
		}
	}

	static void outro()
	{
		settings();
		camera();
		component<PlayVideoOutro>("Video", v =>
		{
			v.gameObject.AddComponent<AudioSource>();
			v.black = texture("black");
			v.movie = new MovieTexture { name = "outro", duration = 20, audioClip = clip("outroSound", 20) };
		});
	}
}
