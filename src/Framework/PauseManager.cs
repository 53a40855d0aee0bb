using UnityEngine;

namespace Framework
{
	/// <summary>
	/// Game pause: Pause stops the game clock (Time.timeScale 0) and Unpause gives back the scale
	/// it had. Code that must run during a pause uses unscaled time.
	/// </summary>
	public static class PauseManager
	{
		static float s_timeScale = 1.0f;

		public static bool isPaused
		{
			get { return Time.timeScale == 0.0f; }
		}

		public static void Pause()
		{
			if (!isPaused)
			{
				s_timeScale = Time.timeScale;
				Time.timeScale = 0.0f;
			}
		}

		public static void Unpause()
		{
			if (isPaused)
			{
				Time.timeScale = s_timeScale;
			}
		}
	}
}
