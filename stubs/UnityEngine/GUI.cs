// Stand-in for Unity's immediate-mode GUI: each GUI call appends a line to the frame's draw list (kind, text,
// texture or style name, rect); a tap makes the first Button whose rect holds the point return true, a press the
// named button; TextField returns what the host typed.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public class DrawItem
	{
		public string Kind, Text, Texture, Style;
		public Rect Rect;

		public bool Named (string name) { return name == Text || name == Texture || name == Style; }

		public override string ToString ()
		{
			List<string> names = new List<string> ();
			if (!string.IsNullOrEmpty (Text)) names.Add ("\"" + Text.Replace ("\n", "\\n") + "\"");
			if (!string.IsNullOrEmpty (Texture)) names.Add (Texture);
			if (!string.IsNullOrEmpty (Style)) names.Add ("[" + Style + "]");
			if (names.Count == 0) names.Add ("-");
			return string.Format (CultureInfo.InvariantCulture, "{0,-11} {1}  ({2:0.#},{3:0.#} {4:0.#}x{5:0.#})",
				Kind, string.Join (" ", names), Rect.x, Rect.y, Rect.width, Rect.height);
		}
	}

	public class RectOffset
	{
		public int left, right, top, bottom;
	}

	public class GUIStyleState
	{
		public Color textColor = Color.black;
		public Texture2D background;
	}

	public class GUIStyle
	{
		static readonly GUIStyle noneStyle = new GUIStyle { name = "none" };

		public string name = "";
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public bool wordWrap, richText;
		public Vector2 contentOffset;
		public RectOffset padding = new RectOffset ();
		public GUIStyleState normal = new GUIStyleState (), hover = new GUIStyleState (), active = new GUIStyleState (),
			onNormal = new GUIStyleState (), onHover = new GUIStyleState (), onActive = new GUIStyleState ();

		public GUIStyle () { }

		/// <summary>
		/// Padding, richText and the on-states are not copied, and normal, hover and active are
		/// shared with other, so changing one style's textColor changes both; Unity's copy
		/// constructor copies every setting into independent states.
		/// </summary>
		public GUIStyle (GUIStyle other)
		{
			name = other.name; font = other.font; fontSize = other.fontSize; fontStyle = other.fontStyle;
			alignment = other.alignment; wordWrap = other.wordWrap; contentOffset = other.contentOffset;
			normal = other.normal; hover = other.hover; active = other.active;
		}

		public static GUIStyle none { get { return noneStyle; } }
	}

	public static class GUIUtility
	{
		// Recorded as a draw item (the angle as its text): a needle's turn is what a gauge shows.
		public static void RotateAroundPivot (float angle, Vector2 pivotPoint)
		{
			// No later rect is turned, whereas Unity rotates everything drawn after this call.
			GUI.Record ("Rotate", angle.ToString ("0.#", CultureInfo.InvariantCulture), null, null, new Rect (pivotPoint.x, pivotPoint.y, 0, 0));
		}
	}

	public static class GUI
	{
		static List<DrawItem> frame = new List<DrawItem> ();
		static List<DrawItem> last = new List<DrawItem> ();
		static readonly Stack<Rect> views = new Stack<Rect> ();
		static readonly Stack<Vector2> offsets = new Stack<Vector2> ();
		internal static Vector2? tap;
		static bool tapUsed;
		static string pressName, nextPressName;
		static int pressIndex, nextPressIndex, pressSeen;
		static string typed, nextTyped;

		/// <summary>The draw list of the last frame.</summary>
		public static IList<DrawItem> LastFrame { get { return last.AsReadOnly (); } }

		internal static void Clear ()
		{
			frame.Clear ();
			last.Clear ();
			nextPressName = null;
			nextTyped = null;
		}

		internal static void BeginFrame ()
		{
			frame = new List<DrawItem> ();
			views.Clear ();
			offsets.Clear ();
			tapUsed = false;
			pressName = nextPressName;
			pressIndex = nextPressIndex;
			pressSeen = 0;
			nextPressName = null;
			typed = nextTyped;
			nextTyped = null;
		}

		internal static void EndFrame () { last = frame; }

		/// <summary>Makes the k-th button (1-based) that the last frame drew with this text, texture or style fire on
		/// the next frame; returns its centre, or null when the last frame drew no such button.</summary>
		internal static Vector2? Press (string name, int k)
		{
			int seen = 0;
			foreach (DrawItem d in last)
				if (d.Kind == "Button" && d.Named (name) && ++seen == k)
				{
					nextPressName = name;
					nextPressIndex = k;
					return d.Rect.center;
				}
			return null;
		}

		internal static void Type (string text) { nextTyped = text; }

		static Rect ToScreen (Rect r)
		{
			if (offsets.Count == 0) return r;
			Vector2 o = offsets.Peek ();
			return new Rect (r.x + o.x, r.y + o.y, r.width, r.height);
		}

		internal static DrawItem Record (string kind, string text, Texture texture, GUIStyle style, Rect rect)
		{
			DrawItem d = new DrawItem {
				Kind = kind, Text = text, Texture = texture == null ? null : texture.name,
				Style = style == null || style == GUIStyle.none ? null : style.name, Rect = ToScreen (rect)
			};
			if (style != null && d.Texture == null && style.normal.background != null && kind == "Button")
				d.Texture = style.normal.background.name;
			frame.Add (d);
			return d;
		}

		static bool Clicked (DrawItem d)
		{
			if (pressName != null)
			{
				if (d.Named (pressName) && ++pressSeen == pressIndex) { pressName = null; tapUsed = true; return true; }
				return false;
			}
			if (tap == null || tapUsed || !d.Rect.Contains (tap.Value)) return false;
			if (views.Count > 0 && !views.Peek ().Contains (tap.Value)) return false;
			tapUsed = true;
			return true;
		}

		public static void DrawTexture (Rect position, Texture image) { Record ("DrawTexture", null, image, null, position); }
		/// <summary>
		/// The scale mode is ignored and only the rect is recorded; Unity fits the image to the
		/// rect by scaleMode.
		/// </summary>
		public static void DrawTexture (Rect position, Texture image, ScaleMode scaleMode) { DrawTexture (position, image); }
		public static void DrawTexture (Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { DrawTexture (position, image); }
		/// <summary>
		/// texCoords is ignored; Unity draws only that part of the image.
		/// </summary>
		public static void DrawTextureWithTexCoords (Rect position, Texture image, Rect texCoords) { DrawTexture (position, image); }

		public static void Label (Rect position, string text) { Record ("Label", text, null, null, position); }
		public static void Label (Rect position, string text, GUIStyle style) { Record ("Label", text, null, style, position); }
		public static void Label (Rect position, Texture image) { Record ("Label", null, image, null, position); }
		public static void Label (Rect position, Texture image, GUIStyle style) { Record ("Label", null, image, style, position); }

		public static bool Button (Rect position, string text) { return Clicked (Record ("Button", text, null, null, position)); }
		public static bool Button (Rect position, string text, GUIStyle style) { return Clicked (Record ("Button", text, null, style, position)); }
		public static bool Button (Rect position, Texture image) { return Clicked (Record ("Button", null, image, null, position)); }
		public static bool Button (Rect position, Texture image, GUIStyle style) { return Clicked (Record ("Button", null, image, style, position)); }

		public static string TextField (Rect position, string text) { return TextField (position, text, null); }

		public static string TextField (Rect position, string text, GUIStyle style)
		{
			if (typed != null) { text = typed; typed = null; }
			Record ("TextField", text, null, style, position);
			return text;
		}

		public static Vector2 BeginScrollView (Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			return BeginScrollView (position, scrollPosition, viewRect, false, false);
		}

		public static Vector2 BeginScrollView (Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical)
		{
			Rect view = ToScreen (position);
			Record ("ScrollView", null, null, null, position);
			// As Unity: the scrollbars keep the position within the content; content at viewRect's corner shows at position's.
			scrollPosition = new Vector2 (Mathf.Clamp (scrollPosition.x, 0, Mathf.Max (0, viewRect.width - position.width)),
				Mathf.Clamp (scrollPosition.y, 0, Mathf.Max (0, viewRect.height - position.height)));
			// Items inside the view are recorded even where they fall outside it, unlike Unity,
			// which clips them; Clicked only refuses a tap outside the view.
			views.Push (view);
			offsets.Push (new Vector2 (view.x - scrollPosition.x - viewRect.x, view.y - scrollPosition.y - viewRect.y));
			return scrollPosition;
		}

		public static void EndScrollView (bool handleScrollWheel) { EndScrollView (); }

		public static void EndScrollView ()
		{
			if (views.Count == 0) return;
			views.Pop ();
			offsets.Pop ();
		}
	}
}
