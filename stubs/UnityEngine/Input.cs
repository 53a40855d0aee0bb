// Engine stand-in (UnityEngine): Input, fed by EngineHost. A stroke (a tap is a stroke of one point) presses the mouse
// button / first touch at its first point during the next frame, moves it one point a frame and releases it the frame
// after its last point (a tap's click is sent then, as a widget library sends it when the finger lifts); PressBack makes GetKeyDown(KeyCode.Escape) true during the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, Menu = 319, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325 }

	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
		public int tapCount { get; set; }
	}

	public static class Input
	{
		static readonly Queue<(Vector3[] points, System.Action lift)> s_strokes = new Queue<(Vector3[], System.Action)>();
		static Vector3[] s_stroke;
		static System.Action s_lift;
		static int s_strokeIndex;
		static bool s_backPending;
		static bool s_down, s_held, s_up, s_escape;
		static Vector3 s_mousePosition;
		static Touch[] s_touches = new Touch[0];

		public static Vector3 mousePosition { get { return s_mousePosition; } }
		public static int touchCount { get { return s_touches.Length; } }
		public static Touch[] touches { get { return (Touch[])s_touches.Clone(); } }
		public static Touch GetTouch(int index) { return s_touches[index]; }

		public static bool GetMouseButtonDown(int button) { return button == 0 && s_down; }
		public static bool GetMouseButton(int button) { return button == 0 && s_held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && s_up; }

		public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Escape ? s_escape : key == KeyCode.Mouse0 && s_down; }
		public static bool GetKey(KeyCode key) { return key == KeyCode.Escape ? s_escape : key == KeyCode.Mouse0 && s_held; }
		public static bool GetKeyUp(KeyCode key) { return key == KeyCode.Mouse0 && s_up; }

		internal static void QueueStroke(Vector3[] screenPositions, System.Action lift = null) { s_strokes.Enqueue((screenPositions, lift)); }
		internal static bool touching { get { return s_stroke != null || s_strokes.Count > 0; } }
		internal static void QueueBack() { s_backPending = true; }

		internal static void Reset()
		{
			s_strokes.Clear();
			s_stroke = null;
			s_lift = null;
			s_backPending = s_down = s_held = s_up = s_escape = false;
			s_mousePosition = Vector3.zero;
			s_touches = new Touch[0];
		}

		internal static void BeginFrame()
		{
			s_down = s_held = s_up = s_escape = false;
			s_touches = new Touch[0];
			if (s_stroke == null && s_strokes.Count > 0)
			{
				(s_stroke, s_lift) = s_strokes.Dequeue();
				s_strokeIndex = 0;
			}
			if (s_stroke != null)
			{
				Vector3 last = s_mousePosition;
				TouchPhase phase;
				if (s_strokeIndex >= s_stroke.Length)
				{
					s_up = true;
					phase = TouchPhase.Ended;
					s_stroke = null;
					s_lift?.Invoke();
				}
				else
				{
					s_mousePosition = s_stroke[s_strokeIndex];
					s_held = true;
					s_down = s_strokeIndex == 0;
					phase = s_down ? TouchPhase.Began : TouchPhase.Moved;
					s_strokeIndex++;
				}
				s_touches = new[] { new Touch { position = s_mousePosition, deltaPosition = s_mousePosition - last, phase = phase, tapCount = 1 } };
			}
			if (s_backPending)
			{
				s_backPending = false;
				s_escape = true;
			}
		}
	}
}
