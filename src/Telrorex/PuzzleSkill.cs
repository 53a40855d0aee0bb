using UnityEngine;
using System.Collections.Generic;
using Framework;
using Telrorex.Network;

namespace Telrorex
{
	/// <summary>
	/// The cast skill in the round. LoadRequest names the character, skill and level; the skill's
	/// definition is loaded when first asked for. Erased main-character pieces charge the skill
	/// gauge (Charge). UseSkillReq plays the cut-in (the clock and the river stand still meanwhile),
	/// then the skill's abilities take effect: those that act at once do so, the others last the
	/// level's m_span seconds (IsImpact), and a skill with a board prefab lays it over the board.
	/// The abilities carried out here: EraseRandomPiece, EraseMajorPiece, AppleBomb, AddGameTimer,
	/// StopGameTimer and the board skills (CreateUniquePinball); any other ability only lasts its span.
	/// </summary>
	public class PuzzleSkill : SingletonBase<PuzzleSkill>
	{
		static int				s_skillId;
		static int				s_skillLevel = 1;
		static SkillDefinition	s_definition;

		float		m_effectTimer;
		float		m_impactTimer;
		bool		m_isImpact;
		float		m_chargeAmountPerPiece;

		//------------------------------------------------------------------------------------------

		/// <summary>The skill of the character the player plays, at the level the player has it.</summary>
		public static void LoadRequest()
		{
			int chara_id = TelrorexComm.currentCharaId;
			int level = 1;
			List<CharacterData> chara_list = TelrorexComm.networkData.ownCharacterDataList;
			CharacterData chara = chara_list != null ? chara_list.Find( d => d.character_id == chara_id ) : null;
			if( chara != null && chara.skill != null )
			{
				level = chara.skill.lv;
			}
			LoadRequest( chara_id, TelrorexComm.currentSkillId, level );
		}

		/// <summary>The skill in_skillId of character in_charaId at level in_skillLevel.</summary>
		public static void LoadRequest( int in_charaId, int in_skillId, int in_skillLevel )
		{
			s_skillId = in_skillId;
			s_skillLevel = Mathf.Max( 1, in_skillLevel );
			s_definition = null;
			if( CommonContainer.Instance != null && !string.IsNullOrEmpty( CommonContainer.Instance.m_skillDefinitionFormat ) )
			{
				AssetBundleManager.LoadStorageOrDownloadFile( string.Format( CommonContainer.Instance.m_skillDefinitionFormat, in_skillId ) );
			}
		}

		static SkillDefinition definition
		{
			get
			{
				if( s_definition == null )
				{
					s_definition = CommonContainer.LoadSkillDefinition( s_skillId );
				}
				return s_definition;
			}
		}

		public static SkillData currentSkillData
		{
			get { return definition.m_skillData; }
		}

		public static SkillData.LevelParam currentLevelParam
		{
			get { return currentSkillData.GetLevelParam( s_skillLevel ); }
		}

		public static SkillData.AllLevelParam currentAllLevelParam
		{
			get { return currentSkillData.m_allLevelParam; }
		}

		public static SkillDefinition.efc_prefab_t efcPrefab
		{
			get { return definition.m_efcPrefab; }
		}

		/// <summary>The score ratio of what the skill erases.</summary>
		public static float currentScoreRatioBySkill
		{
			get { return currentLevelParam.m_scoreRatio; }
		}

		/// <summary>The skill's cut-in is playing.</summary>
		public static bool isPlayingUseSkillEffect
		{
			get { return Exists && Instance.m_effectTimer > 0f; }
		}

		/// <summary>The skill is in effect and has the ability.</summary>
		public static bool IsImpact( SkillData.eAbility in_ability )
		{
			return Exists && Instance.m_isImpact && currentSkillData.m_ability[ in_ability ];
		}

		/// <summary>Gets the round's skill ready: no effect under way, and the gauge charge per piece of the level.</summary>
		public static void Initialize()
		{
			if( !Exists )
			{
				return;
			}
			Instance.m_effectTimer = 0f;
			Instance.end_impact();
			Instance.m_chargeAmountPerPiece = 1.0f / Mathf.Max( 1, currentLevelParam.m_chargePieceNum );
		}

		/// <summary>in_pieceNum main-character pieces were erased: they charge the skill gauge.</summary>
		public static void Charge( int in_pieceNum )
		{
			if( !Exists || in_pieceNum <= 0 || !UiSkillGauge.Exists || Instance.m_effectTimer > 0f || Instance.m_isImpact )
			{
				return;
			}
			float amount = in_pieceNum * Instance.m_chargeAmountPerPiece;
			// Only one of the two takes it: the stock while the gauge is held at time-up, else the gauge.
			UiSkillGauge.gaugeStock = UiSkillGauge.gaugeStock + amount;
			UiSkillGauge.targetFillAmount = UiSkillGauge.targetFillAmount + amount;
		}

		/// <summary>The skill gauge fired the skill.</summary>
		public static void UseSkillReq()
		{
			if( !Exists || Instance.m_effectTimer > 0f )
			{
				return;
			}
			Instance.m_effectTimer = Mathf.Max( RuleDefinition.skill.m_useEffectSpan, 0.0001f );
			PuzzleRiver.SetFlowStopFlag( PuzzleRiver.eFlowStopFlag.Skill, true );
			if( PuzzleStatics.PlayData.isRecord )
			{
				PuzzleStatics.playData.m_useSkill++;
			}
			PuzzleTutorialManager.isUseSkill = true;
		}

		/// <summary>Ends the skill's effect now (a board skill whose pieces are all used up).</summary>
		public static void ForceImpactFinish()
		{
			if( Exists )
			{
				Instance.end_impact();
			}
		}

		//------------------------------------------------------------------------------------------

		void Update()
		{
			if( PauseManager.isPaused )
			{
				return;
			}
			float delta_time = Util.deltaTime;
			if( m_effectTimer > 0f )
			{
				m_effectTimer -= delta_time;
				if( m_effectTimer <= 0f )
				{
					m_effectTimer = 0f;
					PuzzleRiver.SetFlowStopFlag( PuzzleRiver.eFlowStopFlag.Skill, false );
					begin_impact();
				}
			}
			else if( m_isImpact )
			{
				m_impactTimer -= delta_time;
				if( m_impactTimer <= 0f )
				{
					end_impact();
				}
			}
		}

		protected override void OnSingletonDestroy()
		{
			s_definition = null;
		}

		void begin_impact()
		{
			SkillData data = currentSkillData;
			SkillData.LevelParam param = currentLevelParam;
			m_isImpact = true;
			m_impactTimer = param.m_span;

			if( data.m_ability[ SkillData.eAbility.EraseRandomPiece ] )
			{
				List<PuzzlePiece> piece_list = normal_piece_list();
				List<PuzzlePiece> erase_list = new List<PuzzlePiece>();
				for( int i = 0; i < param.m_eraseRandomePieceParam.m_eraseNum && piece_list.Count > 0; ++i )
				{
					int idx = Random.Range( 0, piece_list.Count );
					erase_list.Add( piece_list[idx] );
					piece_list.RemoveAt( idx );
				}
				erase( erase_list );
			}
			if( data.m_ability[ SkillData.eAbility.EraseMajorPiece ] )
			{
				List<PuzzlePiece> piece_list = normal_piece_list();
				Dictionary<int, int> count_dict = new Dictionary<int, int>();
				int major_kind = 0;
				foreach( PuzzlePiece piece in piece_list )
				{
					count_dict[ piece.kindId ] = Util.GetDictValue( count_dict, piece.kindId, 0 ) + 1;
					if( major_kind == 0 || count_dict[ piece.kindId ] > count_dict[ major_kind ] )
					{
						major_kind = piece.kindId;
					}
				}
				erase( piece_list.FindAll( p => p.kindId == major_kind ) );
			}
			if( data.m_ability[ SkillData.eAbility.AppleBomb ] )
			{
				List<PuzzlePiece> erase_list = new List<PuzzlePiece>();
				foreach( Vector2 position in param.m_appleBombParam.m_createPosArray )
				{
					foreach( PuzzlePiece piece in PuzzleRiver.GetTouchablePieceList( position, param.m_appleBombParam.m_radius ) )
					{
						if( !erase_list.Contains( piece ) )
						{
							erase_list.Add( piece );
						}
					}
				}
				erase( erase_list );
			}
			if( data.m_ability[ SkillData.eAbility.AddGameTimer ] )
			{
				UiGameTimer.Timer = UiGameTimer.Timer + param.m_span;
				UiGameTimer.SetImmediate();
			}
			if( efcPrefab.m_board != null )
			{
				PuzzleContainer.CreateByPool( efcPrefab.m_board, PoolManager.ePOOL_TYPE.OBJECT, UiManager.ePanel.MiddleLow );
			}
			if( m_impactTimer <= 0f && efcPrefab.m_board == null )
			{
				end_impact();
			}
		}

		void end_impact()
		{
			m_isImpact = false;
			m_impactTimer = 0f;
		}

		static List<PuzzlePiece> normal_piece_list()
		{
			return PuzzleRiver.GetTouchablePieceList().FindAll( p => !p.isSpecial );
		}

		/// <summary>Erases what the skill hit, scored at the skill's ratio and the combo, raising the combo.</summary>
		static void erase( List<PuzzlePiece> in_pieceList )
		{
			if( in_pieceList.Count == 0 )
			{
				return;
			}
			float score_ratio = currentScoreRatioBySkill * RuleDefinition.basic.CalcScoreRatio( 1, UiCombo.Count );
			PuzzlePiece.EraseOnSuccessBySkill( in_pieceList, score_ratio, PuzzlePiece.eScoreDispType.Individual, 0, true );
			UiCombo.Add( in_pieceList.Count );
		}
	}
}
