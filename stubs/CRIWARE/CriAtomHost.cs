// Not part of CRIWARE: what the CRI audio stand-in (CriAtom*.cs) keeps, for hosts and tests. Every voice
// started, in order, with its cue sheet, cue, volume and whether it is paused or stopped; the cue sheets added.
using System.Collections.Generic;

public static class CriAtomHost
{
	public sealed class Voice
	{
		public string CueSheetName { get; private set; }
		public string CueName { get; private set; }
		public float Volume { get; internal set; }
		public bool Paused { get; internal set; }
		public bool Stopped { get; internal set; }

		internal Voice(string cueSheetName, string cueName, float volume)
		{
			CueSheetName = cueSheetName;
			CueName = cueName;
			Volume = volume;
		}
	}

	internal static readonly List<Voice> voices = new List<Voice>();

	public static IReadOnlyList<Voice> Voices
	{
		get { return voices; }
	}

	/// <summary>
	/// The cue sheets added, by name.
	/// </summary>
	public static IReadOnlyDictionary<string, CriAtomCueSheet> CueSheets
	{
		get { return CriAtom.cueSheets; }
	}

	/// <summary>
	/// Forgets every voice and cue sheet (for a fresh world).
	/// </summary>
	public static void Reset()
	{
		foreach (Voice voice in voices)
		{
			voice.Stopped = true;
		}
		voices.Clear();
		CriAtom.cueSheets.Clear();
	}
}
