using UnityEngine;
using Framework;

namespace Telrorex
{
	/// <summary>
	/// The "+n sec" of a time extension at the start of a round (from an item or the room). After
	/// m_countUpDelay seconds it gives the word to count the time up (beginCountUp), and after
	/// m_span seconds it is gone.
	/// </summary>
	public class EfcItemTimePlus : MonoBehaviour
	{
		public UILabel	m_secLabel;
		public float	m_countUpDelay = 1.0f;
		public float	m_span = 2.0f;

		float m_timer;

		/// <summary>The seconds it shows.</summary>
		public float dispSec
		{
			set
			{
				if( m_secLabel != null )
				{
					m_secLabel.text = string.Format( "+{0}", Mathf.RoundToInt( value ) );
				}
			}
		}

		public bool beginCountUp
		{
			get { return m_timer >= m_countUpDelay; }
		}

		void Update()
		{
			m_timer += Time.unscaledDeltaTime;
			if( m_timer >= m_span )
			{
				Destroy( gameObject );
			}
		}
	}
}
