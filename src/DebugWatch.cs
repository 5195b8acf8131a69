using UnityEngine;
using System.Collections.Generic;

// Watched values by group (Begin, Add..., End), shown on screen while Global.debug is on.
public class DebugWatch : MonoBehaviour
{
	static Dictionary<string, List<string>> groups = new Dictionary<string, List<string>>();
	static List<string> current;
	static DebugWatch shown;
	
	public static void Begin(string group)
	{
		if (!groups.TryGetValue(group, out current)) groups[group] = current = new List<string>();
		current.Clear();
		// The display object is made when first needed.
		if (!shown && Global.instance && Global.instance.debug)
			shown = (DebugWatch)new GameObject("DebugWatch").AddComponent(typeof(DebugWatch));
	}
	
	public static void Add(string name, object value)
	{
		if (current != null) current.Add(name + ": " + value);
	}
	
	public static void End()
	{
		current = null;
	}
	
	void OnGUI()
	{
		if (!Global.instance || !Global.instance.debug) return;
		foreach (KeyValuePair<string, List<string>> group in groups) {
			GUILayout.Label("[" + group.Key + "]");
			foreach (string line in group.Value) GUILayout.Label(line);
		}
	}
}
