using UnityEngine;
using Framework.sound;

namespace Framework
{
	/// <summary>
	/// The BGM of a scene object, named by its BGM id name (as the game's BGM id enum spells it). Whoever
	/// turns the object on loads its cue sheet files first (GetSoundFilePath); while the object is active
	/// the BGM plays, and it stops when the object goes off.
	/// </summary>
	public class BGM : MonoBehaviour
	{
		public string m_bgmIdName;

		private HandleOfBGM m_handle;

		/// <summary>
		/// The path of this BGM's cue sheet files without extension; null when the name names no BGM.
		/// </summary>
		public string GetSoundFilePath()
		{
			return BgmManagerBase.GetSoundFilePathByName(m_bgmIdName);
		}

		void OnEnable()
		{
			m_handle = BgmManagerBase.PlayByName(m_bgmIdName);
		}

		void OnDisable()
		{
			if (m_handle != null)
			{
				m_handle.Stop();
				m_handle = null;
			}
		}
	}
}
