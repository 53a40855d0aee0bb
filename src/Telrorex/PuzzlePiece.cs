using UnityEngine;
using System.Collections.Generic;
using Framework;
using Telrorex.sound;

namespace Telrorex
{
	/// <summary>
	/// One piece on the board: its kind and size, where it is (its transform) and what is happening
	/// to it (flowing down the river, held in the player's chain, pulled by a magnet, gone). The
	/// static functions erase pieces: on success (scored, recorded, filling the fever and skill
	/// gauges), by a skill, at the finish, or at once without anything.
	/// </summary>
	public class PuzzlePiece : MonoBehaviour
	{
		/// <summary>How the score of an erase is shown: one popup per piece, or one for them all.</summary>
		public enum eScoreDispType
		{
			Individual,
			Integrate,
		}

		/// <summary>The directions (degrees) a pinball starts in when it is set off without a flick.</summary>
		public static readonly float[] c_pinball_default_angle_array = { 45f, 135f, 225f, 315f };

		enum eState
		{
			Flow,			// on the river, touchable
			Captured,		// held in the player's chain
			Magnet,			// being pulled by a magnet
			Gone,			// erased or out of the river; back in the pool
		}

		PieceParam	m_param = new PieceParam( 1, PieceParam.eSize.Middle );
		eState		m_state = eState.Gone;
		int			m_direction;
		float		m_autoExplodeTimer;
		GameObject	m_chargeEfcObj;

		public int kindId
		{
			get { return m_param.m_kindId; }
		}

		public bool isSpecial
		{
			get { return m_param.isSpecial; }
		}

		public float radius
		{
			get { return m_param.radius; }
		}

		/// <summary>On the river and free to be touched.</summary>
		public bool isTouchable
		{
			get { return m_state == eState.Flow; }
		}

		/// <summary>Not erased yet.</summary>
		public bool isAlive
		{
			get { return m_state != eState.Gone; }
		}

		/// <summary>Whether the river moves it (it does not move what a magnet holds).</summary>
		public bool isFlowing
		{
			get { return m_state == eState.Flow || m_state == eState.Captured; }
		}

		/// <summary>The score of one such piece before ratios: the character's piece score, or the special piece score.</summary>
		public int baseScore
		{
			get
			{
				if( isSpecial )
				{
					return RuleDefinition.basic.m_specialPieceScore;
				}
				PuzzleStatics.PlayData.piece_info_t info = PuzzleStatics.playData.GetPieceInfo( kindId );
				return ( info != null && info.m_score > 0 ) ? info.m_score : RuleDefinition.basic.m_defaultPieceScore;
			}
		}

		/// <summary>Makes the piece a fresh one of the kind (the river calls it on a pooled copy).</summary>
		public void Setup( PieceParam in_param, int in_direction )
		{
			m_param = in_param;
			m_direction = in_direction;
			m_state = eState.Flow;
			m_autoExplodeTimer = RuleDefinition.piece.m_timePlusParam.m_autoExplodeSpan;
			SetSkillCharge( false );
		}

		/// <summary>Taken into (true) or let go from (false) the player's chain.</summary>
		public void SetCaptured( bool in_onoff )
		{
			if( m_state == eState.Flow && in_onoff )
			{
				m_state = eState.Captured;
			}
			else if( m_state == eState.Captured && !in_onoff )
			{
				m_state = eState.Flow;
			}
		}

		/// <summary>A magnet has it: it is no longer touchable and only the magnet moves it.</summary>
		public void SetMagnetBombTarget()
		{
			if( isAlive )
			{
				m_state = eState.Magnet;
			}
		}

		/// <summary>Shows (or takes away) the charged look of a main-character piece while the skill is ready.</summary>
		public void SetSkillCharge( bool in_onoff )
		{
			if( in_onoff && m_chargeEfcObj == null && isAlive )
			{
				m_chargeEfcObj = PuzzleContainer.CreateByPool( PuzzleContainer.ePrefab.EfcSKillChargePiece, PoolManager.ePOOL_TYPE.OBJECT, transform );
			}
			else if( !in_onoff )
			{
				PoolManager.SafePushInstance( ref m_chargeEfcObj );
			}
		}

		/// <summary>Pops the piece with its erase effect at the end of the round; no score.</summary>
		public void EraseOnFinish()
		{
			if( isAlive )
			{
				create_effect( PuzzleContainer.GetPrefab( PuzzleContainer.ePrefab.EfcErase ), transform.position );
				remove();
			}
		}

		/// <summary>
		/// Sets a special piece off, with the direction the player flicked it in (zero for a tap): a
		/// time-plus piece adds time and takes the pieces around it along, a magnet starts pulling,
		/// a pinball is launched.
		/// </summary>
		public void Trigger( Vector2 in_flickDirection )
		{
			if( !isAlive || !isSpecial )
			{
				return;
			}
			Vector3 position = transform.position;
			float combo_ratio = RuleDefinition.basic.CalcScoreRatio( 1, UiCombo.Count );
			CriSeManager<eSE_ID>.Play( eSE_ID.puzzle_sp_piece_tap );

			switch( (PieceParam.eSpecialKindID)kindId )
			{
				case PieceParam.eSpecialKindID.TimePlus:
				{
					RuleDefinition.piece_t.time_plus_param_t param = RuleDefinition.piece.m_timePlusParam;
					List<PuzzlePiece> piece_list = PuzzleRiver.GetTouchablePieceList( (Vector2)position, param.m_radius );
					piece_list.Remove( this );
					piece_list.Insert( 0, this );
					EraseOnSuccess( piece_list, combo_ratio, PuzzleContainer.GetPrefab( PuzzleContainer.ePrefab.EfcErase ), eScoreDispType.Integrate, 0 );
					UiCombo.Add( piece_list.Count );

					UiGameTimer.Timer = UiGameTimer.Timer + param.m_addTime * Mathf.Max( 1, PuzzleContainer.specialPieceLevel );
					GameObject efc_obj = PuzzleContainer.CreateByPool( PuzzleContainer.ePrefab.UiEfcTimePlus, PoolManager.ePOOL_TYPE.NGUI );
					efc_obj.transform.position = position;
					CriSeManager<eSE_ID>.Play( eSE_ID.puzzle_sp_piece_time );

					PuzzleTutorialManager.isSpecialPieceExplode = true;
					PuzzleTutorialManager.isSpecialPieceImpactFinish = true;
					break;
				}

				case PieceParam.eSpecialKindID.MagnetBomb:
				{
					EraseOnSuccess( new List<PuzzlePiece> { this }, combo_ratio, null, eScoreDispType.Individual, 0 );
					SpImpactMagnet.Begin( (Vector2)position, 1.0f );
					break;
				}

				case PieceParam.eSpecialKindID.Pinball:
				{
					Vector2 direction = in_flickDirection;
					if( direction.sqrMagnitude < 0.0001f )
					{
						float angle = c_pinball_default_angle_array[ Mathf.Abs( m_direction ) % c_pinball_default_angle_array.Length ];
						direction = (Vector2)( Quaternion.Euler( 0f, 0f, angle ) * Vector3.right );
					}
					EraseOnSuccess( new List<PuzzlePiece> { this }, combo_ratio, null, eScoreDispType.Individual, 0 );
					SpImpactPinball.Begin( position, direction.normalized, 1.0f );
					PuzzleTutorialManager.isReleasePinball = true;
					break;
				}
			}
		}

		void Update()
		{
			if( PauseManager.isPaused || m_state != eState.Flow || kindId != (int)PieceParam.eSpecialKindID.TimePlus )
			{
				return;
			}
			// A time-plus piece left alone on a flowing river sets itself off.
			if( PuzzleRiver.isTimePlusAutoExplodeOff || !PuzzleRiver.isFlowing )
			{
				return;
			}
			m_autoExplodeTimer -= Util.deltaTime;
			if( m_autoExplodeTimer <= 0f )
			{
				Trigger( Vector2.zero );
			}
		}

		//------------------------------------------------------------------------------------------

		/// <summary>
		/// Erases the pieces as a success: each scores its base score times in_scoreRatio (times the
		/// fever and act ratios), plus in_addScore once; the pieces count in the record and fill
		/// the fever gauge, and main-character pieces charge the skill. Pieces already gone are
		/// skipped. Returns the score.
		/// </summary>
		public static ulong EraseOnSuccess( List<PuzzlePiece> in_pieceList, float in_scoreRatio, GameObject in_efcPrefab, eScoreDispType in_scoreDispType, int in_addScore )
		{
			return erase( in_pieceList, in_scoreRatio, in_efcPrefab, in_scoreDispType, in_addScore, true, true );
		}

		/// <summary>As EraseOnSuccess for what a skill erases: it does not charge the skill, and fills
		/// the fever gauge only when in_isAddFeverGauge.</summary>
		public static ulong EraseOnSuccessBySkill( List<PuzzlePiece> in_pieceList, float in_scoreRatio, eScoreDispType in_scoreDispType, int in_addScore, bool in_isAddFeverGauge )
		{
			return erase( in_pieceList, in_scoreRatio, PuzzleContainer.GetPrefab( PuzzleContainer.ePrefab.EfcErase ), in_scoreDispType, in_addScore, false, in_isAddFeverGauge );
		}

		/// <summary>Takes the pieces off the board at once: no effect, no score, no record.</summary>
		public static void EraseImmediate( List<PuzzlePiece> in_pieceList )
		{
			foreach( PuzzlePiece piece in in_pieceList.ToArray() )
			{
				if( piece != null && piece.isAlive )
				{
					piece.remove();
				}
			}
		}

		/// <summary>
		/// Moves the pieces toward in_position at in_speed units a second; a piece that gets there
		/// is marked in io_reactDataHash. True when every piece is there (or gone).
		/// </summary>
		public static bool MagnetMove( List<PuzzlePiece> in_pieceList, Vector3 in_position, float in_speed, HashSet<MagnetReactData> io_reactDataHash )
		{
			bool is_all_end = true;
			float step = in_speed * Util.deltaTime;
			foreach( PuzzlePiece piece in in_pieceList )
			{
				if( piece == null || !piece.isAlive )
				{
					continue;
				}
				MagnetReactData react_data = new MagnetReactData( piece );
				if( io_reactDataHash.Contains( react_data ) )
				{
					continue;
				}
				Vector3 position = piece.transform.position;
				Vector3 to_target = new Vector3( in_position.x - position.x, in_position.y - position.y, 0f );
				if( to_target.magnitude <= step )
				{
					piece.transform.position = new Vector3( in_position.x, in_position.y, position.z );
					io_reactDataHash.Add( react_data );
				}
				else
				{
					piece.transform.position = position + to_target.normalized * step;
					is_all_end = false;
				}
			}
			return is_all_end;
		}

		static ulong erase( List<PuzzlePiece> in_pieceList, float in_scoreRatio, GameObject in_efcPrefab, eScoreDispType in_scoreDispType, int in_addScore, bool in_isChargeSkill, bool in_isAddFeverGauge )
		{
			List<PuzzlePiece> piece_list = in_pieceList.FindAll( p => p != null && p.isAlive );
			float ratio = in_scoreRatio;
			if( PuzzleFever.isFever )
			{
				ratio *= RuleDefinition.feverGauge.m_scoreRatio;
			}
			if( PuzzleCutScene.Exists )
			{
				ratio *= RuleDefinition.act.GetScoreRatio( PuzzleCutScene.currentAct );
			}

			ulong total = 0;
			Vector3 position_sum = Vector3.zero;
			int normal_num = 0;
			int charge_num = 0;
			List<KeyValuePair<Vector3, ulong>> score_disp_list = new List<KeyValuePair<Vector3, ulong>>();
			foreach( PuzzlePiece piece in piece_list )
			{
				Vector3 position = piece.transform.position;
				ulong score = (ulong)Mathf.Max( 0, Mathf.RoundToInt( piece.baseScore * ratio ) );
				total += score;
				position_sum += position;
				score_disp_list.Add( new KeyValuePair<Vector3, ulong>( position, score ) );

				if( PuzzleStatics.PlayData.isRecord )
				{
					PuzzleStatics.playData.m_erase++;
					PuzzleStatics.PlayData.piece_info_t info = piece.isSpecial ? null : PuzzleStatics.playData.GetPieceInfo( piece.kindId );
					if( info != null )
					{
						info.m_eraseNum++;
					}
				}
				if( !piece.isSpecial )
				{
					++normal_num;
					if( piece.kindId == 1 )
					{
						++charge_num;
					}
				}

				create_effect( in_efcPrefab, position );
				piece.remove();
			}
			total += (ulong)Mathf.Max( 0, in_addScore );

			UiScore.Add( total );
			if( in_isAddFeverGauge )
			{
				PuzzleFever.AddGauge( normal_num );
			}
			if( in_isChargeSkill )
			{
				PuzzleSkill.Charge( charge_num );
			}

			if( in_scoreDispType == eScoreDispType.Integrate )
			{
				if( total > 0 && piece_list.Count > 0 )
				{
					PieceScore.Show( position_sum / piece_list.Count, total );
				}
			}
			else
			{
				foreach( KeyValuePair<Vector3, ulong> score_disp in score_disp_list )
				{
					if( score_disp.Value > 0 )
					{
						PieceScore.Show( score_disp.Key, score_disp.Value );
					}
				}
			}
			return total;
		}

		static void create_effect( GameObject in_efcPrefab, Vector3 in_position )
		{
			if( in_efcPrefab == null )
			{
				return;
			}
			GameObject efc_obj = PuzzleContainer.CreateByPool( in_efcPrefab, PoolManager.ePOOL_TYPE.OBJECT, UiManager.ePanel.MiddleLow );
			efc_obj.transform.position = in_position;
		}

		/// <summary>Gone from the board and back to the pool.</summary>
		void remove()
		{
			m_state = eState.Gone;
			SetSkillCharge( false );
			PuzzleRiver.Unregister( this );
			GameObject obj = gameObject;
			PoolManager.SafePushInstance( ref obj );
		}
	}
}
