/*
 * One event row. OnPulldownButtonPush plays the open animation or triggers close only when the
 * toggle state differs from the last state it acted on.
 */
using UnityEngine;

namespace Telrorex
{
	/**
	 * @brief イベントスクロールビュー
	 */
	public class HomeEventItem : MonoBehaviour
	{
		public UILabel					m_title;
		public UILabel					m_content;
		public Animator					m_animator;
		public UIToggle					m_toggle;
		/// <summary>
		/// The last toggle state acted on; it starts false, meaning closed.
		/// </summary>
		private bool					m_disp;


		/**
		 * メソッド群
		 */
		void Awake(){}
		void Start(){}
		void Update(){}
		void OnDestroy(){}
		public void OnPulldownButtonPush()
		{
			//
			// NOTE : トグル状態が変わったフレームにしか処理が走らないので、
			// 　　　 ドラッグ時にパッシブになるための処理が入っています。
			//
			if( m_toggle.value != m_disp )
			{
				m_disp = m_toggle.value;	// 表示状態の保存

				if( m_toggle.value )
				{
					m_animator.Play("pulldown_in");
				}
				else
				{
					m_animator.SetTrigger("close");
				}
			}
		}
	}
}
