/*
 * Shows the pre-release completion window. When preparation starts, it takes the pre-release
 * result from HomeResultManager, writes the message for the cleared round, and shows the next-step
 * object unless the event is complete. It then waits one frame and marks itself prepared; once
 * prepared, a cracker effect is added.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Telrorex.Network;
using Framework;

namespace Telrorex
{
	/// <summary>
	/// プレライコンプリート.
	/// </summary>
	public class HomeEventPrereleaseCompletion : UiWindow
	{
		[Header("- HomeEventPrereleaseCompletion")]

		public UILabel		m_labelClear;

		public GameObject	m_objNext;

		PreReleaseEventResult	m_eventResult;

		// ------------------------------------------------ //

		/// <summary>
		/// 回の定義
		/// </summary>
		private Telrorex.Network.GameDef.ePRE_RELEASE_EVENT_ROUND round
		{
			get
			{
				// The raw round number from the result is cast to the round enum, which then
				// selects the localized round message.
				return (Telrorex.Network.GameDef.ePRE_RELEASE_EVENT_ROUND)m_eventResult.round;
			}
		}

		/// <summary>
		/// プレライ状態
		/// </summary>
		private bool isComplete
		{
			get
			{
				// A missing event_base counts as not complete, so in that case the next-step
				// object is shown.
				return m_eventResult.event_base != null ? m_eventResult.event_base.is_complete!=0 : false;
			}
		}

		// ------------------------------------------------ //

		/// <summary>
		/// UI用Awake.
		/// </summary>
		protected sealed override void UiAwake()
		{
			base.UiAwake();

			m_labelClear.text	= string.Empty;
		}

		/// <summary>
		/// 準備開始時の処理.
		/// </summary>
		protected sealed override void onStartPreparing()
		{
			// The result is read before the routine starts because both round and isComplete read
			// it.
			m_eventResult	= SingletonBase<HomeResultManager>.Instance.prereleaseEventResult;

			StartCoroutine(routine_prepare());
		}

		/// <summary>
		/// 準備完了時の処理.
		/// </summary>
		protected sealed override void onPrepared()
		{
			HomeContainer.CreateCracker(rootAnimatorController.transform, gameObject);
		}


		/// <summary>
		/// 準備.
		/// </summary>
		private IEnumerator routine_prepare()
		{
			// 回
			m_labelClear.text	= string.Format(LocalizationManager.Get("EVENT_PRERELEASE_COMPLETION_MSG_CLEAR"), Constants.Event.Prerelase.GetLocalizedMessage(round));

			// 次がプレミアムか
			m_objNext.SetActive(!isComplete);

			// 描画が確実に終わるように1frame経たせる
			yield return null;

			// 準備完了.
			selfPrepared	= true;
		}
	}
}
