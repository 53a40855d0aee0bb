/*
 * Travel event all-clear window. Preparation loads the all-clear cell file from the asset bundles,
 * creates it under m_cellRoot and marks itself prepared. Once prepared, it adds a cracker effect
 * and plays the clear sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Framework;

namespace Telrorex
{
	/// <summary>
	/// トラベルイベント全クリアのクラス
	/// </summary>
	public class HomeTravelEventAllClear : UiWindow
	{
		[Header("- HomeTravelEventAllClear")]

		public Transform	m_cellRoot;

		// ------------------------------------------------ //

		/// <summary>
		/// 準備開始時の処理
		/// </summary>
		protected sealed override void onStartPreparing()
		{
			StartCoroutine(routine_prepare());
		}

		/// <summary>
		/// 準備完了時の処理
		/// </summary>
		protected sealed override void onPrepared()
		{
			HomeContainer.CreateCracker(rootAnimatorController.transform, gameObject);
			CriSeManager<sound.eSE_ID>.Play(sound.eSE_ID.result_dailymission_clear);
		}

		/// <summary>
		/// 準備
		/// </summary>
		private IEnumerator routine_prepare()
		{
			string	cell_file	= CommonContainer.Event.Travel.AllClearCellFile;
			// The file is requested first and the Exec call that follows loads or downloads it;
			// the Instantiate below needs it to be loaded.
			Framework.AssetBundleManager.LoadStorageOrDownloadFile(cell_file);
			yield return StartCoroutine(Framework.AssetBundleManager.LoadStorageOrDownloadExec(null, null, true));

			SingletonBase<UiManager>.Instance.Instantiate(cell_file, UiManager.TAG_DEFAULT, m_cellRoot);

			// 準備完了.
			selfPrepared	= true;
		}
	}	// class HomeTravelEventAllClear
}	// namespace Telrorex
