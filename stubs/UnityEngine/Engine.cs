// Stand-in for the Unity engine: the host's controls (scenes, frames, quit), Time and Application. Not the engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		internal static List<MonoBehaviour> pendingStarts = new List<MonoBehaviour>();
		static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
		internal static int requestedLevel = -1;

		public static void registerScene(string name, Action build) { scenes.Add((name, build)); }
		public static int sceneCount { get { return scenes.Count; } }
		internal static int sceneIndex(string name) { return scenes.FindIndex(s => s.name == name); }

		internal static void destroyLater(Object obj, float at) { destroys.Add((obj, at)); }

		// Loads a scene at once: what DontDestroyOnLoad did not keep goes, the scene's builder runs,
		// and the kept objects hear OnLevelWasLoaded.
		public static void loadScene(string name) { loadScene(sceneIndex(name)); }

		public static void loadScene(int index)
		{
			if (index < 0 || index >= scenes.Count)
			{
				Debug.LogError("Level '" + index + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in GameObject.scene.Where(g => g.transform.parent == null && !g.keptOnLoad).ToList())
				go.destroyTree();
			List<GameObject> kept = GameObject.scene.ToList();
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index].name;
			scenes[index].build();
			foreach (GameObject go in kept.Where(g => !g.destroyed))
				foreach (Component c in go.components.ToList())
					Messages.send(c, "OnLevelWasLoaded", index);
			// What the scene's objects destroyed as they awoke is gone before the first frame.
			destroyDue();
		}

		public static void runFrame(float seconds)
		{
			Time.advance(seconds);
			Input.newFrame();
			foreach (MonoBehaviour mb in pendingStarts.ToList())
				if (live(mb))
				{
					pendingStarts.Remove(mb);
					Messages.send(mb, "Start");
				}
			pendingStarts.RemoveAll(mb => mb.destroyed);
			each("Update");
			foreach (Coroutine co in behaviours().SelectMany(mb => mb.coroutines.ToList()))
				if (co.ready(false))
					co.step();
			foreach (Component c in GameObject.scene.ToList().SelectMany(g => g.components.ToList()))
				if (!c.destroyed && c.gameObject.activeInHierarchy)
					c.engineUpdate();
			each("LateUpdate");
			Physics.sendMouseMessages();
			Physics.sendTriggerMessages();
			GUI.beginFrame();
			each("OnGUI");
			foreach (Coroutine co in behaviours().SelectMany(mb => mb.coroutines.ToList()))
				if (co.ready(true))
					co.step();
			destroyDue();
			if (requestedLevel >= 0)
			{
				int level = requestedLevel;
				requestedLevel = -1;
				loadScene(level);
			}
		}

		static void destroyDue()
		{
			foreach (var d in destroys.Where(d => d.at <= Time.time).ToList())
			{
				destroys.Remove(d);
				Object.DestroyImmediate(d.obj);
			}
		}

		static bool live(MonoBehaviour mb) { return !mb.destroyed && mb.gameObject.activeInHierarchy; }

		static IEnumerable<MonoBehaviour> behaviours()
		{
			return GameObject.scene.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>().ToList());
		}

		// Started behaviours of active objects hear the frame's messages.
		static void each(string message)
		{
			foreach (MonoBehaviour mb in behaviours())
				if (live(mb) && !pendingStarts.Contains(mb))
					Messages.send(mb, message);
		}

		public static void quit()
		{
			foreach (MonoBehaviour mb in behaviours())
				Messages.send(mb, "OnApplicationQuit");
		}

		// Every object goes, time starts again at 0 and the input is released; loaded Resources stay.
		public static void reset()
		{
			foreach (GameObject go in GameObject.scene.Where(g => g.transform.parent == null).ToList())
				go.destroyTree();
			pendingStarts.Clear();
			destroys.Clear();
			requestedLevel = -1;
			Time.reset();
			Input.releaseAll();
			Application.loadedLevel = -1;
			Application.loadedLevelName = "";
		}
	}

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float timeScale = 1f;
		/// <summary>
		/// This grows only by the seconds each runFrame is given, not by the wall clock as in
		/// Unity.
		/// </summary>
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }

		internal static void advance(float seconds)
		{
			deltaTime = seconds * timeScale;
			time += deltaTime;
			realtimeSinceStartup += seconds;
			frameCount++;
		}

		internal static void reset()
		{
			time = deltaTime = realtimeSinceStartup = 0f;
			timeScale = 1f;
			frameCount = 0;
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; } = -1;
		public static string loadedLevelName { get; internal set; } = "";
		public static int levelCount { get { return Engine.sceneCount; } }
		/// <summary>
		/// This is always true in this stub, whereas Unity gives false in the editor outside play
		/// mode, so TileDeleter's DestroyImmediate branch never runs here.
		/// </summary>
		public static bool isPlaying { get { return true; } }

		// The load happens at the end of the frame.
		public static void LoadLevel(int index)
		{
			if (index < 0 || index >= levelCount)
				Debug.LogError("Level '" + index + "' couldn't be loaded because it has not been added to the build settings.");
			else
				Engine.requestedLevel = index;
		}

		public static void LoadLevel(string name)
		{
			int index = Engine.sceneIndex(name);
			if (index < 0)
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			else
				Engine.requestedLevel = index;
		}
	}
}
