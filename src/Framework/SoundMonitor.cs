using System.Text;
using UnityEngine;
using Framework.sound;

namespace Framework
{
	/// <summary>
	/// Debug view of the sound state: every frame it writes the kind volumes and the cues of the BGM that
	/// have a player into m_text.
	/// </summary>
	public class SoundMonitor : MonoBehaviour
	{
		public string m_text = string.Empty;

		void Update()
		{
			StringBuilder text = new StringBuilder();
			text.AppendFormat("BGM {0:0.00}  SE {1:0.00}", SoundManagerBase.GetKindVolume(eKind.BGM), SoundManagerBase.GetKindVolume(eKind.SE));
			foreach (string cue in BgmManagerBase.PlayingCueNames())
			{
				text.Append('\n').Append(cue);
			}
			m_text = text.ToString();
		}
	}
}
