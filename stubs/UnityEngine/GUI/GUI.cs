// Stand-in for the Unity engine: immediate-mode GUI (GUI, GUILayout, GUIStyle, GUISkin, GUIContent).
// Nothing is drawn: each call records its text and screen rect for the frame; a click the driver
// queued inside a control's rect (through GUI.matrix and the open groups) presses it.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public class GUIContent
	{
		public string text = "";
		public Texture image;
		public string tooltip = "";
		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
		public GUIContent(Texture image) { this.image = image; }
		public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
		public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
		public GUIContent(GUIContent src) { text = src.text; image = src.image; tooltip = src.tooltip; }
		/// <summary>
		/// A new empty content is made on each read here, while Unity returns one shared instance.
		/// </summary>
		public static GUIContent none => new GUIContent();
	}

	[Serializable]
	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = Color.black;
	}

	[Serializable]
	public sealed class GUIStyle
	{
		public string name = "";
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState(), focused = new GUIStyleState();
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public bool wordWrap, richText = true;
		public float fixedWidth, fixedHeight;
		public GUIStyle() { }
		public GUIStyle(GUIStyle other)
		{
			// The four state objects are shared with other, so editing a state on the copy also
			// edits the source, while Unity's copy gets states of its own.
			name = other.name; normal = other.normal; hover = other.hover; active = other.active; focused = other.focused; font = other.font;
			fontSize = other.fontSize; fontStyle = other.fontStyle; alignment = other.alignment; wordWrap = other.wordWrap; richText = other.richText;
			fixedWidth = other.fixedWidth; fixedHeight = other.fixedHeight;
		}
		public static GUIStyle none => new GUIStyle();

		// Plain metrics: a glyph is half the font size wide, a line 1.2 times its height (13 px by default).
		float Size => fontSize > 0 ? fontSize : 13f;
		public float lineHeight => (float)Math.Ceiling(Size * 1.2f);
		string[] Lines(GUIContent c) => (richText ? Regex.Replace(c.text ?? "", "<[^>]+>", "") : c.text ?? "").Split('\n');
		public Vector2 CalcSize(GUIContent content)
		{
			float wd = 0f; var lines = Lines(content);
			foreach (var l in lines) wd = Math.Max(wd, l.Length * Size * 0.5f);
			if (content.image != null) wd += content.image.width;
			return new Vector2(fixedWidth > 0f ? fixedWidth : wd, fixedHeight > 0f ? fixedHeight : Math.Max(lines.Length * lineHeight, content.image != null ? content.image.height : 0f));
		}
		public float CalcHeight(GUIContent content, float width)
		{
			if (fixedHeight > 0f) return fixedHeight;
			int n = 0;
			foreach (var l in Lines(content)) n += wordWrap && width > 0f ? Math.Max(1, (int)Math.Ceiling(l.Length * Size * 0.5f / width)) : 1;
			return n * lineHeight;
		}
	}

	public sealed class GUISkin : Object
	{
		public Font font;
		public GUIStyle box = new GUIStyle { name = "box" }, button = new GUIStyle { name = "button" }, label = new GUIStyle { name = "label", wordWrap = true },
			textField = new GUIStyle { name = "textfield" }, textArea = new GUIStyle { name = "textarea", wordWrap = true }, toggle = new GUIStyle { name = "toggle" },
			window = new GUIStyle { name = "window" }, horizontalSlider = new GUIStyle { name = "horizontalslider" }, verticalSlider = new GUIStyle { name = "verticalslider" },
			scrollView = new GUIStyle { name = "scrollview" };
		public GUIStyle[] customStyles = new GUIStyle[0];
		public GUIStyle FindStyle(string styleName)
		{
			foreach (var s in new[] { box, button, label, textField, textArea, toggle, window, horizontalSlider, verticalSlider, scrollView }) if (s.name == styleName) return s;
			return Array.Find(customStyles, s => s != null && s.name == styleName);
		}
		/// <summary>
		/// A missing style quietly gives a new empty style here, while Unity also logs a message
		/// naming the style.
		/// </summary>
		public GUIStyle GetStyle(string styleName) => FindStyle(styleName) ?? GUIStyle.none;
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);
		internal static readonly List<(Rect rect, string text)> drawn = new List<(Rect, string)>();
		internal static readonly List<Vector2> clicks = new List<Vector2>();    // this frame's clicks, GUI space (y down)
		static readonly Stack<Vector2> groups = new Stack<Vector2>();
		static Vector2 offset;
		static GUISkin m_skin;
		internal static readonly GUISkin defaultSkin = new GUISkin { name = "Default" };

		public static Color color { get; set; } = Color.white;
		public static Color backgroundColor { get; set; } = Color.white;
		public static Color contentColor { get; set; } = Color.white;
		public static bool enabled { get; set; } = true;
		public static bool changed { get; set; }
		public static int depth { get; set; }
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		public static GUISkin skin { get => m_skin ?? defaultSkin; set => m_skin = value; }

		// Start of a frame's GUI.
		internal static void Begin() { drawn.Clear(); ResetState(); }
		// The state Unity resets before each behaviour's OnGUI.
		internal static void ResetState()
		{
			groups.Clear(); offset = Vector2.zero; GUILayout.Clear();
			color = backgroundColor = contentColor = Color.white; enabled = true; changed = false; matrix = Matrix4x4.identity; m_skin = null;
		}
		internal static void Clear() { Begin(); clicks.Clear(); depth = 0; }

		internal static void Record(Rect r, string text)
		{
			Vector3 a = matrix.MultiplyPoint3x4(new Vector3(r.x + offset.x, r.y + offset.y, 0f));
			Vector3 b = matrix.MultiplyPoint3x4(new Vector3(r.xMax + offset.x, r.yMax + offset.y, 0f));
			drawn.Add((Rect.MinMaxRect(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Max(a.x, b.x), Math.Max(a.y, b.y)), text));
			if (!string.IsNullOrEmpty(text)) Driver.guiTexts.Add(text);
		}
		// A queued click inside r, as a point in r's own coordinates (after the matrix and groups).
		internal static Vector2? Hit(Rect r)
		{
			if (!enabled) return null;
			Matrix4x4 inv = matrix.inverse;
			foreach (var c in clicks)
			{
				Vector3 p = inv.MultiplyPoint3x4(new Vector3(c.x, c.y, 0f));
				Vector2 q = new Vector2(p.x - offset.x, p.y - offset.y);
				if (r.Contains(q)) return q;
			}
			return null;
		}
		static string T(GUIContent c) => c?.text;
		static bool Press(Rect r, string text) { Record(r, text); if (Hit(r) == null) return false; changed = true; return true; }

		public static void Label(Rect position, string text) => Record(position, text);
		public static void Label(Rect position, Texture image) => Record(position, null);
		public static void Label(Rect position, GUIContent content) => Record(position, T(content));
		public static void Label(Rect position, string text, GUIStyle style) => Record(position, text);
		public static void Label(Rect position, Texture image, GUIStyle style) => Record(position, null);
		public static void Label(Rect position, GUIContent content, GUIStyle style) => Record(position, T(content));
		public static void Box(Rect position, string text) => Record(position, text);
		public static void Box(Rect position, Texture image) => Record(position, null);
		public static void Box(Rect position, GUIContent content) => Record(position, T(content));
		public static void Box(Rect position, string text, GUIStyle style) => Record(position, text);
		public static void Box(Rect position, Texture image, GUIStyle style) => Record(position, null);
		public static void Box(Rect position, GUIContent content, GUIStyle style) => Record(position, T(content));
		public static bool Button(Rect position, string text) => Press(position, text);
		public static bool Button(Rect position, Texture image) => Press(position, null);
		public static bool Button(Rect position, GUIContent content) => Press(position, T(content));
		public static bool Button(Rect position, string text, GUIStyle style) => Press(position, text);
		public static bool Button(Rect position, Texture image, GUIStyle style) => Press(position, null);
		public static bool Button(Rect position, GUIContent content, GUIStyle style) => Press(position, T(content));
		/// <summary>
		/// These return true only in a frame with a queued click inside them, while Unity's
		/// RepeatButton is true on every frame the mouse is held down on it.
		/// </summary>
		public static bool RepeatButton(Rect position, string text) => Press(position, text);
		public static bool RepeatButton(Rect position, Texture image) => Press(position, null);
		public static bool RepeatButton(Rect position, string text, GUIStyle style) => Press(position, text);
		public static bool RepeatButton(Rect position, Texture image, GUIStyle style) => Press(position, null);
		public static bool Toggle(Rect position, bool value, string text) => Press(position, text) ? !value : value;
		public static bool Toggle(Rect position, bool value, Texture image) => Press(position, null) ? !value : value;
		public static bool Toggle(Rect position, bool value, string text, GUIStyle style) => Press(position, text) ? !value : value;
		public static bool Toggle(Rect position, bool value, Texture image, GUIStyle style) => Press(position, null) ? !value : value;
		/// <summary>
		/// The text comes back unchanged and maxLength is ignored, since no typing reaches these
		/// fields; Unity edits the string from keyboard input.
		/// </summary>
		public static string TextField(Rect position, string text) { Record(position, text); return text; }
		public static string TextField(Rect position, string text, int maxLength) { Record(position, text); return text; }
		public static string TextField(Rect position, string text, GUIStyle style) { Record(position, text); return text; }
		public static string PasswordField(Rect position, string password, char maskChar) { Record(position, new string(maskChar, password.Length)); return password; }
		public static string TextArea(Rect position, string text) { Record(position, text); return text; }
		public static string TextArea(Rect position, string text, GUIStyle style) { Record(position, text); return text; }
		public static void DrawTexture(Rect position, Texture image) => Record(position, null);
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) => Record(position, null);
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) => Record(position, null);
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) => Record(position, null);

		// A click on the track sets the value at the clicked point.
		static float Slide(Rect r, float value, float a, float b, bool vertical)
		{
			Record(r, null);
			var q = Hit(r);
			if (q != null) { changed = true; value = a + (b - a) * (vertical ? (q.Value.y - r.y) / r.height : (q.Value.x - r.x) / r.width); }
			return Math.Clamp(value, Math.Min(a, b), Math.Max(a, b));
		}
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) => Slide(position, value, leftValue, rightValue, false);
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb) => Slide(position, value, leftValue, rightValue, false);
		public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue) => Slide(position, value, topValue, bottomValue, true);
		public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue, GUIStyle slider, GUIStyle thumb) => Slide(position, value, topValue, bottomValue, true);

		public static void BeginGroup(Rect position) => BeginGroup(position, (string)null);
		/// <summary>
		/// A group only shifts its controls by its corner and neither clips nor limits them. A
		/// click outside the group still hits a control that reaches there, while Unity clips both
		/// drawing and input to the group.
		/// </summary>
		public static void BeginGroup(Rect position, string text) { Record(position, text); groups.Push(offset); offset += position.position; }
		public static void BeginGroup(Rect position, GUIStyle style) => BeginGroup(position, (string)null);
		public static void BeginGroup(Rect position, string text, GUIStyle style) => BeginGroup(position, text);
		public static void BeginGroup(Rect position, GUIContent content, GUIStyle style) => BeginGroup(position, T(content));
		public static void EndGroup() { if (groups.Count > 0) offset = groups.Pop(); }
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			// There are no scrollbars, clipping or scroll input here, so the scroll position comes
			// back as given, while Unity changes it as the user scrolls.
			Record(position, null); groups.Push(offset); offset += position.position - scrollPosition + viewRect.position;
			return scrollPosition;
		}
		public static void EndScrollView() => EndGroup();

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) => Window(id, clientRect, func, text, null);
		/// <summary>
		/// The window function runs at once inside a group, while Unity calls it in a later pass of
		/// its own. DragWindow does nothing here, so the rect comes back unchanged, whereas Unity
		/// lets it move.
		/// </summary>
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style)
		{
			BeginGroup(clientRect, text);
			try { func(id); } finally { EndGroup(); }
			return clientRect;
		}
		public static void DragWindow() { }
		public static void DragWindow(Rect position) { }
	}

	// Automatic layout, plainly: controls stack downwards in the open area, each as wide as the area.
	public static class GUILayout
	{
		static readonly Stack<(Rect area, float y)> areas = new Stack<(Rect, float)>();
		static Rect area = new Rect(0f, 0f, 0f, 0f);
		static float y;
		internal static void Clear() { areas.Clear(); area = new Rect(0f, 0f, Screen.width, Screen.height); y = 0f; }

		static Rect Next(GUIContent c, GUIStyle s)
		{
			s = s ?? GUI.skin.label;
			var r = new Rect(area.x, area.y + y, area.width, Math.Max(s.CalcHeight(c, area.width), c.image != null ? c.image.height : 0f));
			y += r.height;
			return r;
		}
		static void Push(Rect r) { areas.Push((area, y)); area = r; y = 0f; }
		static void Pop() { if (areas.Count > 0) (area, y) = areas.Pop(); }

		public static void Label(string text) => Label(text, GUI.skin.label);
		public static void Label(Texture image) => GUI.Label(Next(new GUIContent(image), null), image);
		public static void Label(string text, GUIStyle style) => GUI.Label(Next(new GUIContent(text), style), text, style);
		public static void Label(GUIContent content, GUIStyle style) => GUI.Label(Next(content, style), content, style);
		public static void Box(string text) => Box(text, GUI.skin.box);
		public static void Box(string text, GUIStyle style) => GUI.Box(Next(new GUIContent(text), style), text, style);
		public static bool Button(string text) => Button(text, GUI.skin.button);
		public static bool Button(string text, GUIStyle style) => GUI.Button(Next(new GUIContent(text), style), text, style);
		public static bool Button(Texture image) => GUI.Button(Next(new GUIContent(image), GUI.skin.button), image);
		public static bool Toggle(bool value, string text) => GUI.Toggle(Next(new GUIContent(text), GUI.skin.toggle), value, text);
		public static string TextField(string text) => GUI.TextField(Next(new GUIContent(text), GUI.skin.textField), text);
		public static string TextArea(string text) => GUI.TextArea(Next(new GUIContent(text), GUI.skin.textArea), text);
		public static void Space(float pixels) => y += pixels;
		/// <summary>
		/// FlexibleSpace takes no space here, while Unity fills the spare room in the current
		/// group.
		/// </summary>
		public static void FlexibleSpace() { }

		public static void BeginArea(Rect screenRect) { GUI.BeginGroup(screenRect); Push(new Rect(0f, 0f, screenRect.width, screenRect.height)); }
		public static void BeginArea(Rect screenRect, string text) { GUI.BeginGroup(screenRect, text); Push(new Rect(0f, 0f, screenRect.width, screenRect.height)); }
		public static void EndArea() { Pop(); GUI.EndGroup(); }
		public static void BeginVertical() { }
		public static void BeginVertical(GUIStyle style) { }
		public static void EndVertical() { }
		/// <summary>
		/// Horizontal and vertical groups do nothing here, so every control still stacks downward
		/// at full width, while Unity places controls in a horizontal group side by side.
		/// </summary>
		public static void BeginHorizontal() { }
		public static void BeginHorizontal(GUIStyle style) { }
		public static void EndHorizontal() { }
		// The view keeps the area's width; content moves up by the scroll position.
		public static Vector2 BeginScrollView(Vector2 scrollPosition) => BeginScrollView(scrollPosition, false, false);
		public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical)
		{
			var view = new Rect(area.x, area.y + y, area.width, area.height - y);
			y = area.height;
			GUI.BeginScrollView(view, scrollPosition, new Rect(0f, 0f, view.width, view.height));
			Push(new Rect(0f, 0f, view.width, float.MaxValue));
			return scrollPosition;
		}
		public static void EndScrollView() { Pop(); GUI.EndScrollView(); }
	}
}
