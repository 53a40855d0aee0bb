/*
 * Shows download progress on a progress bar or slider, with optional percent and count labels.
 * UiAwake subscribes to AssetBundleManager's complete, retry and error delegates and to
 * DownloadMain's static begin and complete events, and UiOnDestroy removes them again. Each
 * UiUpdate adds the finished counts and fractional progress of AssetBundleDownload and
 * AssetBundleLoad, then divides that by the current total, or in all-count mode places it within
 * the size of ABD.Data. Error freezes the display until Retry. Retry keeps the number of items
 * finished before it in m_PrevNum so the count carries on, and Complete pins the display at 100%.
 */
using UnityEngine;
using Framework;

namespace Framework
{
/// <summary>
/// バウンドダウンロード進捗の表示
/// </summary>
public class DownloadProgress : UiWindow
{
    [Header("- DownloadProgress")]
    /// <summary>
    /// 進捗
    /// </summary>
    public UILabel m_LabelProgress;
    /// <summary>
    /// スライダー
    /// </summary>
    public UISlider m_Slider;
	/// <summary>
	/// プログレスバー(スライダー型)
	/// </summary>
	public UIProgressBar m_ProgressBar;
	/// <summary>
	/// 全カウント表示モードにするか(true:全カウントをダウンロード、false:初期ダウンロードファイル数のみ)
	/// </summary>
	public bool m_AllCountMode = false;
	/// <summary>
	/// 現在のカウント表示用
	/// </summary>
	public UILabel m_LabelCount;

	private bool m_Action = false;
	private bool m_FirstLoad = false;
	private bool m_Error = false;
	/// <summary>
	/// Total items in the current run, the sum of both TotalCount values; SetupDataCount, Reload
	/// and the update path all refresh or read it.
	/// </summary>
	private int m_DataNum = 0;
	// 現在のカウント
	private int m_CurrentNum = 0;
	// Retry した前のカウント
	private int m_PrevNum = 0;
	// 全体のデータ数
	private int m_AllDataNum = 0;

	/// <summary>
	/// Becomes true on the first UiUpdate; nothing shown here sets it back to false.
	/// </summary>
	private bool m_Displaying = false;

	// 完了したかどうか( Complete が呼ばれたかどうか )
	private bool m_Complete = false;

	/// <summary>
	/// 行動用
	/// </summary>
	public bool Action {
		get { return m_Action; }
		set { m_Action = value; }
	}
    /// <summary>
    /// 最初の読み込み
    /// </summary>
	public bool FirstLoad {
        get { return m_FirstLoad; }
		set { m_FirstLoad = value; }
    }

	/// <summary>
	/// スライダー値
	/// </summary>
	public float sliderValue {
		get {
			// When a progress bar is assigned it takes the value and the slider and percent label
			// are left untouched. Otherwise 0.456 sets the slider and shows FloorToInt(45.6) =
			// "45%".
			if(m_ProgressBar) {
				return m_ProgressBar.value;
			}
			return m_Slider.value;
		}
		set {
			if(m_ProgressBar) {
				m_ProgressBar.value = value;
			}else {
				m_Slider.value = value;
				if(m_LabelProgress) {
					m_LabelProgress.text = (Mathf.FloorToInt(value * 100.0f)).ToString() + "%";
				}
			}
		}
	}

	/// <summary>
	/// 全カウント表示モード
	/// </summary>
	public bool AllCountMode {
		get { return m_AllCountMode; }
		set { m_AllCountMode = value; }
	}

	public bool Displaying {
		get { return m_Displaying; }
	}

	protected override void UiStart()
	{
		base.UiStart();

		// In all-count mode the counts are set up later, through SetupDataCount called by
		// DownloadUtil once loading begins.
		if( !m_AllCountMode ) {
			SetupDataCount();
		}
		// カウント更新
		if(m_LabelCount) {
			m_LabelCount.text = string.Format( "{0}/{1}", 0, m_AllDataNum.ToString() );
		}
	}

	/// <summary>
	/// DL対象データ数を設定してプログレスバーをリセットする
	/// </summary>
	public void SetupDataCount()
	{
		UpdateDownloadDataNum();

		if( m_AllCountMode )
		{
			// The all-count total is the number of entries in ABD.Data, not the number of items in
			// this run.
			m_AllDataNum = ABD.Data.Count;
		}

		// Resets the display to empty each time the count is set up.
		sliderValue = 0;
	}

	protected override void UiUpdate()
	{
		m_Displaying = true;

		// While stopped by Error the counts and display stay frozen until Retry clears the flag.
		if ( m_Error == true ) return;		// エラーで停止しているときはすぐ帰る

		int downloadedCount = SingletonBase<AssetBundleDownload>.Instance.GetCurrentCount();
		int loadedCount = SingletonBase<AssetBundleLoad>.Instance.GetCurrentCount();

		int doneCount = downloadedCount + loadedCount;
		// m_PrevNum, set by Retry, adds the items finished before the last retry to the current
		// counters.
		m_CurrentNum = m_PrevNum + doneCount;

		// The fractional progress of the item in flight is added to the whole count; for example 3
		// finished plus 0.5 download progress gives 3.5.
		float downloadProgress = SingletonBase<AssetBundleDownload>.Instance.GetProgress();
		float loadProgress = SingletonBase<AssetBundleLoad>.Instance.GetProgress();

		// 進捗状況取得
		float progress = (float)m_CurrentNum + downloadProgress + loadProgress;

		// スライダー値の更新
		if ( m_Complete ) {
			// ダウンロード完了通知が来たら完了状態にする
			sliderValue = 1.0f;
			// Once Complete has been called the display stays at 100% and the counters are
			// ignored.
			if (m_LabelProgress) {
				m_LabelProgress.text = "100%";
			}
		} else if ( m_AllCountMode ) {
			// 全カウント表示モードだったら現在のDL数 / 全DL数で計算する
			if ( m_AllDataNum > 0 ) {
				// The remaining count is taken from the total. For example, m_DataNum 10,
				// progress 4 and m_AllDataNum 50 give 44/50, or 0.88.
				float remainingDataNum = Mathf.Max( 0, m_DataNum - progress );
				// Remaining is clamped at zero, so currentDataNum never exceeds m_AllDataNum and
				// the slider never goes past 1 even if progress overshoots m_DataNum.
				float currentDataNum = ( m_AllDataNum - remainingDataNum );
				sliderValue = currentDataNum / m_AllDataNum;

				// カウント更新
				if(m_LabelCount) {
					// The cast truncates, so 44.6 items are shown as 44/50.
					m_LabelCount.text = string.Format( "{0}/{1}", ( (int)currentDataNum ).ToString(), m_AllDataNum.ToString() );
				}
			}
		} else {
			if ( m_DataNum > 0 ) {
				// The zero guard keeps an empty run from dividing by zero; with 10 items and
				// progress 3.5 the slider shows 0.35.
				sliderValue = progress / m_DataNum;
			}
		}
	}

	protected override void UiAwake()
	{
        // Finishing either the download or the load marks the window complete.
        AssetBundleManager.DownloadCompleteDelegate += Complete;
        AssetBundleManager.LoadCompleteDelegate += Complete;

        AssetBundleManager.RetryDelegate += Retry;
        AssetBundleManager.ErrorDelegate += Error;

		// Begin and complete both recount the total, because the download queue can change between
		// them.
		DownloadMain.OnDownloadBegin += Reload;
		DownloadMain.OnDownloadComplete += Reload;

		sliderValue = 0;
	}

	protected override void UiOnDestroy()
	{
		// The manager delegates are removed only while the manager singleton still exists;
		// DownloadMain's static events are always removed.
		if( SingletonBase<AssetBundleManager>.Exists )
		{
			AssetBundleManager.DownloadCompleteDelegate -= Complete;
			AssetBundleManager.LoadCompleteDelegate -= Complete;

			AssetBundleManager.RetryDelegate -= Retry;
			AssetBundleManager.ErrorDelegate -= Error;
		}

		DownloadMain.OnDownloadBegin -= Reload;
		DownloadMain.OnDownloadComplete -= Reload;
	}

	/// <summary>
	/// DL対象データ数を更新する
	/// </summary>
	public void UpdateDownloadDataNum()
	{
		// Gives the same total as Reload; SetupDataCount uses it before resetting the slider.
		int downloadTotal = SingletonBase<AssetBundleDownload>.Instance.TotalCount;
		int loadTotal = SingletonBase<AssetBundleLoad>.Instance.TotalCount;

		// 全体の Download数の取得
		m_DataNum = downloadTotal + loadTotal;
	}

	public void Complete()
	{
		// Nothing shown here clears m_Complete, so the window stays at 100% from then on.
		m_Complete = true;

		sliderValue = 1.0f;
		if (m_LabelProgress != null)
			m_LabelProgress.text = "100%";
	}

	public void Reload()
	{
		int downloadTotal = SingletonBase<AssetBundleDownload>.Instance.TotalCount;
		int loadTotal = SingletonBase<AssetBundleLoad>.Instance.TotalCount;

		// 全体の Download数の取得
		m_DataNum = downloadTotal + loadTotal;
	}

	private void Retry()
	{
		m_Error = false;

		int downloadTotal = SingletonBase<AssetBundleDownload>.Instance.TotalCount;
		int loadTotal = SingletonBase<AssetBundleLoad>.Instance.TotalCount;

		// What is still queued after the retry is subtracted from the old total. For example
		// m_DataNum 10 and a new total of 6 give m_PrevNum 4 items already done.
		int total = downloadTotal + loadTotal;

		// Retry 前のカウントを取得しておく
		m_PrevNum = m_DataNum - total;
	}

	private void Error()
	{
		// UiUpdate returns early from now on, so the display holds its last value.
		m_Error = true;
	}
}
}
