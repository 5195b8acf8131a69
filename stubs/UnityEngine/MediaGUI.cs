// Stand-in for the Unity engine: immediate-mode GUI, GUITexture and TextMesh. Nothing is drawn; the texts
// drawn in the last OnGUI pass and the visible text objects make up the screen's text.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyle
	{
		public string name = "";
		public float fixedWidth, fixedHeight;
		// A style named in the current skin
		public static implicit operator GUIStyle(string name) { return GUI.skin.GetStyle(name); }
	}

	public class GUISkin : Object
	{
		public GUIStyle box = new GUIStyle { name = "box" }, label = new GUIStyle { name = "label" }, button = new GUIStyle { name = "button" };
		public GUIStyle window = new GUIStyle { name = "window" };
		public GUIStyle GetStyle(string name)
		{
			foreach (GUIStyle s in new GUIStyle[] { box, label, button, window }) if (s != null && string.Equals(s.name, name, System.StringComparison.OrdinalIgnoreCase)) return s;
			return new GUIStyle { name = name };
		}
	}

	public class GUILayoutOption { }

	public static class GUI
	{
		static List<string> drawn = new List<string>();
		static GUISkin cur, builtin;
		public static Color color = Color.white, contentColor = Color.white, backgroundColor = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static int depth;
		public static bool enabled = true, changed;
		public static GUISkin skin { get { if (cur == null) cur = builtin ?? (builtin = new GUISkin()); return cur; } set { cur = value; } }

		// The frame loop calls this before each OnGUI pass
		internal static void BeginFrame() { drawn.Clear(); }
		// The frame loop calls this before each component's OnGUI: like Unity, each starts with the default GUI state
		internal static void BeginCall()
		{
			cur = null; color = contentColor = backgroundColor = Color.white;
			matrix = Matrix4x4.identity; depth = 0; enabled = true; changed = false;
		}
		internal static void Reset() { drawn.Clear(); BeginCall(); }
		// Lines of text on screen: visible TextMeshes, then this frame's GUI texts
		internal static List<string> ScreenTexts()
		{
			List<string> all = new List<string>();
			foreach (TextMesh t in Object.FindObjectsOfType(typeof(TextMesh)))
				if (t.gameObject.active && Shown(t)) all.Add(t.text);
			all.AddRange(drawn);
			List<string> lines = new List<string>();
			foreach (string s in all)
				if (!string.IsNullOrEmpty(s)) foreach (string l in s.Replace("\r", "").Split('\n')) if (l.Trim().Length > 0) lines.Add(l);
			return lines;
		}
		// Its renderer (if any) enabled, and not faded out to alpha 0
		static bool Shown(Component c)
		{
			Renderer r = c.GetComponent(typeof(Renderer)) as Renderer;
			if (r == null) return true;
			if (!r.enabled) return false;
			Material m = r.sharedMaterial;
			return m == null || !m.HasProperty("_Color") || m.color.a > 0;
		}
		internal static void Record(string text)
		{
			if (!string.IsNullOrEmpty(text) && color.a > 0 && contentColor.a > 0) drawn.Add(text);
		}
		// True once when the input script's `gui <label>` names this button
		internal static bool Pressed(string text)
		{
			Record(text);
			if (!enabled || Input.guiPress == null || Input.guiPress != text) return false;
			Input.guiPress = null;
			changed = true;
			return true;
		}

		public static void Label(Rect r, string text) { Record(text); }
		public static void Label(Rect r, string text, GUIStyle style) { Record(text); }
		public static void Box(Rect r, string text) { Record(text); }
		public static void Box(Rect r, string text, GUIStyle style) { Record(text); }
		public static bool Button(Rect r, string text) { return Pressed(text); }
		public static bool Button(Rect r, string text, GUIStyle style) { return Pressed(text); }
	}

	public static class GUILayout
	{
		public static void BeginArea(Rect r) { }
		public static void BeginArea(Rect r, string text) { GUI.Record(text); }
		public static void BeginArea(Rect r, string text, GUIStyle style) { GUI.Record(text); }
		public static void EndArea() { }
		public static void Label(string text, params GUILayoutOption[] o) { GUI.Record(text); }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] o) { GUI.Record(text); }
		public static void Box(string text, params GUILayoutOption[] o) { GUI.Record(text); }
		public static bool Button(string text, params GUILayoutOption[] o) { return GUI.Pressed(text); }
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] o) { return GUI.Pressed(text); }
		public static void Space(float pixels) { }
		public static void FlexibleSpace() { }
		public static GUILayoutOption Height(float h) { return new GUILayoutOption(); }
	}

	// They change GUI.matrix as Unity's do
	public static class GUIUtility
	{
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivot) { AroundPivot(Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(scale.x, scale.y, 1)), pivot); }
		static void AroundPivot(Matrix4x4 m, Vector2 pivot)
		{
			Vector3 p = GUI.matrix.MultiplyPoint(pivot);
			GUI.matrix = Matrix4x4.TRS(p, Quaternion.identity, Vector3.one) * m * Matrix4x4.TRS(-p, Quaternion.identity, Vector3.one) * GUI.matrix;
		}
	}

	public class GUITexture : Behaviour
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Texture texture;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}
}
