// Stand-in for the Unity engine's immediate-mode GUI: nothing is drawn; each element is recorded for the frame
// (kind, rect in screen space, text or texture name) and a Button is true in the frame a tap is released inside it
// (and inside the scroll view it is drawn in).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// Rects pass through ToScreen, which adds the offset pushed by any open Window or
	/// BeginScrollView and then applies matrix; BeginFrame clears offsets, clips and matrix, and
	/// EndFrame publishes the list as LastFrame.
	/// </summary>
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public class Font : Object { }

	[Serializable]
	public class GUIStyleState {
		public Texture2D background;
		public Color textColor = Color.black;
	}

	[Serializable]
	public class GUIStyle {
		public string name = "";
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public GUIStyle() { }
		public GUIStyle(GUIStyle other) {
			name = other.name; normal = other.normal; hover = other.hover; active = other.active;
			font = other.font; fontSize = other.fontSize; fontStyle = other.fontStyle; alignment = other.alignment;
		}
		/// <summary>Half the font size a character wide, one font size high (12 when unset).</summary>
		public Vector2 CalcSize(GUIContent content) {
			// Unity measures text with the font's glyphs; this stub gives half the font size per
			// character, so "Play" at size 20 measures 40 by 20.
			float size = fontSize > 0 ? fontSize : 12;
			return new Vector2((content.text ?? "").Length * size * 0.5f, size);
		}
	}

	public enum EventType { KeyDown, Repaint }

	/// <summary>The GUI event OnGUI is called for: a KeyDown for each key pressed in the frame, then the Repaint, which answers taps and typing and is kept as the frame's drawing.</summary>
	public class Event {
		public static Event current = new Event();
		public EventType type;
	}

	public class GUIContent {
		public string text = "";
		public Texture image;
		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
		public GUIContent(Texture image) { this.image = image; }
		public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
	}

	/// <summary>One element drawn in a frame, in screen space (top-left origin).</summary>
	public class GUIElement {
		public string kind, text;
		public Rect rect;
		public override string ToString() { return string.Format("{0} \"{1}\" ({2:0}, {3:0}, {4:0}, {5:0})", kind, text, rect.x, rect.y, rect.width, rect.height); }
	}

	public static class GUI {
		public delegate void WindowFunction(int id);
		static List<GUIElement> drawing = new List<GUIElement>(), drawn = new List<GUIElement>();
		static Stack<Vector2> offsets = new Stack<Vector2>();
		static Stack<Rect> clips = new Stack<Rect>(); // the visible rects of the open scroll views: nothing outside takes a tap
		static Rect focusedField;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static bool enabled = true;

		/// <summary>What the last complete frame drew.</summary>
		public static IList<GUIElement> LastFrame { get { return drawn; } }
		internal static void Reset() { drawing.Clear(); drawn.Clear(); offsets.Clear(); matrix = Matrix4x4.identity; focusedField = new Rect(); }
		internal static void BeginFrame(EventType type) {
			Event.current.type = type;
			drawing = new List<GUIElement>();
			offsets.Clear(); clips.Clear();
			matrix = Matrix4x4.identity;
		}
		internal static void EndFrame() { drawn = drawing; }

		static Vector2 Offset { get { return offsets.Count > 0 ? offsets.Peek() : Vector2.zero; } }
		static Rect ToScreen(Rect r) {
			Vector2 o = Offset;
			Vector3 a = matrix.MultiplyPoint3x4(new Vector3(r.x + o.x, r.y + o.y, 0));
			Vector3 b = matrix.MultiplyPoint3x4(new Vector3(r.x + o.x + r.width, r.y + o.y + r.height, 0));
			return new Rect(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), Mathf.Abs(b.x - a.x), Mathf.Abs(b.y - a.y));
		}
		static Rect Record(string kind, Rect r, string text) {
			Rect s = ToScreen(r);
			drawing.Add(new GUIElement { kind = kind, rect = s, text = text ?? "" });
			return s;
		}
		static string Name(Texture t) { return t ? t.name : ""; }
		static bool Released(Rect screenRect) {
			// Unity reports a click in the MouseUp event and needs the press to start on the
			// control; this stub answers only in Repaint and ignores where the press began.
			if (!enabled || Event.current.type != EventType.Repaint || !Input.GetMouseButtonUp(0)) return false;
			Vector3 m = Input.mousePosition;
			Vector2 p = new Vector2(m.x, Screen.height - m.y);
			return screenRect.Contains(p) && (clips.Count == 0 || clips.Peek().Contains(p));
		}

		public static void Label(Rect r, string text) { Record("Label", r, text); }
		/// <summary>
		/// Every overload here that takes a style ignores it, unlike Unity, which draws with it.
		/// </summary>
		public static void Label(Rect r, string text, GUIStyle style) { Record("Label", r, text); }
		public static void Label(Rect r, Texture image) { Record("Label", r, Name(image)); }
		public static void Label(Rect r, Texture image, GUIStyle style) { Record("Label", r, Name(image)); }
		public static void Label(Rect r, GUIContent content) { Record("Label", r, content.text != "" ? content.text : Name(content.image)); }
		public static void Label(Rect r, GUIContent content, GUIStyle style) { Label(r, content); }
		public static void Box(Rect r, string text) { Record("Box", r, text); }
		public static void Box(Rect r, string text, GUIStyle style) { Record("Box", r, text); }
		public static void Box(Rect r, Texture image) { Record("Box", r, Name(image)); }
		public static void Box(Rect r, Texture image, GUIStyle style) { Record("Box", r, Name(image)); }
		public static void DrawTexture(Rect r, Texture image) { Record("Texture", r, Name(image)); }

		public static bool Button(Rect r, string text) { return Released(Record("Button", r, text)); }
		public static bool Button(Rect r, string text, GUIStyle style) { return Button(r, text); }
		public static bool Button(Rect r, Texture image) { return Released(Record("Button", r, Name(image))); }
		public static bool Button(Rect r, Texture image, GUIStyle style) { return Button(r, image); }
		public static bool Button(Rect r, GUIContent content) { return Released(Record("Button", r, content.text != "" ? content.text : Name(content.image))); }
		public static bool Button(Rect r, GUIContent content, GUIStyle style) { return Button(r, content); }

		public static int SelectionGrid(Rect r, int selected, string[] texts, int xCount) {
			int rows = (texts.Length + xCount - 1) / xCount;
			for (int i = 0; i < texts.Length; i++)
				if (Button(new Rect(r.x + i % xCount * r.width / xCount, r.y + i / xCount * r.height / rows, r.width / xCount, r.height / rows), texts[i])) selected = i;
			return selected;
		}

		/// <summary>A tap inside gives the field the focus; while focused it takes the typed text (a backspace deletes).</summary>
		public static string TextField(Rect r, string text) {
			Rect s = Record("TextField", r, text);
			if (Released(s)) focusedField = s;
			if (focusedField != s || Event.current.type != EventType.Repaint) return text;
			foreach (char c in Input.inputString) text = c == '\b' ? (text.Length > 0 ? text.Substring(0, text.Length - 1) : text) : text + c;
			drawing[drawing.Count - 1].text = text;
			return text;
		}
		public static string TextField(Rect r, string text, GUIStyle style) { return TextField(r, text); }
		public static string TextField(Rect r, string text, int maxLength) { string t = TextField(r, text); return t.Length > maxLength ? t.Substring(0, maxLength) : t; }

		public static Rect Window(int id, Rect r, WindowFunction func, string text) { return Window(id, r, func, text, null); }
		public static Rect Window(int id, Rect r, WindowFunction func, Texture image) { return Window(id, r, func, Name(image), null); }
		public static Rect Window(int id, Rect r, WindowFunction func, Texture image, GUIStyle style) { return Window(id, r, func, Name(image), style); }
		public static Rect Window(int id, Rect r, WindowFunction func, string text, GUIStyle style) {
			Record("Window", r, text);
			offsets.Push(Offset + new Vector2(r.x, r.y));
			try { func(id); } finally { offsets.Pop(); }
			return r;
		}

		public static Vector2 BeginScrollView(Rect position, Vector2 scroll, Rect view) {
			clips.Push(Record("ScrollView", position, ""));
			offsets.Push(Offset + new Vector2(position.x - scroll.x, position.y - scroll.y));
			// Unity returns the position moved by dragging or scrollbars; this stub ignores the
			// view rect and returns scroll unchanged.
			return scroll;
		}
		public static void EndScrollView() { offsets.Pop(); clips.Pop(); }
	}
}
