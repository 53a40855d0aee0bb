/*
 * Drives a singleton skill gauge: each unpaused frame, m_fillAmount moves toward
 * m_targetFillAmount at m_addSpeed scaled by Util.deltaTime. The sprite shows that value, inverted
 * when m_isReverseGauge is set. Reaching a full target either fires the skill at once for
 * auto-executing skills, or arms the button with charged visuals, an effect and a sound. A click,
 * or two upward flicks within the configured span, then requests the skill, which empties the
 * target. While ignoreAddFillAmount is on, setters ignore writes and the stock can bank extra
 * gauge for UseGaugeStock to add later. Flicks are counted only after Initialize subscribes the
 * handler.
 */
using Framework;
using UnityEngine;

namespace Telrorex
{
	public class UiSkillGauge : Framework.SingletonBase<Telrorex.UiSkillGauge>
	{
		public   UISprite     m_gaugeSprite;
		public   bool         m_isReverseGauge;
		public   UISprite[]   m_iconSpriteArray;
		public   Collider2D   m_buttonCollider2D;
		public   Animator     m_buttonAnimator;
		public   UISprite     m_buttonBg;
		public   UISprite     m_buttonBgCharged;
		public   Transform    m_efcButtonActiveTransform;
		public   Transform    m_efcGoalTransform;
		public   float        m_addSpeed;

		[Space(8)]
		[ArrayEnumLabel( typeof( RuleManager.eSkillButtonPosition ) )]
		public Transform[] m_tutorialArrowTargetArray;

		GameObject m_gaugeMaxObj;

		float m_flickUpTimer;
		int m_flickUpCount;

		bool m_ignoreUseSkillReq;
		bool m_ignoreAddFillAmount;
		bool m_isClicked;

		bool m_isEnabled;

		public static void disable()
		{
			Instance.m_isEnabled = false;
		}

		public static void enable()
		{
			Instance.m_isEnabled = true;
		}

		//阿吽用の特別仕様
		bool m_enableGaugeStock;
		float m_gaugeStock;

		void Start()
		{
			m_isEnabled = true;
		}

		void Update()
		{
			// The flag is cleared at the start of every Update, so OnClick acts at most once
			// between two updates, whether it comes from a tap or a double flick.
			m_isClicked = false;
			if( m_isEnabled )
			{
				update_skill_gauge();
				update_flick_up();
			}
		}

		protected override void OnSingletonAwake()
		{
			m_gaugeSprite.fillAmount = m_isReverseGauge ? 1.0f : 0.0f;
			m_buttonBgCharged.enabled = false;
		}

		protected override void OnSingletonDestroy()
		{
		}

		public static void Initialize( int in_charaId )
		{
			Instance.initialize( in_charaId );
		}

		public void OnClick()
		{
			if( !m_isClicked )
			{
				m_isClicked = true;
				m_buttonAnimator.SetTrigger( "click" );
				// Both values must be full: the displayed fill reaches 1 only after the animation
				// catches up, and ignoreUseSkilReq can still block the request.
				if( m_fillAmount >= 1.0f && m_targetFillAmount >= 1.0f && !m_ignoreUseSkillReq )
				{
					use_skill_req();
				}
			}
		}

		public void Reset()
		{
			m_targetFillAmount = m_fillAmount = 0.0f;
			PoolManager.SafePushInstance( ref m_gaugeMaxObj );
			m_buttonBg.enabled = true;
			m_buttonBgCharged.enabled = false;

			PuzzleRiver.isSkillCharge = false;

			set_sprite_fill_amount();
		}

		public void RemoveScore()
		{
			// Only the displayed fill drops; the target is kept, so the following frames animate
			// the gauge back up to it.
			m_fillAmount = 0.0f;
			set_sprite_fill_amount();
		}

		public void SetLastBonusState()
		{
			// The target drops to 0 but the displayed fill is kept, so the gauge drains gradually
			// over the following frames.
			m_targetFillAmount = 0.0f;
			PoolManager.SafePushInstance( ref m_gaugeMaxObj );
			m_buttonBg.enabled = true;
			m_buttonBgCharged.enabled = false;
			PuzzleRiver.isSkillCharge = false;
		}

		void initialize( int in_charaId )
		{
			Network.CharacterBase data = TelrorexComm.GetCharacterBase( in_charaId );
			int sprite_id = data.sprite_id;

			foreach( var icon_sprite in m_iconSpriteArray )
			{
				// The format turns sprite id 7 into "007_", and Util.FindSpriteName picks each
				// icon's sprite name from its atlas with it.
				icon_sprite.spriteName = Util.FindSpriteName( icon_sprite.atlas, "{0:d3}_", sprite_id );
			}

			PuzzleCursor.Flick.OnKeyUpArrow += on_flick_up;
		}

		void update_skill_gauge()
		{
			if( PauseManager.isPaused ) { return; }
			if( m_ignoreAddFillAmount ) { return; }

			// Exact equality works here because both directions snap the fill to the target once
			// they reach or pass it.
			if( m_targetFillAmount == m_fillAmount ) { return; }

			if( m_targetFillAmount > m_fillAmount )
			{
				m_fillAmount += m_addSpeed * Util.deltaTime;
				if( m_fillAmount >= m_targetFillAmount )
				{
					m_fillAmount = m_targetFillAmount;
					// Arming happens only on the frame the fill lands on a full target, so it runs
					// once per charge.
					if( m_fillAmount >= 1.0f )
					{
						if( PuzzleSkill.currentSkillData.m_autoExecution )
						{
							use_skill_req();
						}
						else
						{
							m_buttonCollider2D.enabled = true;
							m_buttonBg.enabled = false;
							m_buttonBgCharged.enabled = true;
							m_buttonAnimator.SetTrigger( "charge" );
							m_gaugeMaxObj = PuzzleContainer.CreateByPool( PuzzleContainer.ePrefab.EfcSkillCharge, Framework.PoolManager.ePOOL_TYPE.NGUI, m_efcButtonActiveTransform );
							PuzzleRiver.isSkillCharge = true;
							CriSeManager<sound.eSE_ID>.Play( sound.eSE_ID.skill_gauge_full );

							if( PuzzleTutorialManager.Exists )
							{
								PuzzleTutorialManager.ShowTapArrow( m_efcGoalTransform );
							}
						}
					}
				}
			}
			else
			{
				m_fillAmount -= m_addSpeed * Util.deltaTime;
				if( m_fillAmount <= m_targetFillAmount )
				{
					m_fillAmount = m_targetFillAmount;
				}
			}

			set_sprite_fill_amount();
		}

		void set_sprite_fill_amount()
		{
			m_gaugeSprite.fillAmount = m_isReverseGauge ? 1.0f - m_fillAmount : m_fillAmount;
		}

		void use_skill_req()
		{
			if( m_targetFillAmount >= 1.0f )
			{
				m_targetFillAmount = 0.0f;
				PoolManager.SafePushInstance( ref m_gaugeMaxObj );
				m_buttonBg.enabled = true;
				m_buttonBgCharged.enabled = false;
				CriSeManager<sound.eSE_ID>.Play( sound.eSE_ID.skill_start );
				PuzzleRiver.isSkillCharge = false;
				PuzzleSkill.UseSkillReq();

				if( PuzzleTutorialManager.Exists )
				{
					PuzzleTutorialManager.HideTapArrow();
				}
			}
		}

		void update_flick_up()
		{
			if( m_flickUpTimer > 0.0f )
			{
				m_flickUpTimer -= Time.unscaledDeltaTime;
				if( m_flickUpTimer <= 0.0f )
				{
					m_flickUpCount = 0;
				}
			}
		}

		void on_flick_up()
		{
			// A flick counts toward a pair only while the timer from the previous flick is still
			// running; otherwise it starts a new count of 1.
			if( m_flickUpTimer > 0.0f )
			{
				m_flickUpCount ++;
			}
			else
			{
				m_flickUpCount = 1;
			}

			if( m_flickUpCount >= 2 )
			{
				OnClick();
				m_flickUpCount = 0;
				m_flickUpTimer = 0.0f;
			}
			else
			{
				// The first flick opens a window of m_satisfyMultiFlickSpan seconds. The window
				// counts down in unscaled time, so the time scale doesn't stretch it.
				m_flickUpTimer = RuleDefinition.skill.m_satisfyMultiFlickSpan;
			}
		}

		public static bool enableGaugeStock
		{
			get
			{
				return Instance.m_enableGaugeStock;
			}
			set
			{
				Instance.m_enableGaugeStock = value;
			}
		}

		float gauge_stock
		{
			get
			{
				return m_gaugeStock;
			}
			set
			{
				// The stock is recorded only while fill changes are blocked, stock is enabled and
				// the target is not yet full; all other writes are dropped.
				if( m_ignoreAddFillAmount && m_enableGaugeStock )
				{
					if( m_targetFillAmount < 1.0f )
					{
						m_gaugeStock = Mathf.Clamp01( value );
					}
				}
			}
		}

		void use_gauge_stock()
		{
			// The sum goes through the clamping setter, so a target of 0.7 plus a stock of 0.5
			// becomes 1. With ignoreAddFillAmount still on, the addition is dropped but the stock
			// is still zeroed, so clear that flag before calling this.
			target_fill_amount += m_gaugeStock;
			m_gaugeStock = 0.0f;
		}

		public static float gaugeStock
		{
			get
			{
				return Instance.gauge_stock;
			}
			set
			{
				Instance.gauge_stock = value;
			}
		}

		public static float fillAmount
		{
			get
			{
				return Instance.fill_amount;
			}
			set
			{
				Instance.fill_amount = value;
			}
		}

		public static float targetFillAmount
		{
			get
			{
				return Instance.target_fill_amount;
			}
			set
			{
				Instance.target_fill_amount = value;
			}
		}

		public static void UseGaugeStock()
		{
			Instance.use_gauge_stock();
		}

		public static bool ignoreUseSkilReq
		{
			set
			{
				Instance.m_ignoreUseSkillReq = value;
			}
		}

		//動きをアタックチャンスでも止めたい現象対策
		public static bool ignoreAddFillAmount
		{
			set
			{
				Instance.m_ignoreAddFillAmount = value;
			}
		}

		float m_fillAmount;

		float m_targetFillAmount;

		float fill_amount
		{
			get
			{
				return m_fillAmount;
			}
			set
			{
				if( !m_ignoreAddFillAmount )
				{ 
					m_fillAmount = Mathf.Clamp01( value );
				}
			}
		}

		float target_fill_amount
		{
			get
			{
				return m_targetFillAmount;
			}
			set
			{
				if( !m_ignoreAddFillAmount )
				{
					m_targetFillAmount = Mathf.Clamp01( value );
				}
			}
		}
	}
}
