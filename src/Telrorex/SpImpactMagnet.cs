/*
 * Magnet impact of a special piece. Begin takes an effect object from the pool, gathers the
 * touchable pieces within the magnet range of the given point and hands them to the instance. Each
 * unpaused frame, Update pulls the pieces toward this object with MagnetMove, sharing the
 * react-data set between frames. Once all of them have arrived, it erases them together with one
 * combined score display, adds the combo, clears the list, plays the clear sound, requests
 * destruction and raises the tutorial finish flag.
 */
using UnityEngine;
using System.Collections.Generic;
using Framework;
using Telrorex.Debug;
using Telrorex.sound;

namespace Telrorex
{
	public class SpImpactMagnet : MonoBehaviour
	{
		private SelfDestruction m_selfDestruction = null;
		private List<PuzzlePiece> m_pieceList = new List<PuzzlePiece>();
		private float m_scoreRatio = 0.0f;
		private HashSet<MagnetReactData> m_reactDataHash = new HashSet<MagnetReactData>();

		void Awake()
		{
			m_selfDestruction = GetComponent<SelfDestruction>();
		}
	
		void Start()
		{
		}

		void Update()
		{
			if(PauseManager.isPaused)
			{
				return;
			}
			// With no pieces gathered, nothing moves here and the object ends through the 0.5 s
			// timer set in begin.
			if(m_pieceList.Count == 0)
			{
				return;
			}

			RuleDefinition.piece_t.magnet_param_t param = RuleDefinition.Instance.m_piece.m_magnetParam;
			bool is_all_end = PuzzlePiece.MagnetMove(m_pieceList, transform.position, param.m_moveSpeed, m_reactDataHash);
			if(is_all_end)
			{
				// 一気に消す
				PuzzlePiece.EraseOnSuccess(m_pieceList, m_scoreRatio * RuleDefinition.basic.CalcScoreRatio(1, UiCombo.Count), PuzzleContainer.GetPrefab(PuzzleContainer.ePrefab.EfcErase), PuzzlePiece.eScoreDispType.Integrate, 0);
				// The count must be read before the list is cleared on the next line.
				UiCombo.Add(m_pieceList.Count);
				m_pieceList.Clear();

				CriSeManager<eSE_ID>.Play(eSE_ID.puzzle_sp_piece_clear);
				
				m_selfDestruction.DestroyReq();
				
				PuzzleTutorialManager.isSpecialPieceImpactFinish = true;
			}
		}

		void OnDestroy()
		{
		}

		public static void Begin(Vector2 in_position, float in_scoreRatio)
		{
			RuleDefinition.piece_t.magnet_param_t param = RuleDefinition.Instance.m_piece.m_magnetParam;
			GameObject efcMoveObj = PuzzleContainer.CreateByPool(PuzzleContainer.ePrefab.UiEfcMagnet, PoolManager.ePOOL_TYPE.OBJECT, UiManager.ePanel.MiddleLow);
			SpImpactMagnet magnet = efcMoveObj.GetComponent<SpImpactMagnet>();
			List<PuzzlePiece> piece_list = PuzzleRiver.GetTouchablePieceList(in_position, param.m_range);
			magnet.begin(in_position, piece_list, in_scoreRatio);
		}

		private void begin(Vector2 in_position, List<PuzzlePiece> in_pieceList, float in_scoreRatio)
		{	
			transform.position = in_position;
			if(in_pieceList.Count > 0)
			{
				// The caller's list is kept as is, and every piece in it is marked as a magnet
				// target.
				m_pieceList = in_pieceList;
				foreach(PuzzlePiece piece in m_pieceList)
				{
					piece.SetMagnetBombTarget();
				}
		
				PuzzleTutorialManager.isSpecialPieceExplode = true;
			}
			else
			{
				m_pieceList.Clear();
				m_selfDestruction.timer = 0.5f;
			}

			m_scoreRatio = in_scoreRatio;
			// The react data is cleared because a pooled instance can keep entries from its
			// previous use.
			m_reactDataHash.Clear();

			CriSeManager<eSE_ID>.Play(eSE_ID.puzzle_sp_piece_magnet);
		}
	}
}
