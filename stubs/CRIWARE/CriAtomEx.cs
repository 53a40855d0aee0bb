// Stand-in for CriAtomEx (CRIWARE ADX2 for Unity): the one enum of it that is called.
public static class CriAtomEx
{
	public enum ResumeMode
	{
		AllPlayback = 0,
		PausedPlayback = 1,
		PreparedPlayback = 2,
	}
}
