using UnityEngine;
using Framework;

namespace Telrorex
{
	/// <summary>
	/// The combo: each erase within RuleDefinition.basic.m_comboSpan seconds (of running play) of
	/// the last one adds one to it; when that time runs out the combo is broken and starts again
	/// from 0. Shows the count while there is a combo.
	/// </summary>
	public class UiCombo : SingletonBase<UiCombo>
	{
		public GameObject	m_rootObj;
		public UILabel		m_countLabel;
		public Transform	m_tutorialArrowTarget;

		int		m_count;
		float	m_timer;

		public static int Count
		{
			get { return Exists ? Instance.m_count : 0; }
		}

		/// <summary>An erase of in_matchNum pieces: the combo goes up by one and its time starts again.</summary>
		public static void Add( int in_matchNum )
		{
			if( !Exists || in_matchNum <= 0 )
			{
				return;
			}
			Instance.m_count++;
			Instance.m_timer = RuleDefinition.basic.m_comboSpan;
			if( PuzzleStatics.PlayData.isRecord )
			{
				PuzzleStatics.playData.m_maxCombo = Mathf.Max( PuzzleStatics.playData.m_maxCombo, Instance.m_count );
			}
			Instance.set_view();
		}

		/// <summary>Back to no combo (not counted as broken).</summary>
		public static void Reset()
		{
			if( Exists )
			{
				Instance.m_count = 0;
				Instance.m_timer = 0f;
				Instance.set_view();
			}
		}

		protected override void OnSingletonAwake()
		{
			set_view();
		}

		void Update()
		{
			// The combo's time runs only while the game does (the river flows): it holds through
			// a lesson's talk, a skill's cut-in and the time-up.
			if( PauseManager.isPaused || m_count == 0 || !PuzzleRiver.isFlowing )
			{
				return;
			}
			m_timer -= Util.deltaTime;
			if( m_timer <= 0f )
			{
				if( PuzzleStatics.PlayData.isRecord )
				{
					PuzzleStatics.playData.m_brokenCombo++;
				}
				m_count = 0;
				m_timer = 0f;
				set_view();
			}
		}

		void set_view()
		{
			if( m_countLabel != null )
			{
				m_countLabel.text = m_count.ToString();
			}
			if( m_rootObj != null )
			{
				m_rootObj.SetActive( m_count > 0 );
			}
		}
	}
}
