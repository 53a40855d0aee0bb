/*
 * Links a social-network account when the party button is clicked. If SaveContext.SNAccount is
 * already set, it waits on SNManager's Coroutine_RemoveSnID. Otherwise it opens a
 * DialogChooseLogin dialog, waits until the dialog is done, closes it, and then runs the set-ID
 * coroutine that matches SNManager's LoginMethod.
 */
using UnityEngine;
using System.Collections;

using Framework;

namespace Telrorex
{
	public class HomeCodeInput : UiWindow
	{
		public void OnClickParty()
		{
			StartCoroutine( routine_transfer_data() );
		}

		public IEnumerator routine_transfer_data()
		{
			if( !string.IsNullOrEmpty( SaveContext.SNAccount ) )
			{
				// SNログイン済みの場合は、アカウント連携を解除して新規アカウントを作成
				yield return StartCoroutine( SNManager.Instance.Coroutine_RemoveSnID( true ) );
			}
			else
			{
				// SNログインしていない場合は、新規アカウント作成の前にSNログイン確認
				UiDialogHandle handle = UiManager.CreateDialog( UiDialogFactory.getPrefab( "DialogChooseLogin" )
				                                               , UiManager.ePanel.Front, false, UiManager.TAG_RESIDENT );
				DialogChooseLogin dialog = handle.Instance.GetComponent<DialogChooseLogin>();
				dialog.title = "Login";
				// Polls once per frame. LoginMethod is read only after the dialog reports done.
				while( !dialog.IsDone )
				{
					yield return null;
				}
				dialog.Close();
				// If LoginMethod is none of these three types, no set-ID coroutine runs and the
				// routine simply ends.
				if( SNManager.Instance.LoginMethod == SNManager.LoginMethodType.FACEBOOK )
				{
					yield return StartCoroutine( SNManager.Instance.Coroutine_SetSnID_Facebook( true ) );
				}
				else if( SNManager.Instance.LoginMethod == SNManager.LoginMethodType.GOOGLE_PLAY )
				{
					yield return StartCoroutine( SNManager.Instance.Coroutine_SetSnID_GooglePlay( true ) );
				}
				else if( SNManager.Instance.LoginMethod == SNManager.LoginMethodType.GAME_CENTER )
				{
					yield return StartCoroutine( SNManager.Instance.Coroutine_SetSnID_GameCenter( true ) );
				}
			}
		}
	}
}
