// Stand-in for CriAtomExPlayer (CRIWARE ADX2 for Unity). Start records a voice (CriAtomHost.Voices) of the
// cue set, at the volume set; nothing sounds. A voice has no length here: it plays until it is stopped.
using System;
using System.Collections.Generic;

public class CriAtomExPlayer : IDisposable
{
	private CriAtomExAcb acb;
	private string cueName;
	private float volume = 1f;
	private readonly List<CriAtomHost.Voice> voices = new List<CriAtomHost.Voice>();

	public void SetCue(CriAtomExAcb acb, string name)
	{
		this.acb = acb;
		this.cueName = name;
	}

	public void SetVolume(float volume)
	{
		this.volume = volume;
	}

	/// <summary>
	/// With no cue sheet (acb null) or no cue name set, nothing plays: the playback is Removed at once.
	/// </summary>
	public CriAtomExPlayback Start()
	{
		if (acb == null || string.IsNullOrEmpty(cueName))
		{
			return new CriAtomExPlayback(null);
		}
		CriAtomHost.Voice voice = new CriAtomHost.Voice(acb.cueSheetName, cueName, volume);
		voices.Add(voice);
		CriAtomHost.voices.Add(voice);
		return new CriAtomExPlayback(voice);
	}

	/// <summary>
	/// Gives a playing voice of this player the volume set now.
	/// </summary>
	public void Update(CriAtomExPlayback playback)
	{
		if (playback.voice != null && voices.Contains(playback.voice) && !playback.voice.Stopped)
		{
			playback.voice.Volume = volume;
		}
	}

	/// <summary>
	/// Stops every voice of this player.
	/// </summary>
	public void Dispose()
	{
		foreach (CriAtomHost.Voice voice in voices)
		{
			voice.Stopped = true;
		}
		voices.Clear();
	}
}
