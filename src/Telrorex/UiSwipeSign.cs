/*
 * Singleton swipe hint. A bit mask of hide reasons keeps the root hidden while any reason is set
 * or the game start data disables it, and it starts hidden for NoPlaying. While the root is
 * visible and no piece is captured, the hint shows each frame when a touchable piece lies below
 * the configured height. It hides again only after its animation completes a cycle.
 */
using Framework;
using UnityEngine;

namespace Telrorex
{
	public class UiSwipeSign 
		: SingletonBase<Telrorex.UiSwipeSign>
	{
		public enum eHideMask
		{
			NoPlaying,

			Pause,
		}

		public   GameObject m_rootObj;
		public   GameObject m_ctrlObj;
		public   Animator   m_animator;

		uint m_hideMask;

		private void Start()
		{
			set_hide_mask( eHideMask.NoPlaying, true );
		}

		void Update()
		{
			if( !PuzzleCursor.Exists )
			{
				return;
			}

			if( !SingletonBase<PuzzleCursor>.Exists )
			{
				return;
			}

			if( !TelrorexComm.networkData.gameStartData.isSwipeSignEnabled )
			{
				return;
			}

			if( PauseManager.isPaused )
			{
				return;
			}

			if( !m_rootObj.activeSelf )
			{
				return;
			}

			if( !PuzzleCursor.isCaptured )
			{
				float threshold = RuleDefinition.flow.m_swipePaging.m_showSignThreshold;	//ターゲット座標
				// Shown when any touchable piece sits below the threshold height.
				bool do_show = PuzzleRiver.GetTouchablePieceList().Exists( p => p.transform.position.y < threshold );	//このしきい値より低い位置に１つでも駒があったら表示

				var state = m_animator.GetCurrentAnimatorStateInfo( 0 );
				if( do_show )
				{
					m_ctrlObj.SetActive( true );

					//アニメーションをループさせる
					if( state.normalizedTime >= 1.0f )
					{
						// Restarting at time 0 once a cycle completes keeps the animation looping
						// while pieces stay low.
						m_animator.Play( state.fullPathHash, 0, 0.0f );
					}
				}
				else
				{
					//表示中かつ、ループ中の場合、非表示に
					if( m_ctrlObj.activeSelf && state.normalizedTime >= 1.0f )
					{
						m_ctrlObj.SetActive( false );
					}
				}
			}
		}

		public static void SetHideMask( eHideMask in_hideMask, bool in_onoff )
		{
			if( SingletonBase<Telrorex.UiSwipeSign>.Exists )
			{
				SingletonBase<UiSwipeSign>.Instance.set_hide_mask( in_hideMask, in_onoff );
			}
		}

		void set_hide_mask( eHideMask in_hideMask, bool in_onoff )
		{
			// Each enum value owns one bit, NoPlaying 1 and Pause 2; the root shows only when no
			// bit is set.
			uint mask = 1u << (int)in_hideMask;

			if( in_onoff )
			{
				m_hideMask |= mask;
			}
			else
			{
				m_hideMask &= ~mask;
			}

			m_rootObj.SetActive( TelrorexComm.networkData.gameStartData.isSwipeSignEnabled && m_hideMask == 0 );
		}
	}
}
