// Engine stand-in (UnityEngine): the immediate-mode GUI types. Nothing is drawn: each frame's OnGUI pass writes down
// its labels and buttons (EngineHost.GuiItems), and a button reports a press that EngineHost.PressGuiButton gave for
// the next pass.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft = 0, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI
	{
		/// <summary>What the last finished pass drew: label texts, and button texts in [ ].</summary>
		internal static List<string> s_drawn = new List<string>();
		static List<string> s_drawing = new List<string>();
		/// <summary>The button texts pressed for the next pass.</summary>
		internal static List<string> s_pressed = new List<string>();
		static List<string> s_pressing = new List<string>();

		public static void Label(Rect position, string text) { s_drawing.Add(text); }
		public static void Label(Rect position, string text, GUIStyle style) { s_drawing.Add(text); }

		public static bool Button(Rect position, string text)
		{
			s_drawing.Add("[" + text + "]");
			return s_pressing.Remove(text);
		}

		internal static void BeginPass()
		{
			s_drawing = new List<string>();
			s_pressing = s_pressed;
			s_pressed = new List<string>();
		}

		internal static void EndPass()
		{
			s_drawn = s_drawing;
		}

		internal static void Reset()
		{
			s_drawn = new List<string>();
			s_drawing = new List<string>();
			s_pressed = new List<string>();
			s_pressing = new List<string>();
		}
	}
}
