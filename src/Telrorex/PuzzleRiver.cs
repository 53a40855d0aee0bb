using UnityEngine;
using System.Collections.Generic;
using Framework;
using Telrorex.Network;
using Telrorex.sound;

namespace Telrorex
{
	/// <summary>
	/// The river: the board's pieces flow down it from the top edge and leave at the bottom one,
	/// and it brings in new pieces at the top to keep as many on the board as the current step of
	/// the stage asks (SetProgress). A swipe down pages the river along faster. Each reason to stop
	/// the flow (eFlowStopFlag) is a bit; the river flows only while none is set, and starts out
	/// stopped by the sequence until the READY GO.
	/// </summary>
	public class PuzzleRiver : SingletonBase<PuzzleRiver>
	{
		public enum eFlowStopFlag
		{
			Sequence,		// the sequence holds the game (before READY GO, at time-up, in a lesson's talk)
			Skill,			// a skill's cut-in is playing
		}

		const int c_placeTryNum = 30;

		List<PuzzlePiece>								m_pieceList = new List<PuzzlePiece>();
		StageDefinition.scene_progress_param_t[]		m_progressParamArray = { new StageDefinition.scene_progress_param_t() };
		int												m_progressIdx;
		uint											m_flowStopMask = 1u << (int)eFlowStopFlag.Sequence;
		float											m_pagingSpeed;			// units a second a swipe moves the river on
		bool											m_isOverrideFlowSpeed;
		bool											m_isSkillCharge;
		bool											m_isTimePlusAutoExplodeOff;
		bool											m_isCreateSpecialPieceOff;

		//------------------------------------------------------------------------------------------
		// settings

		public static bool isSkillCharge
		{
			get { return Exists && Instance.m_isSkillCharge; }
			set
			{
				if( Exists )
				{
					Instance.m_isSkillCharge = value;
					foreach( PuzzlePiece piece in Instance.m_pieceList )
					{
						if( piece.kindId == 1 )
						{
							piece.SetSkillCharge( value );
						}
					}
				}
			}
		}

		public static bool isTimePlusAutoExplodeOff
		{
			get { return Exists && Instance.m_isTimePlusAutoExplodeOff; }
			set { if( Exists ) { Instance.m_isTimePlusAutoExplodeOff = value; } }
		}

		/// <summary>Whether the river's speed is overridden; its callers only clear it, and the river flows at the stage's speed.</summary>
		public static bool isOverrideFlowSpeed
		{
			get { return Exists && Instance.m_isOverrideFlowSpeed; }
			set { if( Exists ) { Instance.m_isOverrideFlowSpeed = value; } }
		}

		/// <summary>While set, long chains leave no special piece.</summary>
		public static bool isCreateSpecialPieceOff
		{
			get { return Exists && Instance.m_isCreateSpecialPieceOff; }
			set { if( Exists ) { Instance.m_isCreateSpecialPieceOff = value; } }
		}

		/// <summary>No stop flag is set.</summary>
		public static bool isFlowing
		{
			get { return Exists && Instance.m_flowStopMask == 0; }
		}

		/// <summary>The step of the stage the river runs at.</summary>
		public static StageDefinition.scene_progress_param_t currentProgressParam
		{
			get { return Instance.m_progressParamArray[ Instance.m_progressIdx ]; }
		}

		public static void SetFlowStopFlag( eFlowStopFlag in_flag, bool in_onoff )
		{
			if( !Exists )
			{
				return;
			}
			uint mask = 1u << (int)in_flag;
			if( in_onoff )
			{
				Instance.m_flowStopMask |= mask;
				Instance.m_pagingSpeed = 0f;
			}
			else
			{
				Instance.m_flowStopMask &= ~mask;
			}
		}

		public static void InitializeProgress( StageDefinition.scene_progress_param_t[] in_progressParamArray )
		{
			if( in_progressParamArray != null && in_progressParamArray.Length > 0 )
			{
				Instance.m_progressParamArray = in_progressParamArray;
			}
			Instance.m_progressIdx = 0;
		}

		/// <summary>Moves to step in_idx of the stage (kept inside the steps it has).</summary>
		public static void SetProgress( int in_idx )
		{
			if( Exists )
			{
				Instance.m_progressIdx = Mathf.Clamp( in_idx, 0, Instance.m_progressParamArray.Length - 1 );
			}
		}

		//------------------------------------------------------------------------------------------
		// pieces

		/// <summary>Fills the board with the step's number of pieces, spread over it.</summary>
		public static void CreatePieceFirstSetFull()
		{
			Instance.create_first_set( currentProgressParam.m_pieceNum );
		}

		/// <summary>Puts half the step's number of pieces on the board; the river brings the rest.</summary>
		public static void CreatePieceFirstSetHalf()
		{
			Instance.create_first_set( currentProgressParam.m_pieceNum / 2 );
		}

		/// <summary>Puts a special piece at in_position; in_direction picks a pinball's start direction.</summary>
		public static GameObject CreateSpecialPiece( PieceParam.eSpecialKindID in_eSpecialKindId, int in_direction, Vector3 in_position )
		{
			PuzzlePiece piece = Instance.create_piece( new PieceParam( (int)in_eSpecialKindId, PieceParam.eSize.Middle ), in_direction, in_position );
			if( PuzzleStatics.PlayData.isRecord )
			{
				Dictionary<PieceParam.eSpecialKindID, int> appear_dict = PuzzleStatics.playData.m_appearSpecialPieceDict;
				appear_dict[ in_eSpecialKindId ] = Util.GetDictValue( appear_dict, in_eSpecialKindId, 0 ) + 1;
			}
			CriSeManager<eSE_ID>.Play( eSE_ID.puzzle_sp_piece_appear );
			return piece.gameObject;
		}

		/// <summary>
		/// A chain of in_matchNum pieces ended at in_position: a long enough chain leaves one of the
		/// round's special pieces there. True when it did.
		/// </summary>
		public static bool CreateSpecialPieceByMatch( int in_matchNum, Vector3 in_position )
		{
			int need_num = RuleDefinition.basic.m_specialPieceMatchNum - (int)RuleDefinition.GetUsedItemImpact( GameDef.ePUZZLE_ITEM.SP_MATCH );
			PieceParam.eSpecialKindID[] kind_array = PuzzleContainer.specialPieceKindArray;
			if( !Exists || Instance.m_isCreateSpecialPieceOff || in_matchNum < Mathf.Max( need_num, RuleDefinition.basic.m_minMatchNum ) || kind_array.Length == 0 )
			{
				return false;
			}
			CreateSpecialPiece( Util.SimpleRandomItem( kind_array ), Random.Range( 0, PuzzlePiece.c_pinball_default_angle_array.Length ), in_position );
			if( PuzzleStatics.PlayData.isRecord )
			{
				PuzzleStatics.playData.m_spMatch++;
			}
			return true;
		}

		/// <summary>The pieces on the river that can be touched, in a new list.</summary>
		public static List<PuzzlePiece> GetTouchablePieceList()
		{
			if( !Exists )
			{
				return new List<PuzzlePiece>();
			}
			return Instance.m_pieceList.FindAll( p => p.isTouchable );
		}

		/// <summary>The touchable pieces that reach within in_range of in_position.</summary>
		public static List<PuzzlePiece> GetTouchablePieceList( Vector2 in_position, float in_range )
		{
			return GetTouchablePieceList().FindAll( p =>
			{
				float range = in_range + p.radius;
				return ( (Vector2)p.transform.position - in_position ).sqrMagnitude <= range * range;
			} );
		}

		/// <summary>The touchable pieces that a circle of in_radius hits on its way from in_oldPosition to in_newPosition.</summary>
		public static List<PuzzlePiece> GetTouchablePieceList( Vector2 in_oldPosition, Vector2 in_newPosition, float in_radius )
		{
			return GetTouchablePieceList().FindAll( p =>
			{
				Vector3 piece_position = p.transform.position;
				piece_position.z = 0f;
				return Util.JudgeCollision( (Vector3)in_oldPosition, (Vector3)in_newPosition, in_radius, piece_position, piece_position, p.radius );
			} );
		}

		/// <summary>The touchable piece under in_position (the nearest when pieces overlap), or null.</summary>
		public static PuzzlePiece FindTouchablePiece( Vector2 in_position )
		{
			PuzzlePiece found = null;
			float found_sqr = float.MaxValue;
			foreach( PuzzlePiece piece in GetTouchablePieceList() )
			{
				float sqr = ( (Vector2)piece.transform.position - in_position ).sqrMagnitude;
				if( sqr <= piece.radius * piece.radius && sqr < found_sqr )
				{
					found = piece;
					found_sqr = sqr;
				}
			}
			return found;
		}

		/// <summary>
		/// The player's finger swiped in_deltaY in in_deltaTime seconds: a downward swipe pages the
		/// river on at the finger's speed (up to the maximum), slowing down once the finger stops.
		/// </summary>
		public static void Swipe( float in_deltaY, float in_deltaTime )
		{
			if( !Exists || Instance.m_flowStopMask != 0 || in_deltaY >= 0f || in_deltaTime <= 0f )
			{
				return;
			}
			Instance.m_pagingSpeed = Mathf.Min( -in_deltaY / in_deltaTime, RuleDefinition.flow.m_swipePaging.m_maxSpeed );
		}

		/// <summary>Stops the paging a swipe started.</summary>
		public static void ResetSwipePaging()
		{
			if( Exists )
			{
				Instance.m_pagingSpeed = 0f;
			}
		}

		/// <summary>Takes every piece off the board and goes back to the stage's first step.</summary>
		public static void ResetRiver()
		{
			if( !Exists )
			{
				return;
			}
			PuzzlePiece.EraseImmediate( Instance.m_pieceList );
			Instance.m_pieceList.Clear();
			Instance.m_progressIdx = 0;
			Instance.m_pagingSpeed = 0f;
		}

		/// <summary>The round is over: the river stops and gives its pieces back.</summary>
		public static void DoFinalization()
		{
			if( !Exists )
			{
				return;
			}
			SetFlowStopFlag( eFlowStopFlag.Sequence, true );
			ResetRiver();
		}

		/// <summary>The piece has left the board (PuzzlePiece calls it when it goes).</summary>
		public static void Unregister( PuzzlePiece in_piece )
		{
			if( Exists )
			{
				Instance.m_pieceList.Remove( in_piece );
			}
		}

		//------------------------------------------------------------------------------------------

		void Update()
		{
			if( PauseManager.isPaused || m_flowStopMask != 0 )
			{
				return;
			}
			float delta_time = Util.deltaTime;
			float speed = currentProgressParam.m_flowSpeed;
			move_all( -( speed + m_pagingSpeed ) * delta_time );
			if( m_pagingSpeed > 0f )
			{
				m_pagingSpeed = Mathf.Max( 0f, m_pagingSpeed - RuleDefinition.flow.m_swipePaging.m_deceleration * delta_time );
			}

			// What has flowed out at the bottom leaves the board.
			float bottom = RuleDefinition.flow.m_bottom;
			foreach( PuzzlePiece piece in m_pieceList.ToArray() )
			{
				if( piece.isFlowing && piece.transform.position.y < bottom - piece.radius )
				{
					PuzzlePiece.EraseImmediate( new List<PuzzlePiece> { piece } );
				}
			}

			supply();
		}

		protected override void OnSingletonDestroy()
		{
			m_pieceList.Clear();
		}

		void move_all( float in_deltaY )
		{
			foreach( PuzzlePiece piece in m_pieceList )
			{
				if( piece.isFlowing )
				{
					piece.transform.position += new Vector3( 0f, in_deltaY, 0f );
				}
			}
		}

		/// <summary>Brings in new pieces at the top where there is room, up to the step's number.</summary>
		void supply()
		{
			RuleDefinition.flow_t flow = RuleDefinition.flow;
			int need_num = currentProgressParam.m_pieceNum - m_pieceList.Count;
			for( int i = 0; i < need_num; ++i )
			{
				PieceParam param = new_normal_piece_param();
				float radius = param.radius;
				Vector3 position;
				if( !try_place( flow.m_left + radius, flow.m_right - radius, flow.m_top + radius, flow.m_top + radius, radius, out position ) )
				{
					break;
				}
				create_piece( param, 0, position );
			}
		}

		void create_first_set( int in_num )
		{
			RuleDefinition.flow_t flow = RuleDefinition.flow;
			for( int i = 0; i < in_num; ++i )
			{
				PieceParam param = new_normal_piece_param();
				float radius = param.radius;
				Vector3 position;
				if( try_place( flow.m_left + radius, flow.m_right - radius, flow.m_bottom + radius, flow.m_top - radius, radius, out position ) )
				{
					create_piece( param, 0, position );
				}
			}
		}

		/// <summary>A kind from 1 to the step's number of kinds (fewer with the piece-minus item).</summary>
		PieceParam new_normal_piece_param()
		{
			int kind_num = currentProgressParam.m_pieceKindNum - (int)RuleDefinition.GetUsedItemImpact( GameDef.ePUZZLE_ITEM.PIECE_MINUS );
			kind_num = Mathf.Max( 1, kind_num );
			return new PieceParam( Random.Range( 1, kind_num + 1 ), PieceParam.eSize.Middle );
		}

		/// <summary>A place in the box where a piece of in_radius overlaps no other piece.</summary>
		bool try_place( float in_left, float in_right, float in_bottom, float in_top, float in_radius, out Vector3 out_position )
		{
			for( int i = 0; i < c_placeTryNum; ++i )
			{
				Vector3 position = new Vector3( Random.Range( in_left, in_right ), Random.Range( in_bottom, in_top ), 0f );
				bool is_free = m_pieceList.TrueForAll( p =>
				{
					float distance = in_radius + p.radius;
					return ( (Vector2)p.transform.position - (Vector2)position ).sqrMagnitude >= distance * distance;
				} );
				if( is_free )
				{
					out_position = position;
					return true;
				}
			}
			out_position = Vector3.zero;
			return false;
		}

		PuzzlePiece create_piece( PieceParam in_param, int in_direction, Vector3 in_position )
		{
			GameObject obj = PuzzleContainer.CreateByPool( PuzzleContainer.ePrefab.UiPiece, PoolManager.ePOOL_TYPE.NGUI, UiManager.ePanel.MiddleLow );
			obj.transform.position = in_position;
			PuzzlePiece piece = obj.GetComponent<PuzzlePiece>();
			piece.Setup( in_param, in_direction );
			m_pieceList.Add( piece );
			if( m_isSkillCharge && piece.kindId == 1 )
			{
				piece.SetSkillCharge( true );
			}
			count_collection_obj();
			return piece;
		}

		/// <summary>In a collection event, a piece brings in a collection object now and then, up to the event's number.</summary>
		void count_collection_obj()
		{
			if( !PuzzleStatics.PlayData.isRecord || SingletonBase<PuzzleSequence>.Instance == null || !PuzzleSequence.Event.Collection.isEnabled )
			{
				return;
			}
			PuzzleStatics.PlayData.event_t.collection_t collection = PuzzleStatics.playData.m_event.m_collection;
			if( collection.m_appearedCollectionObj < PuzzleSequence.Event.Collection.numberOfCollectionObj
				&& Random.Range( 0, 1000 ) < PuzzleSequence.Event.Collection.frequencyPerMill )
			{
				collection.m_appearedCollectionObj++;
			}
		}
	}
}
