/*
 * Shows an erase's score as a pooled label, using the fever prefab while a fever is under way, and
 * pushes the label back to the pool once m_span seconds of unpaused time have run out.
 */
using UnityEngine;
using Framework;

namespace Telrorex
{
	/// <summary>The score of an erase, popped up where it happened (in the fever look during a fever) for m_span seconds.</summary>
	public class PieceScore : MonoBehaviour
	{
		public UILabel	m_label;
		public float	m_span = 0.8f;

		float m_timer;

		public static void Show( Vector3 in_position, ulong in_score )
		{
			PuzzleContainer.ePrefab prefab = PuzzleFever.isFever ? PuzzleContainer.ePrefab.UiPieceScoreFever : PuzzleContainer.ePrefab.UiPieceScore;
			GameObject obj = PuzzleContainer.CreateByPool( prefab, PoolManager.ePOOL_TYPE.NGUI, UiManager.ePanel.Middle );
			obj.transform.position = in_position;
			PieceScore piece_score = obj.GetComponent<PieceScore>();
			piece_score.set( in_score );
		}

		void set( ulong in_score )
		{
			// A pooled copy is reused, so each Show restarts its countdown here.
			m_timer = m_span;
			if( m_label != null )
			{
				m_label.text = in_score.ToString();
			}
		}

		void Update()
		{
			// Paused time does not count down.
			if( PauseManager.isPaused )
			{
				return;
			}
			m_timer -= Util.deltaTime;
			if( m_timer <= 0f )
			{
				GameObject obj = gameObject;
				PoolManager.SafePushInstance( ref obj );
			}
		}
	}
}
