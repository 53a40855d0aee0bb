using UnityEngine;

namespace Framework.sound
{
	/// <summary>
	/// Debug tool for hearing one sound: set the kind and the id name (as the game's id enums spell it),
	/// then call Play, for instance from a button. Playing again or Stop ends the sound it played.
	/// </summary>
	public class SoundPreviewBase : MonoBehaviour
	{
		public eKind m_kind = eKind.SE;
		public string m_idName;

		private HandleOfSE m_se;
		private HandleOfBGM m_bgm;

		public void Play()
		{
			Stop();
			if (m_kind == eKind.BGM)
			{
				m_bgm = BgmManagerBase.PlayByName(m_idName);
			}
			else
			{
				m_se = SeManagerBase.Play(m_idName);
			}
		}

		public void Stop()
		{
			if (m_se != null)
			{
				m_se.Stop(false);
				m_se = null;
			}
			if (m_bgm != null)
			{
				m_bgm.Stop();
				m_bgm = null;
			}
		}
	}
}
