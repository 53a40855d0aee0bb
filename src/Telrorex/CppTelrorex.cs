namespace Telrorex
{
	/// <summary>
	/// Play data kept outside the UI components (on the native side in the device build), so that
	/// it survives the puzzle UI being rebuilt.
	/// </summary>
	public static class CppTelrorex
	{
		public static class PlayData
		{
			/// <summary>The score of the round under way.</summary>
			public static ulong score;
		}
	}
}
