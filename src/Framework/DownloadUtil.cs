/*
 * FirstDownload is a coroutine that runs a first or FIXED download through a DownloadMain
 * component attached to the AssetBundleManager object. It waits until that component has begun
 * queuing or is done. If nothing was queued, it waits for completion without any UI; otherwise it
 * pushes a DownloadProgress window, sizes it once, waits for isDone, then removes the component
 * and pops the window. When ResourceLoader reports no download is needed, it only runs the extra
 * request and waits on LoadStorageOrDownloadStart.
 */
using System.Collections;
using UnityEngine;
using Framework.Extension;

namespace Framework
{
/// <summary>
/// DLユーティリティ
/// </summary>
public static class DownloadUtil
{
	// HOMEで行う処理
	// The callers name the progress prefab and the extra request progressBarPrefab/callback (home) and
	// in_downloadSizeDispPrefab/callBack (tutorial); the progress window has no cancel button to enable.
	public static IEnumerator FirstDownload(AssetBundleData.eMODE mode, bool first = true, GameObject progressPrefab = null, System.Action additionalDownloadRequest = null,
		GameObject progressBarPrefab = null, System.Action callback = null, bool in_bEnablePushCancelButton = false, GameObject in_downloadSizeDispPrefab = null, System.Action callBack = null)
	{
		// The first non-null of the aliased parameters wins; for example a caller passing only
		// progressBarPrefab gets that prefab as the progress window.
		progressPrefab = progressPrefab ?? progressBarPrefab ?? in_downloadSizeDispPrefab;
		additionalDownloadRequest = additionalDownloadRequest ?? callback ?? callBack;
		// ダウンロード対象がいなければすぐに処理を終了する
		if ( ResourceLoader.NeedDownloadData ) {
			DownloadProgress assetBundleWait = null;
			UiHandle progressUiHandle = null;

			AssetBundleManager abm = SingletonBase<AssetBundleManager>.Instance;
			// DownloadMain's Awake sets its first step as soon as the component is added, and mode
			// is assigned here before its first Update reads it.
			var downloader = abm.gameObject.AddComponent<DownloadMain>();
			downloader.mode = mode;
            if (additionalDownloadRequest != null)
            {
                downloader.additionalDownloadRequest = additionalDownloadRequest;
            }

			// 1. ダウンロード開始 / 完了はこっちで割り込める
			while(downloader.isBegunFirstLoad == false && downloader.isDone == false)
			{
				// One frame at a time until InitDownloadContents has run, which sets
				// isBegunFirstLoad, or until the component is done.
				yield return null;
			}
			// Nothing was queued, so no window is shown; the coroutine just waits for DownloadMain
			// to finish.
			if(downloader.isDone == false && SingletonBase<AssetBundleDownload>.Instance.IsDownloadData == false)
			{
				while(downloader.isDone == false)
				{
					yield return null;
				}
				yield break;
			}

            // 2. 表示
            if (progressPrefab)
			{
				var option = new UiManager.CommandOption
				{
					panel = UiManager.ePanel.MiddleHigh,
				};
				// The window is pushed onto the MiddleHigh panel, and its DownloadProgress
				// component is used to set FirstLoad and the data count.
				progressUiHandle = UiManager.CommandReq(UiManager.eCommand.Push, progressPrefab, option);
				assetBundleWait = progressUiHandle.InstanceAs<DownloadProgress>();
				if(first == true)
				{
                    assetBundleWait.FirstLoad = true;
				}
			}

            // 3. データのロード開始が始まったら、データの総数を最新の状態にする
			while ( downloader != null && downloader.isDone == false ) {
				if(downloader.isBegunFirstLoad == true) {
					if( assetBundleWait != null ) {
						assetBundleWait.SetupDataCount();
					}
					break;
				}
				yield return null;
			}

            // 4. ダウンロード完了を待つ
			while ( downloader != null ) {
				// Waits for DownloadComplete; the component removal below depends on this.
				if (downloader.isDone) {
					break;
				}
				yield return null;
			}

            // 5. タッチ直後にDestoryができなくなるのでOnDestroyで動作しているMonobehaviourComponentのAddとDestroyはDontDestroyのあるシーンでは注意
			downloader.CallDestroyComponent();

            // 6. プログレスを完了状態にしてからDestroyする
			if (assetBundleWait != null) {
				// The bar is forced full before the window is popped, so it closes at 100%
				// whatever the counters say.
				assetBundleWait.sliderValue = 1f;
			}

			if ( progressUiHandle != null ) {
				UiManager.CommandReq(UiManager.eCommand.Pop, progressUiHandle.Instance.gameObject );
			}
		}
        else if (additionalDownloadRequest != null)
        {
            // This path runs when ResourceLoader reports nothing to download; the extra request
            // runs first and then the coroutine waits for the storage load or download to finish.
            additionalDownloadRequest();
            var wait = AssetBundleManager.LoadStorageOrDownloadStart();
            while (wait.isDone == false)
            {
                yield return null;
            }
        }
	}
}
}
