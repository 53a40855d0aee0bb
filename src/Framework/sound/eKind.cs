namespace Framework.sound
{
	/// <summary>
	/// Kind of sound. Each kind has its own volume setting (SoundManagerBase) and its own folder of cue
	/// sheet files.
	/// </summary>
	public enum eKind
	{
		SE,
		BGM,
	}
}
