/*
 * Asks the user to confirm, then deletes cached master data, downloaded bundle data and web
 * textures. If the home scene exists, it also resets login, server URLs and language and restarts
 * home from the beginning. Title buttons stay disabled for the whole sequence.
 */
using UnityEngine;
using System.Collections;
using Framework;
using Telrorex;
using Telrorex.Network;

namespace Telrorex
{
public class UiCacheClear : MonoBehaviour
{
	public void StartSequence()
	{
		CommonContainer.Title.SetButtonEnable(false);
		StartCoroutine(routine_cache_clear());
	}

	private IEnumerator routine_cache_clear()
	{
		UiDialogHandle handle = UiDialogFactory.OpenYesNo("DIALOG_INFORMATION", "DIALOG_CACHE_CLEAR_CONFIRMATION", "DIALOG_NO", "DIALOG_YES");
		yield return StartCoroutine(handle.WaitForClose());

		// Any result other than Yes skips all deletion and goes straight to re-enabling the title
		// buttons.
		if (handle.Result == Framework.UiDialogHandle.eResult.Yes)
		{
			MasterDataManagerFenvebex.Clear();
			ABD.DeleteDownloadData();
			WebTextureLoader.DeleteAllFiles();

			handle = UiDialogFactory.OpenConfirmation("DIALOG_INFORMATION", "DIALOG_CACHE_CLEARED");
			yield return StartCoroutine(handle.WaitForClose());

			// Without a HomeManager instance, only the files are deleted and no restart happens.
			if (HomeManager.Instance != null)
			{
				// 複数回ログイン確認を送らないように状態をリセット.
				LoginManager.ResetLogin();

				// サーバのURLリスト再取得.
				TelrorexComm.ForceUpdateURLs();
				
				// 言語のリセット.
				LocalizeFontHelper.Instance.ResetLanguage();
				
				HomeManager.ChangeHome(Home.eStartup.Begin);
			}
		}

		// Reached on both the Yes and the No path, so the buttons disabled in StartSequence are
		// always enabled again.
		CommonContainer.Title.SetButtonEnable(true);
	}
}
}
