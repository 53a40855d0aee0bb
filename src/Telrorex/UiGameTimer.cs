using UnityEngine;
using Framework;

namespace Telrorex
{
	/// <summary>
	/// The game timer: the seconds left in the round (Timer, of TimerMax). The sequence counts it
	/// down; the display shows the whole seconds and a gauge that follows the time (at once after
	/// SetImmediate). In tutorial mode it shows no time. The time is kept apart from the display,
	/// so it can be read and set before the display is up.
	/// </summary>
	public class UiGameTimer : SingletonBase<UiGameTimer>
	{
		public UILabel		m_timeLabel;
		public UISprite		m_gaugeSprite;
		public Animator		m_animator;
		public GameObject	m_tutorialObj;			// shown instead of the time in tutorial mode
		public float		m_gaugeSpeed = 1.0f;	// gauge fill a second toward the time

		static float s_timer;
		static float s_timerMax;

		float	m_dispFill;
		bool	m_isTutorialMode;

		public static float Timer
		{
			get { return s_timer; }
			set { s_timer = Mathf.Max( 0f, value ); }
		}

		public static float TimerMax
		{
			get { return s_timerMax; }
			set { s_timerMax = value; }
		}

		/// <summary>The display shows the current time now, without the gauge catching up.</summary>
		public static void SetImmediate()
		{
			if( Exists )
			{
				Instance.m_dispFill = Instance.target_fill();
				Instance.set_view();
			}
		}

		public static void SetTutorialMode( bool in_onoff )
		{
			if( Exists )
			{
				Instance.m_isTutorialMode = in_onoff;
				Instance.set_view();
			}
		}

		/// <summary>Plays the timer's beat for one of the last seconds.</summary>
		public static void CountDownAnimationReq()
		{
			if( Exists && Instance.m_animator != null )
			{
				Instance.m_animator.SetTrigger( "countdown" );
			}
		}

		void Update()
		{
			float target = target_fill();
			m_dispFill = Mathf.MoveTowards( m_dispFill, target, m_gaugeSpeed * Time.unscaledDeltaTime );
			set_view();
		}

		float target_fill()
		{
			return s_timerMax > 0f ? Mathf.Clamp01( s_timer / s_timerMax ) : 0f;
		}

		void set_view()
		{
			if( m_tutorialObj != null )
			{
				m_tutorialObj.SetActive( m_isTutorialMode );
			}
			if( m_timeLabel != null )
			{
				m_timeLabel.text = m_isTutorialMode ? string.Empty : Mathf.CeilToInt( s_timer ).ToString();
			}
			if( m_gaugeSprite != null )
			{
				m_gaugeSprite.fillAmount = m_isTutorialMode ? 1f : m_dispFill;
			}
		}
	}
}
