using UnityEngine;
using System.Collections.Generic;
using Framework;
using Telrorex.sound;

namespace Telrorex
{
	/// <summary>
	/// The player's finger on the board. A touch that starts on a piece starts a chain: moving over
	/// more pieces of the same kind adds them, and letting go erases the chain when it is at least
	/// the rule's minimum long (scored at the chain length and combo, which it then raises). A touch
	/// that starts on a special piece sets it off when let go, in the direction it was flicked. A
	/// touch that starts on empty board swipes the river; a quick upward flick counts as Flick's
	/// up key. The finger is the mouse/first touch from Input, or FakeTouch while that is enabled
	/// (the tutorial's demonstrations drive it).
	/// </summary>
	public class PuzzleCursor : SingletonBase<PuzzleCursor>
	{
		/// <summary>A scripted finger: Begin puts it down, Position moves it (in screen coordinates), Finish lifts it.</summary>
		public static class FakeTouch
		{
			static bool s_enabled;
			static bool s_beginReq;
			static bool s_finishReq;
			static bool s_isDown;

			/// <summary>While enabled the cursor follows this finger instead of Input.</summary>
			public static bool Enabled
			{
				get { return s_enabled; }
				set
				{
					s_enabled = value;
					s_beginReq = s_finishReq = s_isDown = false;
					s_readFrame = -1;
				}
			}

			public static Vector3 Position { get; set; }

			public static void Begin()
			{
				s_beginReq = true;
				s_finishReq = false;
			}

			public static void Finish()
			{
				s_finishReq = true;
			}

			static int s_readFrame = -1;
			static bool s_down, s_held, s_up;

			/// <summary>
			/// This frame's state of the finger: down (the frame it goes down), held, up (the frame
			/// it lifts). Every reader in a frame gets the same state.
			/// </summary>
			internal static void Read( out bool out_down, out bool out_held, out bool out_up )
			{
				if( s_readFrame != Time.frameCount )
				{
					s_readFrame = Time.frameCount;
					s_down = s_up = false;
					if( s_beginReq && !s_isDown )
					{
						s_beginReq = false;
						s_isDown = true;
						s_down = true;
					}
					else if( s_finishReq && s_isDown )
					{
						s_finishReq = false;
						s_isDown = false;
						s_up = true;
					}
					else if( s_finishReq )
					{
						s_finishReq = false;
					}
					s_held = s_isDown;
				}
				out_down = s_down;
				out_held = s_held;
				out_up = s_up;
			}
		}

		/// <summary>Flicks read as keys.</summary>
		public static class Flick
		{
			/// <summary>Called on a quick upward flick.</summary>
			public static System.Action OnKeyUpArrow;
		}

		enum eAction
		{
			None,
			Chain,			// holding a chain of pieces
			Special,		// holding a special piece
			Swipe,			// swiping the river
		}

		bool				m_isControllable;
		bool				m_isFakeFinger;
		eAction				m_action = eAction.None;
		List<PuzzlePiece>	m_chainList = new List<PuzzlePiece>();
		PuzzlePiece			m_specialPiece;
		Vector2				m_touchStartPosition;
		Vector2				m_lastPosition;
		Vector2				m_lastMove;
		float				m_touchTime;

		/// <summary>Whether the player (or FakeTouch) may touch the board; taking it away lets go of what is held, erasing nothing.</summary>
		public static bool isControllable
		{
			get { return Exists && Instance.m_isControllable; }
			set
			{
				if( Exists )
				{
					Instance.m_isControllable = value;
					if( !value )
					{
						Instance.cancel_action();
					}
				}
			}
		}

		/// <summary>The finger is FakeTouch's.</summary>
		public static bool isFakeControl
		{
			get { return FakeTouch.Enabled; }
		}

		/// <summary>The finger holds pieces (a chain or a special piece).</summary>
		public static bool isCaptured
		{
			get { return Exists && ( Instance.m_action == eAction.Chain || Instance.m_action == eAction.Special ); }
		}

		/// <summary>The number of pieces in the chain held now.</summary>
		public static int currentMatchCount
		{
			get { return Exists ? Instance.m_chainList.Count : 0; }
		}

		/// <summary>Ends what the finger is doing as if it were lifted.</summary>
		public static void ForceEndAction()
		{
			if( Exists )
			{
				Instance.release( Instance.m_lastPosition );
			}
		}

		/// <summary>
		/// This frame's finger in world coordinates: FakeTouch's while it is enabled, else Input's
		/// mouse button 0. The skill boards read the same finger.
		/// </summary>
		public static void ReadTouch( out bool out_down, out bool out_held, out bool out_up, out Vector2 out_position )
		{
			Vector3 screen_position;
			if( FakeTouch.Enabled )
			{
				FakeTouch.Read( out out_down, out out_held, out out_up );
				screen_position = FakeTouch.Position;
			}
			else
			{
				out_down = Input.GetMouseButtonDown( 0 );
				out_held = Input.GetMouseButton( 0 );
				out_up = Input.GetMouseButtonUp( 0 );
				screen_position = Input.mousePosition;
			}
			Camera camera = UICamera.mainCamera;
			out_position = (Vector2)( camera != null ? camera.ScreenToWorldPoint( screen_position ) : screen_position );
		}

		protected override void OnSingletonDestroy()
		{
			// The handlers belong to the scene's skill gauge.
			Flick.OnKeyUpArrow = null;
			FakeTouch.Enabled = false;
		}

		void Update()
		{
			if( PauseManager.isPaused )
			{
				return;
			}
			bool down, held, up;
			Vector2 position;
			ReadTouch( out down, out held, out up, out position );
			// A finger that is switched for the other one lets go of what it held.
			if( m_isFakeFinger != FakeTouch.Enabled )
			{
				m_isFakeFinger = FakeTouch.Enabled;
				cancel_action();
			}
			if( !m_isControllable )
			{
				return;
			}

			if( down )
			{
				touch( position );
			}
			else if( held && m_action != eAction.None )
			{
				move( position );
			}
			if( up && m_action != eAction.None )
			{
				move( position );
				release( position );
			}
		}

		void touch( Vector2 in_position )
		{
			cancel_action();
			m_touchStartPosition = m_lastPosition = in_position;
			m_lastMove = Vector2.zero;
			m_touchTime = 0f;

			PuzzlePiece piece = PuzzleRiver.FindTouchablePiece( in_position );
			if( piece == null )
			{
				m_action = eAction.Swipe;
			}
			else if( piece.isSpecial )
			{
				m_action = eAction.Special;
				m_specialPiece = piece;
				piece.SetCaptured( true );
			}
			else
			{
				m_action = eAction.Chain;
				add_chain( piece );
			}
		}

		void move( Vector2 in_position )
		{
			Vector2 move = in_position - m_lastPosition;
			m_lastPosition = in_position;
			m_touchTime += Util.deltaTime;
			if( move.sqrMagnitude > 0f )
			{
				m_lastMove = move;
			}

			switch( m_action )
			{
				case eAction.Chain:
				{
					// Pieces that went while held (out of the river, hit by a ball) drop out of the chain.
					m_chainList.RemoveAll( p => !p.isAlive );
					if( m_chainList.Count == 0 )
					{
						m_action = eAction.None;
						break;
					}
					PuzzlePiece piece = PuzzleRiver.FindTouchablePiece( in_position );
					if( piece != null && !piece.isSpecial && piece.kindId == m_chainList[0].kindId )
					{
						add_chain( piece );
					}
					break;
				}

				case eAction.Special:
				{
					if( !m_specialPiece.isAlive )
					{
						m_specialPiece = null;
						m_action = eAction.None;
					}
					break;
				}

				case eAction.Swipe:
				{
					PuzzleRiver.Swipe( move.y, Util.deltaTime );
					// Only the downward part pages the river, so only it counts as swiped.
					float swipe_length = Mathf.Max( 0f, -move.y );
					if( PuzzleStatics.PlayData.isRecord )
					{
						PuzzleStatics.playData.m_swipeLength += swipe_length;
					}
					if( PuzzleTutorialManager.Exists )
					{
						PuzzleTutorialManager.swipeLength = PuzzleTutorialManager.swipeLength + swipe_length;
					}
					break;
				}
			}
		}

		void release( Vector2 in_position )
		{
			switch( m_action )
			{
				case eAction.Chain:
				{
					m_chainList.RemoveAll( p => !p.isAlive );
					int match_num = m_chainList.Count;
					if( match_num >= RuleDefinition.basic.m_minMatchNum )
					{
						erase_chain();
					}
					else
					{
						CriSeManager<eSE_ID>.Play( eSE_ID.puzzle_piece_miss );
						cancel_action();
					}
					break;
				}

				case eAction.Special:
				{
					PuzzlePiece piece = m_specialPiece;
					m_specialPiece = null;
					Vector2 flick = in_position - m_touchStartPosition;
					if( piece != null && piece.isAlive )
					{
						piece.SetCaptured( false );
						piece.Trigger( flick );
					}
					break;
				}

				case eAction.Swipe:
				{
					RuleDefinition.skill_t skill = RuleDefinition.skill;
					if( in_position.y - m_touchStartPosition.y >= skill.m_flickUpDistance && m_touchTime <= skill.m_flickUpSpan )
					{
						if( Flick.OnKeyUpArrow != null )
						{
							Flick.OnKeyUpArrow();
						}
					}
					break;
				}
			}
			m_action = eAction.None;
		}

		void add_chain( PuzzlePiece in_piece )
		{
			in_piece.SetCaptured( true );
			m_chainList.Add( in_piece );
			int se_idx = Mathf.Clamp( m_chainList.Count, 1, 5 );
			CriSeManager<eSE_ID>.Play( se_idx == 1 ? eSE_ID.puzzle_piece_stick1 : se_idx == 2 ? eSE_ID.puzzle_piece_stick2 : se_idx == 3 ? eSE_ID.puzzle_piece_stick3 : se_idx == 4 ? eSE_ID.puzzle_piece_stick4 : eSE_ID.puzzle_piece_stick5 );
		}

		/// <summary>The chain is long enough: it is erased, scored at its length and the combo so far, and raises the combo.</summary>
		void erase_chain()
		{
			List<PuzzlePiece> chain = new List<PuzzlePiece>( m_chainList );
			m_chainList.Clear();
			int match_num = chain.Count;
			Vector3 last_position = chain[ match_num - 1 ].transform.position;

			float score_ratio = RuleDefinition.basic.CalcScoreRatio( match_num, UiCombo.Count );
			PuzzlePiece.EraseOnSuccess( chain, score_ratio, PuzzleContainer.GetPrefab( PuzzleContainer.ePrefab.EfcErase ), PuzzlePiece.eScoreDispType.Individual, 0 );
			UiCombo.Add( match_num );
			UiFixedMatchDisplay.Show( match_num );

			if( PuzzleStatics.PlayData.isRecord )
			{
				PuzzleStatics.playData.m_maxMatch = Mathf.Max( PuzzleStatics.playData.m_maxMatch, match_num );
			}
			PuzzleTutorialManager.matchCount = match_num;

			int se_idx = Mathf.Clamp( match_num - 1, 1, 5 );
			CriSeManager<eSE_ID>.Play( se_idx == 1 ? eSE_ID.puzzle_piece_match1 : se_idx == 2 ? eSE_ID.puzzle_piece_match2 : se_idx == 3 ? eSE_ID.puzzle_piece_match3 : se_idx == 4 ? eSE_ID.puzzle_piece_match4 : eSE_ID.puzzle_piece_match5 );

			PuzzleRiver.CreateSpecialPieceByMatch( match_num, last_position );
		}

		/// <summary>Lets go of what is held without erasing anything.</summary>
		void cancel_action()
		{
			foreach( PuzzlePiece piece in m_chainList )
			{
				if( piece != null )
				{
					piece.SetCaptured( false );
				}
			}
			m_chainList.Clear();
			if( m_specialPiece != null )
			{
				m_specialPiece.SetCaptured( false );
				m_specialPiece = null;
			}
			m_action = eAction.None;
		}
	}
}
