// Stand-in for the Unity engine: immediate-mode GUI, GUIText/GUITexture and TextMesh. Nothing is drawn; the texts
// drawn in the last OnGUI pass and the visible text objects make up the screen's text.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextAlignment { Left, Center, Right }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public class Font : Object
	{
		public Material material;
	}

	public class GUIStyleState
	{
		public Color textColor = Color.black;
		public Texture2D background;
	}

	public class GUIStyle
	{
		public string name = "";
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public bool wordWrap, stretchWidth = true, stretchHeight;
		public float fixedWidth, fixedHeight;
		public Vector2 contentOffset;
		public GUIStyle() { }
		public GUIStyle(GUIStyle o)
		{
			name = o.name; font = o.font; fontSize = o.fontSize; fontStyle = o.fontStyle; alignment = o.alignment; wordWrap = o.wordWrap;
			stretchWidth = o.stretchWidth; stretchHeight = o.stretchHeight; fixedWidth = o.fixedWidth; fixedHeight = o.fixedHeight; contentOffset = o.contentOffset;
			normal = new GUIStyleState { textColor = o.normal.textColor, background = o.normal.background };
		}
		public static GUIStyle none { get { return new GUIStyle(); } }
		// A style named in the current skin
		public static implicit operator GUIStyle(string name) { return GUI.skin.GetStyle(name); }
	}

	public class GUIContent
	{
		public string text = "", tooltip = "";
		public Texture image;
		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
		public GUIContent(Texture image) { this.image = image; }
		public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
		public static GUIContent none { get { return new GUIContent(); } }
	}

	public class GUISkin : Object
	{
		public Font font;
		public GUIStyle box = new GUIStyle { name = "box" }, label = new GUIStyle { name = "label" }, button = new GUIStyle { name = "button" };
		public GUIStyle window = new GUIStyle { name = "window" }, textField = new GUIStyle { name = "textfield" };
		public GUIStyle[] customStyles = new GUIStyle[0];
		public GUIStyle FindStyle(string name)
		{
			foreach (GUIStyle s in new GUIStyle[] { box, label, button, window, textField }) if (s != null && string.Equals(s.name, name, System.StringComparison.OrdinalIgnoreCase)) return s;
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
		internal static void Reset()
		{
			drawn.Clear(); cur = null; color = contentColor = backgroundColor = Color.white;
			matrix = Matrix4x4.identity; depth = 0; enabled = true; changed = false;
		}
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
		public static void Label(Rect r, Texture image) { }
		public static void Label(Rect r, Texture image, GUIStyle style) { }
		public static void Box(Rect r, string text) { Record(text); }
		public static void Box(Rect r, string text, GUIStyle style) { Record(text); }
		public static void Box(Rect r, Texture image) { }
		public static bool Button(Rect r, string text) { return Pressed(text); }
		public static bool Button(Rect r, string text, GUIStyle style) { return Pressed(text); }
		public static bool Button(Rect r, GUIContent c) { return Pressed(c.text); }
		public static bool Button(Rect r, GUIContent c, GUIStyle style) { return Pressed(c.text); }
		public static void DrawTexture(Rect r, Texture image) { }
		public static void DrawTexture(Rect r, Texture image, ScaleMode mode) { }
		public static void DrawTexture(Rect r, Texture image, ScaleMode mode, bool alphaBlend) { }
		public static void BeginGroup(Rect r) { }
		public static void BeginGroup(Rect r, string text) { Record(text); }
		public static void BeginGroup(Rect r, string text, GUIStyle style) { Record(text); }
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
		public static void Label(Texture image, params GUILayoutOption[] o) { }
		public static void Box(string text, params GUILayoutOption[] o) { GUI.Record(text); }
		public static void Box(string text, GUIStyle style, params GUILayoutOption[] o) { GUI.Record(text); }
		public static bool Button(string text, params GUILayoutOption[] o) { return GUI.Pressed(text); }
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] o) { return GUI.Pressed(text); }
		public static void Space(float pixels) { }
		public static void FlexibleSpace() { }
		public static void BeginHorizontal(params GUILayoutOption[] o) { }
		public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] o) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] o) { }
		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] o) { }
		public static void EndVertical() { }
		public static GUILayoutOption Width(float w) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float h) { return new GUILayoutOption(); }
		public static GUILayoutOption ExpandWidth(bool e) { return new GUILayoutOption(); }
		public static GUILayoutOption ExpandHeight(bool e) { return new GUILayoutOption(); }
	}

	// They change GUI.matrix as Unity's do
	public static class GUIUtility
	{
		public static int hotControl, keyboardControl;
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
		public Font font;
		public Vector2 pixelOffset;
		public TextAnchor anchor;
		public TextAlignment alignment;
		public float lineSpacing = 1, tabSize = 4;
		public int fontSize;
		public FontStyle fontStyle;
	}

	public class GUITexture : GUIElement
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Texture texture;
		public Rect pixelInset;
		public int border;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Font font;
		public float characterSize = 1, lineSpacing = 1, offsetZ, tabSize = 4;
		public TextAnchor anchor;
		public TextAlignment alignment;
		public int fontSize;
		public FontStyle fontStyle;
	}
}
