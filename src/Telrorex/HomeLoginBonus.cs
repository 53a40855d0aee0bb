/*
 * Builds and animates one login-bonus window from the bonus and special flag that
 * HomeLoginBonusManager stored in its currentData. During preparation it creates a page of up to
 * ten day cells around the current login day, and fills in the talk text and the first reward's
 * icon and count. After preparation a coroutine pops up today's cell, ticks it, and then marks the
 * next day. The coroutine depends on the today and next cells that initialize sets, so preparation
 * must happen first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Framework;
using UTASAction;
using Telrorex.Network;

namespace Telrorex
{
[System.Serializable]
public class UiLoginBonusPrize
{
	public GameObject	m_objPrize;
	public UISprite		m_spritePrize;

	/// <summary>
	/// Write-only: each assignment activates the prize object and picks its sprite through
	/// HomeStatics, and nothing here ever hides the prize again.
	/// </summary>
	public PrizeData	prizeData
	{
		set
		{
			m_objPrize.SetActive( true );
			
			m_spritePrize.spriteName = HomeStatics.PrizeDataToSpriteName( value );
		}
	}
}

public class HomeLoginBonus : UiWindow
{
	//----------------------
	// member
	//----------------------

	private	const	int	c_cellMax		=	10;

	[Header( "- HomeLoginBonus" )]
	public	GameObject		m_prefabCell;
	[Space( 8.0f )]
	public	UIGrid			m_grid;
	[Space( 8.0f )]
	public	UiLoginBonusPrize	m_prize;
	public	UILabel			m_labelPrizeNum;
	[Space( 8.0f )]
	public	UILabel			m_labelTalk;
	[Space( 8.0f )]
	public	GameObject		m_objLimited;

	/// <summary>
	/// Set by initialize to the cell for the current login day; routine_prepared animates it.
	/// </summary>
	private	HomeLoginBonusCell	m_cellToday		=	null;
	/// <summary>
	/// Stays null when today is the last cell on the page, so no next-day marker is shown.
	/// </summary>
	private	HomeLoginBonusCell	m_cellNext		=	null;

	//----------------------
	// method
	//----------------------

	//----------------------
	// ---　コールバック　---
	//----------------------

	override protected void UiAwake()
	{
		base.UiAwake();

		m_labelTalk.text = string.Empty;
	}
	
	override protected void onStartPreparing()
	{
		LoginBonus	loginBonus;
		bool		isSpecial;

		loginBonus	=	HomeLoginBonusManager.currentData.m_loginBonus;
		isSpecial	=	HomeLoginBonusManager.currentData.m_isSpecial;

		initialize( loginBonus, isSpecial );
		Fade.Start( Color.clear );
		selfPrepared	=	true;
	}
	
	override protected void onPrepared()
	{
		StartCoroutine( routine_prepared() );
	}

	//----------------------
	// ---　内部処理　---
	//----------------------

	private void initialize( LoginBonus in_loginBonus, bool in_isSpecial )
	{
		// Pages are aligned to multiples of ten. For example, login_num 13 gives (12 / 10) * 10 =
		// 10, so the page covers indices 10 to 19 (days 11 to 20). bonus_end is capped by
		// item_list, so a 15-item list stops at index 15.
		int	bonus_start		=	( in_loginBonus.login_num - 1 ) / c_cellMax * c_cellMax;
		int	bonus_end		=	Mathf.Min( bonus_start + c_cellMax, in_loginBonus.item_list.Length );

		List<HomeLoginBonusCell>	homeLoginBonusCellList	=	new List<HomeLoginBonusCell>();

		for( int day = bonus_start; day < bonus_end; ++day )
		{
			BonusItem	bonusItem	=	in_loginBonus.item_list[day];

			// インスタンス作成
			GameObject	obj				=	UiManager.Instance.Instantiate( m_prefabCell, UiManager.TAG_DEFAULT, UiManager.ePanel.Middle );

			// MonoBehavior決定
			HomeLoginBonusCell	cell	=	obj.GetComponent<HomeLoginBonusCell>();

			// 追加
			m_grid.AddChild( obj.transform );

			// Cellの情報設定
			cell.day		=	day + 1;
			// A cell is ticked only when is_mark is positive.
			cell.check	=	( bonusItem.is_mark > 0 );
			cell.next		=	false;
			cell.prizeData	=	bonusItem.prize;

			// リストに追加
			homeLoginBonusCellList.Add( cell );
		}

		// Converts the login day to a position on the page. With login_num 13 and bonus_start 10
		// this is 2, the third cell.
		int		todayIndex		=	( in_loginBonus.login_num - bonus_start ) - 1;

		//作ったものの参照
		m_cellToday		=	homeLoginBonusCellList[todayIndex];
		//本日限定なので表示中に末尾に表示されるチェックは押されていない状態にしておく
		m_cellToday.check	=	false;

		int		nextIndex	=	todayIndex + 1;
		// A next cell exists only if it falls on the same page. For example, login_num 20 gives
		// todayIndex 9, and nextIndex 10 is not below the count of 10.
		if( nextIndex < homeLoginBonusCellList.Count )
		{
			m_cellNext	=	homeLoginBonusCellList[nextIndex];
		}
		m_objLimited.SetActive( in_isSpecial );

		m_labelTalk.text	=	in_loginBonus.message;

		// Only the first entry of reward is shown, as icon plus a count with thousands separators.
		PrizeData	prizeData	=	in_loginBonus.reward[0].prize;

		// アイコンを表示
		m_prize.prizeData		=	prizeData;
		// 数も表示
		m_labelPrizeNum.text	=	prizeData.prize_num.ToString( "#,0" );
	}

	/// <summary>
	/// Waits 0.5 s, pops today's cell, waits 0.25 s, ticks it, then after another 0.25 s marks
	/// tomorrow.
	/// </summary>
	private IEnumerator routine_prepared()
	{
		// 暗転が消えるまで待つ
		yield return new WaitForSeconds( 0.5f );

		// 今日のボーナスを表示
		m_cellToday.PopUpReq();
		yield return new WaitForSeconds( 0.25f );

		// チェックを表示
		m_cellToday.check	=	true;

		// 明日のボーナスがあれば表示
		if( m_cellNext != null )
		{
			yield return new WaitForSeconds( 0.25f );
			m_cellNext.next		=	true;
		}
	}

}
}
