using UnityEngine;
using System.Collections.Generic;
using Telrorex.Network;

namespace Telrorex
{
	/// <summary>
	/// The puzzle's rules and tuning: scoring, pieces, the river, the acts, the skill, fever, the last
	/// bonus, the curtain call and the items. RuleManager loads it from m_ruleDefinitionFile; the
	/// values below are the ones a definition has when that file holds no data.
	/// </summary>
	public class RuleDefinition : ScriptableObject
	{
		/// <summary>The rules of the RuleManager in the scene, or null without one.</summary>
		public static RuleDefinition Instance
		{
			get { return RuleManager.ruleDefinition; }
		}

		public static basic_t basic { get { return Instance.m_basic; } }
		public static piece_t piece { get { return Instance.m_piece; } }
		public static flow_t flow { get { return Instance.m_flow; } }
		public static act_t act { get { return Instance.m_act; } }
		public static skill_t skill { get { return Instance.m_skill; } }
		public static fever_gauge_t feverGauge { get { return Instance.m_feverGauge; } }
		public static last_bonus_t lastBonus { get { return Instance.m_lastBonus; } }
		public static curtain_call_t curtainCall { get { return Instance.m_curtainCall; } }

		/// <summary>Chains, scores and combos.</summary>
		[System.Serializable]
		public class basic_t
		{
			public int		m_minMatchNum = 2;				// a chain this long or longer is erased
			public int		m_specialPieceMatchNum = 5;		// a chain this long or longer leaves a special piece
			public int		m_defaultPieceScore = 100;		// a piece's score when the server gave none
			public int		m_specialPieceScore = 300;		// the score of a special piece
			public float	m_matchBonusRatio = 0.1f;		// ratio added for each piece beyond the minimum
			public float	m_comboBonusRatio = 0.05f;		// ratio added for each combo
			public int		m_comboBonusMax = 20;			// combos beyond this add no more
			public float	m_comboSpan = 3.0f;				// seconds an erase keeps the combo going

			/// <summary>
			/// The score ratio of an erase of in_matchNum pieces at combo in_combo: with the values
			/// above a chain of 5 at combo 4 gives (1 + 0.3) * (1 + 0.2) = 1.56.
			/// </summary>
			public float CalcScoreRatio( int in_matchNum, int in_combo )
			{
				float match_ratio = 1.0f + m_matchBonusRatio * Mathf.Max( 0, in_matchNum - m_minMatchNum );
				float combo_ratio = 1.0f + m_comboBonusRatio * Mathf.Clamp( in_combo, 0, m_comboBonusMax );
				return match_ratio * combo_ratio;
			}
		}

		/// <summary>Pieces and special pieces.</summary>
		[System.Serializable]
		public class piece_t
		{
			[System.Serializable]
			public class magnet_param_t
			{
				public float m_range = 0.2f;			// pieces this close to the magnet are pulled in
				public float m_moveSpeed = 0.6f;		// units a second
			}

			[System.Serializable]
			public class pinball_param_t
			{
				public float m_radius = 0.04f;
				public float m_speed = 0.8f;			// units a second
				public float m_span = 3.0f;				// seconds a ball bounces
				public float m_flipSensitivity = 1.5f;	// a move of this many units a second releases a ball
			}

			[System.Serializable]
			public class time_plus_param_t
			{
				public float m_addTime = 3.0f;			// seconds added to the game timer
				public float m_radius = 0.12f;			// pieces this close are erased with it
				public float m_autoExplodeSpan = 5.0f;	// seconds before it sets itself off
			}

			[ArrayEnumLabel( typeof( PieceParam.eSize ) )]
			public float[]				m_radiusArray = { 0.035f, 0.045f, 0.06f };
			public magnet_param_t		m_magnetParam = new magnet_param_t();
			public pinball_param_t		m_pinballParam = new pinball_param_t();
			public time_plus_param_t	m_timePlusParam = new time_plus_param_t();
		}

		/// <summary>The river the pieces flow down.</summary>
		[System.Serializable]
		public class flow_t
		{
			[System.Serializable]
			public class swipe_paging_t
			{
				public float m_showSignThreshold = -0.2f;	// the swipe sign shows when no piece is below this height
				public float m_deceleration = 2.0f;			// units a second per second a swipe slows down after release
				public float m_maxSpeed = 1.5f;				// units a second
			}

			public float			m_left = -0.35f;		// the board's edges
			public float			m_right = 0.35f;
			public float			m_top = 0.45f;			// pieces come in here
			public float			m_bottom = -0.55f;		// and leave here
			public swipe_paging_t	m_swipePaging = new swipe_paging_t();
		}

		/// <summary>The story acts.</summary>
		[System.Serializable]
		public class act_t
		{
			[ArrayEnumLabel( typeof( PuzzleCutScene.eAct ) )]
			public float[] m_scoreRatioArray = { 1.0f, 1.0f, 1.0f, 1.0f, 1.0f, 1.5f };

			/// <summary>The score ratio during the act; 1 for an act without an entry.</summary>
			public float GetScoreRatio( PuzzleCutScene.eAct in_act )
			{
				int idx = (int)in_act;
				return ( idx >= 0 && idx < m_scoreRatioArray.Length ) ? m_scoreRatioArray[idx] : 1.0f;
			}
		}

		/// <summary>The cast skill.</summary>
		[System.Serializable]
		public class skill_t
		{
			public float m_satisfyMultiFlickSpan = 0.5f;	// two up-flicks this close together use the skill
			public float m_useEffectSpan = 1.5f;			// seconds of the skill's cut-in, before it takes effect
			public float m_flickUpDistance = 0.08f;		// an upward move this long is a flick
			public float m_flickUpSpan = 0.3f;				// when done within these seconds
		}

		/// <summary>Fever.</summary>
		[System.Serializable]
		public class fever_gauge_t
		{
			public int		m_numberOfPiece = 50;		// erased pieces that fill the gauge
			public float	m_span = 8.0f;				// seconds a fever lasts
			public float	m_scoreRatio = 2.0f;		// score ratio during a fever
		}

		/// <summary>The bonus after time-up.</summary>
		[System.Serializable]
		public class last_bonus_t
		{
			public int m_scoreOfspecialPiece = 500;		// for each special piece left on the board
		}

		/// <summary>The paid time extension offered at time-up.</summary>
		[System.Serializable]
		public class curtain_call_t
		{
			public float m_span = 10.0f;							// seconds it gives
			public float m_remainingTimeToReviewStage = 20.0f;	// offered when the review stage is this close
		}

		/// <summary>What the items brought into the round do.</summary>
		[System.Serializable]
		public class item_impact_t
		{
			[System.Serializable]
			public class param_t
			{
				public GameDef.ePUZZLE_ITEM	m_item;
				public float				m_impact;
			}

			public param_t[] m_paramArray =
			{
				new param_t { m_item = GameDef.ePUZZLE_ITEM.TIME_PLUS,		m_impact = 10.0f },	// seconds added
				new param_t { m_item = GameDef.ePUZZLE_ITEM.PIECE_MINUS,	m_impact = 1.0f },	// fewer piece kinds
				new param_t { m_item = GameDef.ePUZZLE_ITEM.SP_MATCH,		m_impact = 1.0f },	// shorter chains leave special pieces
			};

			Dictionary<GameDef.ePUZZLE_ITEM, param_t> m_paramDict;

			/// <summary>The entry of the item, or null when the item does nothing in the puzzle.</summary>
			public param_t get_param( GameDef.ePUZZLE_ITEM in_item )
			{
				if( m_paramDict == null )
				{
					build();
				}
				param_t param;
				return m_paramDict.TryGetValue( in_item, out param ) ? param : null;
			}

			public void build()
			{
				m_paramDict = new Dictionary<GameDef.ePUZZLE_ITEM, param_t>();
				foreach( param_t param in m_paramArray )
				{
					m_paramDict[ param.m_item ] = param;
				}
			}
		}

		public basic_t			m_basic = new basic_t();
		public piece_t			m_piece = new piece_t();
		public flow_t			m_flow = new flow_t();
		public act_t			m_act = new act_t();
		public skill_t			m_skill = new skill_t();
		public fever_gauge_t	m_feverGauge = new fever_gauge_t();
		public last_bonus_t		m_lastBonus = new last_bonus_t();
		public curtain_call_t	m_curtainCall = new curtain_call_t();
		public item_impact_t	m_itemImpact = new item_impact_t();

		/// <summary>Builds the lookups from the loaded values (again, after they were changed).</summary>
		public void Initialize()
		{
			m_itemImpact.build();
		}

		/// <summary>The item's impact when the round uses the item, else 0.</summary>
		public static float GetUsedItemImpact( GameDef.ePUZZLE_ITEM in_item )
		{
			if( RuleManager.Instance == null || RuleManager.Instance.m_useItemArray == null || !RuleManager.IsUseItem( in_item ) )
			{
				return 0.0f;
			}
			item_impact_t.param_t param = Instance.m_itemImpact.get_param( in_item );
			return param != null ? param.m_impact : 0.0f;
		}
	}
}
