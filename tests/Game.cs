using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the example's levels on an input script, as `dotnet run --project example` does, and keeps what was printed.
/// </summary>
public static class Game
{
	public static StringWriter output;
	static readonly string saves = Path.Combine(Path.GetTempPath(), "squid-tests-" + Environment.ProcessId);

	/// <summary>Forgets the last run; its saved choices and profile too, unless keepSaves.</summary>
	public static void Reset(string script, bool keepSaves = false)
	{
		EngineHost.Reset();
		Directory.CreateDirectory(saves);
		Environment.SetEnvironmentVariable("SQUID_PREFS", Path.Combine(saves, "prefs.txt"));
		Environment.SetEnvironmentVariable("EVVIVAN_PROFILE", Path.Combine(saves, "profile.txt"));
		if (!keepSaves)
			foreach (string file in Directory.GetFiles(saves)) File.Delete(file);
		Levels.Build = EnumBuildTarget.EvvivanStandalone;
		Levels.RegisterAll();
		output = new StringWriter();
		EngineHost.Out = output;
		EngineHost.LoadInput(script);
	}

	/// <summary>Runs from the level until the script's end, a quit, or that many seconds; returns what was printed.</summary>
	public static string Run(string script, string level = "Logos", float seconds = 600, bool keepSaves = false)
	{
		Reset(script, keepSaves);
		EngineHost.Run(level, seconds);
		return output.ToString();
	}

	/// <summary>Runs on for that many seconds; returns all that was printed since the run began.</summary>
	public static string For(float seconds)
	{
		EngineHost.RunFor(seconds);
		return output.ToString();
	}
}
