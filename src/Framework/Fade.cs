using UnityEngine;

namespace Framework
{
	/// <summary>
	/// The full-screen fade colour. Start moves the colour from where it is to the target over the
	/// given seconds of the (unscaled) game clock, so a fade also runs while the game is paused;
	/// SetColor jumps there. Color.clear means nothing covers the screen.
	/// </summary>
	public static class Fade
	{
		const float DEFAULT_TIME = 0.5f;

		static Color s_from = Color.clear;
		static Color s_to = Color.clear;
		static float s_startTime;
		static float s_time;

		public static bool IsDone
		{
			get { return progress() >= 1.0f; }
		}

		public static void Start(Color in_color, float in_time = DEFAULT_TIME)
		{
			s_from = GetColor();
			s_to = in_color;
			s_startTime = Time.unscaledTime;
			s_time = in_time;
		}

		public static void SetColor(Color in_color)
		{
			Start(in_color, 0.0f);
		}

		public static Color GetColor()
		{
			float t = progress();
			return new Color(
				s_from.r + (s_to.r - s_from.r) * t,
				s_from.g + (s_to.g - s_from.g) * t,
				s_from.b + (s_to.b - s_from.b) * t,
				s_from.a + (s_to.a - s_from.a) * t);
		}

		public static float GetAlpha()
		{
			return GetColor().a;
		}

		static float progress()
		{
			if (s_time <= 0.0f)
			{
				return 1.0f;
			}
			float elapsed = Time.unscaledTime - s_startTime;
			// A clock that went back (a new run of the engine) leaves no fade pending.
			if (elapsed < 0.0f)
			{
				return 1.0f;
			}
			return Mathf.Clamp01(elapsed / s_time);
		}
	}
}
