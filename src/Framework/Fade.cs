using UnityEngine;

namespace Framework
{
	/// <summary>
	/// The full-screen fade colour, held by a resident object made on first use (so a new world
	/// starts uncovered). Start moves the colour from where it is to the target over the given
	/// seconds of the unscaled clock, so a fade also runs while the game is paused; SetColor
	/// jumps there. Color.clear means nothing covers the screen.
	/// </summary>
	public class Fade : MonoBehaviour
	{
		const float DEFAULT_TIME = 0.5f;

		static Fade s_instance;

		Color m_from = Color.clear;
		Color m_to = Color.clear;
		float m_startTime;
		float m_time;

		public static bool IsDone
		{
			get { return s_instance == null || s_instance.progress() >= 1.0f; }
		}

		public static void Start(Color in_color, float in_time = DEFAULT_TIME)
		{
			Color from = GetColor();
			if (s_instance == null)
			{
				GameObject obj = new GameObject("Fade");
				DontDestroyOnLoad(obj);
				s_instance = obj.AddComponent<Fade>();
			}
			s_instance.m_from = from;
			s_instance.m_to = in_color;
			s_instance.m_startTime = Time.unscaledTime;
			s_instance.m_time = in_time;
		}

		public static void SetColor(Color in_color)
		{
			Start(in_color, 0.0f);
		}

		public static Color GetColor()
		{
			if (s_instance == null)
			{
				return Color.clear;
			}
			Color from = s_instance.m_from;
			Color to = s_instance.m_to;
			float t = s_instance.progress();
			return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
		}

		public static float GetAlpha()
		{
			return GetColor().a;
		}

		float progress()
		{
			if (m_time <= 0.0f)
			{
				return 1.0f;
			}
			return Mathf.Clamp01((Time.unscaledTime - m_startTime) / m_time);
		}
	}
}
