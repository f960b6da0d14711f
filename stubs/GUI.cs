// Plain stand-in for the Unity engine (not Unity's code): immediate-mode GUI. Nothing is drawn:
// Label, Box, DrawTexture and Window are recorded for the frame, and the controls answer a left
// click that lands in their rect this frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public class GUIContent
	{
		public string text;
		public GUIContent(string text) { this.text = text; }
		public static GUIContent none { get { return new GUIContent(""); } }
	}

	public class GUIStyle
	{
		public string name = "";
		public float fixedWidth, fixedHeight;
		// About 8 pixels a character on a 20-pixel line, or the fixed sizes.
		public Vector2 CalcSize(GUIContent content)
		{
			return new Vector2(fixedWidth > 0f ? fixedWidth : 8f * (content.text ?? "").Length, fixedHeight > 0f ? fixedHeight : 20f);
		}
		public static implicit operator GUIStyle(string styleName) { return GUI.skin.GetStyle(styleName); }
	}

	public class GUISkin : Object
	{
		public GUIStyle box = new GUIStyle { name = "box" };
		public GUIStyle horizontalScrollbar = new GUIStyle { name = "horizontalscrollbar", fixedHeight = 15f };
		public GUIStyle verticalScrollbar = new GUIStyle { name = "verticalscrollbar", fixedWidth = 15f };
		public GUIStyle[] customStyles = new GUIStyle[0];

		/// <summary>
		/// Of the built-in styles only box is found by name here; Unity's skin also resolves
		/// button, label, toggle and its other standard styles.
		/// </summary>
		public GUIStyle GetStyle(string styleName)
		{
			foreach (GUIStyle s in customStyles)
				if (string.Equals(s.name, styleName, System.StringComparison.OrdinalIgnoreCase)) return s;
			if (styleName.ToLower() == "box") return box;
			Debug.LogError("Unable to find style '" + styleName + "' in skin");
			return new GUIStyle();
		}
	}

	public static class GUI
	{
		static GUISkin skin_, defaultSkin = new GUISkin();
		static Stack<Vector2> groups = new Stack<Vector2>();
		static Vector2 offset;
		// What was drawn this frame, in screen coordinates (y from the top).
		public static List<(string kind, Rect rect, string text, Texture image)> drawn = new List<(string, Rect, string, Texture)>();

		public delegate void WindowFunction(int id);

		public static GUISkin skin { get { return skin_ ? skin_ : defaultSkin; } set { skin_ = value; } }

		internal static void BeginFrame() { drawn.Clear(); groups.Clear(); offset = Vector2.zero; }
		internal static void Reset() { BeginFrame(); skin_ = null; }

		static Rect ToScreen(Rect r) { return new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height); }
		static void Record(string kind, Rect r, string text, Texture image = null) { drawn.Add((kind, ToScreen(r), text, image)); }
		static bool Clicked(Rect r)
		{
			return Input.GetMouseButtonDown(0) && ToScreen(r).Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		}
		static float ClickX(Rect r) { return Input.mousePosition.x - ToScreen(r).x; }

		public static void BeginGroup(Rect position) { groups.Push(offset); offset = new Vector2(offset.x + position.x, offset.y + position.y); }
		public static void BeginGroup(Rect position, string text, GUIStyle style) { Record("Group", position, text); BeginGroup(position); }
		public static void EndGroup() { offset = groups.Pop(); }

		public static void Label(Rect position, string text) { Record("Label", position, text); }
		public static void Label(Rect position, Texture image) { Record("Label", position, null, image); }
		public static void Box(Rect position, string text, GUIStyle style) { Record("Box", position, text); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { Record("DrawTexture", position, null, image); }

		public static bool Toggle(Rect position, bool value, string text)
		{
			Record("Toggle", position, text);
			return Clicked(position) ? !value : value;
		}
		/// <summary>
		/// Answers on the frame the left button goes down in the rect; Unity's button returns true
		/// when the click is released over it.
		/// </summary>
		public static bool Button(Rect position, string text)
		{
			Record("Button", position, text);
			return Clicked(position);
		}
		public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount)
		{
			Record("SelectionGrid", position, string.Join("|", texts));
			if (!Clicked(position)) return selected;
			int rows = (texts.Length + xCount - 1) / xCount;
			int column = (int)(ClickX(position) / (position.width / xCount));
			int row = (int)((Screen.height - Input.mousePosition.y - ToScreen(position).y) / (position.height / rows));
			int index = row * xCount + column;
			return index < texts.Length ? index : selected;
		}
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			Record("Slider", position, value.ToString());
			return Clicked(position) ? leftValue + ClickX(position) / position.width * (rightValue - leftValue) : value;
		}
		/// <summary>
		/// Both scrollbars record nothing and return the value unchanged; in Unity, dragging the
		/// thumb or clicking the bar changes it.
		/// </summary>
		public static float HorizontalScrollbar(Rect position, float value, float size, float leftValue, float rightValue) { return value; }
		public static float VerticalScrollbar(Rect position, float value, float size, float topValue, float bottomValue) { return value; }

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			Record("Window", clientRect, text);
			BeginGroup(clientRect);
			func(id);
			EndGroup();
			return clientRect;
		}
	}

	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect) { GUI.BeginGroup(screenRect); }
		public static void EndArea() { GUI.EndGroup(); }
	}
}
