using UnityEngine;
using Framework;
using Telrorex.sound;

namespace Telrorex
{
	/// <summary>
	/// Fever: when the fever gauge is full (and fever is enabled) a fever starts. It lasts
	/// RuleDefinition.feverGauge.m_span seconds while the gauge drains, multiplies the score by
	/// the fever score ratio, and changes the curtain, the score display and the music.
	/// </summary>
	public class PuzzleFever : SingletonBase<PuzzleFever>
	{
		bool		m_isEnabled;
		bool		m_isFever;
		bool		m_isGaugeDecreaseOff;
		GameObject	m_feverMiddleObj;
		GameObject	m_feverMiddleLowObj;

		/// <summary>Whether a full gauge may start a fever (a fever under way goes on either way).</summary>
		public static bool isEnabled
		{
			get { return Exists && Instance.m_isEnabled; }
			set { if( Exists ) { Instance.m_isEnabled = value; } }
		}

		public static bool isFever
		{
			get { return Exists && Instance.m_isFever; }
		}

		/// <summary>While set, the gauge does not drain during a fever, so the fever waits.</summary>
		public static void SetFeverGaugeDecreaseOff( bool in_onoff )
		{
			if( Exists )
			{
				Instance.m_isGaugeDecreaseOff = in_onoff;
			}
		}

		public static void ResetFeverGaugeDecreaseOff()
		{
			SetFeverGaugeDecreaseOff( false );
		}

		/// <summary>Ends a fever under way and empties the gauge.</summary>
		public static void ForceStop()
		{
			if( !Exists )
			{
				return;
			}
			if( Instance.m_isFever )
			{
				Instance.end_fever();
			}
			UiFeverGauge.fillAmount = 0f;
		}

		/// <summary>in_pieceNum pieces were erased: they fill the gauge unless a fever is under way.</summary>
		public static void AddGauge( int in_pieceNum )
		{
			if( !Exists || Instance.m_isFever || in_pieceNum <= 0 )
			{
				return;
			}
			UiFeverGauge.AddFillAmount( in_pieceNum * RuleManager.addFeverGaugeAmountPerPiece );
		}

		void Update()
		{
			if( PauseManager.isPaused )
			{
				return;
			}
			if( m_isFever )
			{
				if( !m_isGaugeDecreaseOff )
				{
					float span = RuleDefinition.feverGauge.m_span;
					UiFeverGauge.fillAmount = UiFeverGauge.fillAmount - ( span > 0f ? Util.deltaTime / span : 1f );
					if( UiFeverGauge.fillAmount <= 0f )
					{
						end_fever();
					}
				}
			}
			else if( m_isEnabled && UiFeverGauge.Exists && UiFeverGauge.fillAmount >= 1f )
			{
				begin_fever();
			}
		}

		protected override void OnSingletonDestroy()
		{
			PoolManager.SafePushInstance( ref m_feverMiddleObj );
			PoolManager.SafePushInstance( ref m_feverMiddleLowObj );
		}

		void begin_fever()
		{
			m_isFever = true;
			if( PuzzleStatics.PlayData.isRecord )
			{
				PuzzleStatics.playData.m_startFever++;
			}
			set_fever_look( true );
			m_feverMiddleObj = PuzzleContainer.CreateByPool( PuzzleContainer.ePrefab.UiFeverMiddle, PoolManager.ePOOL_TYPE.NGUI );
			m_feverMiddleLowObj = PuzzleContainer.CreateByPool( PuzzleContainer.ePrefab.UiFeverMiddleLow, PoolManager.ePOOL_TYPE.OBJECT, UiManager.ePanel.MiddleLow );
			CriSeManager<eSE_ID>.Play( eSE_ID.puzzle_fever_start );
			if( PuzzleCutScene.Exists )
			{
				PuzzleCutScene.BGM.Fever.Play();
			}
		}

		void end_fever()
		{
			m_isFever = false;
			set_fever_look( false );
			PoolManager.SafePushInstance( ref m_feverMiddleObj );
			PoolManager.SafePushInstance( ref m_feverMiddleLowObj );
			if( PuzzleCutScene.Exists )
			{
				PuzzleCutScene.BGM.Fever.Stop();
			}
		}

		void set_fever_look( bool in_onoff )
		{
			if( PuzzleCurtain.Exists )
			{
				PuzzleCurtain.SetFever( in_onoff );
			}
			if( UiScore.Exists )
			{
				UiScore.SetFever( in_onoff );
			}
		}
	}
}
