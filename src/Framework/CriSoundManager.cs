using System.Collections.Generic;
using Framework.sound;

namespace Framework
{
	/// <summary>
	/// The sound manager on the resident sound object. When it wakes it hands CRI the cue sheets that are
	/// needed from the start, the ones the game lists in makeUpFirstLoadCueSheets; every other sheet is loaded
	/// when it is needed. T is the game's category enum.
	/// </summary>
	public abstract class CriSoundManager<T> : SoundManagerBase where T : struct
	{
		private readonly List<KeyValuePair<eKind, string>> m_firstLoadCueSheets = new List<KeyValuePair<eKind, string>>();

		protected override void Awake()
		{
			base.Awake();
			m_firstLoadCueSheets.Clear();
			makeUpFirstLoadCueSheets();
			foreach (KeyValuePair<eKind, string> sheet in m_firstLoadCueSheets)
			{
				LoadCueSheet(sheet.Key, sheet.Value);
			}
		}

		/// <summary>
		/// Lists the first-load cue sheets with addFirstLoadCueSheet.
		/// </summary>
		protected abstract void makeUpFirstLoadCueSheets();

		protected void addFirstLoadCueSheet(eKind in_kind, string in_cueSheetName)
		{
			m_firstLoadCueSheets.Add(new KeyValuePair<eKind, string>(in_kind, in_cueSheetName));
		}
	}
}
