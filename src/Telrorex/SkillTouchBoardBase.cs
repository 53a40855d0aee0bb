using UnityEngine;
using Framework;

namespace Telrorex
{
	/// <summary>
	/// Base of what a skill lays over the board for the player to touch (a pinball board and its
	/// balls). It follows the same finger as PuzzleCursor and calls the subclass when a touch
	/// starts (OnTouch, with touchOrigin), moves (OnMove, by the move of this frame) and ends
	/// (OnRelease, with the last move); a move that IsForceRelease accepts ends the touch at once,
	/// as a flick. OnUpdate runs every frame that is not paused.
	/// </summary>
	public class SkillTouchBoardBase : MonoBehaviour
	{
		bool	m_isTouching;
		Vector2	m_touchOrigin;
		Vector2	m_lastPosition;
		Vector2	m_lastMove;

		/// <summary>Where the touch under way started.</summary>
		protected Vector2 touchOrigin
		{
			get { return m_touchOrigin; }
		}

		protected virtual void OnPopFromPool()
		{
			m_isTouching = false;
		}

		protected virtual void OnPushToPool()
		{
			m_isTouching = false;
		}

		protected virtual void OnTouch()
		{
		}

		protected virtual void OnMove( Vector2 in_moveDir )
		{
		}

		protected virtual void OnRelease( Vector2 in_moveDir )
		{
		}

		protected virtual bool IsForceRelease( Vector2 in_moveDir )
		{
			return false;
		}

		protected virtual void OnUpdate()
		{
		}

		void Update()
		{
			if( PauseManager.isPaused )
			{
				return;
			}
			bool down, held, up;
			Vector2 position;
			PuzzleCursor.ReadTouch( out down, out held, out up, out position );

			if( down )
			{
				m_isTouching = true;
				m_touchOrigin = m_lastPosition = position;
				m_lastMove = Vector2.zero;
				OnTouch();
			}
			else if( m_isTouching && ( held || up ) )
			{
				Vector2 move = position - m_lastPosition;
				m_lastPosition = position;
				if( move.sqrMagnitude > 0f )
				{
					m_lastMove = move;
				}
				OnMove( move );
				if( up || IsForceRelease( move ) )
				{
					m_isTouching = false;
					OnRelease( m_lastMove );
				}
			}
			OnUpdate();
		}
	}
}
