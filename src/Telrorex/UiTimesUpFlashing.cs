/*
 * Singleton times-up flash that stays hidden until isEnabled is set. Then each frame it is shown
 * while UiGameTimer.Timer is under 6 and hidden otherwise, and its animator's fever flag follows
 * PuzzleFever. Disabling it hides it at once.
 */
using Framework;
using UnityEngine;

namespace Telrorex
{
	public class UiTimesUpFlashing
		: SingletonBase<Telrorex.UiTimesUpFlashing>
	{
		public GameObject m_root;
		public Animator m_animator;

		public static bool isEnabled
		{
			get
			{
				return Instance.m_isEnabled;
			}
			set
			{
				if( !value )
				{
					Instance.m_root.SetActive( false );
				}

				Instance.m_isEnabled = value;
			}
		}

		bool m_isEnabled;

		protected override void OnSingletonAwake()
		{
			m_root.SetActive( false );
			m_isEnabled = false;
		}

		protected override void OnSingletonDestroy()
		{
		}

		void Start()
		{
		}

		void Update()
		{
			if( !m_isEnabled )
			{
				return;
			}

			if( UiGameTimer.Timer < 6.0f )
			{
				if( !m_root.activeSelf )
				{
					m_root.SetActive( true );
				}

				// The fever flag is set every frame while the flash is shown, so it follows fever
				// changes during the countdown.
				m_animator.SetBool( "fever", PuzzleFever.isFever );
			}
			else if( m_root.activeSelf )
			{
				m_root.SetActive( false );
			}
		}
	}
}
