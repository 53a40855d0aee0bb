namespace Framework.sound
{
	/// <summary>
	/// A sound effect that CriSeManager.Play started.
	/// </summary>
	public class HandleOfSE
	{
		private readonly CriAtomExPlayback m_playback;

		internal HandleOfSE(CriAtomExPlayback in_playback)
		{
			m_playback = in_playback;
		}

		/// <summary>
		/// With in_isFadeOut the cue's release plays out; without it the sound stops at once.
		/// </summary>
		public void Stop(bool in_isFadeOut = true)
		{
			m_playback.Stop(!in_isFadeOut);
		}
	}
}
