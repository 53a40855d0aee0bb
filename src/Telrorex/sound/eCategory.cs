namespace Telrorex.sound
{
	/// <summary>
	/// The game's sound categories, the type argument of SoundManager (CriSoundManager). One a kind of
	/// sound, named as Framework.sound.eKind names them.
	/// </summary>
	public enum eCategory
	{
		SE,
		BGM,
	}
}
