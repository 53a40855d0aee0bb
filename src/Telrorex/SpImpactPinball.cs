/*
 * Pinball impact of a special piece. Begin takes an effect object from the pool and sets its
 * position, direction, score ratio and a timer from the pinball span. It then turns the object off
 * and on again, which runs its disable and enable handling. Update skips paused frames and frames
 * where RuleDefinition or UiPosition has no instance. Otherwise it moves the ball, bounces it off
 * the move limits, erases swept pieces with individual score displays and adds them to the combo.
 * When the timer expires, it destroys itself and raises the tutorial finish flag.
 */
using UnityEngine;
using System.Collections.Generic;
using Framework;
using Telrorex.Debug;
using Telrorex.sound;

namespace Telrorex
{
	public class SpImpactPinball : MonoBehaviour
	{
		private EfcSelfDestruction m_selfDestruction = null;
		private Vector2 m_moveDirection = Vector2.zero;
		private float m_scoreRatio = 0.0f;
		private float m_timer = 0.0f;
	
		void Awake()
		{
			m_selfDestruction = GetComponent<EfcSelfDestruction>();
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
			if(RuleDefinition.Instance == null)
			{
				return;
			}
			if(SingletonBase<UiPosition>.Instance == null)
			{
				return;
			}

			RuleDefinition.piece_t.pinball_param_t param = RuleDefinition.Instance.m_piece.m_pinballParam;
			Vector2 oldPosition = (Vector2)transform.position;
			Vector2 newPosition = oldPosition;
			// The direction is used as given, so its length scales the step: a unit direction at
			// speed 1,200 and 60 fps moves 20 units per frame.
			Vector2 move = m_moveDirection * (param.m_speed * Util.deltaTime);
			bool isReflect = false;
			
			newPosition += move;

			// 移動陣に対して自動反射
			if(newPosition.x < UiPosition.MoveLimit.leftTop.position.x + param.m_radius || newPosition.x > UiPosition.MoveLimit.rightBottom.position.x - param.m_radius)
			{
				m_moveDirection.x = -m_moveDirection.x;
				isReflect = true;
			}
			
			if(newPosition.y > UiPosition.MoveLimit.leftTop.position.y - param.m_radius || newPosition.y < UiPosition.MoveLimit.rightBottom.position.y + param.m_radius)
			{
				m_moveDirection.y = -m_moveDirection.y;
				isReflect = true;
			}
			
			newPosition = UiPosition.MoveLimit.Modify(oldPosition, newPosition, param.m_radius);
			transform.position = newPosition;

			if(isReflect)
			{
				CriSeManager<eSE_ID>.Play(eSE_ID.puzzle_sp_piece_pinball);
			}
			
			// コマの消滅処理
			List<PuzzlePiece> pieceList = PuzzleRiver.GetTouchablePieceList(oldPosition, newPosition, param.m_radius);
			if(pieceList.Count > 0)
			{
				// The score ratio is this impact's ratio times the combo ratio, read before the
				// combo grows by the erased count.
				PuzzlePiece.EraseOnSuccess(pieceList, m_scoreRatio * RuleDefinition.basic.CalcScoreRatio(1, UiCombo.Count), PuzzleContainer.GetPrefab(PuzzleContainer.ePrefab.EfcErase), PuzzlePiece.eScoreDispType.Individual, 0);
				UiCombo.Add(pieceList.Count);
				
				PuzzleTutorialManager.isSpecialPieceExplode = true;
			}

			// When the timer expires, the clear sound plays, the object is destroyed and the
			// tutorial learns that the impact has finished.
			m_timer -= Util.deltaTime;
			if(m_timer <= 0.0f)
			{
				CriSeManager<eSE_ID>.Play(eSE_ID.puzzle_sp_piece_clear);
				m_selfDestruction.ForceDestruction();
				
				PuzzleTutorialManager.isSpecialPieceImpactFinish = true;
			}
		}
		
		void OnDestroy()
		{
		}
	
		public static void Begin(Vector3 in_position, Vector2 in_moveDirection, float in_scoreRatio)
		{
			GameObject efcMoveObj = PuzzleContainer.CreateByPool(PuzzleContainer.ePrefab.UiEfcPinball, PoolManager.ePOOL_TYPE.OBJECT, UiManager.ePanel.MiddleLow);
			SpImpactPinball pinball = efcMoveObj.GetComponent<SpImpactPinball>();
			
			efcMoveObj.transform.position = in_position;
			pinball.m_moveDirection = in_moveDirection;
			pinball.m_scoreRatio = in_scoreRatio;

			pinball.m_timer = RuleDefinition.piece.m_pinballParam.m_span;

			// Turning the object off and on again runs its disable and enable handling after the
			// new values are set.
			efcMoveObj.SetActive(false);
			efcMoveObj.SetActive(true);
		}
	}
}
