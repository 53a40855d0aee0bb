// Stand-in for CriAtomExPlayback (CRIWARE ADX2 for Unity): one voice that CriAtomExPlayer.Start began.
public struct CriAtomExPlayback
{
	public enum Status
	{
		Prep = 0,
		Playing = 1,
		Removed = 2,
	}

	internal readonly CriAtomHost.Voice voice;

	internal CriAtomExPlayback(CriAtomHost.Voice voice)
	{
		this.voice = voice;
	}

	public Status GetStatus()
	{
		return voice != null && !voice.Stopped ? Status.Playing : Status.Removed;
	}

	/// <summary>
	/// The release time (a fade-out) is not kept: either way the voice stops.
	/// </summary>
	public void Stop(bool ignoresReleaseTime)
	{
		if (voice != null)
		{
			voice.Stopped = true;
		}
	}

	public void Pause()
	{
		if (voice != null && !voice.Stopped)
		{
			voice.Paused = true;
		}
	}

	public void Resume(CriAtomEx.ResumeMode mode)
	{
		if (voice != null && !voice.Stopped && mode != CriAtomEx.ResumeMode.PreparedPlayback)
		{
			voice.Paused = false;
		}
	}

	public bool IsPaused()
	{
		return voice != null && !voice.Stopped && voice.Paused;
	}
}
