/*
 * Runs the asset bundle download as a per-frame step machine: Update executes whatever step m_Proc
 * currently holds, and each step or callback moves on by replacing m_Proc.Func. The path goes from
 * InitDownloadText, which rebuilds the bundle list, to CheckContentsStatus once that list is
 * ready, then to InitDownloadContents, which queues tagged downloads and starts them.
 * DownloadComplete ends the chain with isDone set. Callers such as DownloadUtil poll
 * isBegunFirstLoad and isDone, while the static begin and complete events reach every subscriber,
 * including DownloadProgress. On failure the machine parks on the idle DownloadError step until a
 * dialog callback or a retry timer puts a real step back.
 */
using System;
using System.Collections;
using UnityEngine;
using Framework;
using Framework.Extension;
using Telrorex;

namespace Framework
{
/// <summary>
/// Download管理クラス
/// </summary>
public class DownloadMain : MonoBehaviour
{
	/// <summary>
	/// リトライのタイマー
	/// </summary>
	const float RETRY_TIMER = 5.0f;

	/// <summary>
	/// ダウンロード完了したかどうか
	/// </summary>
	private bool m_Done = false;

	/// <summary>
	/// ダウンロード完了したかどうか
	/// </summary>
	public bool isDone { get{ return m_Done; } }

    /// <summary>
    /// 最初のロードステートへ移行したかどうか
    /// </summary>
    private bool m_BegunFirstLoad = false;

    /// <summary>
    /// 最初のロードステートへ移行したかどうか
    /// </summary>
    public bool isBegunFirstLoad { get{ return m_BegunFirstLoad; } }

	/// <summary>
	/// タスク管理用
	/// </summary>
	private Procedure m_Proc = new Procedure();

	/// <summary>
	/// ダウンロード開始時通知
	/// エラーによるリトライは除く
	/// </summary>
	public static event System.Action OnDownloadBegin;

	/// <summary>
	/// ダウンロード完了時通知
	/// </summary>
	public static event System.Action OnDownloadComplete;

    /// <summary>
    /// ダウンロード開始時の追加リク
    /// </summary>
    public System.Action additionalDownloadRequest { private get; set; }

    /// <summary>
    /// Start
    /// </summary>
    void Start()
    {
    }

    /// <summary>
    /// 更新
    /// </summary>
    void Update()
    {
		// Whatever step is current runs once per frame; an idle step such as WaitDownloadContents
		// just keeps the machine waiting for a callback.
		m_Proc.Execute();
    }

    protected void Awake()
    {
        // InitDownloadText is the first step, set as soon as the component is added, so mode must
        // be assigned before the first Update.
        m_Proc.FuncExec = InitDownloadText;
    }

    protected void OnDestroy()
	{
		// The step runner is dropped with the component, so nothing set up here can run another
		// step afterwards.
		m_Proc = null;
	}

    /// <summary>
    /// タイマー兼用関数変更
    /// </summary>
    /// <param name="func">任意の実行関数</param>
    /// <param name="wait">待機秒数</param>
    /// <returns></returns>
    private IEnumerator ChangeFuncTimer(System.Action func, float wait)
    {
        // The step only changes after the wait, so until then the machine stays on whatever step
        // is current; for the FIXED retry that is null.
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(wait));
        m_Proc.Func = func;
    }

    /// <summary>
    /// アセットバンドルデータ作成完了コールバック
    /// </summary>
    void CallbackCompleteAssetBundle()
    {
        // Called by AssetBundleData once the bundle list is built, which moves the machine on to
        // checking each entry.
        m_Proc.Func = CheckContentsStatus;
    }

    /// <summary>
    /// アセットバンドルデータ作成エラーコールバック
    /// </summary>
    /// <param name="exception">Exception.</param>
    void CallbackErrorAssetBundle(Exception exception)
    {
        m_Proc.Func = DownloadError;
        // The dialog's caller id depends on mode, and closing the dialog restarts from
        // InitDownloadText, which clears the list and rebuilds it from scratch.
        NetworkExceptionDialog.Request(mode == AssetBundleData.eMODE.FIXED ? NetworkExceptionDialog.CALLER_ID.DlMAIN_FIXED_DATA : NetworkExceptionDialog.CALLER_ID.DLMAIN_FIRST_DATA, exception, () =>
        {
            m_Proc.Func = InitDownloadText;
        });
    }

    /// <summary>
    /// Download開始
    /// </summary>
    void InitDownloadText()
	{
        // Clearing first means a restart after an error begins with an empty list instead of
        // appending to the old one.
        AssetBundleData.Instance.Clear();
        AssetBundleData.Instance.StartSequence( CallbackCompleteAssetBundle, CallbackErrorAssetBundle, mode );

        // WaitDownloadText does nothing, so the machine waits here until the complete or error
        // callback changes the step.
        m_Proc.Func = WaitDownloadText;
    }

    /// <summary>
    /// Read by InitDownloadText, InitDownloadContents and both callbacks. FIXED selects the "fixed"
    /// tag, the FIXED retry path and no tracking; any other value selects "first_data".
    /// </summary>
    public AssetBundleData.eMODE mode { get; set; }

    void WaitDownloadText()
	{
	}

    void CheckContentsStatus()
    {
        // Null entries in the list are skipped; every other entry has its state checked before any
        // download is queued.
        foreach (DownloadData data in ABD.Data)
        {
            if (data == null)
            {
                continue;
            }

            data.CheckState();
        }
        m_Proc.Func = InitDownloadContents;
    }

    /// <summary>
    /// Download開始
    /// </summary>
    void InitDownloadContents()
	{
        // データ解凍用のフォルダを作成しておく必要があるので先に呼んでおく
        if (mode == AssetBundleData.eMODE.FIXED)
        {
            // The tag depends on mode: FIXED queues "fixed", every other mode queues "first_data".
            SingletonBase<AssetBundleDownload>.Instance.AddDownloadTag("fixed");
        }
        else
        {
            SingletonBase<AssetBundleDownload>.Instance.AddDownloadTag("first_data");
        }
        // The extra request runs after the tag is added and before IsDownloadData is checked, so
        // anything it queues counts toward whether a download starts.
        if (additionalDownloadRequest != null)
        {
            additionalDownloadRequest();
        }

        // Set before the branch, so it is true whether or not anything needs downloading;
        // DownloadUtil waits on it to show and size the progress window.
        m_BegunFirstLoad = true;

		// When nothing is queued, the machine goes straight to DownloadComplete and the begin
		// event is not raised.
		if ( SingletonBase<AssetBundleDownload>.Instance.IsDownloadData )
		{
			// The callback receives a null exception on success and the failure otherwise.
			SingletonBase<AssetBundleDownload>.Instance.DownloadStart( (exception) =>
			{
				// ダウンロード成功
                if(exception == null)
                {
					// The completion tracking event is sent only when the complete event has
					// subscribers and the mode is not FIXED.
					if ( OnDownloadComplete != null ) {
						OnDownloadComplete();

						// FIXEDでないときだけTrackingする
						if ( mode != AssetBundleData.eMODE.FIXED ) {
							TrackingManager.onEvent( TrackingType.DOWNLOAD_COMPLETE, "DOWNLOAD" );
						}
					}

		        	m_Proc.Func = DownloadComplete;
                }
                // ダウンロード失敗してリトライ
                else
                {

		        	// The idle DownloadError step holds the machine still while the dialog or the
		        	// timer decides when to start again.
		        	m_Proc.Func = DownloadError;

					if(mode == AssetBundleData.eMODE.FIXED)
					{
						// FIXEDの場合はリトライする前に最初からになおす
						m_Proc.Func = null;
						// FIXED failures show no dialog; after RETRY_TIMER (5) seconds
						// InitDownloadContents runs again.
						StartCoroutine(ChangeFuncTimer(InitDownloadContents, RETRY_TIMER));
					}
					else
                    {
                        // ネットワーク例外
                        AssetBundleDownloadException dex = exception as AssetBundleDownloadException;
                        // ファイルI/Oでのエラーの可能性もあるので
                        // 自動リトライはファイルI/Oエラー以外に行う
                        if (dex != null && dex.errorCode != AssetBundleDownloadException.ERRORCODE.FILEIO)
                        {
                            // Every network error except FILEIO is marked as retryable before the
                            // dialog is shown.
                            dex.retry = true;
                        }
                        // Closing the dialog goes back to InitDownloadContents, which adds the tag
                        // again and restarts the download.
                        NetworkExceptionDialog.Request(NetworkExceptionDialog.CALLER_ID.DLMAIN_CONTENTS, exception, () =>
                        {
                            m_Proc.Func = InitDownloadContents;
                        });
                    }
				}
			}, false, false, false );

			// ダウンロード開始通知
			if ( OnDownloadBegin != null ) {
				// Raised every time this step starts a download, including runs that come back
				// through InitDownloadContents after an error; DownloadProgress recounts its total
				// on it.
				OnDownloadBegin();
			}

			// 現状FIXEDのみの場合のためFIXEDでないときだけTrackingする
			if ( mode != AssetBundleData.eMODE.FIXED ) {
				TrackingManager.onEvent( TrackingType.DOWNLOAD_START, "DOWNLOAD" );
			}

	        // The download callback decides between DownloadComplete and DownloadError, so this
	        // step only waits.
	        m_Proc.Func = WaitDownloadContents;
		}
		else
		{
	        m_Proc.Func = DownloadComplete;
		}
    }

    void WaitDownloadContents()
    {
    }

    void DownloadComplete()
    {
        // isDone is what DownloadUtil polls before it destroys this component, and clearing the
        // step leaves Update with nothing to run.
        m_Done = true;
        m_Proc.Func = null;
    }

    /// <summary>
    /// Left empty so the machine idles while recovery is pending elsewhere.
    /// </summary>
    void DownloadError()
    {
    }
}
}
