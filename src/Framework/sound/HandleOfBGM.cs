namespace Framework.sound
{
	/// <summary>
	/// A BGM that CriBgmManager.Play started. It is valid until that BGM is stopped (by this handle, by id or
	/// by BgmManagerBase.Stop) or its id plays again; after that it does nothing.
	/// </summary>
	public class HandleOfBGM
	{
		private readonly BgmManagerBase.Track m_track;

		internal HandleOfBGM(BgmManagerBase.Track in_track)
		{
			m_track = in_track;
		}

		public bool IsValid()
		{
			return m_track.IsLive;
		}

		public void Stop()
		{
			m_track.Stop();
		}

		public void Pause()
		{
			m_track.Pause();
		}

		public void Resume()
		{
			m_track.Resume();
		}

		/// <summary>
		/// Fades this BGM's volume to in_rate times the volume it was played at, over in_time seconds. A rate
		/// of 0 silences it but leaves it playing.
		/// </summary>
		public void SetVolumeRate(float in_rate, float in_time)
		{
			if (m_track.IsLive)
			{
				m_track.FadeTo(in_rate, in_time);
			}
		}
	}
}
