using System.Collections.Generic;
using UnityEngine;
using Framework.sound;

namespace Framework
{
	/// <summary>
	/// The sound effect player on the resident sound object. It works on the game's SE ids as ints;
	/// CriSeManager gives them their enum, and the game's subclass maps them to cues and names. Sound
	/// effects play at the SE kind volume of the moment they start.
	/// </summary>
	public abstract class SeManagerBase : MonoBehaviour
	{
		protected static SeManagerBase s_instance;

		private CriAtomExPlayer m_player;
		private readonly List<CriAtomExPlayback> m_playing = new List<CriAtomExPlayback>();
		private readonly List<CriAtomExPlayback> m_paused = new List<CriAtomExPlayback>();

		/// <summary>
		/// The id of a sound effect by its name; 0 when the name names none.
		/// </summary>
		public abstract int GetSEID(string id_name);
		/// <summary>
		/// A negative cue id means the SE id has no cue.
		/// </summary>
		public abstract int GetCueID(int id);
		public abstract string GetCueName(int id);
		public abstract string GetCueSheetName(int id);

		/// <summary>
		/// Plays a sound effect by its id name (see GetSEID); null when it names none.
		/// </summary>
		public static HandleOfSE Play(string in_idName)
		{
			return s_instance != null ? s_instance.play(s_instance.GetSEID(in_idName)) : null;
		}

		/// <summary>
		/// Pauses the sound effects that play now. Those started later play on (a pause menu's own sounds).
		/// </summary>
		public static void Pause()
		{
			if (s_instance == null) return;
			s_instance.prune();
			foreach (CriAtomExPlayback playback in s_instance.m_playing)
			{
				if (!playback.IsPaused())
				{
					playback.Pause();
					s_instance.m_paused.Add(playback);
				}
			}
		}

		/// <summary>
		/// Resumes the sound effects that Pause paused.
		/// </summary>
		public static void Unpause()
		{
			if (s_instance == null) return;
			foreach (CriAtomExPlayback playback in s_instance.m_paused)
			{
				playback.Resume(CriAtomEx.ResumeMode.PausedPlayback);
			}
			s_instance.m_paused.Clear();
		}

		/// <summary>
		/// Stops the sound effects that Pause paused, for a pause that will not be lifted.
		/// </summary>
		public static void StopPausedSE()
		{
			if (s_instance == null) return;
			foreach (CriAtomExPlayback playback in s_instance.m_paused)
			{
				playback.Stop(true);
			}
			s_instance.m_paused.Clear();
			s_instance.prune();
		}

		protected virtual void Awake()
		{
			s_instance = this;
			m_player = new CriAtomExPlayer();
		}

		protected virtual void OnDestroy()
		{
			m_player.Dispose();
			m_playing.Clear();
			m_paused.Clear();
			if (s_instance == this)
			{
				s_instance = null;
			}
		}

		/// <summary>
		/// Null when the id has no cue.
		/// </summary>
		internal HandleOfSE play(int in_id)
		{
			if (GetCueID(in_id) < 0)
			{
				return null;
			}
			string sheet = GetCueSheetName(in_id);
			SoundManagerBase.LoadCueSheet(eKind.SE, sheet);
			prune();
			m_player.SetCue(CriAtom.GetAcb(sheet), GetCueName(in_id));
			m_player.SetVolume(SoundManagerBase.GetKindVolume(eKind.SE));
			CriAtomExPlayback playback = m_player.Start();
			m_playing.Add(playback);
			return new HandleOfSE(playback);
		}

		/// <summary>
		/// Forgets the sound effects that have ended.
		/// </summary>
		private void prune()
		{
			m_playing.RemoveAll(p => p.GetStatus() == CriAtomExPlayback.Status.Removed);
		}
	}
}
