/*
 * An invitation result window. During preparation it fills the friend's and player's names and
 * scores from HomeResultManager's clear result. It shows the prize only on success, then marks
 * itself prepared.
 */
using UnityEngine;
using Framework;
using Telrorex.Network;

namespace Telrorex
{
	public class HomeResultInvitation : UiWindow
	{
		[SerializeField]
		UISprite					m_add;
		[SerializeField]
		UISprite					m_mul;
		[SerializeField]
		UILabel						m_friendName;
		[SerializeField]
		UILabel						m_friendScore;
		[SerializeField]
		UILabel						m_myName;
		[SerializeField]
		UILabel						m_myScore;

		[SerializeField]
		UISprite					m_prizeSprite;
		[SerializeField]
		UILabel						m_prize;

		protected override void UiAwake()
		{
			base.UiAwake();
		}

		protected override void onStartPreparing()
		{
			int spriteId = TelrorexComm.currentCharacterBase.sprite_id;
			// Both sprites take the current character's sprite id.
			CommonContainer.SetSpriteName( m_add, spriteId );
			CommonContainer.SetSpriteName( m_mul, spriteId );
			
			HirobaPlayResult hiroba_result = HomeResultManager.Instance.hirobaPlayResult;

			//
			// 友達
			//
			m_friendName.text = FontUtil.ReplaceUndrawable( m_friendName.trueTypeFont, hiroba_result.target_user_name );
			// The "#,0" format adds group separators, so 1234567 becomes "1,234,567" in cultures
			// that use commas.
			m_friendScore.text = hiroba_result.target_score.ToString( "#,0" );

			//
			// プレイヤー
			//
			m_myName.text = FontUtil.ReplaceUndrawable( m_myName.trueTypeFont, TelrorexComm.userData.name );
			m_myScore.text = HomeResultManager.Instance.scoreData.score.ToString( "#,0" );

			//
			// 報酬
			//
			if( hiroba_result.is_success == 1 )
			{
				PrizeData prize = hiroba_result.prize_data;
				m_prizeSprite.spriteName = HomeStatics.PrizeNameToSpriteName( ( GameDef.ePRIZE_TYPE )prize.prize_type, prize.prize_id );
				m_prize.text = prize.prize_num.ToString( "#,0" );
			}
			
			// Set last, after every label has been filled.
			selfPrepared = true;
		}
	}
}
