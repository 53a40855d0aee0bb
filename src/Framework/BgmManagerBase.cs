using System.Collections.Generic;
using UnityEngine;
using Framework.sound;

namespace Framework
{
	/// <summary>
	/// The BGM player on the resident sound object. It works on the game's BGM ids as ints; CriBgmManager
	/// gives them their enum, and the game's subclass maps them to cues. Each id has at most one player:
	/// playing an id again starts it over, and different ids can play at once. A player plays at its own
	/// volume, times its fade rate, times the BGM kind volume.
	/// </summary>
	public abstract class BgmManagerBase : MonoBehaviour
	{
		/// <summary>
		/// One id's player, from Play until it is stopped or its id plays again.
		/// </summary>
		internal sealed class Track
		{
			private readonly BgmManagerBase m_owner;
			private readonly CriAtomExPlayer m_player = new CriAtomExPlayer();
			private CriAtomExPlayback m_playback;
			private readonly float m_volume;
			private float m_rate;
			private float m_targetRate;
			private float m_rateSpeed;
			private float m_appliedVolume;
			private bool m_stopped;

			public readonly int id;

			public Track(BgmManagerBase in_owner, int in_id, string in_cueSheetName, string in_cueName, float in_volume, float in_fadeTime)
			{
				m_owner = in_owner;
				id = in_id;
				m_volume = in_volume;
				m_rate = 1f;
				m_targetRate = 1f;
				if (in_fadeTime > 0f)
				{
					// Fades in from silence.
					m_rate = 0f;
					m_rateSpeed = 1f / in_fadeTime;
				}
				m_appliedVolume = currentVolume();
				m_player.SetCue(CriAtom.GetAcb(in_cueSheetName), in_cueName);
				m_player.SetVolume(m_appliedVolume);
				m_playback = m_player.Start();
			}

			public bool IsLive
			{
				get { return !m_stopped && m_playback.GetStatus() != CriAtomExPlayback.Status.Removed; }
			}

			public void Pause()
			{
				if (!m_stopped) m_playback.Pause();
			}

			public void Resume()
			{
				if (!m_stopped) m_playback.Resume(CriAtomEx.ResumeMode.PausedPlayback);
			}

			/// <summary>
			/// Moves the fade rate to in_rate over in_time seconds (at once when in_time is 0 or less).
			/// </summary>
			public void FadeTo(float in_rate, float in_time)
			{
				m_targetRate = Mathf.Max(0f, in_rate);
				if (in_time > 0f)
				{
					m_rateSpeed = Mathf.Abs(m_targetRate - m_rate) / in_time;
				}
				else
				{
					m_rate = m_targetRate;
				}
				apply();
			}

			public void Step(float in_deltaTime)
			{
				if (m_rate < m_targetRate)
				{
					m_rate = Mathf.Min(m_targetRate, m_rate + m_rateSpeed * in_deltaTime);
				}
				else if (m_rate > m_targetRate)
				{
					m_rate = Mathf.Max(m_targetRate, m_rate - m_rateSpeed * in_deltaTime);
				}
				apply();
			}

			public void Stop()
			{
				if (m_stopped) return;
				m_stopped = true;
				m_playback.Stop(false);
				m_player.Dispose();
				m_owner.forget(this);
			}

			private float currentVolume()
			{
				return m_volume * m_rate * SoundManagerBase.GetKindVolume(eKind.BGM);
			}

			private void apply()
			{
				if (m_stopped) return;
				float volume = currentVolume();
				if (volume != m_appliedVolume)
				{
					m_appliedVolume = volume;
					m_player.SetVolume(volume);
					m_player.Update(m_playback);
				}
			}
		}

		protected static BgmManagerBase s_instance;

		private readonly Dictionary<int, Track> m_tracks = new Dictionary<int, Track>();

		/// <summary>
		/// The id of a BGM by its name; 0 when the name names none.
		/// </summary>
		public abstract int GetBGMID(string id_name);
		/// <summary>
		/// A negative cue id means the BGM id has no cue.
		/// </summary>
		public abstract int GetCueID(int id);
		public abstract string GetCueName(int id);
		public abstract string GetCueSheetName(int id);

		/// <summary>
		/// Stops every BGM.
		/// </summary>
		public static void Stop()
		{
			if (s_instance != null)
			{
				foreach (Track track in new List<Track>(s_instance.m_tracks.Values))
				{
					track.Stop();
				}
			}
		}

		/// <summary>
		/// Plays a BGM by its id name (see GetBGMID).
		/// </summary>
		internal static HandleOfBGM PlayByName(string in_idName)
		{
			return s_instance != null ? s_instance.play(s_instance.GetBGMID(in_idName), 1f, 0f) : null;
		}

		internal static string GetSoundFilePathByName(string in_idName)
		{
			return s_instance != null ? s_instance.soundFilePath(s_instance.GetBGMID(in_idName)) : null;
		}

		protected virtual void Awake()
		{
			s_instance = this;
		}

		protected virtual void Update()
		{
			foreach (Track track in new List<Track>(m_tracks.Values))
			{
				if (track.IsLive)
				{
					track.Step(Time.unscaledDeltaTime);
				}
				else
				{
					track.Stop();
				}
			}
		}

		protected virtual void OnDestroy()
		{
			foreach (Track track in new List<Track>(m_tracks.Values))
			{
				track.Stop();
			}
			if (s_instance == this)
			{
				s_instance = null;
			}
		}

		/// <summary>
		/// Starts the BGM over; null when the id has no cue. The cue sheet's files must be loaded already
		/// (GetSoundFilePath names them).
		/// </summary>
		internal HandleOfBGM play(int in_id, float in_volume, float in_fadeTime)
		{
			if (GetCueID(in_id) < 0)
			{
				return null;
			}
			string sheet = GetCueSheetName(in_id);
			SoundManagerBase.LoadCueSheet(eKind.BGM, sheet);
			stop(in_id);
			Track track = new Track(this, in_id, sheet, GetCueName(in_id), in_volume, in_fadeTime);
			m_tracks[in_id] = track;
			return new HandleOfBGM(track);
		}

		internal void stop(int in_id)
		{
			Track track;
			if (m_tracks.TryGetValue(in_id, out track))
			{
				track.Stop();
			}
		}

		internal void pause(int in_id)
		{
			Track track;
			if (m_tracks.TryGetValue(in_id, out track))
			{
				track.Pause();
			}
		}

		internal void resume(int in_id)
		{
			Track track;
			if (m_tracks.TryGetValue(in_id, out track))
			{
				track.Resume();
			}
		}

		internal bool isPlayerExisting(int in_id)
		{
			Track track;
			return m_tracks.TryGetValue(in_id, out track) && track.IsLive;
		}

		/// <summary>
		/// The path of the BGM's cue sheet files without extension; null when the id has no cue.
		/// </summary>
		internal string soundFilePath(int in_id)
		{
			if (GetCueID(in_id) < 0)
			{
				return null;
			}
			string sheet = GetCueSheetName(in_id);
			return string.IsNullOrEmpty(sheet) ? null : SoundManagerBase.GetSoundFilePath(eKind.BGM, sheet);
		}

		private void forget(Track in_track)
		{
			Track current;
			if (m_tracks.TryGetValue(in_track.id, out current) && current == in_track)
			{
				m_tracks.Remove(in_track.id);
			}
		}
	}
}
