using System.Collections;
using UnityEngine;
using Framework.sound;

namespace Framework
{
	/// <summary>
	/// Loads the sound effect cue sheets it names when its object first becomes active (SoundLoaderActivator
	/// turns it on when the scene wants them): the files come through AssetBundleManager (from storage or
	/// downloaded), then CRI gets the sheets.
	/// </summary>
	public class SoundLoader : MonoBehaviour
	{
		public string[] m_cueSheetNames = new string[0];

		IEnumerator Start()
		{
			if (m_cueSheetNames == null || m_cueSheetNames.Length == 0)
			{
				yield break;
			}
			foreach (string name in m_cueSheetNames)
			{
				string path = SoundManagerBase.GetSoundFilePath(eKind.SE, name);
				AssetBundleManager.LoadStorageOrDownloadFile(path + ".acb");
				AssetBundleManager.LoadStorageOrDownloadFile(path + ".awb");
			}
			yield return StartCoroutine(AssetBundleManager.LoadStorageOrDownloadExec());

			foreach (string name in m_cueSheetNames)
			{
				SoundManagerBase.LoadCueSheet(eKind.SE, name);
			}
		}
	}
}
