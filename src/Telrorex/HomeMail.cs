/*
 * One entry in the mailbox list. HomeMailBox assigns its data and parent before Start runs. Start
 * fills the title, prize sprite, button caption, optional coin bonus and remaining-time labels
 * from that data, Update keeps the receive button disabled while the parent is busy, and the
 * button passes the receive on to the parent.
 */
using UnityEngine;
using System;
using Framework;
using Telrorex.Network;

namespace Telrorex
{
	public class HomeMail : MonoBehaviour
	{
		// ============================================================
		// データフィールド
		// ============================================================
		public HomeMailBox m_parent;

		// UI 部品
		public UILabel m_message1;
		public UILabel m_buttonLabel;
		public UILabel m_bonusWordLabel;
		public UILabel m_deadlineLabel;
		public UIButton m_button;
		public UISprite m_prize;
		public GameObject m_bonusMsgObj;
		public GameObject m_deadlineObj;
		
		// 参照DATA パティシエからもらった
		public PresentData m_ref_data;
		
		
		// ============================================================
		// Awake
		// ============================================================
		void Awake()
		{
		}
		
		// ============================================================
		// Start
		// ============================================================
		void Start()
		{
			m_message1.text = m_ref_data.title;
			
			// prize_type is cast to GameDef.ePRIZE_TYPE and used with prize_id to pick the sprite
			// name.
			m_prize.spriteName = HomeStatics.PrizeNameToSpriteName( ( GameDef.ePRIZE_TYPE ) m_ref_data.prize_type, m_ref_data.prize_id );
			
			// ワンダリ
			if ( m_ref_data.is_onedari == 1 )
			{
				m_buttonLabel.text = LocalizationManager.Get( "MAIL_RECEIVE_BTN_ONEDARI" );
			}
			else
			{
				m_buttonLabel.text = LocalizationManager.Get( "MAIL_RECEIVE_BTN_NORMAL" );
			}
			
			
			// プレゼント有効時間ボーナス
			if ( m_ref_data.time_bonus != null )
			{
				m_bonusMsgObj.SetActive( true );
				
				PresentTimeBonus ptBonus = m_ref_data.time_bonus;
				
				// ボーナスでコイン付与
				if ( ptBonus.sale_flg == 1 )
				{
					// A sale_flg of 1 colours the bonus text red; any other value keeps the
					// label's existing colour.
					m_bonusWordLabel.color = Color.red ;
				}
				// prize_num fills the localized coin-bonus message.
				m_bonusWordLabel.text = string.Format( LocalizationManager.Get( "MAIL_BONUS_COIN_MSG" ), ptBonus.prize_num );
			}
			else
			{
				m_bonusMsgObj.SetActive( false );
			}
			
			
			// 有効時間表示
			if ( m_ref_data.remain_time > 0 )
			{
				m_deadlineObj.SetActive( true );
				// remain_time is read as milliseconds, and only the largest whole unit is shown.
				// For example, 90,000,000 ms (25 h) shows 1 day and 18,000,000 ms shows 5 hours. A
				// value of 30,000 ms gives 0 minutes, which Math.Max raises to 1, so the label
				// never reads 0 minutes.
				TimeSpan ts = TimeSpan.FromMilliseconds( m_ref_data.remain_time );
				
				// 1日以上遊ばないと有効期限なしになってしまうため
				// 日になった後は時や分の有効時間表示はしないようにしました
				if ( ts.Days > 0 )
				{
					m_deadlineLabel.text = string.Format( Localization.Get( "MISSION_REMAIN_DAYS" ), ts.Days );
				}
				else if ( ts.Hours > 0 )
				{
					m_deadlineLabel.text = string.Format( Localization.Get( "MISSION_REMAIN_HOURS" ), ts.Hours );
				}
				else
				{
					int minute = Math.Max( ts.Minutes, 1 );
					m_deadlineLabel.text = string.Format( Localization.Get( "MISSION_REMAIN_MINS" ), minute );
				}
			}
			else
			{
				// A remain_time of 0 or less hides the deadline entirely.
				m_deadlineObj.SetActive( false );
			}
			
		}
		
		// ============================================================
		// Update
		// ============================================================
		void Update()
		{
			// 進行中はボタンを押下不可
			if ( m_parent.in_progress && m_button.isEnabled )
			{
				// Writes isEnabled only when it disagrees with the parent's in_progress flag, so
				// every frame the button mirrors whether the parent is busy.
				m_button.isEnabled = false;
			}
			else if ( !m_parent.in_progress && !m_button.isEnabled )
			{
				m_button.isEnabled = true;
			}
		}
		
		void OnDestroy()
		{
		}
		
		
		// ============================================================
		// [UI] 受取
		// ============================================================
		public void OnPushReceive()
		{
			m_parent.OnPushReceive( this );
		}
	}
}
