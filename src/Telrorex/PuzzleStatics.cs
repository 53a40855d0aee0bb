using UnityEngine;
using System.Collections.Generic;
using Framework;
using Telrorex.Network;

namespace Telrorex
{
	/// <summary>
	/// What a round leaves behind for the result: its play record (playData, sent with GameGameClear)
	/// and the id of the play the server started (kept in PlayerPrefs, so that a play cut off by the
	/// app closing is offered again at the next start). The record lives here, not in a scene object,
	/// so it outlasts the change from the puzzle scene to home.
	/// </summary>
	public class PuzzleStatics : SingletonBase<PuzzleStatics>
	{
		/// <summary>The record of one round.</summary>
		public class PlayData
		{
			/// <summary>What became of the paid time extension; sent to the server as its int value.</summary>
			public enum eCURTAINCALL_STAT
			{
				NONE,			// not decided yet
				NOT_INVOKED,	// the round ended without the offer
				EXECUTE,		// the player took it
				CANCEL,			// the player turned it down
				INVALID,		// already sent
			}

			/// <summary>One piece kind: its character, how many were erased and the score of one piece.</summary>
			public class piece_info_t
			{
				public int m_charaId;
				public int m_eraseNum;
				public int m_score;
			}

			public class event_t
			{
				public class collection_t
				{
					public int m_appearedCollectionObj;		// collection-event objects that came in on pieces
				}

				public collection_t m_collection = new collection_t();
			}

			/// <summary>Whether the round under way is recorded (a real round is; a tutorial lesson is not).</summary>
			public static bool isRecord { get; set; }

			public int				m_erase;				// pieces erased
			public int				m_startFever;			// fevers started
			public int				m_useSkill;				// skills used
			public int				m_maxCombo;
			public int				m_maxMatch;				// the longest chain
			public int				m_spMatch;				// chains that left a special piece
			public int				m_brokenCombo;			// combos that ran out
			public float			m_timeExtention;		// seconds added by items and the curtain call
			public float			m_swipeLength;			// how far the player swiped the river
			public long				m_score;
			public bool				m_isReachReviewStage;
			public ulong			m_lastBonusSkill;
			public ulong			m_lastBonusSP;
			public eCURTAINCALL_STAT	m_curtaincall_stat = eCURTAINCALL_STAT.NONE;
			public piece_info_t[]	m_pieceInfoArray;		// by kind: element 0 is kind 1, the main character
			public Dictionary<PieceParam.eSpecialKindID, int> m_appearSpecialPieceDict = new Dictionary<PieceParam.eSpecialKindID, int>();
			public event_t			m_event = new event_t();

			public PlayData( piece_info_t[] in_pieceInfoArray )
			{
				m_pieceInfoArray = in_pieceInfoArray;
			}

			/// <summary>The entry of a character piece kind, or null for a kind the round has no entry for.</summary>
			public piece_info_t GetPieceInfo( int in_kindId )
			{
				int idx = in_kindId - 1;
				return ( idx >= 0 && idx < m_pieceInfoArray.Length ) ? m_pieceInfoArray[idx] : null;
			}
		}

		const string c_puzzlePlayIdKey = "PUZZLE_PLAY_ID";
		const string c_puzzlePlayIsHirobaKey = "PUZZLE_PLAY_IS_HIROBA";

		static PlayData s_playData = new PlayData( new PlayData.piece_info_t[] { new PlayData.piece_info_t() } );

		public static PlayData playData
		{
			get { return s_playData; }
		}

		/// <summary>The server's id of the play under way; 0 when none is.</summary>
		public static int puzzlePlayId
		{
			get { return PlayerPrefs.GetInt( c_puzzlePlayIdKey, 0 ); }
			set
			{
				PlayerPrefs.SetInt( c_puzzlePlayIdKey, value );
				PlayerPrefs.Save();
			}
		}

		/// <summary>Whether the play under way is a party (hiroba) play.</summary>
		public static bool puzzlePlayIsHiroba
		{
			get { return PlayerPrefs.GetInt( c_puzzlePlayIsHirobaKey, 0 ) != 0; }
			set
			{
				PlayerPrefs.SetInt( c_puzzlePlayIsHirobaKey, value ? 1 : 0 );
				PlayerPrefs.Save();
			}
		}

		/// <summary>
		/// A real round starts: a fresh record, whose piece kinds are the characters of the start
		/// reply in its order, each with its piece score.
		/// </summary>
		public static void InitPieceScore( CharacterScoreData[] in_charaScoreDataArray )
		{
			CharacterScoreData[] data_array = in_charaScoreDataArray ?? new CharacterScoreData[0];
			PlayData.piece_info_t[] info_array = new PlayData.piece_info_t[ Mathf.Max( 1, data_array.Length ) ];
			for( int i = 0; i < info_array.Length; ++i )
			{
				info_array[i] = new PlayData.piece_info_t();
				if( i < data_array.Length && data_array[i] != null )
				{
					info_array[i].m_charaId = data_array[i].character_id;
					info_array[i].m_score = data_array[i].score;
				}
			}
			s_playData = new PlayData( info_array );
			PlayData.isRecord = true;
		}

		/// <summary>
		/// A tutorial lesson starts: a fresh record that is not kept, whose piece kinds are the
		/// tutorial's characters in order.
		/// </summary>
		public static void InitTutorialPieceInfo( int[] in_charaIdArray )
		{
			int[] id_array = in_charaIdArray ?? new int[0];
			PlayData.piece_info_t[] info_array = new PlayData.piece_info_t[ Mathf.Max( 1, id_array.Length ) ];
			for( int i = 0; i < info_array.Length; ++i )
			{
				info_array[i] = new PlayData.piece_info_t();
				if( i < id_array.Length )
				{
					info_array[i].m_charaId = id_array[i];
				}
			}
			s_playData = new PlayData( info_array );
			PlayData.isRecord = false;
		}

		protected override void OnSingletonAwake()
		{
			// The record is read on the home scene after the round, so the holder stays.
			DontDestroyOnLoad( gameObject );
		}
	}
}
