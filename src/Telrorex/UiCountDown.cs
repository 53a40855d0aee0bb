using UnityEngine;
using Framework;
using Telrorex.sound;

namespace Telrorex
{
	/// <summary>
	/// One of the last seconds of the round, shown big for a moment (a pooled copy for each second,
	/// which goes back to the pool after m_span seconds).
	/// </summary>
	public class UiCountDown : MonoBehaviour
	{
		public UILabel	m_label;
		public float	m_span = 1.0f;

		float m_timer;

		/// <summary>Shows in_sec and plays its sound.</summary>
		public static void Show( int in_sec )
		{
			GameObject obj = PuzzleContainer.CreateByPool( PuzzleContainer.ePrefab.UiCountDown, PoolManager.ePOOL_TYPE.NGUI, UiManager.ePanel.MiddleHigh );
			UiCountDown count_down = obj.GetComponent<UiCountDown>();
			count_down.set( in_sec );
		}

		void set( int in_sec )
		{
			m_timer = m_span;
			if( m_label != null )
			{
				m_label.text = in_sec.ToString();
			}
			switch( in_sec )
			{
				case 0: CriSeManager<eSE_ID>.Play( eSE_ID.puzzle_final_count0 ); break;
				case 1: CriSeManager<eSE_ID>.Play( eSE_ID.puzzle_final_count1 ); break;
				case 2: CriSeManager<eSE_ID>.Play( eSE_ID.puzzle_final_count2 ); break;
				case 3: CriSeManager<eSE_ID>.Play( eSE_ID.puzzle_final_count3 ); break;
				case 4: CriSeManager<eSE_ID>.Play( eSE_ID.puzzle_final_count4 ); break;
				default: CriSeManager<eSE_ID>.Play( eSE_ID.puzzle_final_count5 ); break;
			}
		}

		void Update()
		{
			m_timer -= Time.unscaledDeltaTime;
			if( m_timer <= 0f )
			{
				GameObject obj = gameObject;
				PoolManager.SafePushInstance( ref obj );
			}
		}
	}
}
