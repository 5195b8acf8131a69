// Stand-in for the game portal's services (sign-in, profile, achievements, game summary, cookies).
// A sign-in service is not rebuilt: the profile is the one named by the EVVIVAN_USER setting (a guest
// otherwise), kept in a plain file; it sells nothing and unlocks nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class EvvivanProfile
{
	public string name;
	Dictionary<string, int> ints = new Dictionary<string, int>();

	public EvvivanProfile(string name)
	{
		this.name = name;
		if (File.Exists(Path()))
			foreach (string line in File.ReadAllLines(Path()))
			{
				string[] parts = line.Split('\t');
				if (parts.Length == 3 && parts[0] == name)
					ints[parts[1]] = int.Parse(parts[2]);
			}
	}

	public static string Path()
	{
		return Environment.GetEnvironmentVariable("EVVIVAN_PROFILE") ?? "evvivan-profile.txt";
	}

	public int GetInt(string key, int defaultValue)
	{
		int value;
		return ints.TryGetValue(key, out value) ? value : defaultValue;
	}

	public void SetInt(string key, int value)
	{
		ints[key] = value;
	}

	// Other profiles' lines in the file are kept.
	public void Save()
	{
		List<string> lines = new List<string>();
		if (File.Exists(Path()))
			foreach (string line in File.ReadAllLines(Path()))
				if (!line.StartsWith(name + "\t"))
					lines.Add(line);
		foreach (KeyValuePair<string, int> pair in ints)
			lines.Add(name + "\t" + pair.Key + "\t" + pair.Value);
		File.WriteAllLines(Path(), lines);
	}
}

public class Evvivan : MonoBehaviour
{
	public static Evvivan instance;
	public EvvivanProfile profile;
	public bool isWebPlayer;

	public void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
		isWebPlayer = Environment.GetEnvironmentVariable("EVVIVAN_WEBPLAYER") == "1";
		profile = new EvvivanProfile("Guest");
	}

	public IEnumerator Login()
	{
		string user = Environment.GetEnvironmentVariable("EVVIVAN_USER");
		profile = new EvvivanProfile(string.IsNullOrEmpty(user) ? "Guest" : user);
		EngineHost.Out.WriteLine("[portal] signed in as " + profile.name);
		yield break;
	}

	public void SaveProfile()
	{
		profile.Save();
		EngineHost.Out.WriteLine("[portal] profile saved");
	}

	public void SendLevelLog(Hashtable log)
	{
		List<string> entries = new List<string>();
		foreach (DictionaryEntry entry in log)
			entries.Add(entry.Key + "=" + entry.Value);
		entries.Sort(StringComparer.Ordinal);
		EngineHost.Out.WriteLine("[portal] level log " + string.Join(" ", entries));
	}
}

public class EvvivanAchievements : MonoBehaviour
{
	public static EvvivanAchievements instance;
	HashSet<int> done = new HashSet<int>();

	public void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public IEnumerator Did(int id)
	{
		if (done.Add(id))
			EngineHost.Out.WriteLine("[portal] achievement " + id);
		yield break;
	}
}

public static class EvvivanGameSummary
{
	public static void Show()
	{
		EngineHost.Out.WriteLine("[portal] game summary shown");
	}
}

public static class EvvivanCookies
{
	public static string GetString(string key)
	{
		return Environment.GetEnvironmentVariable("EVVIVAN_COOKIE_" + key) ?? "";
	}
}
