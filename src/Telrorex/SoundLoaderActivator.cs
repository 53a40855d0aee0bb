/*
 * Singleton that activates inactive sound loader objects by kind: SE activates those with a
 * SoundLoader component, and BGM activates those with a BGM component. Start activates the SE
 * loaders only after the first communication and download have finished. The static wrappers do
 * nothing, or return null, when no instance exists.
 */
namespace Telrorex
{
	using UnityEngine;
	using Framework;


	//////////////////////////////////////////////////
	// Startのタイミングでサウンドローダーを起動させるクラス
	// Sceneに合わせて、その時に必要な分だけ起動させる。
	//   PreLoad　で sound起動出来るはずなんやけど 出来ない
	//
	public class SoundLoaderActivator : SingletonBase<SoundLoaderActivator> {
		public GameObject[] m_soundLoaderObjArray;

		void Start () {
			if (TelrorexComm.isFirstCommAndDownloadFinished) {		// 初回起動時はダウンロード(ロード)しない
				activate (Framework.sound.eKind.SE);
			}
		}

		public static void Activate(Framework.sound.eKind in_soundKind) {
			if (SoundLoaderActivator.Instance != null) {
				SoundLoaderActivator.Instance.activate(in_soundKind);
			}
		}
	
		private void activate(Framework.sound.eKind in_soundKind) {
			foreach (GameObject it in m_soundLoaderObjArray) {
				// Objects that are already active are skipped, so repeated calls have no further
				// effect on them.
				if (!it.activeSelf){
					if (in_soundKind == Framework.sound.eKind.SE && it.GetComponent<SoundLoader>() != null || 
					    in_soundKind == Framework.sound.eKind.BGM && it.GetComponent<BGM>() != null) {
						it.SetActive(true);
					}
				}
			}
		}

		public static BGM GetBGM() {
			if (SoundLoaderActivator.Instance != null) {
				return SoundLoaderActivator.Instance.getBGM();
			}
			return null;
		}

		private BGM getBGM() {
			// Returns the first BGM found in array order, whether its object is active or not.
			foreach (GameObject it in m_soundLoaderObjArray) {
				BGM bgm = it.GetComponent<BGM>();
				if(bgm != null){
					return bgm;
				}
			}
			return null;
		}
	}
}
