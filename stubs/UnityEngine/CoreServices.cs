// Stand-in for the Unity engine: Time, Application, Input (from the input script), PlayerPrefs, Debug, Screen, Camera.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get { return (float)(Engine.inFixed ? Engine.fixedTime : Engine.time); } }
		public static float deltaTime { get { return Engine.inFixed ? fixedDeltaTime : (float)Engine.dt; } }
		public static float fixedDeltaTime = 0.02f;
		public static float fixedTime { get { return (float)Engine.fixedTime; } }
		public static float timeScale { get { return Engine.timeScale; } set { Engine.timeScale = Math.Max(0, value); } }
		// Real time does not scale: 0.02 s a frame
		public static float realtimeSinceStartup { get { return (float)Engine.realTime; } }
	}

	public static class Application
	{
		// Loads at the end of this frame
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static bool CanStreamedLevelBeLoaded(string levelName) { return Engine.levels.ContainsKey(levelName); }
		public static float GetStreamProgressForLevel(string levelName) { return Engine.levels.ContainsKey(levelName) ? 1 : 0; }
		public static void Quit() { Engine.quit = true; }
		/// <summary>
		/// Unity gives the URL of the page that hosts a web player. Here the value is the SQUID_URL
		/// environment variable, or empty when that is unset.
		/// </summary>
		public static string absoluteURL { get { return Environment.GetEnvironmentVariable("SQUID_URL") ?? ""; } }
		/// <summary>
		/// This stub always reports true. Unity reports false in the editor outside play mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }
	}

	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, Delete,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow, LeftShift, RightShift, LeftControl, RightControl,
		Mouse0, Mouse1, Mouse2
	}

	// The device: keys, buttons, axes and the mouse, as the input script (EngineHost.LoadInput) gives them
	public static class Input
	{
		static HashSet<string> held = new HashSet<string>(StringComparer.OrdinalIgnoreCase), down = new HashSet<string>(StringComparer.OrdinalIgnoreCase),
			up = new HashSet<string>(StringComparer.OrdinalIgnoreCase), releaseNext = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static Vector3 mouse;
		static GameObject hover, mouseUpNext;
		static List<string[]> events = new List<string[]>();
		static List<double> times = new List<double>();
		static int next;
		internal static string guiPress; // the label of the next GUI button to report pressed

		internal static void Reset()
		{
			held.Clear(); down.Clear(); up.Clear(); releaseNext.Clear(); axes.Clear();
			mouse = Vector3.zero; hover = mouseUpNext = null; events.Clear(); times.Clear(); next = 0; guiPress = null;
		}
		internal static void Load(string script)
		{
			events.Clear(); times.Clear(); next = 0;
			int n = 0;
			foreach (string raw in script.Split('\n'))
			{
				n++;
				string line = raw.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				string[] parts = line.Split(new[] { ' ', '\t' }, 3, StringSplitOptions.RemoveEmptyEntries);
				double t;
				if (parts.Length < 2 || !double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out t))
					throw new FormatException("input script line " + n + ": " + line);
				// Stable by time: keep file order for equal times
				int at = times.FindLastIndex(x => x <= t) + 1;
				times.Insert(at, t);
				events.Insert(at, new[] { parts[1], parts.Length > 2 ? parts[2].Trim() : "" });
			}
		}
		// Once a frame: last frame's presses end, then the events that are due
		internal static void Tick()
		{
			down.Clear(); up.Clear();
			foreach (string k in releaseNext) { held.Remove(k); up.Add(k); }
			releaseNext.Clear();
			if (mouseUpNext != null) { GameObject g = mouseUpNext; mouseUpNext = null; if (g) { Engine.SendToObject(g, "OnMouseUp"); Engine.SendToObject(g, "OnMouseUpAsButton"); } }
			while (next < events.Count && times[next] <= Engine.realTime - Engine.runStart + 1e-6)
			{
				string[] e = events[next++];
				Apply(e[0], e[1]);
				if (Engine.quit) return;
			}
			if (hover && hover.activeSelf) Engine.SendToObject(hover, "OnMouseOver");
		}
		static void Apply(string cmd, string arg)
		{
			switch (cmd)
			{
				case "down": Press(arg); break;
				case "up": if (held.Remove(arg)) up.Add(arg); break;
				case "press": Press(arg); releaseNext.Add(arg); break;
				case "axis":
					int sp = arg.LastIndexOf(' ');
					axes[arg.Substring(0, sp).Trim()] = float.Parse(arg.Substring(sp + 1), CultureInfo.InvariantCulture);
					break;
				case "mouse":
					string[] xy = arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
					mouse = new Vector3(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture), 0);
					break;
				case "hover": Hover(arg.Length == 0 ? null : GameObject.Find(arg)); break;
				case "click":
					GameObject g = GameObject.Find(arg);
					Hover(g);
					Press("mouse0"); releaseNext.Add("mouse0");
					if (g != null) { Engine.SendToObject(g, "OnMouseDown"); mouseUpNext = g; }
					break;
				case "gui": guiPress = arg; break;
				case "screen": EngineHost.PrintScreen(); break;
				case "end": Engine.quit = true; break;
				default: Debug.LogError("Unknown input command: " + cmd); break;
			}
		}
		static void Press(string k) { if (held.Add(k)) down.Add(k); }
		static void Hover(GameObject g)
		{
			if (ReferenceEquals(g, hover)) return;
			if (hover) Engine.SendToObject(hover, "OnMouseExit");
			hover = g;
			if (g != null) Engine.SendToObject(g, "OnMouseEnter");
		}
		internal static string Name(KeyCode k)
		{
			string s = k.ToString();
			if (s.StartsWith("Alpha")) return s.Substring(5);
			if (s.EndsWith("Arrow")) return s.Substring(0, s.Length - 5).ToLowerInvariant();
			return s.ToLowerInvariant();
		}

		public static bool GetKeyDown(string name) { return down.Contains(name); }
		public static bool GetKeyUp(string name) { return up.Contains(name); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(Name(key)); }
		/// <summary>
		/// Unity throws an ArgumentException for a button name that is not set up in its input
		/// settings. Here any name is accepted and reads false until the input script presses it.
		/// </summary>
		public static bool GetButtonDown(string buttonName) { return down.Contains(buttonName); }
		public static bool GetMouseButton(int button) { return held.Contains("mouse" + button); }
		public static bool GetMouseButtonDown(int button) { return down.Contains("mouse" + button); }
		public static bool GetMouseButtonUp(int button) { return up.Contains("mouse" + button); }
		/// <summary>
		/// Unity throws for an axis name that is not set up. Here an unknown or never-set axis
		/// gives 0.
		/// </summary>
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0; }
		public static Vector3 mousePosition { get { return mouse; } }
	}

	// Kept in a file (setting SQUID_PREFS, default prefs.txt), written on each change
	public static class PlayerPrefs
	{
		static Dictionary<string, string> data;
		static string FilePath { get { string p = Environment.GetEnvironmentVariable("SQUID_PREFS"); return string.IsNullOrEmpty(p) ? "prefs.txt" : p; } }
		static Dictionary<string, string> D
		{
			get
			{
				if (data != null) return data;
				data = new Dictionary<string, string>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) data[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n").Replace("\\\\", "\\");
					}
				return data;
			}
		}
		internal static void Reset() { data = null; }
		static string Get(string key, char kind) { string v; return D.TryGetValue(key, out v) && v.Length > 0 && v[0] == kind ? v.Substring(1) : null; }
		/// <summary>
		/// Every set rewrites the whole file at once. Unity keeps changes in memory until Save or a
		/// normal quit.
		/// </summary>
		static void Set(string key, string value) { D[key] = value; Save(); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { string v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
		public static void SetInt(string key, int value) { Set(key, "i" + value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, "f" + value.ToString("R", CultureInfo.InvariantCulture)); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, 's') ?? defaultValue; }
		public static void SetString(string key, string value) { Set(key, "s" + value); }
		public static bool HasKey(string key) { return D.ContainsKey(key); }
		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in D) lines.Add(kv.Key + "\t" + kv.Value.Replace("\\", "\\\\").Replace("\n", "\\n"));
			File.WriteAllLines(FilePath, lines);
		}
	}

	public static class Debug
	{
		static string Text(object m) { return m == null ? "Null" : m.ToString(); }
		public static void Log(object message) { Engine.Print(Text(message)); }
		/// <summary>
		/// The context object is ignored. Unity uses it to highlight that object in the editor.
		/// </summary>
		public static void Log(object message, Object context) { Log(message); }
		public static void LogError(object message) { Engine.Print("[error] " + Text(message)); }
		public static void LogWarning(object message) { Engine.Print("[warning] " + Text(message)); }
		/// <summary>
		/// Empty in this stub, whereas Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0) { }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 1024 by 768 in this stub, whatever the window. Unity reports the current screen
		/// size.
		/// </summary>
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
	}

	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

	// A simple perspective camera; it draws nothing
	public class Camera : Behaviour
	{
		public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, depth;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0.02f);
		public RenderTexture targetTexture;
		public float pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
		public float pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }
		public float aspect { get { return pixelWidth / pixelHeight; } }

		// The first enabled camera tagged MainCamera
		public static Camera main
		{
			get
			{
				foreach (Component c in Engine.comps)
					if (c is Camera && !c.Dead && ((Camera)c).on && c.go.activeSelf && c.go.tag == "MainCamera") return (Camera)c;
				return null;
			}
		}
		public void CopyFrom(Camera other)
		{
			fieldOfView = other.fieldOfView; nearClipPlane = other.nearClipPlane; farClipPlane = other.farClipPlane; depth = other.depth;
			clearFlags = other.clearFlags; backgroundColor = other.backgroundColor; targetTexture = other.targetTexture;
			transform.position = other.transform.position; transform.rotation = other.transform.rotation;
		}
		/// <summary>
		/// Empty in this stub, so nothing is rendered. Unity renders the camera with the
		/// replacement shader.
		/// </summary>
		public void RenderWithShader(Shader shader, string replacementTag) { }

		float TanHalf { get { return (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }
		// Screen pixels (origin bottom-left) and z = distance in front of the camera
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float x = (p.x / pixelWidth * 2 - 1) * TanHalf * aspect, y = (p.y / pixelHeight * 2 - 1) * TanHalf;
			return transform.position + transform.rotation * new Vector3(x * p.z, y * p.z, p.z);
		}
		public Ray ScreenPointToRay(Vector3 p)
		{
			p.z = 1;
			return new Ray(transform.position, ScreenToWorldPoint(p) - transform.position);
		}

		// Each frame: OnPreCull, then OnRenderImage(source, null) on the scripts of each enabled camera's object
		internal static void RenderAll()
		{
			List<Camera> cams = new List<Camera>();
			foreach (Component c in Engine.comps) if (c is Camera && !c.Dead && ((Camera)c).on && c.go.activeSelf && c.started) cams.Add((Camera)c);
			cams.Sort((a, b) => a.depth.CompareTo(b.depth));
			foreach (Camera cam in cams)
			{
				if (cam.Dead) continue;
				Component[] onCam = cam.go.comps.ToArray();
				foreach (Component c in onCam) if (Live(c)) Engine.Send(c, "OnPreCull");
				foreach (Component c in onCam)
				{
					System.Reflection.MethodInfo m = Live(c) ? c.GetType().GetMethod("OnRenderImage", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic) : null;
					if (m == null || m.GetParameters().Length != 2) continue;
					// The source texture holds no drawn image here. Unity passes the camera's
					// rendered frame.
					RenderTexture src = RenderTexture.GetTemporary(Screen.width, Screen.height, 0);
					try { m.Invoke(c, new object[] { src, null }); }
					catch (Exception e) { Engine.Report(e); }
					RenderTexture.ReleaseTemporary(src);
				}
			}
		}
		static bool Live(Component c) { return !c.Dead && c.started && (!(c is Behaviour) || ((Behaviour)c).on); }
	}
}
