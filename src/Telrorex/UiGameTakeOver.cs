/*
 * Runs the data take-over flow from a button: it requests a URL from the server, shows a resident
 * DialogChooseLogin dialog and waits until it reports done, then links the chosen login provider
 * with is_take_over set. The dialog handle is kept in a shared field so Close_take_over can close
 * the dialog early. Either path turns the start button's collider and the title buttons back on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Framework;

using Telrorex.GameSetting;

namespace Telrorex {

	/// <summary>
	/// ゲームデータの引き継ぎ
	/// </summary>
	public class UiGameTakeOver : Framework.SingletonBase<UiGameTakeOver>
	{

		// ゲーム引き継ぎ
		public GameObject m_moveInputDialogPrefab;
		/// <summary>
		/// Non-null only while the login dialog is open; Close_take_over uses it to tell whether
		/// there is anything to close.
		/// </summary>
		public UiDialogHandle handle = null;

		public class BuildParam2Inputs
		{
			public string title = string.Empty;
			public string buttonNo = string.Empty;
			public string buttonYes = string.Empty;
			public string inputTitle1 = string.Empty;
			public string inputTitle2 = string.Empty;
		}



		/// <summary>
		/// ゲーム引き継ぎボタン押下時の判定処理メソッド
		/// </summary>
		public void OnClick()
		{
			StartCoroutine(RoutineTakeOver());
		}

		IEnumerator RoutineTakeOver()
		{
			yield return TelrorexComm.RequestGetURL(true);

			handle = UiManager.CreateDialog(UiDialogFactory.getPrefab("DialogChooseLogin"), UiManager.ePanel.Front, false, UiManager.TAG_RESIDENT);

			DialogChooseLogin dialog = handle.Instance.GetComponent<DialogChooseLogin>();
			dialog.title = "Login";
			while (!dialog.IsDone)
			{
				yield return null;
			}
			dialog.Close();
			handle = null;

			// Only Facebook, Google Play and Game Center are linked; any other login method goes
			// straight to turning the buttons back on.
			if (SNManager.Instance.LoginMethod == SNManager.LoginMethodType.FACEBOOK)
			{
				yield return StartCoroutine(SNManager.Instance.Coroutine_SetSnID_Facebook(is_take_over: true));
			}
			else if (SNManager.Instance.LoginMethod == SNManager.LoginMethodType.GOOGLE_PLAY)
			{
				yield return StartCoroutine(SNManager.Instance.Coroutine_SetSnID_GooglePlay(is_take_over: true));
			}
			else if (SNManager.Instance.LoginMethod == SNManager.LoginMethodType.GAME_CENTER)
			{
				yield return StartCoroutine(SNManager.Instance.Coroutine_SetSnID_GameCenter(is_take_over: true));
			}

			UiStartButtonBase.isColliderEnabled = true;
			CommonContainer.Title.SetButtonEnable(true);
		}

		public void Close_take_over()
		{
			if (handle != null)
			{
				DialogChooseLogin dialog = handle.Instance.GetComponent<DialogChooseLogin>();
				dialog.Close();
				handle = null;

				UiStartButtonBase.isColliderEnabled = true;
				CommonContainer.Title.SetButtonEnable(true);
			}
		}
	}
}
