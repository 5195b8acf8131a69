using System;
using System.IO;
using UnityEngine;

// The start: builds the levels, loads the input script and runs from "Logos" (or the level named).
public static class Program {
	public static int Main(string[] args) {
		if (args.Length < 1) {
			Console.Error.WriteLine("usage: dotnet run --project example -- <input script> [level]");
			return 2;
		}
		Levels.RegisterAll();
		EngineHost.LoadInput(File.ReadAllText(args[0]));
		EngineHost.Run(args.Length > 1 ? args[1] : "Logos");
		return 0;
	}
}
