using UnityEngine;
using Framework;

namespace Telrorex
{
	/// <summary>
	/// The fever gauge. It fills (0 to 1) with erased pieces until PuzzleFever starts a fever, and
	/// drains over the fever. While enableGaugeStock is set (the round is held at time-up) what
	/// would fill it is kept in a stock instead, which UseGaugeStock adds when play goes on.
	/// </summary>
	public class UiFeverGauge : SingletonBase<UiFeverGauge>
	{
		public UISprite		m_gaugeSprite;
		public Animator		m_animator;
		public Transform	m_tutorialArrowTarget;

		float	m_fillAmount;
		float	m_gaugeStock;
		bool	m_enableGaugeStock;

		public static bool enableGaugeStock
		{
			get { return Exists && Instance.m_enableGaugeStock; }
			set { if( Exists ) { Instance.m_enableGaugeStock = value; } }
		}

		/// <summary>How full the gauge is, 0 to 1; 0 without a gauge.</summary>
		public static float fillAmount
		{
			get { return Exists ? Instance.m_fillAmount : 0f; }
			set
			{
				if( Exists )
				{
					Instance.m_fillAmount = Mathf.Clamp01( value );
					Instance.set_sprite();
				}
			}
		}

		/// <summary>Fills the gauge by in_amount (into the stock while stocking).</summary>
		public static void AddFillAmount( float in_amount )
		{
			if( !Exists )
			{
				return;
			}
			if( Instance.m_enableGaugeStock )
			{
				Instance.m_gaugeStock = Mathf.Clamp01( Instance.m_gaugeStock + in_amount );
			}
			else
			{
				fillAmount = Instance.m_fillAmount + in_amount;
			}
		}

		public static void UseGaugeStock()
		{
			if( Exists )
			{
				float stock = Instance.m_gaugeStock;
				Instance.m_gaugeStock = 0f;
				AddFillAmount( stock );
			}
		}

		protected override void OnSingletonAwake()
		{
			set_sprite();
		}

		void set_sprite()
		{
			if( m_gaugeSprite != null )
			{
				m_gaugeSprite.fillAmount = m_fillAmount;
			}
			if( m_animator != null )
			{
				m_animator.SetBool( "max", m_fillAmount >= 1f );
			}
		}
	}
}
