/*
 * Shows an erased chain's count as "n MATCH!" and hides it after m_span seconds of unpaused game
 * time. Calling Show while it is up rewrites the text and starts the time over.
 */
using UnityEngine;
using Framework;

namespace Telrorex
{
	/// <summary>The "n MATCH!" of an erased chain, shown for m_span seconds.</summary>
	public class UiMatchDisplay : MonoBehaviour
	{
		public GameObject	m_rootObj;
		public UILabel		m_matchLabel;
		public float		m_span = 1.0f;

		float m_timer;

		public void Show( int in_matchNum )
		{
			if( m_matchLabel != null )
			{
				m_matchLabel.text = string.Format( "{0} MATCH!", in_matchNum );
			}
			m_timer = m_span;
			set_active( true );
		}

		void Awake()
		{
			set_active( false );
		}

		void Update()
		{
			// A spent timer means the display is already hidden.
			if( m_timer <= 0f || PauseManager.isPaused )
			{
				return;
			}
			m_timer -= Util.deltaTime;
			if( m_timer <= 0f )
			{
				set_active( false );
			}
		}

		void set_active( bool in_onoff )
		{
			if( m_rootObj != null )
			{
				m_rootObj.SetActive( in_onoff );
			}
		}
	}
}
