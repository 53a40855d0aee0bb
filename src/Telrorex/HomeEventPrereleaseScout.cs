/*
 * Shows the character scouted in a pre-release event. Preparation reads the new character id from
 * the pre-release result, loads that character's assets, places the model under the cast root and
 * fills in its name and story. On destroy, the model is removed and the character's bundle is
 * unloaded; m_charaId links the load and the unload.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Telrorex.Network;
using Framework;

namespace Telrorex
{
	/// <summary>
	/// プレライスカウト.
	/// </summary>
	public class HomeEventPrereleaseScout : UiWindow
	{
		[Header("- HomeEventPrereleaseScout")]

		public Transform	m_castObjRoot;

		[Space(8)]

		public UILabel		m_labelCast;
		public UILabel		m_labelStory;

		PreReleaseEventResult	m_eventResult;

		GameObject	m_charaObj;
		int			m_charaId		= 0;

		// ------------------------------------------------ //

		/// <summary>
		/// UI用Awake.
		/// </summary>
		protected sealed override void UiAwake()
		{
			base.UiAwake();

			m_labelCast.text	= string.Empty;
			m_labelStory.text	= string.Empty;
		}

		/// <summary>
		/// 準備開始時の処理.
		/// </summary>
		protected sealed override void onStartPreparing()
		{
			m_eventResult	= SingletonBase<HomeResultManager>.Instance.prereleaseEventResult;

			StartCoroutine(routine_prepare());
		}


		/// <summary>
		/// UI用OnDestroy.
		/// </summary>
		protected sealed override void UiOnDestroy()
		{
			Util.SafeDestroy(ref m_charaObj);
			// The bundle is only unloaded when a character id was set; resetting the id to 0 stops
			// a second call from unloading it again.
			if( m_charaId > 0 ){
				CommonContainer.AssetBundle.Character.UnloadRequest(m_charaId);
				AssetBundleManager.UnloadExec();
				m_charaId	= 0;
			}
		}



		/// <summary>
		/// 準備.
		/// </summary>
		private IEnumerator routine_prepare()
		{
			// キャラ.
			m_charaId	= m_eventResult.event_base.new_character_id;

			CommonContainer.AssetBundle.Character.AddRequest(m_charaId);
			yield return StartCoroutine(AssetBundleManager.LoadStorageOrDownloadExec(null, null, false));

			m_charaObj	= CommonContainer.InstantiateCharacter(m_charaId);
			// SetParent with false keeps the model's local position and scale under the root
			// instead of keeping its world placement.
			m_charaObj.transform.SetParent(m_castObjRoot, false);

			// The name is picked from the character's names array by the current language id.
			m_labelCast.text	= TelrorexComm.GetCharacterBase(m_charaId).names[LocalizationManager.GetLanguageId()];
			m_labelStory.text	= TelrorexComm.GetFairytaleNameByCharaID(m_charaId);

			// 準備完了.
			selfPrepared	= true;
		}
	}
}
