namespace Framework
{
	/// <summary>Process-wide flags.</summary>
	public static class StaticManager
	{
		/// <summary>
		/// Whether the screen has its final resolution, so screens may be laid out. A start-up
		/// step that changes the resolution clears it until the change has taken effect; this
		/// build changes none, so it holds from the start.
		/// </summary>
		public static bool ResolutionChanged = true;
	}
}
