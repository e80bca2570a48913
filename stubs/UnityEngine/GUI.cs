// Stand-in for the Unity 4 engine (not rebuilt): immediate-mode GUI and GUI elements. Nothing is
// rendered: every draw of a frame is kept (kind, rect in GUI pixels from the top left, text or
// texture name) so the host can print the screen, and a tap clicks the first button, in drawing
// order, whose rect holds it.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { }

	public sealed class Texture2D : Texture { }

	public sealed class Font : Object { }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public enum ImagePosition { ImageLeft, ImageAbove, ImageOnly, TextOnly }

	public sealed class RectOffset { public int left, right, top, bottom; }

	public sealed class GUIStyleState
	{
		public Color textColor;
		public Texture2D background;
	}

	public sealed class GUIStyle
	{
		public Font font;
		public int fontSize;
		public TextAnchor alignment;
		public bool stretchWidth;
		public ImagePosition imagePosition;
		public GUIStyleState normal = new GUIStyleState();
		public RectOffset margin = new RectOffset();

		internal float LineHeight { get { return (fontSize > 0 ? fontSize : 14) + 10 + margin.bottom; } }
	}

	public sealed class GUISkin : Object
	{
		public GUIStyle button = new GUIStyle();
		public GUIStyle label = new GUIStyle();
	}

	public sealed class GUIContent
	{
		public string text;
		public Texture image;
		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
		internal GUIContent(string text, Texture image) { this.text = text; this.image = image; }
	}

	public class GUIElement : Behaviour { }

	public sealed class GUIText : GUIElement
	{
		public string text = "";
		public Vector2 pixelOffset;
	}

	public sealed class GUITexture : GUIElement
	{
		public Texture texture;
		public Rect pixelInset;
	}

	public static class GUI
	{
		static readonly GUISkin defaultSkin = new GUISkin();
		static GUISkin currentSkin;
		static Vector2 offset;
		static Rect? clip;
		static readonly Stack<(Vector2, Rect?)> groups = new Stack<(Vector2, Rect?)>();
		static Vector2? tap;
		internal static readonly List<string> Draws = new List<string>();
		internal static float layoutY, layoutWidth;

		public delegate void WindowFunction(int id);

		public static GUISkin skin { get { return currentSkin ?? defaultSkin; } set { currentSkin = value; } }
		/// <summary>
		/// Not read here: scripts get OnGUI in component order, whereas Unity uses depth to order
		/// their GUIs.
		/// </summary>
		public static int depth;

		internal static void BeginFrame()
		{
			Draws.Clear();
			tap = null;
			if (Input.current.HasValue && Input.current.Value.tap && Input.current.Value.phase == TouchPhase.Began)
				tap = new Vector2(Input.current.Value.position.x, Screen.height - Input.current.Value.position.y);
		}

		internal static void BeginCall()
		{
			currentSkin = null;
			offset = Vector2.zero;
			clip = null;
			groups.Clear();
		}

		// Records the draw; returns whether this frame's tap clicks it (a button takes the tap).
		internal static bool Draw(string kind, Rect rect, GUIContent content, bool button)
		{
			Rect r = new Rect(rect.x + offset.x, rect.y + offset.y, rect.width, rect.height);
			if (clip.HasValue && (r.x + r.width <= clip.Value.x || r.x >= clip.Value.x + clip.Value.width
				|| r.y + r.height <= clip.Value.y || r.y >= clip.Value.y + clip.Value.height)) return false;
			string what = content.text != null ? "\"" + content.text + "\"" : "";
			if (content.image != null) what += (what.Length > 0 ? " " : "") + "<" + content.image.name + ">";
			Draws.Add(kind + " " + r + " " + what);
			// A button fires in the frame the tap begins, whereas Unity's GUI.Button returns true
			// when the press is released over it.
			if (!button || !tap.HasValue || !r.Contains(tap.Value)) return false;
			tap = null;
			return true;
		}

		public static bool Button(Rect rect, string text) { return Button(rect, new GUIContent(text), skin.button); }
		public static bool Button(Rect rect, string text, GUIStyle style) { return Button(rect, new GUIContent(text), style); }
		public static bool Button(Rect rect, Texture image) { return Button(rect, new GUIContent(null, image), skin.button); }
		public static bool Button(Rect rect, Texture image, GUIStyle style) { return Button(rect, new GUIContent(null, image), style); }
		public static bool Button(Rect rect, GUIContent content, GUIStyle style) { return Draw("button", rect, content, true); }

		public static void Label(Rect rect, string text) { Label(rect, new GUIContent(text), skin.label); }
		public static void Label(Rect rect, string text, GUIStyle style) { Label(rect, new GUIContent(text), style); }
		public static void Label(Rect rect, Texture image) { Label(rect, new GUIContent(null, image), skin.label); }
		public static void Label(Rect rect, Texture image, GUIStyle style) { Label(rect, new GUIContent(null, image), style); }
		public static void Label(Rect rect, GUIContent content, GUIStyle style) { Draw("label", rect, content, false); }

		public static void DrawTexture(Rect rect, Texture image) { Draw("texture", rect, new GUIContent(null, image), false); }

		public static Rect Window(int id, Rect rect, WindowFunction func, string title)
		{
			Draw("window", rect, new GUIContent(title), false);
			Push(new Vector2(rect.x, rect.y), null);
			layoutY = 20;
			layoutWidth = rect.width;
			func(id);
			Pop();
			return rect;
		}

		/// <summary>
		/// No scrollbars are drawn and no drag scrolls the view; the position is only clamped and
		/// then used to shift and clip what is drawn.
		/// </summary>
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			scrollPosition.x = Mathf.Clamp(scrollPosition.x, 0, Mathf.Max(0, viewRect.width - position.width));
			scrollPosition.y = Mathf.Clamp(scrollPosition.y, 0, Mathf.Max(0, viewRect.height - position.height));
			Rect screen = new Rect(position.x + offset.x, position.y + offset.y, position.width, position.height);
			Push(new Vector2(position.x - scrollPosition.x, position.y - scrollPosition.y), screen);
			return scrollPosition;
		}

		public static void EndScrollView() { Pop(); }

		static void Push(Vector2 shift, Rect? newClip)
		{
			groups.Push((offset, clip));
			offset = offset + shift;
			if (newClip.HasValue) clip = newClip;
		}

		static void Pop() { (offset, clip) = groups.Pop(); }
	}

	// Controls stack down the window they are drawn in, one full-width line each.
	public static class GUILayout
	{
		static Rect Next(GUIStyle style)
		{
			Rect r = new Rect(10, GUI.layoutY, GUI.layoutWidth - 20, style.LineHeight);
			GUI.layoutY += style.LineHeight;
			return r;
		}

		public static void Label(string text) { GUI.Draw("label", Next(GUI.skin.label), new GUIContent(text), false); }
		public static bool Button(string text) { return GUI.Draw("button", Next(GUI.skin.button), new GUIContent(text), true); }
		public static void Space(float pixels) { GUI.layoutY += pixels; }
		/// <summary>
		/// Empty: controls between these still stack one per line, unlike Unity, which places them
		/// side by side.
		/// </summary>
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
	}

	public static class GUILayoutUtility
	{
		/// <summary>
		/// Returns an estimated size at 0,0 without reserving space in the layout, unlike Unity.
		/// </summary>
		public static Rect GetRect(GUIContent content, GUIStyle style)
		{
			int size = style.fontSize > 0 ? style.fontSize : 14;
			return new Rect(0, 0, (content.text ?? "").Length * size * 0.6f, size * 1.3f);
		}
	}
}
