/*
 * Shows tutorial pages from m_pageObjArray one at a time under m_pageRoot, keeping the current
 * index in PuzzleTutorialManager.currentPageIndex. change_page does most of the work. It swaps the
 * page instance, starts its movie, and updates the counter and the buttons. It also shows either
 * the clear mark or the prize, then either re-enables the button colliders or makes one automatic
 * page turn. Callers set isFirstPlay and showClearStamp before preparation, because
 * onStartPreparing reads showClearStamp to decide on the automatic turn. The skip button sends a
 * skip request for the current page's flag and closes the dialog through OnSelectNo only if the
 * request succeeds.
 */
using UnityEngine;
using System.Collections;
using Framework;

namespace Telrorex
{
public class DialogTutorialSelect : UiDialog
{
	//============================================================
	// serialize.
	//============================================================

	[Header("- DialogTutorialSelect")]
	//---
	public Transform m_pageRoot;
	public UILabel m_pageLabel;
	//---
	[Space(8)]
	public GameObject m_objButtonPrev;
	public UIButton m_uiButtonPrev;
	//---
	[Space(8)]
	public GameObject m_objButtonNext;
	public UIButton m_uiButtonNext;
	//---
	[Space(8)]
	public GameObject m_objChallenge;//この下に下記三つのオブジェクトを纏める
	/// <summary>
	/// Shown only on pages flagged m_isChallengeFirstOnly when the dialog was opened as a first
	/// play.
	/// </summary>
	public GameObject m_objBeSureToPlay;	//{ "チュートリアルのクリア報酬として下さい！" }
	//---
	[Space(8)]
	public GameObject m_objButtonBack;
	public UIButton m_uiButtonBack;
	//---
	[Space(8)]
	public GameObject m_objClearMark;
	public Animator m_animClearMark;
	//---
	[Space(8)]
	public GameObject m_prizeObjRoot;	//注: コインとチケットのどちらかつける事、両方つくのは禁止。
	//---
	[Space(8)]
	public GameObject m_prizeObjCoin;
	public UISprite m_prizeSpriteCoin;
	public UILabel m_prizeLabelCoinNumber;	//"{0}枚"
	//---
	[Space(8)]
	public GameObject m_prizeObjTicket;
	public UISprite m_prizeSpriteTicket;
	public UILabel m_prizeLabelTicketName;
	//---
	[Space(8)]
	public GameObject[] m_pageObjArray;
	//---
	[Space(8)]
	public GameObject m_objButtonSkip;
	public UIButton m_uiButtonSkip;

	//============================================================
	// non-serialize.
	//============================================================

	bool m_isFirstPlay = false;	//v:true で初プレイの状態で開かれた
	/// <summary>
	/// Consumed once: set_clear_mark resets it after starting the stamp animation, so later pages
	/// show the static mark.
	/// </summary>
	bool m_showClearStamp = false;	//v:スタンプ演出をするかのフラグ。
	/// <summary>
	/// Copied from m_showClearStamp at preparation; change_page clears it when it starts the
	/// automatic turn, so only one turn happens.
	/// </summary>
	bool m_autoPageEjection = false;	//v:自動でページめくりをするか。

	GameObject m_currentPageObj;
	UiTutorialPage m_uiTutorialPage;

	/// <summary>
	/// Kept so that a stamp routine still waiting for the dialog to open can be stopped when the
	/// page changes.
	/// </summary>
	Coroutine m_coroutineStampClearMark = null;


	//============================================================
	// method.
	//============================================================
	public bool isFirstPlay
	{
		// Write-only; must be set before onStartPreparing, which reads the resulting state.
		set
		{ m_isFirstPlay = value; }
	}
	public bool showClearStamp
	{
		set
		{ m_showClearStamp = value; }
	}

	protected override void onStartPreparing()
	{
		// Without a tutorial manager no page is built, but the dialog still reports itself
		// prepared.
		if( PuzzleTutorialManager.Exists )
		{
			m_autoPageEjection = m_showClearStamp;
			if( m_autoPageEjection )
			{
				RepeatGuard();
			}
			change_page( PuzzleTutorialManager.currentPageIndex );
		}

		selfPrepared = true;
	}

	/// <summary>
	/// Disables the colliders of all four buttons; routine_button_enable turns them back on, but
	/// only for buttons that are active.
	/// </summary>
	public void RepeatGuard()
	{
		m_uiButtonPrev.GetComponent<Collider>().enabled = false;
		m_uiButtonNext.GetComponent<Collider>().enabled = false;
		m_uiButtonBack.GetComponent<Collider>().enabled = false;
		m_uiButtonSkip.GetComponent<Collider>().enabled = false;
	}

	public void OnClickNext()
	{
		PlaySE( UiConfig.eSE.Select );
		change_next_page();
	}
	public void OnClickPrev()
	{
		PlaySE( UiConfig.eSE.Select );
		change_prev_page();
	}

	public override void OnSelectYes()
	{
		if( PuzzleTutorialManager.Exists && m_uiTutorialPage != null )
		{
			// Records which tutorial the shown page belongs to before the base class handles the
			// confirmation.
			PuzzleTutorialManager.tutorialFlagType = m_uiTutorialPage.m_tutorialFlagType;
		}

		base.OnSelectYes();
	}
	public override void OnSelectNo()
	{
		base.OnSelectNo();
	}
	public void OnClickSkip()
	{
		StartCoroutine( skip_tutorial( (int)m_uiTutorialPage.m_tutorialFlagType ) );
	}

	/// <summary>
	/// Reset at the start of each skip and set by the request callback; read once
	/// send_tutorial_skip has finished.
	/// </summary>
	bool skipTutorial;
	IEnumerator skip_tutorial(int step)
	{
		skipTutorial = false;
		yield return StartCoroutine(send_tutorial_skip(step));
		if(skipTutorial)
		{
			HomeStatics.Instance.m_isSkipTutorial = true;
			OnSelectNo();
		}
	}

	public IEnumerator send_tutorial_skip(int step)
	{
		SimServerComm comm = gameObject.AddComponent<SimServerComm>();
		comm.showIndicator = true;
		comm.RequestComm( Network.TutorialSkipRequest.Create( step ),
				delegate ( bool success, ServerWebResponse response )
				{
					if( success )
					{
						skipTutorial = true;
					}
				} );

		// Polls once per frame until the comm component stops communicating, then removes it.
		while ( comm.isCommunicating )
		{
			yield return null;
		}
		Destroy( comm );
	}

	void change_next_page()
	{
		if( !PuzzleTutorialManager.Exists )
		{
			return;
		}

		int pageIdx = PuzzleTutorialManager.currentPageIndex;
		// Clamps to the last index; e.g. with 4 pages at index 3 the index stays 3 and no page is
		// rebuilt.
		int nextPageIdx = Mathf.Min( pageIdx + 1, m_pageObjArray.Length-1 );
		if( pageIdx != nextPageIdx )
		{
			change_page( nextPageIdx );
		}
	}
	void change_prev_page()
	{
		if( !PuzzleTutorialManager.Exists )
		{
			return;
		}

		int pageIdx = PuzzleTutorialManager.currentPageIndex;
		// Clamps at the first page, so Prev on page 0 does nothing.
		int nextPageIdx = Mathf.Max( pageIdx - 1, 0 );
		if( pageIdx != nextPageIdx )
		{
			change_page( nextPageIdx );
		}
	}

	void change_page(int in_idx)
	{
		// Tears down the previous page object and stops its movie before the new page is popped
		// in.
		if( m_currentPageObj != null )
		{
			Destroy( m_currentPageObj );
			m_currentPageObj = null;
		}
		if( m_uiTutorialPage != null )
		{
			m_uiTutorialPage.MovieStop();
			m_uiTutorialPage = null;
		}

		// selectのページをpopしてInstance化する
		m_currentPageObj = PoolManager.PopInstance( m_pageObjArray[in_idx], m_pageRoot, PoolManager.ePOOL_TYPE.OBJECT );
		// 位置を調整する
		m_currentPageObj.transform.localPosition = Vector3.zero;
		m_currentPageObj.transform.localScale = Vector3.one;
		// フラグを取っておく
		m_uiTutorialPage = m_currentPageObj.GetComponent<UiTutorialPage>();

		// 該当チュートリアル映像のスタートとインデックスを保存しておく
		m_uiTutorialPage.MoviePlay();
		// Stored in the manager so that next/prev and the next preparation continue from here; the
		// counter shows it one-based, e.g. index 0 of 5 as "1/5".
		PuzzleTutorialManager.currentPageIndex = in_idx;

		// テキストの更新
		m_pageLabel.text = string.Format("{0}/{1}", (in_idx)+1, m_pageObjArray.Length);

		// 「戻る」ボタンの表示制御
		m_objButtonPrev.SetActive( in_idx > 0 );
		// 「次へ」ボタンの表示制御
		m_objButtonNext.SetActive( in_idx < m_pageObjArray.Length-1 );
		// 「前の画面に戻る」ボタンの表示制御
		m_objButtonBack.SetActive( m_isFirstPlay == false );
		// 「スキップ」ボタンの表示制御
		m_objButtonSkip.SetActive( m_isFirstPlay == true );

		// ↓ハイライトの状態にしたIsOnを一時的に入っているかもしれないフォーカスを入れて殺しておこうと思った。
		if( m_objButtonPrev.activeSelf ) m_uiButtonPrev.SetState( UIButtonColor.State.Normal, true );
		// Forces the visible arrow buttons back to Normal so neither keeps a highlighted look
		// after the page change.
		if( m_objButtonNext.activeSelf ) m_uiButtonNext.SetState( UIButtonColor.State.Normal, true );

		// 「チャレンジできます」表示の制御(解いてもらう必要があるチュートリアルは報酬なかったりするけどこれ出す)
		if( m_uiTutorialPage.m_isChallenge )
		{
			// Challenge pages always show either the clear mark or the prize, and never the
			// first-play note.
			set_clear_mark( m_uiTutorialPage.m_tutorialFlagType );
			m_objBeSureToPlay.SetActive( false );	// 毎回、非表示
		}
		else if( m_uiTutorialPage.m_isChallengeFirstOnly && m_isFirstPlay )
		{
			set_clear_mark( m_uiTutorialPage.m_tutorialFlagType );
			m_objBeSureToPlay.SetActive( true );	// 初回時のみ、表示
		}
		else	// チャレンジできないページ
		{
			// Pages that cannot be challenged hide the prize, the clear mark and the whole
			// challenge group.
			m_prizeObjRoot.SetActive( false );	// PrizeObjRoot
			m_objClearMark.SetActive( false );	// ClearMark
			m_objChallenge.SetActive( false );	//「チャレンジしてみましょう」全体
			m_objBeSureToPlay.SetActive( false );
		}

		// 自動でページめくりをするならする
		if( m_autoPageEjection )
		{
			// Cleared before starting the routine, so the page it turns to takes the else branch
			// and re-enables the buttons itself.
			m_autoPageEjection = false;
			StartCoroutine( routine_auto_page_ejection() );
		}
		else
		{
			// 各ボタンのコライダ有効
			StartCoroutine( routine_button_enable() );
		}
	}
	/// <summary>
	/// Turns one page after 1.5 seconds; on the last page change_next_page does nothing, so the
	/// colliders are enabled here instead.
	/// </summary>
	IEnumerator routine_auto_page_ejection()
	{
		m_autoPageEjection = false;
		yield return new WaitForSeconds( 1.5f );
		int pageIdx = PuzzleTutorialManager.currentPageIndex;
		// When a turn happens, the nested change_page already schedules routine_button_enable; the
		// check below covers only the case where the index did not move.
		change_next_page();
		if( pageIdx == PuzzleTutorialManager.currentPageIndex )
		{
			StartCoroutine( routine_button_enable() );
		}
	}
	IEnumerator routine_button_enable()
	{
		// Short delay before re-enabling; buttons hidden by change_page keep their colliders
		// disabled.
		yield return new WaitForSeconds( 0.1f );
		if( m_objButtonPrev.activeSelf )
		{
			m_uiButtonPrev.GetComponent<Collider>().enabled = true;
		}
		if( m_objButtonNext.activeSelf )
		{
			m_uiButtonNext.GetComponent<Collider>().enabled = true;
		}
		if( m_objButtonBack.activeSelf )
		{
			m_uiButtonBack.GetComponent<Collider>().enabled = true;
		}
		if( m_objButtonSkip.activeSelf )
		{
			m_uiButtonSkip.GetComponent<Collider>().enabled = true;
		}
	}

	//============================================================
	// 各要素変更メソッド
	//============================================================
	void set_clear_mark(Network.GameDef.eTUTORIAL_FLAG_TYPE in_tutorialFlagType)
	{
		// Stops a stamp routine started for an earlier page so the clear mark cannot appear on
		// this one.
		if( m_coroutineStampClearMark != null )
		{
			StopCoroutine( m_coroutineStampClearMark );
			m_coroutineStampClearMark = null;
		}
		//---
		if( TelrorexComm.networkData.CheckTutorialFlag( in_tutorialFlagType ) )	// クリア済み
		{
			m_prizeObjRoot.SetActive( false );	// PrizeObjRoot
			//---
			if( m_showClearStamp )
			{
				// The stamp animation plays at most once per opening; every other cleared page
				// uses the "stay" trigger.
				m_showClearStamp = false;
				// スタンプ演出が先に来ているのであとでやる。
				m_objClearMark.SetActive( false );	// ClearMark
				m_coroutineStampClearMark = StartCoroutine( routine_stamp_clear_mark() );
			}
			else
			{
				// 非スタンプ演出
				m_objClearMark.SetActive( true );	// ClearMark
				m_animClearMark.SetTrigger( "stay" );
			}
		}
		else
		{
			m_prizeObjRoot.SetActive( true );	// PrizeObjRoot
			m_prizeObjCoin.SetActive( false );	// CoinObjRoot
			m_prizeObjTicket.SetActive( false );	// TicketObjRoot
			{
				Network.PrizeData prizeData;
				// With no prize entry for this flag, the prize root is shown with both the coin
				// and the ticket hidden.
				if( TelrorexComm.networkData.tutorialData.m_prizeDataDict.TryGetValue( in_tutorialFlagType, out prizeData ) )
				{
					// A count of 2 or more is shown as a coin amount, e.g. 50 through the
					// localized number format; a count of 1 or less is shown as a ticket by name.
					if( prizeData.prize_num >= 2 )
					{
						// 枚数が2枚以上ならコイン。
						m_prizeSpriteCoin.spriteName = HomeStatics.PrizeDataToSpriteName( prizeData );
						m_prizeLabelCoinNumber.text = string.Format( LocalizationManager.Get("TUTORIAL_PUZZLE_DLG_PRIZE_NUM_FORMAT"), prizeData.prize_num );
						m_prizeObjCoin.SetActive( true );
					}
					else
					{
						// 枚数が1枚ならチケット
						m_prizeSpriteTicket.spriteName = HomeStatics.PrizeDataToSpriteName( prizeData );
						m_prizeLabelTicketName.text = HomeStatics.PrizeDataToPrizeName( prizeData );
						m_prizeObjTicket.SetActive( true );
					}
				}
			}
			m_objClearMark.SetActive( false );	// ClearMark
		}
		// The challenge group is shown whether or not the tutorial is cleared.
		m_objChallenge.SetActive( true );
	}

	IEnumerator routine_stamp_clear_mark()
	{
		// Waits until the dialog is open so that the stamp animation and its sound play where they
		// can be seen.
		while ( !Opened )	// ダイアログが開くのを待ち続ける
		{
			yield return null;	// 演出の待ち時間を作る。
		}
		m_objClearMark.SetActive( true );	// ClearMark
		m_animClearMark.SetTrigger( "in" );
		//---
		CriSeManager<sound.eSE_ID>.Play( sound.eSE_ID.puzzle_tutorial_clear );
	}
}
}
