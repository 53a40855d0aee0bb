using UnityEngine;

namespace Telrorex
{
	/// <summary>An arrow over something the tutorial wants tapped; it stays over it, and is hidden while that is hidden.</summary>
	public class UiTutorialTapArrow : MonoBehaviour
	{
		public GameObject m_arrowObj;

		Transform m_target;

		public void Initialize( Transform in_target )
		{
			m_target = in_target;
			follow();
		}

		void LateUpdate()
		{
			follow();
		}

		void follow()
		{
			bool is_visible = m_target != null && m_target.gameObject.activeInHierarchy;
			if( is_visible )
			{
				transform.position = m_target.position;
			}
			if( m_arrowObj != null )
			{
				m_arrowObj.SetActive( is_visible );
			}
		}
	}
}
