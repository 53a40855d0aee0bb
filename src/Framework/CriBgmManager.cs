using System;
using Framework.sound;

namespace Framework
{
	/// <summary>
	/// BgmManagerBase keyed by the game's BGM id enum T: the BGM calls the game makes, on the manager of
	/// the resident sound object. With no manager they do nothing (Play gives null).
	/// </summary>
	public abstract class CriBgmManager<T> : BgmManagerBase where T : struct
	{
		public static CriBgmManager<T> Instance
		{
			get { return s_instance as CriBgmManager<T>; }
		}

		/// <summary>
		/// Starts the BGM over at in_volume, fading in over in_fadeTime seconds when that is above 0. Null
		/// when the id has no cue.
		/// </summary>
		public static HandleOfBGM Play(T in_id, float in_volume = 1f, float in_fadeTime = 0f)
		{
			return Instance != null ? Instance.play(toInt(in_id), in_volume, in_fadeTime) : null;
		}

		public static void Stop(T in_id)
		{
			if (Instance != null) Instance.stop(toInt(in_id));
		}

		public static void Pause(T in_id)
		{
			if (Instance != null) Instance.pause(toInt(in_id));
		}

		public static void Resume(T in_id)
		{
			if (Instance != null) Instance.resume(toInt(in_id));
		}

		/// <summary>
		/// Whether the BGM has a player, playing or paused.
		/// </summary>
		public static bool IsPlayerExisting(T in_id)
		{
			return Instance != null && Instance.isPlayerExisting(toInt(in_id));
		}

		/// <summary>
		/// The path of the BGM's cue sheet files without extension (callers load path + ".acb" and
		/// path + ".awb" before playing it); null when the id has no cue.
		/// </summary>
		public static string GetSoundFilePath(T in_id)
		{
			return Instance != null ? Instance.soundFilePath(toInt(in_id)) : null;
		}

		private static int toInt(T in_id)
		{
			return Convert.ToInt32(in_id);
		}
	}
}
