using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host example: does the engine's part for the game's scenes. It builds the scene named on its
/// command line, runs frames of 0.02 s and reads typed commands:
///   mouse X Y | press KEY | release KEY | scroll V | wait SECONDS | load SCENE | board | quit
/// KEY is a KeyCode name (Mouse0 to Mouse2 for the mouse buttons). It prints the log as it comes,
/// sounds and videos as they start, scene loads, web requests, screen mode changes, and after each wait the GUI draws
/// of the last frame.
/// </summary>
public static class Program
{
	public const float FRAME = 0.02f;
	static int sounds, videos, requests;
	static string level;
	static bool fullScreen;

	public static int Main(string[] args)
	{
		Scenes.register();
		Engine.loadScene(args.Length > 0 ? args[0] : "MainMenu");
		report();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#"))
				continue;
			Console.WriteLine("> " + line.Trim());
			switch (w[0])
			{
				case "mouse": Input.setMousePosition(number(w[1]), number(w[2])); break;
				case "press": setKey(w[1], true); break;
				case "release": setKey(w[1], false); break;
				case "scroll": Input.setScroll(number(w[1])); break;
				case "wait":
					for (float t = 0; t == 0 || t < number(w[1]) - 1e-4f; t += FRAME)
					{
						Engine.runFrame(FRAME);
						report();
					}
					printDraws();
					break;
				case "load": Engine.loadScene(w[1]); report(); break;
				case "board": printBoard(); break;
				case "quit": Engine.quit(); report(); return 0;
				default: Console.WriteLine("unknown command: " + w[0]); break;
			}
		}
		Engine.quit();
		return 0;
	}

	static float number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static void setKey(string name, bool down)
	{
		var key = (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
		if (key >= KeyCode.Mouse0 && key <= KeyCode.Mouse2)
			Input.setMouseButton(key - KeyCode.Mouse0, down);
		else
			Input.setKey(key, down);
	}

	// What started since the last report: the scene, sounds and web requests.
	static void report()
	{
		if (Application.loadedLevelName != level)
			Console.WriteLine("scene: " + (level = Application.loadedLevelName));
		foreach (string s in AudioSource.played.Skip(sounds))
			Console.WriteLine("sound: " + s);
		sounds = AudioSource.played.Count;
		foreach (string v in MovieTexture.played.Skip(videos))
			Console.WriteLine("video: " + v);
		videos = MovieTexture.played.Count;
		foreach (string r in WWW.requests.Skip(requests))
			Console.WriteLine("request: " + r);
		requests = WWW.requests.Count;
		if (Screen.fullScreen != fullScreen)
			Console.WriteLine("screen: " + ((fullScreen = Screen.fullScreen) ? "full screen" : "window"));
	}

	static void printDraws()
	{
		var screen = new Rect(0, 0, Screen.width, Screen.height);
		foreach (var d in GUI.draws)
			Console.WriteLine("draw: " + d + (d.clip == screen ? "" : " seen through " + d.clip));
	}

	static void printBoard()
	{
		TileController tc = TileController.getInstance(false);
		if (tc != null)
			foreach (TileScript t in tc.tiles)
			{
				Vector3 s = Camera.main.WorldToScreenPoint(t.transform.position);
				Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "tile ({0},{1}) {2} height {3:0.00} health {4:0} at {5:0} {6:0}",
					t.tileGridPosition[0], t.tileGridPosition[1], t.currentType, t.tileHeightReal,
					t.currentBehaviour == null ? 0 : t.currentBehaviour.health, s.x, s.y));
			}
		foreach (ButtonScipt b in UnityEngine.Object.FindObjectsOfType(typeof(ButtonScipt)))
		{
			Vector3 s = Camera.main.WorldToScreenPoint(b.transform.position);
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "button {0} at {1:0} {2:0}", b.value, s.x, s.y));
		}
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "cloud {0:0.0} paused {1} won {2} lost {3}",
			Cloud.cloudPower, Pause.isGamePaused, InputController.youWonThegame, InputController.youLostThegame));
	}
}
