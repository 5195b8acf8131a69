// Stand-in for the Unity engine: EngineHost, the one non-Unity API. The example and the tests build scenes with it and run frames.
using System;
using System.IO;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static TextWriter Out = Console.Out;

		// Forgets all objects (they read as destroyed), levels, input, clock and prefs cache; reseeds Random
		public static void Reset() { Engine.Reset(); }
		public static void RegisterLevel(string name, Action build) { Engine.levels[name] = build; }
		// An asset GameObject: never runs, never found; Instantiate makes live clones. Children parented to it join the asset.
		public static GameObject Prefab(string name)
		{
			Engine.makingAsset = true;
			try { return new GameObject(name); }
			finally { Engine.makingAsset = false; }
		}
		public static void LoadInput(string scriptText) { Input.Load(scriptText); }
		// Loads the level, then runs frames until the script's `end`, Application.Quit, or maxSeconds of real time
		public static void Run(string firstLevel, float maxSeconds = 600)
		{
			Engine.quit = false;
			Engine.runStart = Engine.realTime;
			Engine.LoadLevelNow(firstLevel);
			while (!Engine.quit && Engine.realTime - Engine.runStart < maxSeconds - 1e-6) Engine.Frame();
		}
		// Runs frames for that much real time (0.02 s a frame)
		public static void RunFor(float seconds)
		{
			Engine.quit = false;
			double end = Engine.realTime + seconds;
			while (!Engine.quit && Engine.realTime < end - 1e-6) Engine.Frame();
		}
		public static void PrintScreen() { foreach (string line in GUI.ScreenTexts()) Engine.Print("[screen] " + line); }
	}
}
