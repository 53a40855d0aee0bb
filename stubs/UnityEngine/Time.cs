// Engine stand-in (UnityEngine): Time on a virtual clock. Each frame that EngineHost runs advances it by
// EngineHost.FrameTime (scaled by timeScale for time/deltaTime); nothing waits for the real clock.
namespace UnityEngine
{
	public static class Time
	{
		internal static double s_time, s_unscaledTime;
		internal static float s_deltaTime, s_unscaledDeltaTime, s_timeScale = 1f;
		internal static int s_frameCount;

		public static float time { get { return (float)s_time; } }
		public static float deltaTime { get { return s_deltaTime; } }
		public static float unscaledTime { get { return (float)s_unscaledTime; } }
		public static float unscaledDeltaTime { get { return s_unscaledDeltaTime; } }
		public static float realtimeSinceStartup { get { return (float)s_unscaledTime; } }
		public static float timeScale { get { return s_timeScale; } set { s_timeScale = value < 0f ? 0f : value; } }
		public static int frameCount { get { return s_frameCount; } }

		internal static void Reset()
		{
			s_time = s_unscaledTime = 0;
			s_deltaTime = s_unscaledDeltaTime = 0f;
			s_timeScale = 1f;
			s_frameCount = 0;
		}

		internal static void Advance(float step)
		{
			s_frameCount++;
			s_unscaledDeltaTime = step;
			s_unscaledTime += step;
			s_deltaTime = step * s_timeScale;
			s_time += s_deltaTime;
		}
	}
}
