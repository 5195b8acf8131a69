// Stand-in for the Unity engine: immediate-mode GUI, GUIText/GUITexture and TextMesh. Nothing is drawn; the texts
// drawn in the last OnGUI pass and the visible text objects make up the screen's text.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class GUIStyleState
	{
		public Color textColor = Color.black;
		public Texture2D background;
	}

	public class GUIStyle
	{
		public string name = "";
		public GUIStyleState normal = new GUIStyleState();
		public int fontSize;
		public TextAnchor alignment;
		public float fixedWidth, fixedHeight;
		// A style named in the current skin
		public static implicit operator GUIStyle(string name) { return GUI.skin.GetStyle(name); }
	}

	public class GUIContent
	{
		public string text = "", tooltip = "";
		public Texture image;
		public GUIContent(string text) { this.text = text; }
		public GUIContent(Texture image) { this.image = image; }
	}

	public class GUISkin : Object
	{
		public GUIStyle box = new GUIStyle { name = "box" }, label = new GUIStyle { name = "label" }, button = new GUIStyle { name = "button" };
		public GUIStyle window = new GUIStyle { name = "window" };
		public GUIStyle[] customStyles = new GUIStyle[0];
		public GUIStyle FindStyle(string name)
		{
			foreach (GUIStyle s in new GUIStyle[] { box, label, button, window }) if (s != null && string.Equals(s.name, name, System.StringComparison.OrdinalIgnoreCase)) return s;
			foreach (GUIStyle s in customStyles) if (s != null && string.Equals(s.name, name, System.StringComparison.OrdinalIgnoreCase)) return s;
			return null;
		}
		public GUIStyle GetStyle(string name) { return FindStyle(name) ?? new GUIStyle { name = name }; }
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

		// A1 calls this before each OnGUI pass
		internal static void BeginFrame() { drawn.Clear(); }
		// A1 calls this before each component's OnGUI: like Unity, each starts with the default GUI state
		internal static void BeginCall()
		{
			cur = null; color = contentColor = backgroundColor = Color.white;
			matrix = Matrix4x4.identity; depth = 0; enabled = true; changed = false;
		}
		internal static void Reset() { drawn.Clear(); BeginCall(); }
		// Lines of text on screen: visible TextMeshes, enabled GUITexts, then this frame's GUI texts
		internal static List<string> ScreenTexts()
		{
			List<string> all = new List<string>();
			foreach (TextMesh t in Object.FindObjectsOfType(typeof(TextMesh)))
				if (t.gameObject.active && Shown(t, null)) all.Add(t.text);
			foreach (GUIText t in Object.FindObjectsOfType(typeof(GUIText)))
				if (t.enabled && t.gameObject.active && Shown(t, t.material)) all.Add(t.text);
			all.AddRange(drawn);
			List<string> lines = new List<string>();
			foreach (string s in all)
				if (!string.IsNullOrEmpty(s)) foreach (string l in s.Replace("\r", "").Split('\n')) if (l.Trim().Length > 0) lines.Add(l);
			return lines;
		}
		// Its renderer (if any) enabled, and not faded out to alpha 0
		static bool Shown(Component c, Material m)
		{
			Renderer r = c.GetComponent(typeof(Renderer)) as Renderer;
			if (r != null) { if (!r.enabled) return false; m = r.sharedMaterial; }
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
		public static void Label(Rect r, GUIContent c) { Record(c.text); }
		public static void Label(Rect r, GUIContent c, GUIStyle style) { Record(c.text); }
		public static void Box(Rect r, string text) { Record(text); }
		public static void Box(Rect r, string text, GUIStyle style) { Record(text); }
		public static bool Button(Rect r, string text) { return Pressed(text); }
		public static bool Button(Rect r, string text, GUIStyle style) { return Pressed(text); }
		public static void DrawTexture(Rect r, Texture image) { }
		public static void BeginGroup(Rect r) { }
		public static void EndGroup() { }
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
		public static void BeginHorizontal(params GUILayoutOption[] o) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] o) { }
		public static void EndVertical() { }
		public static GUILayoutOption Width(float w) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float h) { return new GUILayoutOption(); }
	}

	// They change GUI.matrix as Unity's do
	public static class GUIUtility
	{
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivot) { AroundPivot(Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(scale.x, scale.y, 1)), pivot); }
		public static void RotateAroundPivot(float angle, Vector2 pivot) { AroundPivot(Matrix4x4.TRS(Vector3.zero, Quaternion.Euler(0, 0, angle), Vector3.one), pivot); }
		static void AroundPivot(Matrix4x4 m, Vector2 pivot)
		{
			Vector3 p = GUI.matrix.MultiplyPoint(pivot);
			GUI.matrix = Matrix4x4.TRS(p, Quaternion.identity, Vector3.one) * m * Matrix4x4.TRS(-p, Quaternion.identity, Vector3.one) * GUI.matrix;
		}
	}

	public class GUIElement : Behaviour { }

	public class GUIText : GUIElement
	{
		public string text = "";
		public Material material;
		public Vector2 pixelOffset;
	}

	public class GUITexture : GUIElement
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Texture texture;
		public Rect pixelInset;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public float characterSize = 1;
		public TextAnchor anchor;
	}
}
