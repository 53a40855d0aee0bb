using UnityEngine;
using Framework;
using Telrorex.sound;

namespace Telrorex
{
	/// <summary>
	/// READY GO! before play (the puzzle container's UiReadyGo prefab). m_readySpan seconds after it
	/// comes out it says GO: the river starts flowing and the player may touch the board. After
	/// m_span seconds it goes back to its pool, which is what the sequences wait for. It runs on the
	/// game clock, or on the real clock when its animator is set to unscaled time (as when play
	/// resumes from a pause).
	/// </summary>
	public class UiReadyGo : MonoBehaviour
	{
		public Animator	m_animator;
		public float	m_readySpan = 1.0f;
		public float	m_span = 1.5f;

		float	m_timer;
		bool	m_isGo;

		void OnPopFromPool()
		{
			m_timer = 0f;
			m_isGo = false;
			if( m_animator != null )
			{
				m_animator.Play( "ready", 0, 0f );
			}
			CriSeManager<eSE_ID>.Play( eSE_ID.puzzle_countdown );
		}

		void Update()
		{
			bool is_unscaled = m_animator != null && m_animator.updateMode == AnimatorUpdateMode.UnscaledTime;
			m_timer += is_unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
			if( !m_isGo && m_timer >= m_readySpan )
			{
				m_isGo = true;
				PuzzleRiver.SetFlowStopFlag( PuzzleRiver.eFlowStopFlag.Sequence, false );
				PuzzleCursor.isControllable = true;
				CriSeManager<eSE_ID>.Play( eSE_ID.puzzle_start );
			}
			if( m_timer >= m_span )
			{
				GameObject obj = gameObject;
				PoolManager.SafePushInstance( ref obj );
			}
		}
	}
}
