namespace Framework
{
	/// <summary>The game's error log, written to the engine's console.</summary>
	public static class TheDebug
	{
		public static void LogError(object in_message)
		{
			UnityEngine.Debug.LogError(in_message);
		}
	}
}
