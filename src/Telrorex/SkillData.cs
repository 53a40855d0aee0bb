using UnityEngine;

namespace Telrorex
{
	/// <summary>
	/// A cast skill: which abilities it has, its parameters for each skill level and those shared
	/// by every level. PuzzleSkill carries out the abilities; the character info window shows the
	/// parameters.
	/// </summary>
	[System.Serializable]
	public class SkillData
	{
		/// <summary>What a skill does. The order counts: the character info window shows a skill as
		/// its first ability in this order.</summary>
		public enum eAbility
		{
			AppleBomb,					// bombs at fixed places erase the pieces around them
			ChangeFlowSpeed,
			MicroPiece,
			ReducePieceKind,
			AddGameTimer,				// adds m_span seconds to the game timer
			Slip,
			SticksAny,
			EraseByTouch,
			EraseMajorPiece,			// erases every piece of the kind the board has most of
			AddSpecialPiece,
			EraseRandomPiece,			// erases pieces picked at random
			AutoBomb,
			ChangeLargeLarge,
			Absorption,
			ErasePeriphery,
			EraseArea,
			EraseSweep,
			EraseRadially,
			AddHugePiece,
			JumpOutKompeito,
			ModifySkillChargeRatio,
			EraseSweepByEffect,
			EraseBySmoke,
			MagnetByEffect,
			EraseSweepByObject,
			EraseAreaPersistently,
			IgnorePieceTouchByLayer,
			StopGameTimer,				// the game timer stands still for m_span seconds
			CreateUniquePinball,		// a board of pinballs that the player flicks
		}

		/// <summary>One flag per ability, read as m_ability[eAbility].</summary>
		[System.Serializable]
		public class ability_t
		{
			public bool[] m_flagArray = new bool[0];

			public bool this[ eAbility in_ability ]
			{
				get
				{
					int idx = (int)in_ability;
					return idx < m_flagArray.Length && m_flagArray[idx];
				}
				set
				{
					int idx = (int)in_ability;
					if( idx >= m_flagArray.Length )
					{
						System.Array.Resize( ref m_flagArray, System.Enum.GetValues( typeof( eAbility ) ).Length );
					}
					m_flagArray[idx] = value;
				}
			}
		}

		[System.Serializable] public class apple_bomb_param_t { public Vector2[] m_createPosArray = new Vector2[0]; public float m_radius; }
		[System.Serializable] public class reduce_piece_kind_param_t { public int m_reduceNum; }
		[System.Serializable] public class erase_random_piece_param_t { public int m_eraseNum; }
		[System.Serializable] public class change_large_large_param_t { public int m_changeNum; }
		[System.Serializable] public class add_special_piece_param_t { public int m_pieceLevel; public Vector2[] m_createPosArray = new Vector2[0]; }
		[System.Serializable] public class jump_out_kompeito_param_t { public int m_score; }
		[System.Serializable] public class erase_sweep_by_object_param_t { public int m_num; }
		[System.Serializable] public class auto_bomb_param_t { public float m_radius; }
		[System.Serializable] public class erase_periphery_param_t { public float m_scale; }
		[System.Serializable] public class micro_piece_param_t { public int m_changeNum; public int m_microNum; }
		[System.Serializable] public class erase_sweep_param_t { public float m_speed; public float m_radius; }
		[System.Serializable] public class absorption_param_t { public float m_radius; public float m_eraseRadius; public float m_speed; public float m_destroySpan; }
		[System.Serializable] public class erase_radially_param_t { public int m_num; public float m_speed; public float m_radius; public float m_degreeOffset; }
		[System.Serializable] public class create_unique_pinball_param_t { public int m_pilballNum; }
		[System.Serializable] public class create_unique_pinball_all_level_param_t { public float m_pinballSpan; }

		/// <summary>The parameters of one skill level.</summary>
		[System.Serializable]
		public class LevelParam
		{
			public int		m_chargePieceNum = 10;		// main-character pieces that fill the skill gauge
			public float	m_scoreRatio = 1.0f;		// score ratio of what the skill erases
			public float	m_span;						// seconds the skill lasts (or adds, for AddGameTimer)

			public apple_bomb_param_t				m_appleBombParam = new apple_bomb_param_t();
			public reduce_piece_kind_param_t		m_reducePieceKindParam = new reduce_piece_kind_param_t();
			public erase_random_piece_param_t		m_eraseRandomePieceParam = new erase_random_piece_param_t();
			public change_large_large_param_t		m_changeLargeLargeParam = new change_large_large_param_t();
			public add_special_piece_param_t		m_addSpecialPieceParam = new add_special_piece_param_t();
			public jump_out_kompeito_param_t		m_jumpOutKompeitoParam = new jump_out_kompeito_param_t();
			public erase_sweep_by_object_param_t	m_eraseSweepByObjectParam = new erase_sweep_by_object_param_t();
			public auto_bomb_param_t				m_autoBombParam = new auto_bomb_param_t();
			public erase_periphery_param_t			m_erasePeripheryParam = new erase_periphery_param_t();
			public micro_piece_param_t				m_microPieceParam = new micro_piece_param_t();
			public erase_sweep_param_t				m_eraseSweepParam = new erase_sweep_param_t();
			public absorption_param_t				m_absorptionParam = new absorption_param_t();
			public erase_radially_param_t			m_eraseRadiallyParam = new erase_radially_param_t();
			public create_unique_pinball_param_t	m_createUniquePinballParam = new create_unique_pinball_param_t();
		}

		/// <summary>The parameters that every level shares.</summary>
		[System.Serializable]
		public class AllLevelParam
		{
			public create_unique_pinball_all_level_param_t m_createUniquePinballAllLevelParam = new create_unique_pinball_all_level_param_t();
		}

		public ability_t		m_ability = new ability_t();
		public bool				m_autoExecution;				// fires as soon as the gauge is full
		public LevelParam[]		m_levelParamArray = new LevelParam[0];
		public AllLevelParam	m_allLevelParam = new AllLevelParam();

		public LevelParam firstLevelParam
		{
			get { return m_levelParamArray[0]; }
		}

		/// <summary>The parameters of skill level in_level (1 is the first), kept inside the levels there are.</summary>
		public LevelParam GetLevelParam( int in_level )
		{
			return m_levelParamArray[ Mathf.Clamp( in_level - 1, 0, m_levelParamArray.Length - 1 ) ];
		}
	}
}
